// TORRETOComboBox.js: TORRETOComboBox 的下拉列表
// 列表项来自隐藏域 __<ID>_Items_State ([ItemList][Item][Text]t[/Text][Value]v[/Value][/Item]...[/ItemList]),
// 选中项的序号写入隐藏域 __<ID>_SelectedIndex_State, 文本写入输入框, 值写入输入框的 title

// 初始化下拉框: 单击下拉箭头(不可编辑时单击输入框)显示列表, 选中后同步隐藏域,
// 执行 onchange、onresult, AutoPostBack="1" 时回发
function TORRETOComboBoxInit(sID)
{
	var oText = document.all(sID), oIndex = document.all('__' + sID + '_SelectedIndex_State');
	var oImg = document.all(sID + '_D').getElementsByTagName('IMG')[0];
	var aItem = document.all('__' + sID + '_Items_State').value.match(/\[Item\][\s\S]*?\[\/Item\]/g) || [];
	var oList = document.createElement('SELECT');

	if (null == oImg) return;
	for (var i = 0; i < aItem.length; i++)
	{
		oList.options[i] = new Option(aItem[i].replace(/^[\s\S]*\[Text\]([\s\S]*)\[\/Text\][\s\S]*$/, '$1'), aItem[i].replace(/^[\s\S]*\[Value\]([\s\S]*)\[\/Value\][\s\S]*$/, '$1'));
	}
	oList.size = Math.max(2, Math.min(10, aItem.length));
	oList.style.position = 'absolute';
	oList.style.display = 'none';
	oList.style.width = oText.parentElement.offsetWidth + 'px';
	oText.parentElement.appendChild(oList);
	var fShow = function ()
	{
		oList.selectedIndex = parseInt(oIndex.value, 10);
		oList.style.display = '';
		oList.focus();
	};
	var fPick = function ()
	{
		var nIndex = oList.selectedIndex;
		oList.style.display = 'none';
		if (0 > nIndex || String(nIndex) == oIndex.value) return;
		oIndex.value = String(nIndex);
		oText.value = oList.options[nIndex].text;
		oText.title = oList.options[nIndex].value;
		if (null != oText.onchange) oText.onchange();
		if (oText.getAttribute('onresult')) new Function(oText.getAttribute('onresult')).call(oText);
		if ('1' == oText.getAttribute('AutoPostBack')) __doPostBack(oText.name, '');
	};
	oImg.onclick = fShow;
	if (oText.readOnly && null == oText.onclick) oText.onclick = fShow;
	if (!oText.readOnly && null == oText.onkeyup)
	{
		// 可编辑时按输入的文本同步选中项
		oText.onkeyup = function ()
		{
			oIndex.value = '-1';
			for (var j = 0; j < oList.options.length; j++) if (oList.options[j].text == oText.value) oIndex.value = String(j);
		};
	}
	oList.onclick = fPick;
	oList.onkeydown = function () { if (13 == event.keyCode) { fPick(); return false; } };
	oList.onblur = function () { oList.style.display = 'none'; };
}
