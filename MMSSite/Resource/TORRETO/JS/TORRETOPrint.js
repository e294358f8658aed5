// TORRETOPrint.js: 打印
// 服务器把数据网格的打印数据(HTML)放在隐藏域 __PrintData__State 中, 并调用 OBJPrint()

// 在新窗口中显示 __PrintData__State 的内容并打印
function OBJPrint()
{
	var oData = document.all('__PrintData__State'), oWindow = null;

	if (null == oData) return;
	oWindow = window.open('', '_blank', 'menubar=yes,scrollbars=yes,resizable=yes');
	oWindow.document.write('<html><head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>' + document.title + '</title></head><body>' + oData.value + '</body></html>');
	oWindow.document.close();
	oWindow.print();
}

// 打印按钮(不回发时): 打印当前页面
function Print()
{
	window.print();
}
