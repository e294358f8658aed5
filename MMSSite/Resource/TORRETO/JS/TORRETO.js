// TORRETO.js: TORRETOPage 每页引用的客户端公用函数 (窗口、必输项、文本框、帮助、查询、删除确认)
// 面向 Internet Explorer (showModalDialog, document.all)

// 在新窗口中打开页面; bMenu 显示菜单栏和工具栏, bScrollbar 允许滚动, 宽高为0时占满屏幕
function OpenWebForm(sUrl, bMenu, bScrollbar, nWidth, nHeight)
{
	var sFeature = 'resizable=yes,status=yes,menubar=' + (bMenu ? 'yes' : 'no') + ',toolbar=' + (bMenu ? 'yes' : 'no')
		+ ',scrollbars=' + ((bMenu || bScrollbar) ? 'yes' : 'no');

	nWidth = (0 < nWidth) ? nWidth : screen.availWidth - 10;
	nHeight = (0 < nHeight) ? nHeight : screen.availHeight - 60;
	sFeature += ',width=' + nWidth + ',height=' + nHeight
		+ ',left=' + Math.floor((screen.availWidth - nWidth) / 2) + ',top=' + Math.floor((screen.availHeight - nHeight) / 3);
	return window.open(sUrl, '_blank', sFeature);
}

// 关闭当前窗口
function CloseWebForm()
{
	window.close();
}

// 模态页面载入后把焦点放在第一个可输入的文本框上
function LockFocus()
{
	var aInput = document.getElementsByTagName('INPUT');

	for (var i = 0; i < aInput.length; i++)
	{
		if ('text' == aInput[i].type && !aInput[i].disabled && !aInput[i].readOnly)
		{
			try { aInput[i].focus(); } catch (e) {}
			return;
		}
	}
}

// 右键菜单: 每项为 'NULL'(分隔线) 或 onclick 脚本 + '">' + 显示文字
function DrawMouseRightButtonUpMenu(aItem)
{
	var sHtml = '<div id="RightMouseMenu" style="position:absolute;visibility:hidden;z-index:2000;width:100px;background-color:#FFFFFF;border:1px solid #808080">';

	for (var i = 0; i < aItem.length; i++)
	{
		sHtml += ('NULL' == aItem[i]) ? '<hr>' : '<div style="cursor:hand" onmouseover="this.style.backgroundColor=\'#CCCCCC\'" onmouseout="this.style.backgroundColor=\'\'" onclick="' + aItem[i] + '</div>';
	}
	document.write(sHtml + '</div>');
	document.oncontextmenu = function ()
	{
		var oMenu = document.all('RightMouseMenu');
		oMenu.style.left = (event.clientX + document.body.scrollLeft) + 'px';
		oMenu.style.top = (event.clientY + document.body.scrollTop) + 'px';
		oMenu.style.visibility = 'visible';
		return false;
	};
	document.onclick = function () { document.all('RightMouseMenu').style.visibility = 'hidden'; };
}

// 分页输入框: 回车或改变时把页码(从0起)回发给数据网格, 参数为 "ChangePageIndex:" + 页码
function ChangeDataGridPageIndex(sGridID, nPageIndex)
{
	if (window.event && 'keypress' == event.type)
	{
		if (13 != event.keyCode) return;
		event.returnValue = false;
	}
	if (isNaN(nPageIndex) || 0 > nPageIndex || 'function' != typeof(__doPostBack)) return;
	__doPostBack(sGridID, 'ChangePageIndex:' + nPageIndex);
}

// 登记必输控件的ID到隐藏域 __MustInput_Control
function AddMustInput(sID)
{
	var oMust = document.all('__MustInput_Control');

	if (null != oMust && 0 > (',' + oMust.value).indexOf(',' + sID + ','))
	{
		oMust.value += sID + ',';
	}
}

// 检查登记的必输控件, 有空的则提示并定位, 返回 false
function CheckMustInput()
{
	var oMust = document.all('__MustInput_Control');
	var aID = (null == oMust) ? [] : oMust.value.split(',');
	var oInput = null;

	for (var i = 0; i < aID.length; i++)
	{
		oInput = ('' == aID[i]) ? null : document.all(aID[i]);
		if (null != oInput && '' == oInput.value.replace(/^\s+|\s+$/g, ''))
		{
			alert('请输入必须输入的项目');
			try { oInput.focus(); } catch (e) {}
			return false;
		}
	}
	return true;
}

// 文本框获得焦点: 记录为最后输入的文本框并选中内容
function TORRETOTextBoxFocus()
{
	var oBox = window.event ? event.srcElement : null;

	if (null == oBox) return;
	sLastInputTORRETOTextBox = oBox.id;
	if (!oBox.readOnly) oBox.select();
}

// 百分比文本框获得焦点: 去掉百分号
function TORRETOTextBoxPercentFocus()
{
	var oBox = window.event ? event.srcElement : null;

	if (null != oBox && !oBox.readOnly) oBox.value = oBox.value.replace('%', '');
}

// 按 DataType、RegularExpress、MinValue、MaxValue、maxLength 属性检查输入, 不合格时提示并返回 false
function TORRETOTextBoxRegularCheck(oBox)
{
	var sValue = oBox.value, sType = oBox.getAttribute('DataType'), sRegular = oBox.getAttribute('RegularExpress');
	var sMin = oBox.getAttribute('MinValue'), sMax = oBox.getAttribute('MaxValue'), nMaxLength = parseInt(oBox.getAttribute('maxLength'), 10);
	var sError = '';

	if (oBox.readOnly || '' == sValue) return true;
	if (/^(Integer|IntQuantity)$/.test(sType) && !/^[-+]?\d+$/.test(sValue)) sError = '请输入整数';
	else if (/^(Decimal|Numeric|Percent|Quantity|Price|Money|Exchange)$/.test(sType) && isNaN(Number(sValue.replace('%', '')))) sError = '请输入数字';
	else if (/^(Date|DateTime)$/.test(sType) && isNaN(Date.parse(sValue.replace(/-/g, '/')))) sError = '请输入正确的日期,格式为yyyy-mm-dd';
	else if (sRegular && !new RegExp('^(' + sRegular + ')$').test(sValue)) sError = '输入的格式不正确';
	else if (sMin && Number(sValue) < Number(sMin)) sError = '输入值不能小于' + sMin;
	else if (sMax && Number(sValue) > Number(sMax)) sError = '输入值不能大于' + sMax;
	else if (0 < nMaxLength && sValue.length > nMaxLength) sError = '输入内容不能超过' + nMaxLength + '个字符';
	if ('' == sError) return true;
	alert(sError);
	try { oBox.focus(); } catch (e) {}
	return false;
}

// 文本框中回车跳到下一个输入项 (多行文本框除外), 也避免回车提交表单
function TORRETOTextBoxKeyDown(sID)
{
	var oBox = document.all(sID);

	if (13 == event.keyCode && null != oBox && 'TEXTAREA' != oBox.tagName) event.keyCode = 9;
}

// 日期帮助按钮: 输入日期写回文本框
function DateSelect(sID)
{
	var oBox = document.all(sID), dtNow = new Date();
	var sDate = window.prompt('请输入日期(yyyy-mm-dd)', ('' != oBox.value) ? oBox.value : dtNow.getFullYear() + '-' + (dtNow.getMonth() + 1) + '-' + dtNow.getDate());

	if (null != sDate)
	{
		oBox.value = sDate;
		TORRETOTextBoxRegularCheck(oBox);
	}
}

// 帮助文本框: 以模态窗口打开 TORRETOHelp.aspx, 返回 "编码\t名称" (多选时以逗号分隔);
// 编码写入隐藏域 __<ID>_State, 文本框按 DisplayField 显示编码或名称, 名称写入 NameTextBox
function TORRETOTextBoxHelp(sID, sNameTextBox)
{
	var oBox = document.all(sID), oCode = document.all('__' + sID + '_State');
	var aParam = ['TableName', 'asTableName', 'IDField', 'asIDField', 'NameField', 'asNameField', 'SqlFilter', 'asSql', 'SqlString', 'asSqlString', 'MultiSelect', 'asMultiSelect'];
	var sUrl = sRaldeDexUrl + 'TORRETOHelp.aspx?', vReturn = null, aReturn = null;

	for (var i = 0; i < aParam.length; i += 2)
	{
		sUrl += ((0 < i) ? '&' : '') + aParam[i + 1] + '=' + encodeURIComponent(oBox.getAttribute(aParam[i]) || '');
	}
	vReturn = window.showModalDialog(sUrl, window, 'dialogWidth:460px;dialogHeight:480px;center:yes;help:no;status:no');
	if (null == vReturn) return;
	aReturn = String(vReturn).split('\t');
	if (null != oCode) oCode.value = aReturn[0];
	oBox.value = ('id' == oBox.getAttribute('DisplayField')) ? aReturn[0] : aReturn[1];
	if ('' != sNameTextBox && null != document.all(sNameTextBox)) document.all(sNameTextBox).value = aReturn[1];
}

// 删除(激活)确认; 给出数据网格ID时, 未选择行则提示并返回 false
function IsDelete(sMessage, sGridID)
{
	var oRow = (null == sGridID) ? null : document.all(sGridID + '_tb_selectedrow');

	if (null != oRow && 0 > parseInt(oRow.value, 10))
	{
		alert('请先选择要删除的记录');
		return false;
	}
	return window.confirm(sMessage);
}

// 查询按钮: 以模态窗口打开查询页 (按钮属性 QueryPage, 缺省为本页名中 List 换成 Query, 如 FM_OriginalList.aspx -> FM_OriginalQuery.aspx),
// 把返回的以 Tab 分隔的条件写入 tb_QueryFilterString; 取消时返回 false 不提交
function DoQuery()
{
	var oButton = window.event ? event.srcElement : null;
	var sPage = (null != oButton && oButton.getAttribute('QueryPage')) || sTORRETOPageName.replace(/List\.aspx$/i, '.aspx').replace(/\.aspx$/i, 'Query.aspx');
	var vReturn = window.showModalDialog(sPage, window, 'dialogWidth:520px;dialogHeight:400px;center:yes;help:no;status:no');

	if (null == vReturn) return false;
	if (null != document.all('tb_QueryFilterString')) document.all('tb_QueryFilterString').value = vReturn;
	return true;
}

// 查询确定: 帮助页返回选中行的 "编码\t名称"; 查询页按页面顺序返回各输入项的值, 以 Tab 分隔
// (帮助文本框取隐藏域中的编码, 下拉框取值, 复选框选中为 '1' 否则为空, 第一项空时为 '%')
function OkQuery()
{
	var aValue = [], aName = [], aItem = null, oInput = null, oRow = null, nSelected = -1, nItem = 0;

	if (window.event) event.returnValue = false;
	if ('torretohelp.aspx' == sTORRETOPageName.toLowerCase())
	{
		oRow = document.all('TORRETODataGrid1_tb_selectedrow');
		nSelected = (null == oRow) ? -1 : parseInt(oRow.value, 10);
		aItem = document.all('TORRETODataGrid1').getElementsByTagName('TR');
		for (var i = 0; i < aItem.length; i++)
		{
			if (null == aItem[i].getAttribute('code')) continue;
			oInput = aItem[i].getElementsByTagName('INPUT')[0];
			if ((nItem++ == nSelected) || (null != oInput && oInput.checked))
			{
				aValue[aValue.length] = aItem[i].getAttribute('code');
				aName[aName.length] = aItem[i].cells[aItem[i].cells.length - 1].innerText;
			}
		}
		if (0 == aValue.length)
		{
			alert('请选择记录');
			return;
		}
		window.returnValue = aValue.join(',') + '\t' + aName.join(',');
	}
	else
	{
		aItem = document.getElementsByTagName('INPUT');
		for (var i = 0; i < aItem.length; i++)
		{
			oInput = aItem[i];
			if ('checkbox' == oInput.type) aValue[aValue.length] = oInput.checked ? '1' : '';
			else if ('text' != oInput.type) continue;
			else if (null != document.all('__' + oInput.id + '_State')) aValue[aValue.length] = document.all('__' + oInput.id + '_State').value;
			else if (null != document.all('__' + oInput.id + '_SelectedIndex_State')) aValue[aValue.length] = oInput.title;
			else aValue[aValue.length] = oInput.value;
		}
		// 第一项是编码的 like 条件, 空时为 '%' (全部)
		if ('' == aValue[0]) aValue[0] = '%';
		window.returnValue = aValue.join('\t');
	}
	window.close();
}

// 查询取消: 不返回值关闭窗口
function CancelQuery()
{
	if (window.event) event.returnValue = false;
	window.close();
}

// 帮助页多选: 复选框选中的行加亮
function SetItemToHidden(nIndex, sCheckBoxID)
{
	var oCheck = document.all(sCheckBoxID), oRow = oCheck;

	while (null != oRow && 'TR' != oRow.tagName) oRow = oRow.parentElement;
	if (null != oRow) oRow.style.backgroundColor = oCheck.checked ? 'CornflowerBlue' : '';
}

// 按钮提交后等待: 鼠标变为等待形状
function LockScreenToWait()
{
	document.body.style.cursor = 'wait';
}
