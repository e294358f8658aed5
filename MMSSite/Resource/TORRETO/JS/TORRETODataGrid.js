// TORRETODataGrid.js: TORRETODataGrid 的客户端选择行、回发选择行和客户端排序
// 数据行是 class 为 OtherRow 的行; 选中行的序号(当前页内从0起)写入隐藏域 <网格ID>_tb_selectedrow

// 取数据网格的数据行, 第一次调用时按服务器顺序给每行记下 ItemIndex (排序后仍用它)
function GetDataGridItems(oGrid)
{
	var aItem = [];

	for (var i = 0; i < oGrid.rows.length; i++)
	{
		if ('OtherRow' != oGrid.rows[i].className) continue;
		if (null == oGrid.rows[i].getAttribute('ItemIndex')) oGrid.rows[i].setAttribute('ItemIndex', String(aItem.length));
		aItem[aItem.length] = oGrid.rows[i];
	}
	return aItem;
}

// 客户端选择行: 记下所点数据行的序号并加亮
function ClientSelectRow(oGrid)
{
	var oRow = window.event ? event.srcElement : null, aItem = GetDataGridItems(oGrid);

	while (null != oRow && !('TR' == oRow.tagName && 'OtherRow' == oRow.className && oRow.parentElement.parentElement == oGrid)) oRow = oRow.parentElement;
	if (null == oRow) return;
	for (var i = 0; i < aItem.length; i++) aItem[i].style.backgroundColor = '';
	oRow.style.backgroundColor = 'CornflowerBlue';
	document.all(oGrid.id + '_tb_selectedrow').value = oRow.getAttribute('ItemIndex');
	oGrid.setAttribute('SelectedRow', oRow.getAttribute('ItemIndex'));
}

// 回发选择行: 把所点数据行的序号回发给数据网格
function SelectRow(oGrid)
{
	var oRow = window.event ? event.srcElement : null;

	GetDataGridItems(oGrid);
	while (null != oRow && !('TR' == oRow.tagName && 'OtherRow' == oRow.className && oRow.parentElement.parentElement == oGrid)) oRow = oRow.parentElement;
	if (null != oRow) __doPostBack(oGrid.id, oRow.getAttribute('ItemIndex'));
}

// 页面载入时加亮隐藏域(或 SelectedRow 属性)中记下的行
function InitSelectRow(oGrid)
{
	var oHidden = document.all(oGrid.id + '_tb_selectedrow'), aItem = GetDataGridItems(oGrid);
	var nRow = parseInt((null != oHidden) ? oHidden.value : oGrid.getAttribute('SelectedRow'), 10);

	if (0 <= nRow && nRow < aItem.length) aItem[nRow].style.backgroundColor = 'CornflowerBlue';
}

// 客户端排序: sColumnsType 为各可见列的类型, -1 不排序, 0 按文字, 1 按数值; 点标题排序, 再点反向
function SetDataGridSort(oGrid, sColumnsType)
{
	var aType = sColumnsType.split(','), oHeader = oGrid.rows[0];

	GetDataGridItems(oGrid);
	if ('DataGridHeader' != oHeader.className) return;
	for (var i = 0; i < aType.length && i < oHeader.cells.length; i++)
	{
		if ('-1' == aType[i] || '' == aType[i]) continue;
		oHeader.cells[i].style.cursor = 'hand';
		oHeader.cells[i].onclick = new Function('SortDataGrid(document.all("' + oGrid.id + '"), ' + i + ', ' + aType[i] + ')');
	}
}

// 按第 nCell 列排序数据行 (SetDataGridSort 设置的标题单击事件)
function SortDataGrid(oGrid, nCell, nType)
{
	var aItem = GetDataGridItems(oGrid), oHeader = oGrid.rows[0], oNext = null;
	var nOrder = ('1' == oHeader.getAttribute('SortAsc' + nCell)) ? -1 : 1;

	if (0 == aItem.length) return;
	oNext = aItem[aItem.length - 1].nextSibling;
	oHeader.setAttribute('SortAsc' + nCell, (1 == nOrder) ? '1' : '0');
	aItem.sort(function (oA, oB)
	{
		var vA = oA.cells[nCell].innerText, vB = oB.cells[nCell].innerText;
		if (1 == nType) { vA = parseFloat(vA) || 0; vB = parseFloat(vB) || 0; }
		return (vA < vB) ? -nOrder : ((vA > vB) ? nOrder : 0);
	});
	for (var i = 0; i < aItem.length; i++) aItem[i].parentElement.insertBefore(aItem[i], oNext);
}
