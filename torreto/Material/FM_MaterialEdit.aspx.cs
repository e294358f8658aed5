/*
 * Edits a single material record, with one form serving add, edit and view modes. On the first
 * request, InitPage fills the type and unit combo boxes and then lays out the form according to
 * the base page's OpenType. Saving copies the control values into an st_MaterialInfo, checks the
 * parent and quantity pair and the price and unit pair, and for metal types checks that the chosen
 * units are related. It then saves and either returns to the back page or resets the form for
 * another entry. EnableControls ties which fields are enabled and required to whether the selected
 * type is metal; the split checkbox and the parent lookup button adjust the same fields.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using torreto.IxveTia;
using torreto.IxveTia.Web.UI;

namespace torreto.Material
{
	/// <summary>
	/// 材料编辑界面
	/// </summary>
	public class FM_MaterialEdit : TORRETOEditPage
	{
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1;
		//按钮定义
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonOk TORRETOButtonOk1;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonBack TORRETOButtonBack1;

		//区域“材料编辑区” 
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_ID;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_ID;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Name;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Name;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Memo;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxMultiLine tb_Memo;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Owner;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Owner;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_RecordTime;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_RecordTime;

		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Type;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox ddl_Type;
		//TORRETOCheckBox 客户端不等于服务器端
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOCheckBox cb_Continue;

		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Picture;
		protected HtmlInputFile objPicture;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_PicturePreView;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOImage img_PicturePreView;

		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Price;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Price;

		protected torreto.IxveTia.Web.UI.WebControl.TORRETOCheckBox cb_IsCanSplit;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_ParentMaterialID;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBoxHelp tb_ParentMaterialID;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_NeedNum;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_NeedNum;

		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel TORRETOLabel2;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Spec;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Spec;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_SpecUnit;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_PriceUnit;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox ddl_SpecUnit;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox ddl_PriceUnit;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_StandardUnit;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox ddl_StandardUnit;
		protected HtmlInputButton bt_getparentMaterialinfo;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_FetchUnit;
		protected torreto.IxveTia.Web.UI.WebControl.TORRETOComboBox ddl_FetchUnit;

		/// <summary>
		/// Shared by every handler. It is rebuilt in Page_Load on each request, postbacks included,
		/// because the page object does not survive between requests and Load runs before control
		/// postback events.
		/// </summary>
		CMaterialOperate MaterialOperate;
		private void Page_Load(object sender, System.EventArgs e)
		{
			this.MaterialOperate = new CMaterialOperate(this.ConnectString, this.ConnectType, this.DbmsType);
			// InitPage runs only on the first request, because SetAddUI and SetEditUI would
			// overwrite the values a user posted back.
			if ( !this.IsPostBack )
			{
				this.InitPage();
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
			this.TORRETOButtonOk1.Click += new System.EventHandler(this.TORRETOButtonOk1_Click);
			this.TORRETOButtonBack1.Click += new System.EventHandler(this.TORRETOButtonBack1_Click);
			this.ddl_Type.DataChanged += new System.EventHandler(this.ddl_Type_DataChanged);
			this.cb_IsCanSplit.CheckedChanged += new System.EventHandler(this.cb_IsCanSplit_CheckedChanged);
			this.bt_getparentMaterialinfo.ServerClick += new System.EventHandler(this.bt_getparentMaterialinfo_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Order matters here. The type combo is filled before SetAddUI or SetEditUI pass
		/// ddl_Type.Value to EnableControls, and the unit combos are filled before SetEditUI
		/// assigns their values.
		/// </summary>
		private void InitPage()
		{
			string sID = String.Empty;

			this.MaterialOperate.SetMaterialTypeToComboBox(this.ddl_Type);
			// Default preview image; SetEditUI replaces it only when the record has a non-empty
			// picture URL.
			img_PicturePreView.ImageUrl = "~/Data/Picture/default.bmp";
			//根据数据库的记录填充ComboBox
			FillComboBoxData();
			
			// OpenType is compared in lower case, so "Edit" matches "edit"; any value other than
			// add, edit or view falls back to the add layout.
			switch(OpenType.ToLower())
			{
				case "add":
					SetAddUI();
					break;
				case "edit":
					sID = GetParam("asID");
					SetEditUI(sID);
					break;
				// View loads the record exactly as edit does; the only extra step here is
				// disabling the file input.
				case "view":
					sID = GetParam("asID");
					SetEditUI(sID);
					objPicture.Disabled = true;
					break;
				default:
					SetAddUI();
					break;
			}
		}

		/// <summary>
		/// Also called after a save when the continue box is ticked. It blanks the entry fields but
		/// leaves ddl_Type unchanged, so EnableControls reapplies the previous type's enabled and
		/// required states. The owner is stamped as the current employee and the record time as
		/// local now in yyyy-MM-dd HH:mm:ss.
		/// </summary>
		public void SetAddUI()
		{
			this.tb_ID.Text = String.Empty;
			this.tb_Name.Text = String.Empty;
			this.tb_Spec.Text = String.Empty;
			this.ddl_SpecUnit.Value = String.Empty;
			this.tb_Price.Text = String.Empty;
			this.ddl_PriceUnit.Value = String.Empty;
			this.ddl_StandardUnit.Value = String.Empty;
			this.ddl_FetchUnit.Value = String.Empty;
			this.tb_ParentMaterialID.Code = String.Empty;
			this.tb_ParentMaterialID.Text = String.Empty;
			this.tb_NeedNum.Text = String.Empty;
			this.tb_Memo.Text = String.Empty;
			
			this.tb_Owner.Code = TORRETOAppInfo.EmployeeID;
			this.tb_Owner.Text = TORRETOAppInfo.EmployeeName;
			this.tb_RecordTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			//处理ComboBox控件的联动关系
			EnableControls(this.ddl_Type.Value);
			this.tb_ID.SetFocus();
		}

		/// <summary>
		/// Fills the form from the record with ID sID. If the lookup fails, only LastError is shown
		/// and the form keeps the blanks and defaults set by InitPage.
		/// </summary>
		public void SetEditUI(string sID)
		{
			string sName = string.Empty;
			st_MaterialInfo MaterialInfo;

			MaterialInfo = new st_MaterialInfo();
			if(MaterialOperate.GetMaterialInfoByID(sID, ref MaterialInfo))
			{
				this.tb_ID.Text = MaterialInfo.sID;
				this.tb_Name.Text = MaterialInfo.sName;
				this.ddl_Type.Value = MaterialInfo.sTypeID;
				this.tb_Spec.Text = MaterialInfo.sSpec;
				this.ddl_SpecUnit.Value = MaterialInfo.sSpecUnit;
				this.tb_Price.Text = MaterialInfo.sPrice;
				this.ddl_PriceUnit.Value = MaterialInfo.sPriceUnit;
				this.ddl_StandardUnit.Value = MaterialInfo.sStandardUnit;
				this.ddl_FetchUnit.Value = MaterialInfo.sFetchUnit;
				if(MaterialInfo.sPictureUrl != null && string.Empty != MaterialInfo.sPictureUrl)
				{
					this.img_PicturePreView.ImageUrl = MaterialInfo.sPictureUrl;
				}
				
				// The split value is set before EnableControls, so a non-metal type then resets it
				// to "0" and blanks the spec, price and unit values just loaded. The parent and
				// need quantity are filled afterwards, so they still show stored values while
				// disabled.
				this.cb_IsCanSplit.Value = MaterialInfo.sIsCanSplit;
				//处理ComboBox控件的联动关系
				EnableControls(this.ddl_Type.Value);
				//材料只能是父子共存的,如果材料参却只能做成子件（即停用的方式）
				if(( "1" == MaterialInfo.sIsCanSplit ))
				{
					// When the stored record is splittable ("1"), the parent, need quantity and
					// split checkbox are locked. This test reads MaterialInfo, not the control
					// that EnableControls may have reset.
					this.tb_ParentMaterialID.Enabled = false;
					this.tb_NeedNum.Enabled=false;
					this.cb_IsCanSplit.Enabled = false;
				}
				// The parent code and name are set only when the name lookup succeeds; otherwise
				// the parent field stays as it was.
				if ( MaterialOperate.GetMaterialNameByID ( MaterialInfo.sParentMaterialID , ref sName ) )
				{
					this.tb_ParentMaterialID.Code = MaterialInfo.sParentMaterialID;
					this.tb_ParentMaterialID.Text = new torreto.IxveTia.Data.DB.WTCDBConvert().ToHtmlDecodeString(sName);
				}
				this.tb_NeedNum.Text = MaterialInfo.sNeedNum;
				this.tb_Memo.Text = MaterialInfo.sMemo;
				//修改所有者名称
				if ( this.MaterialOperate.GetEmployeeNameByID ( MaterialInfo.sOwnerID , ref sName ) )
				{
					// The owner is replaced only when the employee lookup succeeds; otherwise it
					// keeps whatever the control already held.
					this.tb_Owner.Code = MaterialInfo.sOwnerID;
					this.tb_Owner.Text = sName;
				}
				this.tb_RecordTime.Text = MaterialInfo.sRecordTime;
			}
			else
			{
				this.MessageBox(MaterialOperate.LastError);
			}
		}

		/// <summary>
		/// Builds the record from the controls, runs the validations in order and stops at the
		/// first failure with a message. Only when every check passes does it reach
		/// SaveMaterialInfo.
		/// </summary>
		private void TORRETOButtonOk1_Click(object sender, System.EventArgs e)
		{
			string sURL = String.Empty;
			bool bReturn = false;
			st_MaterialInfo MaterialInfo;
			//计量单位用来检测该材料所选的单位是否已经建立了关系
			DataTable UnitStandardRecordSet = null;
			DataTable UnitBaseSpecRecordSet = null;
			DataTable UnitBasePriceRecordSet = null;
			DataTable UnitBaseFetchRecordSet = null;
			MaterialInfo = new st_MaterialInfo();
			MaterialInfo.sID = this.tb_ID.Value;
			MaterialInfo.sName = this.tb_Name.Value;
			MaterialInfo.sTypeID = this.ddl_Type.Value;
			MaterialInfo.sSpec = this.tb_Spec.Value;
			MaterialInfo.sSpecUnit = this.ddl_SpecUnit.Value;
			MaterialInfo.sPrice = this.tb_Price.Value;
			MaterialInfo.sPriceUnit = this.ddl_PriceUnit.Value;
			MaterialInfo.sStandardUnit = this.ddl_StandardUnit.Value;
			MaterialInfo.sFetchUnit = this.ddl_FetchUnit.Value;
			// HtmlInputFile.Value is the file name posted by the browser; the control itself is
			// also handed to SaveMaterialInfo.
			MaterialInfo.sPictureUrl = this.objPicture.Value;
			MaterialInfo.sIsCanSplit = this.cb_IsCanSplit.Value;
			MaterialInfo.sParentMaterialID = this.tb_ParentMaterialID.Code;
            MaterialInfo.sNeedNum = this.tb_NeedNum.Value;
			MaterialInfo.sMemo = this.tb_Memo.Value;
			MaterialInfo.sOwnerID = this.tb_Owner.Code;
			MaterialInfo.sRecordTime = this.tb_RecordTime.Value;

            // A parent requires a need quantity. For example, a parent code with a blank quantity
            // shows the prompt, focuses tb_NeedNum and skips saving.
            if ((string.Empty != MaterialInfo.sParentMaterialID) && (string.Empty == MaterialInfo.sNeedNum))
            {
                MessageBox("请输入组装需量(组装父级材料所需的该材料的数量)");
                this.tb_NeedNum.SetFocus();
                return;
            }
			// A price without a unit is rejected, but a unit without a price passes.
			if (( "" != MaterialInfo.sPrice ) && ("" == this.ddl_PriceUnit.Value ))
			{
				this.MessageBox("价格必须有单位");
				return;
			}

			//增加了单位检查功能,如果是金属材料的话
			if(MaterialOperate.IsMetalType(this.ddl_Type.Value,ref bReturn))
			{
				// The unit checks apply only to metal types. If the IsMetalType call itself
				// returns false, they are skipped and the save goes ahead.
				if(bReturn)
				{
					// Fetches the relation table for each of the four selected units in turn; any
					// failed fetch aborts with LastError.
					bReturn = MaterialOperate.GetUnitRelationByID ( this.ddl_StandardUnit.Value, ref UnitStandardRecordSet );
					if ( !bReturn )
					{
						MessageBox ( MaterialOperate.LastError );
						return;
					}

					bReturn= MaterialOperate.GetUnitRelationByID ( this.ddl_SpecUnit.Value ,ref UnitBaseSpecRecordSet );
					if ( !bReturn )
					{
						MessageBox ( MaterialOperate.LastError );
						return;
					}

					bReturn = MaterialOperate.GetUnitRelationByID ( this.ddl_PriceUnit.Value,ref UnitBasePriceRecordSet );
					if ( !bReturn )
					{
						MessageBox ( MaterialOperate.LastError );
						return;
					}

					bReturn = MaterialOperate.GetUnitRelationByID ( this.ddl_FetchUnit.Value,ref UnitBaseFetchRecordSet );
					if ( !bReturn )
					{
						MessageBox ( MaterialOperate.LastError );
						return;
					}

					// Two triples are checked: standard, spec and fetch units first, then
					// standard, spec and price units. Only the first failing triple is reported.
					bReturn = MaterialOperate.IsUnitHaveRelation ( UnitStandardRecordSet , UnitBaseSpecRecordSet, UnitBaseFetchRecordSet );
					if ( !bReturn )
					{
						MessageBox ( "标准单位、领料单位和规格单位必须要有关联" );
						return;
					}

					bReturn = MaterialOperate.IsUnitHaveRelation ( UnitStandardRecordSet , UnitBaseSpecRecordSet, UnitBasePriceRecordSet );
					if ( !bReturn )
					{
						MessageBox ( "标准单位、规格单位和价格单位必须要有关联" );
						return;
					}
				}
			}

			// OpenType is passed along with the page, the file control and the record.
			bReturn = MaterialOperate.SaveMaterialInfo( this, this.objPicture, MaterialInfo, OpenType);
			if ( !bReturn )
			{
				this.MessageBox(MaterialOperate.LastError);
				return;
			}
			else
			{
				// "0" means continue is unticked: the current SQLFilter is stored as asSql and
				// control goes to the asBackPage URL. Otherwise the form is reset for another
				// entry without leaving the page.
				if ( "0" == this.cb_Continue.Value )
				{
					this.SetParam ( "asSql", this.SQLFilter );
					sURL = this.GetParam ( "asBackPage" );
					this.Transfer ( sURL );
				}
				else
				{
					this.SetAddUI ();
				}
			}
		}

		/// <summary>
		/// In edit mode this calls CheckInMaterial for the ID in tb_ID, pairing with the
		/// CheckOutMaterial call made by the list page before it opened this page.
		/// </summary>
		private void TORRETOButtonBack1_Click(object sender, System.EventArgs e)
		{
			if ( "edit" == this.OpenType.ToLower() ) 
			{
				this.MaterialOperate.CheckInMaterial ( this.tb_ID.Text );
			}
		}

		/// <summary>
		/// Ticking the box clears and locks the parent and need quantity. Unticking only re-enables
		/// them and does not restore the cleared values.
		/// </summary>
		private void cb_IsCanSplit_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( this.cb_IsCanSplit.Checked )
			{
				this.tb_ParentMaterialID.Text = "";
				this.tb_ParentMaterialID.Code = "";
				this.tb_ParentMaterialID.Enabled = false;
				this.tb_NeedNum.Text = "";
				this.tb_NeedNum.Enabled = false;
			}
			else
			{
				this.tb_ParentMaterialID.Enabled = true;
				this.tb_NeedNum.Enabled = true;
			}
		}

		private void ddl_Type_DataChanged(object sender, System.EventArgs e)
		{
			this.EnableControls ( this.ddl_Type.Value );
		}

		/// <summary>
		/// If the IsMetalType call fails, nothing changes. For a metal type, the spec, price, unit,
		/// parent and split controls are enabled, the spec, price and unit fields are marked
		/// required, and FillComboBoxData reloads the unit lists. For any other type, those values
		/// are cleared, split is set to "0", and the controls are disabled and made optional.
		/// </summary>
		private void EnableControls( string sMaterialTypeID )
		{
			bool bReturn = false;
			bool bIsMetal = false;

			//判断材料类型是否是金属类型的
			bReturn = this.MaterialOperate.IsMetalType ( sMaterialTypeID , ref bIsMetal );
			if ( !bReturn ) 
			{
				return;
			}

			//如果是
			if ( bIsMetal )
			{
				//1.允许输入规格
				this.tb_Spec.Enabled = true;
				//2.处理单位
				this.ddl_SpecUnit.Enabled = true;
				this.tb_Price.Enabled = true;
				this.ddl_PriceUnit.Enabled = true;
				this.ddl_StandardUnit.Enabled = true;
				this.ddl_FetchUnit.Enabled = true;
				//3.是否允许指定父级材料
				this.tb_ParentMaterialID.Enabled = true;
				this.tb_NeedNum.Enabled = true;
				//4.允许设置是否允许可拆分
				this.cb_IsCanSplit.Enabled = true;
				
				//设置为必须输入
				this.lb_Spec.IsMustInput = true;
				this.tb_Spec.IsMustInput = true;
				this.lb_SpecUnit.IsMustInput = true;
				this.ddl_SpecUnit.IsMustInput = true;
				this.lb_StandardUnit.IsMustInput = true;
				this.ddl_StandardUnit.IsMustInput = true;

				this.lb_Price.IsMustInput = true;
				this.tb_Price.IsMustInput = true;
				this.lb_PriceUnit.IsMustInput = true;
				this.ddl_PriceUnit.IsMustInput = true;

				this.lb_FetchUnit.IsMustInput = true;
				this.ddl_FetchUnit.IsMustInput = true;

				//再次填充
				this.FillComboBoxData();
			}
			else //如果不是
			{
				//清空原有的数据
				this.tb_Spec.Text = "";
				// Values are cleared as well as disabled, so no spec, price or unit from an
				// earlier metal selection stays in the form.
				this.tb_Price.Text = "";
				this.ddl_SpecUnit.Value = "";
				this.ddl_PriceUnit.Value = "";
				this.ddl_StandardUnit.Value = "";
				this.ddl_FetchUnit.Value = "";
				this.tb_ParentMaterialID.Text = "";
				this.tb_ParentMaterialID.Code = "";
				this.tb_NeedNum.Text = "";
				this.cb_IsCanSplit.Value = "0";
				//1.禁止输入规格
				this.tb_Spec.Enabled = false;
				//2.处理单位
				this.ddl_SpecUnit.Enabled = false;
				this.tb_Price.Enabled = false;
				this.ddl_PriceUnit.Enabled = false;
				this.ddl_StandardUnit.Enabled = false;
				this.ddl_FetchUnit.Enabled = false;
				//3.是否允许指定父级材料
				this.tb_ParentMaterialID.Enabled = false;
				this.tb_NeedNum.Enabled = false;
				//4.禁止设置是否允许可拆分
				this.cb_IsCanSplit.Enabled = false;

				//设置为非必须输入
				this.lb_Spec.IsMustInput = false;
				this.tb_Spec.IsMustInput = false;
				this.lb_SpecUnit.IsMustInput = false;
				this.ddl_SpecUnit.IsMustInput = false;
				this.lb_StandardUnit.IsMustInput = false;
				this.ddl_StandardUnit.IsMustInput = false;

				this.lb_Price.IsMustInput = false;
				this.tb_Price.IsMustInput = false;
				this.lb_PriceUnit.IsMustInput = false;
				this.ddl_PriceUnit.IsMustInput = false;

				this.lb_FetchUnit.IsMustInput = false;
				this.ddl_FetchUnit.IsMustInput = false;
			}
		}

		/// <summary>
		/// Copies spec, price and all four units from the parent named by tb_ParentMaterialID.Code
		/// and marks them required. Enabled states are left alone, and nothing changes if the
		/// lookup fails.
		/// </summary>
		private void bt_getparentMaterialinfo_ServerClick(object sender, System.EventArgs e)
		{
			string sID = string.Empty;
			string sSpec = string.Empty;
			st_MaterialInfo MaterialInfo;

			MaterialInfo = new st_MaterialInfo();
			sID = this.tb_ParentMaterialID.Code;
			if ( this.MaterialOperate.GetMaterialInfoByID ( sID , ref MaterialInfo ) ) 
			{
				this.tb_Spec.Text = MaterialInfo.sSpec;
				this.ddl_SpecUnit.Value = MaterialInfo.sSpecUnit;
				this.tb_Price.Text = MaterialInfo.sPrice;
				this.ddl_PriceUnit.Value = MaterialInfo.sPriceUnit;
				this.ddl_StandardUnit.Value = MaterialInfo.sStandardUnit;
				this.ddl_FetchUnit.Value = MaterialInfo.sFetchUnit;
				
				//设置为必须输入
				this.lb_Spec.IsMustInput = true;
				this.tb_Spec.IsMustInput = true;
				this.lb_SpecUnit.IsMustInput = true;
				this.ddl_SpecUnit.IsMustInput = true;
				this.lb_StandardUnit.IsMustInput = true;
				this.ddl_StandardUnit.IsMustInput = true;

				this.lb_Price.IsMustInput = true;
				this.tb_Price.IsMustInput = true;
				this.lb_PriceUnit.IsMustInput = true;
				this.ddl_PriceUnit.IsMustInput = true;

				this.lb_FetchUnit.IsMustInput = true;
				this.ddl_FetchUnit.IsMustInput = true;
			}
		}

		/// <summary>
		/// Fills two pairs of unit lists. Spec and price take units of type '1' or units whose base
		/// unit is of type '1'. Standard and fetch take units that are not of type '1' and whose
		/// base unit is not of type '1'.
		/// </summary>
		private void FillComboBoxData()
		{
			string sSql = String.Empty;
			//根据数据库的记录填充ComboBox
			sSql = "select szID, szName from tblUnit where szUnitType = '1' or szBaseUnit in (select szID from tblUnit where szUnitType = '1')";
			this.MaterialOperate.SetTableDataToComboBox ( "", "szID", "szName", "", sSql , this.ddl_SpecUnit );
			this.MaterialOperate.SetTableDataToComboBox ( "", "szID", "szName", "", sSql , this.ddl_PriceUnit );
			//获得库存单位记录集
			sSql = "select szID, szName from tblUnit where szUnitType <> '1' and szBaseUnit not in (select szID from tblUnit where szUnitType = '1')";
			this.MaterialOperate.SetTableDataToComboBox ( "", "szID", "szName", "", sSql , this.ddl_StandardUnit );
			this.MaterialOperate.SetTableDataToComboBox ( "", "szID", "szName", "", sSql , this.ddl_FetchUnit );
		}
	}
}
