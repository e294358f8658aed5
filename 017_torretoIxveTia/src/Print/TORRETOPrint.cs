using System;
using System.Text;
using System.Web;
using torreto.IxveTia.Web.UI.WebControl;

namespace torreto.IxveTia.Print
{
	/// <summary>
	/// 打印: 把数据表格的可见列转为打印数据(HTML表格),由客户端OBJPrint打印
	/// </summary>
	public class TORRETOPrint
	{
		private string _sTitle = string.Empty;

		/// <summary>
		/// 打印标题
		/// </summary>
		public string Title
		{
			set { this._sTitle = value; }
		}

		public TORRETOPrint()
		{
		}

		/// <summary>
		/// 生成数据表格的打印数据
		/// </summary>
		/// <param name="dgPrint">要打印的数据表格</param>
		/// <returns>打印数据</returns>
		public string PrintDataGrid(TORRETODataGrid dgPrint)
		{
			int i = 0;
			StringBuilder sbPrint = new StringBuilder();

			sbPrint.Append("<h3 align=\"center\">" + HttpUtility.HtmlEncode(_sTitle) + "</h3>");
			sbPrint.Append("<table border=\"1\" cellspacing=\"0\" cellpadding=\"2\" width=\"100%\"><tr>");
			for (i = 0; i < dgPrint.Columns.Count; i++)
			{
				if (dgPrint.Columns[i].Visible)
				{
					sbPrint.Append("<th>" + dgPrint.Columns[i].HeaderText + "</th>");
				}
			}
			sbPrint.Append("</tr>");
			foreach (System.Web.UI.WebControls.DataGridItem dgItem in dgPrint.Items)
			{
				sbPrint.Append("<tr>");
				for (i = 0; i < dgPrint.Columns.Count; i++)
				{
					if (dgPrint.Columns[i].Visible)
					{
						sbPrint.Append("<td>" + dgItem.Cells[i].Text + "</td>");
					}
				}
				sbPrint.Append("</tr>");
			}
			sbPrint.Append("</table>");
			return sbPrint.ToString();
		}
	}
}
