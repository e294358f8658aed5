/*
 * Lists materials in a grid and opens the edit page for a chosen row. The filter for each bind
 * joins the incoming SQLFilter with either a new query from the hidden field or the last stored
 * query. Row binding turns IDs into names and adds the unit to the price. Edit checks the record
 * out before transferring, view transfers without a checkout, and delete removes the record and
 * rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using  torreto.IxveTia;
using torreto.IxveTia.Web.UI;

namespace torreto.Material
{
	/// <summary>
	/// 材料资料列表界面
	/// </summary>
	public class FM_MaterialList : TORRETOListPage
	{
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1;
		//按钮定义
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonAdd TORRETOButtonAdd1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonEdit TORRETOButtonEdit1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonView TORRETOButtonView1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonDelete TORRETOButtonDelete1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonQuery TORRETOButtonQuery1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonExit TORRETOButtonExit1;

		protected System.Web.UI.HtmlControls.HtmlInputHidden tb_QueryFilterString;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETODataGrid dg_MaterialList;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonPrint TORRETOButtonPrint1;

		CMaterialOperate MaterialOperate;

		private void Page_Load(object sender, System.EventArgs e)
		{
			BoundColumn dcColumn = null;
						
			this.MaterialOperate = new CMaterialOperate(this.ConnectString, this.ConnectType, this.DbmsType);
			if ( !this.IsPostBack )
			{
				//格式化购价
				dcColumn = (BoundColumn)this.dg_MaterialList.Columns[3];
				// Column indices 3 and 6 must match the grid layout. The formats are set only on
				// the first load.
				dcColumn.DataFormatString = "{0:" + TORRETOAppInfo.PriceFormat + "}";
				//格式化提料需量
				dcColumn = (BoundColumn)this.dg_MaterialList.Columns[6];
				dcColumn.DataFormatString = "{0:" + TORRETOAppInfo.IntQuantityFormat + "}";
				this.PageTitle = this.TORRETOLabelTitle1.Text;
				this.DataGridBind();
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.TORRETOButtonEdit1.Click += new System.EventHandler(this.TORRETOButtonEdit1_Click);
			this.TORRETOButtonView1.Click += new System.EventHandler(this.TORRETOButtonView1_Click);
			this.TORRETOButtonDelete1.Click += new System.EventHandler(this.TORRETOButtonDelete1_Click);
			this.dg_MaterialList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_MaterialList_ItemDataBound);
			this.tb_QueryFilterString.ServerChange += new System.EventHandler(this.tb_QueryFilterString_ServerChange);
			this.DataGridOfPage = this.dg_MaterialList;
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Example: SQLFilter "A" with a new query "B" gives "A and B" and stores B in SQLQueryStr.
		/// A later bind with no new query again uses "A and B". With neither, the query is just
		/// SQLFilter or empty.
		/// </summary>
		public override void DataGridBind()
		{
			string sSql = String.Empty;
			string sFilter = String.Empty;
			string sQueryFilterString = string.Empty;
			DataTable objRecordSet = null;

			sQueryFilterString = this.tb_QueryFilterString.Value;
			sFilter = this.MaterialOperate.GetQueryFilterString(sQueryFilterString);

			//取部件带外界传过来的过滤条件
			if ( null != this.SQLFilter && string.Empty != this.SQLFilter ) 
			{
				sSql = this.SQLFilter;
			}
	
			//最高优先级是进行查询操作得到的查询条件
			if ( null != sFilter && string.Empty != sFilter )
			{
				if ( string.Empty != sSql )
				{
					sSql += " and ";
				}

				sSql += sFilter;

				this.SQLQueryStr = sFilter;
			}
				//如果没有,如果有上次查询的条件则重复使用该条件
			else if ( null != this.SQLQueryStr && string.Empty != this.SQLQueryStr )
			{
				if ( string.Empty != sSql )
				{
					sSql += " and ";
				}
	
				sSql += this.SQLQueryStr;
			}

			if( this.MaterialOperate.GetMaterialRecordSet(sSql, ref objRecordSet) )
			{
				this.dg_MaterialList.DataSource = objRecordSet;
				this.dg_MaterialList.DataBind();
			}
			else
			{
				this.MessageBox(MaterialOperate.LastError);
			}
		}

		/// <summary>
		/// ItemIndex is -1 for header and footer rows. "&amp;nbsp;" is how an empty bound cell
		/// renders, so it marks a missing value. When a lookup fails, the cell keeps its raw ID.
		/// </summary>
		private void dg_MaterialList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			string sType   = string.Empty;
			string sName   = string.Empty;
			string sTemp   = string.Empty;
			if (  e.Item.ItemIndex == -1 ) 
			{
				return;
			}
			//购价后附加单位名称
			sName = e.Item.Cells[3].Text;
			if ( "&nbsp;" != sName )
			{
				sTemp = e.Item.Cells[9].Text;
				if ( this.MaterialOperate.GetUnitNameByID ( sTemp, ref sType )) 
				{
					// The unit name comes from cell 9 and is appended with no separator.
					sName += sType;
					e.Item.Cells[3].Text = sName;
				}
			}
			//材料类型ID改为显示材料类型名称
			sTemp = e.Item.Cells[0].Text;
			if ( "&nbsp;" != sTemp && this.MaterialOperate.GetMaterialTypeNameByID ( sTemp, ref sType ) ) 
			{
				e.Item.Cells[0].Text = sType;
			}

			//是否能被拆分
			if ( "1" == e.Item.Cells[4].Text )
			{
				e.Item.Cells[4].Text = "是";
			}
			else 
			{
				e.Item.Cells[4].Text = "&nbsp;";
			}
			//父件材料改为显示父件名称
			sTemp = e.Item.Cells[5].Text;
			if ( "&nbsp;" != sTemp &&  this.MaterialOperate.GetMaterialNameByID ( sTemp, ref sType ) ) 
			{
				e.Item.Cells[5].Text = sType;
			}


			//所有者ID改为显示所有者名称
			sTemp = e.Item.Cells[8].Text;
			if( "&nbsp;" != sTemp && this.MaterialOperate.GetEmployeeNameByID( sTemp, ref sName) )
			{
				e.Item.Cells[8].Text = sName;
			}
		}

		#region 按钮响应代码
		
		//选中记录并进行编辑
		private void TORRETOButtonEdit1_Click(object sender, System.EventArgs e)
		{
			// Cell 1 holds the material ID. The record must be checked out before the transfer,
			// and the edit page's Back handler checks it in again.
			int iSelectIndex = -1;
			string sMaterialID = String.Empty;
			bool sResult = false;

			//得到选中的记录框的索引
			iSelectIndex = this.dg_MaterialList.SelectedIndex;
			if ( -1 == iSelectIndex )
			{
				MessageBox("请选择要修改的材料记录");
				return;
			}
			//从选中记录中得到要修改的记录的ID值
			sMaterialID = this.dg_MaterialList.Items[iSelectIndex].Cells[1].Text;
			//先检查这个记录能否修改，如果返回false 表示无法修改
			sResult = this.MaterialOperate.CheckOutMaterial ( sMaterialID );
			if ( !sResult )
			{
				MessageBox ( this.MaterialOperate.LastError );
				return;
			}
			//把如上编辑一条记录所必须的信息保存在SavedParams对象中
			this.SetParam ( "asID",sMaterialID );
			//导向到编辑页面,在编辑页只要从SavedParams对象中拿出如上编辑一条记录所必须的信息即可
			this.Transfer ( "FM_MaterialEdit.aspx" );		
		}

		/// <summary>
		/// Opens the same edit page without a checkout.
		/// </summary>
		private void TORRETOButtonView1_Click(object sender, System.EventArgs e)
		{
			int iSelectIndex = -1;
			string sMaterialID = String.Empty;
			
			iSelectIndex = this.dg_MaterialList.SelectedIndex;
			if ( -1 == iSelectIndex )
			{
				MessageBox("请选择要查看的材料记录");
				return;
			}
			sMaterialID = this.dg_MaterialList.Items[iSelectIndex].Cells[1].Text;
			//把如上编辑一条记录所必须的信息保存在SavedParams对象中
			this.SetParam ( "asID", sMaterialID );
			//导向到编辑页面,在编辑页只要从SavedParams对象中拿出如上编辑一条记录所必须的信息即可
			this.Transfer ( "FM_MaterialEdit.aspx" );		
		}
		
		//选中记录并进行删除
		private void TORRETOButtonDelete1_Click(object sender, System.EventArgs e)
		{
			int iSelectIndex = -1;
			string sMaterialID = String.Empty;
			bool sResult = false;

			//得到选中的记录框的索引
			iSelectIndex = this.dg_MaterialList.SelectedIndex;
			if ( -1 == iSelectIndex )
			{
				MessageBox("请选择要删除的材料记录");
				return;
			}
			//从选中记录中得到要删除的记录的ID值
			sMaterialID = this.dg_MaterialList.Items[iSelectIndex].Cells[1].Text;
			//删除该材料记录
			sResult = this.MaterialOperate.DeleteMaterial ( sMaterialID );
			if ( false == sResult )
			{
				MessageBox ( this.MaterialOperate.LastError );
				return;
			}
			//调用DataGridBind()方法重新显示
			this.DataGridBind();
		}

		/// <summary>
		/// Rebinds when the hidden filter changes; DataGridBind reads the new value from the same
		/// field.
		/// </summary>
		private void tb_QueryFilterString_ServerChange(object sender, System.EventArgs e)
		{
			this.DataGridBind();
		}
		#endregion
	}
}
