using System;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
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
			DataGridItem dgHeader = null;
			StringBuilder sbPrint = new StringBuilder();

			// 自动生成的列(AutoGenerateColumns)不在Columns中, 排在其后: 其表头取自表头行
			if (0 < dgPrint.Controls.Count && 0 < dgPrint.Controls[0].Controls.Count)
			{
				// The header row, when present, is the first item inside the grid's first child
				// control; it stays null if the grid has no child controls.
				dgHeader = dgPrint.Controls[0].Controls[0] as DataGridItem;
			}
			if (null != dgHeader && ListItemType.Header != dgHeader.ItemType)
			{
				dgHeader = null;
			}

			sbPrint.Append("<h3 align=\"center\">" + HttpUtility.HtmlEncode(_sTitle) + "</h3>");
			sbPrint.Append("<table border=\"1\" cellspacing=\"0\" cellpadding=\"2\" width=\"100%\"><tr>");
			// Without a header row, only declared columns get headers. Example: 3 declared columns
			// with column 1 hidden and a 5-cell header row print headers 0 and 2 from HeaderText
			// and headers 3 and 4 from the header cells.
			for (i = 0; i < (null == dgHeader ? dgPrint.Columns.Count : dgHeader.Cells.Count); i++)
			{
				if (IsPrintColumn(dgPrint, i))
				{
					sbPrint.Append("<th>" + (i < dgPrint.Columns.Count ? dgPrint.Columns[i].HeaderText : dgHeader.Cells[i].Text) + "</th>");
				}
			}
			sbPrint.Append("</tr>");
			foreach (DataGridItem dgItem in dgPrint.Items)
			{
				sbPrint.Append("<tr>");
				for (i = 0; i < dgItem.Cells.Count; i++)
				{
					if (IsPrintColumn(dgPrint, i))
					{
						sbPrint.Append("<td>" + dgItem.Cells[i].Text + "</td>");
					}
				}
				sbPrint.Append("</tr>");
			}
			sbPrint.Append("</table>");
			return sbPrint.ToString();
		}

		/// <summary>
		/// 第 i 列是否打印: 隐藏的列不打印, 自动生成的列都打印
		/// </summary>
		private bool IsPrintColumn(TORRETODataGrid dgPrint, int i)
		{
			return i >= dgPrint.Columns.Count || dgPrint.Columns[i].Visible;
		}
	}
}
