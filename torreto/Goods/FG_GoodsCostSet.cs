/*
 * Shows and edits the cost breakdown of one goods item, identified by the asID page parameter,
 * across three grids (material items, assistant items, machining items) and a column of summary
 * text boxes. Page_Load builds the CGoodsCostOperate data helper on every request, and on the
 * first request InitPage binds the grids and fills the summary boxes. The Compute and Ok handlers
 * share the same sequence: sum each grid, then CalculateGoodsCost chains those sums through the
 * summary boxes. Ok then gathers the grid rows and boxes into structures and hands them to
 * SaveAllGoodsCost in one call. Most methods locate data by fixed cell indexes, so the grid column
 * layout and this code must change together.
 */
namespace torreto.Goods
{
    using System;
    using System.Collections;
    using System.Data;
	using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using torreto.IxveTia.Web.UI;
    using torreto.IxveTia.Web.UI.WebControl;
    using torreto.IxveTia.Data;
    using torreto.IxveTia;
    using torreto.MMSBase;

    /// <summary>
    /// Edit page for a single goods item's costs; every handler relies on the GoodsCostOperate and
    /// sGoodsID fields that Page_Load sets at the start of each request.
    /// </summary>
    public class FG_GoodsCostSet : torreto.IxveTia.Web.UI.TORRETOEditPage
    {
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabelTitle TORRETOLabelTitle1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonOk TORRETOButtonOk1;
        /// <summary>
        /// These summary text boxes are both inputs and outputs: Sell, Manage, Logistics, OutWarp
        /// and TaxWarp are typed by the user, while CalculateGoodsCost overwrites Machining,
        /// Factory, AllCost, OutFactoryCost and MarketCost.
        /// </summary>
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Machining;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Factory;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Sell;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Manage;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_Logistics;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_AllCost;
        /// <summary>
        /// The selected value is the arithmetic symbol ("+", "-", "*" or "/") that
        /// CalculateGoodsCost applies between the market cost and tb_OutWarp; any other value is
        /// treated as "*".
        /// </summary>
        protected torreto.IxveTia.Web.UI.WebControl.TORRETORadioButtonList rbl_OutOperator;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_OutWarp;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_OutFactoryCost;
        /// <summary>
        /// Same role as rbl_OutOperator, but applied between the out-factory cost and tb_TaxWarp.
        /// </summary>
        protected torreto.IxveTia.Web.UI.WebControl.TORRETORadioButtonList rbl_TaxOperator;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_TaxWarp;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tb_MarketCost;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Machining;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Factory;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Sell;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Manage;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_Logistics;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_AllCost;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_OutOperator;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_OutWarp;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_OutFactoryCost;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_TaxOperator;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_TaxWarp;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOLabel lb_MarketCost;
        /// <summary>
        /// Material rows. Cells 12 to 17 hold the raw dosage, dosage unit, spec, spec unit, unit ID
        /// and price unit. Cells 5 and 7 hold the wastage and price text boxes. CalculateItemCost
        /// writes cells 6, 9 and 18.
        /// </summary>
        protected torreto.IxveTia.Web.UI.WebControl.TORRETODataGrid dg_GoodsItemCost;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETODataGrid dg_MachiningCost;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETODataGrid dg_AssistantCost;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonDataSet TORRETOButtonDataSet1;

        /// <summary>
        /// Created again in every Page_Load, so postback handlers always have an instance; after a
        /// failed call its LastError supplies the message shown to the user.
        /// </summary>
        private CGoodsCostOperate GoodsCostOperate;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonExit TORRETOButtonExit1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonCompute TORRETOButtonCompute1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonCopy TORRETOButtonCopy1;
        protected torreto.IxveTia.Web.UI.WebControl.TORRETOButtonCost TORRETOButtonCost1;

        /// <summary>
        /// Read from the asID parameter on every request rather than kept between postbacks.
        /// </summary>
        private string sGoodsID;
        /// <summary>
        /// The helper and the ID are set before the IsPostBack check, because the button handlers
        /// that run on postbacks need both.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            BoundColumn BoundColumnField = null;

            GoodsCostOperate = new CGoodsCostOperate(ConnectString, ConnectType, DbmsType);
            sGoodsID = GetParam("asID");
            if ( !IsPostBack ) 
            {
                // Format strings are set before InitPage binds the grid so the bound numbers
                // render with the application's formats; for example, a QuantityFormat of "0.00"
                // makes column 3 use "{0:0.00}".
                BoundColumnField = (BoundColumn) dg_GoodsItemCost.Columns[3];
                BoundColumnField.DataFormatString = "{0:" + TORRETOAppInfo.QuantityFormat + "}";
                BoundColumnField = (BoundColumn) dg_GoodsItemCost.Columns[4];
                BoundColumnField.DataFormatString = "{0:" + TORRETOAppInfo.NumericFormat + "}";
                BoundColumnField = (BoundColumn) dg_GoodsItemCost.Columns[6];
                BoundColumnField.DataFormatString = "{0:" + TORRETOAppInfo.QuantityFormat + "}";
                BoundColumnField = (BoundColumn) dg_GoodsItemCost.Columns[8];
                BoundColumnField.DataFormatString = "{0:" + TORRETOAppInfo.MoneyFormat + "}";
                // Paging is turned off because the calculate and save loops walk dg_*.Items; with
                // paging on, only the rows of the current page would be summed and saved.
                dg_GoodsItemCost.AllowPaging = false;
                dg_AssistantCost.AllowPaging = false;
                dg_MachiningCost.AllowPaging = false;
                InitPage();
            }
        }

        #region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load handler and the button handlers
		/// are attached before those events are raised.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			// 
			InitializeComponent();
			base.OnInit(e);
		}
		

		#region 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.TORRETOButtonOk1.Click += new System.EventHandler(this.TORRETOButtonOk1_Click);
            this.TORRETOButtonDataSet1.Click += new System.EventHandler(this.TORRETOButtonDataSet1_Click);
            this.TORRETOButtonExit1.Click += new System.EventHandler(this.TORRETOButtonExit1_Click);
            this.TORRETOButtonCompute1.Click += new System.EventHandler(this.TORRETOButtonCompute1_Click);
            this.TORRETOButtonCost1.Click += new System.EventHandler(this.TORRETOButtonCost1_Click);
            this.dg_GoodsItemCost.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_GoodsItemCost_ItemDataBound);
            this.dg_AssistantCost.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_AssistantCost_ItemDataBound);
            this.dg_MachiningCost.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_MachiningCost_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion
		#endregion

        /// <summary>
        /// Sets the page title, then loads data according to the page's OpenType.
        /// </summary>
        private void InitPage()
        {
            // The title is set only when an ID was passed; otherwise the title control keeps its
            // markup text.
            if ( "" != sGoodsID ) 
            {
                // HtmlEncode makes the ID appear as text in the title instead of being read as
                // markup.
                TORRETOLabelTitle1.Text = "款式" + HttpUtility.HtmlEncode( sGoodsID ) + "的成本维护";
            } 

            // The match ignores case. Because SetEditUI only calls SetAddUI, every mode, including
            // unknown ones, loads exactly the same data.
            switch (this.OpenType.ToLower())
            {
                case "add":  
                    SetAddUI( sGoodsID );
                    break;  
          
                case "edit":  
                case "view":  
                    SetEditUI( sGoodsID );
                    break;  
          
                default:   
                    SetAddUI( sGoodsID );
                    break ;  
            }
        }

        /// <summary>
        /// Binds the material, assistant and machining grids in that order, then fills the summary
        /// boxes. A failed grid query shows LastError and returns at once, so the later grids stay
        /// unbound. Each DataBind raises that grid's ItemDataBound handler, which turns IDs into
        /// names.
        /// </summary>
        public void SetAddUI ( string sGoodsID )
        {
            st_GoodsCostInfo stGoodsCost;
            DataTable dtContext = null;

            stGoodsCost = new st_GoodsCostInfo();

            // The same dtContext variable is passed by ref to all three queries; each grid is
            // bound right after its own query returns.
            if( GoodsCostOperate.GetGoodsItemCostRecordSet( sGoodsID, ref dtContext ) )
            {
                dg_GoodsItemCost.DataSource = dtContext;
                dg_GoodsItemCost.DataBind();
            }else
            {
                MessageBox(GoodsCostOperate.LastError);
                return;
            }

            if( GoodsCostOperate.GetAssistantRecordSet( sGoodsID, ref dtContext ) )
            {
                dg_AssistantCost.DataSource = dtContext;
                dg_AssistantCost.DataBind();
            }else
            {
                MessageBox(GoodsCostOperate.LastError);
                return;
            }

            if( GoodsCostOperate.GetMachiningRecordSet( sGoodsID, ref dtContext ) )
            {
                dg_MachiningCost.DataSource = dtContext;
                dg_MachiningCost.DataBind();
            }else
            {
                MessageBox(GoodsCostOperate.LastError);
                return;
            }

            // Unlike the grid queries, a failure here is silent: the summary boxes simply keep
            // their markup values.
            if( GoodsCostOperate.GetGoodsCostInfoByID( sGoodsID, ref stGoodsCost ) )
            {
                tb_Machining.Text = stGoodsCost.sMachining;
                tb_Factory.Text = stGoodsCost.sFactory;
                tb_Sell.Text = stGoodsCost.sSell;
                tb_Manage.Text = stGoodsCost.sManage;
                tb_Logistics.Text = stGoodsCost.sLogistics;
                tb_AllCost.Text = stGoodsCost.sAllCost;
                rbl_OutOperator.Value = stGoodsCost.sOutOperator;
                tb_OutWarp.Text = stGoodsCost.sOutWarp;
                tb_OutFactoryCost.Text = stGoodsCost.sOutFactoryCost;
                rbl_TaxOperator.Value = stGoodsCost.sTaxOperator;
                tb_TaxWarp.Text = stGoodsCost.sTaxWarp;
                tb_MarketCost.Text = stGoodsCost.sMarketCost;
            }
        }

        /// <summary>
        /// Edit and view modes load the same data as add mode.
        /// </summary>
        public void SetEditUI ( string sGoodsID )
        {
            SetAddUI ( sGoodsID );
        }

        /// <summary>
        /// Recomputes each material row from its hidden raw cells and its wastage and price boxes.
        /// It writes the real dosage and the amount back into the row and returns their sum through
        /// dItemCost. It returns false, with a message, at the first row that has no spec, wastage
        /// or price; rows before that one have already been rewritten.
        /// </summary>
        bool CalculateItemCost( ref double dItemCost )
        {
            int i;
            int MaxLength  = 0;

            double dDosage = 0;
            double dSpec = 0;
            double dPrice = 0;
            double dMoney = 0;
            double dWastage = 0;
            double dRealDosage = 0;
            double dAllMoney = 0;

            string sPriceUnit = "";
            string sFetchUnit = "";
            string sOMID = "";
            string sDosage = "";
            string sSpec = "";
            string sWastage = "";
            string sPrice = "";
            TORRETOTextBox tbCell = null;
            MaxLength = dg_GoodsItemCost.Items.Count;
            dAllMoney = 0;
            for (i = 0; i < MaxLength; i++)
            {
                sDosage = dg_GoodsItemCost.Items[i].Cells[12].Text;
                sSpec = dg_GoodsItemCost.Items[i].Cells[14].Text;
                // Wastage and price are read from the template text boxes, not from cell text,
                // because they are the values the user can edit.
                tbCell = (torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox)dg_GoodsItemCost.Items[i].Cells[5].Controls[1];
                sWastage = tbCell.Text;
                tbCell = (torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox)dg_GoodsItemCost.Items[i].Cells[7].Controls[1];
                sPrice = tbCell.Text;
                // The spec check also rejects a cell that rendered as "&nbsp;". The dosage in cell
                // 12 is not checked and goes straight to StringToDouble.
                if ( sSpec.Trim().Length <= 0 || "&nbsp;" == sSpec )
                {
                    MessageBox("请输入规格");
                    return false;
                }
                if ( sWastage.Trim().Length <= 0 )
                {
                    MessageBox("请输入损耗");
                    return false;
                }
                if ( sPrice.Trim().Length <= 0 )
                {
                    MessageBox("请输入价格");
                    return false;
                }
                dDosage = TORRETODataConvert.StringToDouble(sDosage );
                // sDosage now holds the dosage unit from cell 13. It is reused, like sSpec on the
                // next lines, which holds the spec unit from cell 15 after its number has been
                // converted.
                sDosage = dg_GoodsItemCost.Items[i].Cells[13].Text;
                dSpec = TORRETODataConvert.StringToDouble(sSpec );
                sSpec = dg_GoodsItemCost.Items[i].Cells[15].Text;
                // This row ID comes from cell 16, the same cell the item grid's ItemDataBound
                // handler uses as the unit symbol for column 6.
                sOMID = dg_GoodsItemCost.Items[i].Cells[16].Text;
                dWastage = TORRETODataConvert.StringToDouble(sWastage );
                dPrice = TORRETODataConvert.StringToDouble(sPrice );
                sPriceUnit = dg_GoodsItemCost.Items[i].Cells[17].Text;
                // A failed dosage or money lookup does not stop the loop; that row simply counts
                // as 0.
                if ( !GoodsCostOperate.GetRealDosage( dDosage, sDosage, dSpec, sSpec, dWastage, sOMID, ref dRealDosage ) )
                    dRealDosage = 0;
                // The dosage is rounded with DoubleToQuantity before the money is computed, so the
                // amount is based on the same quantity that is displayed.
                dRealDosage = TORRETODataConvert.DoubleToQuantity( dRealDosage );
                if( ! GoodsCostOperate.GetRealMoney( dRealDosage, sOMID, dSpec, sSpec, dPrice, sPriceUnit, ref dMoney ) )
                    dMoney = 0 ;
                dMoney = TORRETODataConvert.DoubleToMoney( dMoney );
                // The total adds the amounts after DoubleToMoney, so it equals the sum of the
                // amounts shown in cell 9.
                dAllMoney = dAllMoney + dMoney ;

                if ( GoodsCostOperate.GetUnitNameByID( sOMID, ref sFetchUnit ))
                {
                    // Cell 6 is for display: the quantity plus the unit name, or just the quantity
                    // when the name lookup fails.
                    dg_GoodsItemCost.Items[i].Cells[6].Text =
                        TORRETODataConvert.QuantityToString( dRealDosage ) + sFetchUnit ;
                }else{
                    dg_GoodsItemCost.Items[i].Cells[6].Text =
                        TORRETODataConvert.QuantityToString( dRealDosage ) ;
                }

                // Cell 18 keeps the bare quantity, which SaveItemCost later saves as sRealDosage;
                // the display text in cell 6 is not saved.
                dg_GoodsItemCost.Items[i].Cells[18].Text = TORRETODataConvert.QuantityToString( dRealDosage );
                // Cell 9 holds the row amount that SaveItemCost saves as sMoney, so the save reads
                // what this method wrote earlier in the same request.
                dg_GoodsItemCost.Items[i].Cells[9].Text = TORRETODataConvert.MoneyToString( dMoney ) ;
            }

            dItemCost = dAllMoney;
            return true;
        }

        /// <summary>
        /// Adds the money box in cell 4 of every assistant row, with each value converted by
        /// StringToMoney. It always returns true. For example, rows holding 10 and 2.5 give 12.5,
        /// provided StringToMoney reads them as plain numbers.
        /// </summary>
        bool CalculateAssistantCost ( ref double dAssistantCost )
        {
            int i;
            int MaxLength  = 0;

            double dMoney = 0;
            double dAllMoney = 0;
            string sMoney = "";
             
            MaxLength = dg_AssistantCost.Items.Count;
            dAllMoney = 0;
            TORRETOTextBox tbCell = null;
            for (i = 0; i < MaxLength; i++)
            {
                tbCell = (torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox)dg_AssistantCost.Items[i].Cells[4].Controls[1];
                sMoney = tbCell.Text;
                dMoney = TORRETODataConvert.StringToMoney(sMoney );
                dAllMoney = dAllMoney + dMoney ;
            }

            dAssistantCost = dAllMoney;
            return true;
        }

        /// <summary>
        /// Adds the money box in cell 2 of every machining row, the same way CalculateAssistantCost
        /// adds its rows; it always returns true.
        /// </summary>
        bool CalculateMachiningCost ( ref double dMachiningCost )
        {
            int i;
            int MaxLength  = 0;

            double dMoney = 0;
            double dAllMoney = 0;
            string sMoney = "";
             
            MaxLength = dg_MachiningCost.Items.Count;
            dAllMoney = 0;
            TORRETOTextBox tbCell = null;
            for (i = 0; i < MaxLength; i++)
            {
                tbCell = (torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox)dg_MachiningCost.Items[i].Cells[2].Controls[1];
                sMoney = tbCell.Text;
                dMoney = TORRETODataConvert.StringToMoney(sMoney );
                dAllMoney = dAllMoney + dMoney ;
            }

            dMachiningCost = dAllMoney;
            return true;
        }

        /// <summary>
        /// Chains the totals through the summary boxes. Factory equals item plus assistant plus
        /// machining, AllCost equals factory plus sell, manage and logistics, OutFactoryCost equals
        /// AllCost combined with OutWarp, and MarketCost equals OutFactoryCost combined with
        /// TaxWarp. Example: 100, 20 and 30 give 150; adding 10, 5 and 5 gives 170; "*" with 1.1
        /// gives about 187; "+" with 3 gives about 190. Results are written with double.ToString
        /// and are not rounded here.
        /// </summary>
        void CalculateGoodsCost( double dItemCost, double dAssistantCost, double dMachiningCost )
        {
            double dZCB=0;
            double dJGFY=0;
            double dXSGZF=0;
            double dXSFY=0;
            double dZCXSWH=0;
            double dSCWH=0;
            double dJGCB=0;
            double dSDCSDJ=0;
            double dSCCSDJ=0;

            string sSell = "";
            string sManage = "";
            string sLogistics = "";
            string sOutWarp = "";
            string sOutOperator = "";
            string sTaxOperator = "";
            string sTaxWarp = "";

            //加工成本
            this.tb_Machining.Text = dMachiningCost.ToString();

            //制造总成本	
            dZCB = dItemCost + dAssistantCost + dMachiningCost;
            // Every result box is overwritten from the values passed in and from the boxes the
            // user typed, so running this twice with the same inputs gives the same output.
            this.tb_Factory.Text = dZCB.ToString();

            //销售广告费
            sSell = this.tb_Sell.Text;
            dXSGZF = TORRETODataConvert.StringToMoney( sSell );

            //销售管理费
            sManage = this.tb_Manage.Text;
            dXSFY= TORRETODataConvert.StringToMoney( sManage);

            //物流费
            sLogistics = this.tb_Logistics.Text;
            dZCXSWH= TORRETODataConvert.StringToMoney( sLogistics);

            //市场销售成本
            dSCWH = dZCB + dXSGZF + dXSFY + dZCXSWH;
            this.tb_AllCost.Text = dSCWH.ToString(); 

            //外销维护类型
            sOutOperator = this.rbl_OutOperator.Value;
            sOutWarp = this.tb_OutWarp.Text;
            // Warp values are parsed with StringToExchange, not StringToMoney, since they act as
            // factors or offsets rather than amounts.
            dJGFY = TORRETODataConvert.StringToExchange( sOutWarp );

            // "+" and "-" use the warp as an offset, so 0 leaves the cost unchanged. For "*", "/"
            // and any other value, including no selection, a warp of 0 is replaced by 1, both in
            // the calculation and in tb_OutWarp. For example, 170 with "/" and 0 shows OutWarp "1"
            // and OutFactoryCost "170". The default branch multiplies.
            switch( sOutOperator )
            {
                case "+":
                    dJGCB = dSCWH + dJGFY;
                    break;
                case "-":
                    dJGCB = dSCWH - dJGFY;
                    break;
                case "*":
                    if ( 0 != dJGFY )
                    {
                        dJGCB = dSCWH * dJGFY;
                    }else
                    {
                        this.tb_OutWarp.Text = "1";
                        dJGCB = dSCWH;
                    }
                    break;
                case "/":
                    if ( 0 != dJGFY )
                    {
                        dJGCB = dSCWH / dJGFY;
                    }else
                    {
                        this.tb_OutWarp.Text = "1";
                        dJGCB = dSCWH;
                    }
                    break;
                default:
                    if ( 0 != dJGFY )
                    {
                        dJGCB = dSCWH * dJGFY;
                    }else
                    {
                        this.tb_OutWarp.Text = "1";
                        dJGCB = dSCWH;
                    }
                    break;
            }
            this.tb_OutFactoryCost.Text = dJGCB.ToString();

            //税率维护类型
            sTaxOperator = this.rbl_TaxOperator.Value;
            sTaxWarp = this.tb_TaxWarp.Text;
            // The tax step uses the same rules as the out step, but starts from the out-factory
            // cost just calculated rather than from the market cost.
            dSDCSDJ = TORRETODataConvert.StringToExchange( sTaxWarp );

            // Same operator rules as above: a zero warp under "*", "/" or the default branch
            // becomes 1 in tb_TaxWarp, and the cost passes through unchanged.
            switch( sTaxOperator )
            {
                case "+":
                    dSCCSDJ = dJGCB + dSDCSDJ;
                    break;
                case "-":
                    dSCCSDJ = dJGCB - dSDCSDJ;
                    break;
                case "*":
                    if ( 0 != dSDCSDJ )
                    {
                        dSCCSDJ = dJGCB * dSDCSDJ;
                    }else
                    {
                        this.tb_TaxWarp.Text = "1";
                        dSCCSDJ = dJGCB;
                    }
                    break;
                case "/":
                    if ( 0 != dSDCSDJ )
                    {
                        dSCCSDJ = dJGCB / dSDCSDJ;
                    }else
                    {
                        this.tb_TaxWarp.Text = "1";
                        dSCCSDJ = dJGCB;
                    }
                    break;
                default:
                    if ( 0 != dSDCSDJ )
                    {
                        dSCCSDJ = dJGCB * dSDCSDJ;
                    }else
                    {
                        this.tb_TaxWarp.Text = "1";
                        dSCCSDJ = dJGCB;
                    }
                    break;
            }
            // SaveGoodsCost saves this box together with the other summary boxes exactly as they
            // read after this method has run.
            this.tb_MarketCost.Text = dSCCSDJ.ToString();
        }

        /// <summary>
        /// Builds one st_GoodsItemCostInfo for each material row, taking raw values from the hidden
        /// cells and the edited wastage and price. It must run after CalculateItemCost in the same
        /// request, because cells 9 and 18 are read from what that method wrote.
        /// </summary>
        void SaveItemCost( ref ArrayList alItemCost )
        {
            int i;
            int MaxLength = 0;
            string sTypeID = "";
            string sOMID = "";
            string sDosage = "";
            string sDosageUnit = "";
            string sSpec = "";
            string sSpecUnit = "";
            string sWasteRate = "";
            string sRealDosage = "";
            string sFetchUnit = "";
            string sPrice = "";
            string sPriceUnit = "";
            string sMoney = "";
            ArrayList alCost = null;
            st_GoodsItemCostInfo stItemCost = new st_GoodsItemCostInfo();
            TORRETOTextBox tbCell = null;
            alCost = new ArrayList();
            MaxLength = dg_GoodsItemCost.Items.Count;

            for (i = 0; i < MaxLength; i++)
            {
                // Cell 10 supplies the type ID, and cell 11 supplies the ID that is saved as
                // sOMID.
                sTypeID = dg_GoodsItemCost.Items[i].Cells[10].Text;
                sOMID = dg_GoodsItemCost.Items[i].Cells[11].Text;
                // A bound cell with no value renders as "&nbsp;". In that case the row's ID is
                // taken from cell 1 instead of cell 11. The price fetch makes the same choice.
                if ( "&nbsp;" == sOMID ) 
                    sOMID = dg_GoodsItemCost.Items[i].Cells[1].Text;
                sDosage = dg_GoodsItemCost.Items[i].Cells[12].Text;
                sDosageUnit = dg_GoodsItemCost.Items[i].Cells[13].Text;
                sSpec = dg_GoodsItemCost.Items[i].Cells[14].Text;
                sSpecUnit = dg_GoodsItemCost.Items[i].Cells[15].Text;

                tbCell = (torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox)dg_GoodsItemCost.Items[i].Cells[5].Controls[1];
                sWasteRate = tbCell.Text;
                sRealDosage = dg_GoodsItemCost.Items[i].Cells[18].Text;
                // Cell 16, which CalculateItemCost uses as the row ID, is saved here as
                // sFetchUnit.
                sFetchUnit = dg_GoodsItemCost.Items[i].Cells[16].Text;
                tbCell = (torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox)dg_GoodsItemCost.Items[i].Cells[7].Controls[1];
                sPrice = tbCell.Text;
                sPriceUnit = dg_GoodsItemCost.Items[i].Cells[17].Text;
                // Cell 9 holds the amount formatted with MoneyToString by CalculateItemCost.
                sMoney = dg_GoodsItemCost.Items[i].Cells[9].Text;

                stItemCost.sGoodsID = sGoodsID;
                stItemCost.sTypeID = sTypeID;
                stItemCost.sOMID = sOMID;
                stItemCost.sDosage = sDosage;
                stItemCost.sDosageUnit = sDosageUnit;
                stItemCost.sSpec = sSpec;
                stItemCost.sSpecUnit = sSpecUnit;
                stItemCost.sWasteRate = sWasteRate;
                stItemCost.sRealDosage = sRealDosage;
                stItemCost.sFetchUnit = sFetchUnit;
                stItemCost.sPrice = sPrice;
                stItemCost.sPriceUnit = sPriceUnit;
                stItemCost.sMoney = sMoney;

                alCost.Add( stItemCost );
            }

            alItemCost = alCost;
        }

        /// <summary>
        /// Collects assistant rows for saving. The ID comes from cell 5, the quantity from the box
        /// in cell 3 and the money from the box in cell 4.
        /// </summary>
        void SaveAssistantCost( ref ArrayList alAssistantCost )
        {
            int i;
            int MaxLength;
            string sAssistant = "";
            string sNum = "";
            string sMoney = "";
            ArrayList alCost;
            st_AssistantCostInfo stAssistantCost = new st_AssistantCostInfo();
            TORRETOTextBox tbCell = null;
            alCost = new ArrayList();
            MaxLength = dg_AssistantCost.Items.Count;

            for (i = 0; i < MaxLength; i++)
            {
                sAssistant = dg_AssistantCost.Items[i].Cells[5].Text;
                tbCell = (torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox)dg_AssistantCost.Items[i].Cells[3].Controls[1];
                sNum = tbCell.Text;
                tbCell = (torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox)dg_AssistantCost.Items[i].Cells[4].Controls[1];
                sMoney = tbCell.Text;
                
                // A row is skipped only when both boxes are exactly empty; a box holding spaces
                // counts as filled.
                if( "" != sNum || "" != sMoney )
                {
                    stAssistantCost.sGoodsID = sGoodsID;
                    stAssistantCost.sAssistantID = sAssistant;
                    stAssistantCost.sNum = sNum;
                    stAssistantCost.sMoney = sMoney;
                    alCost.Add( stAssistantCost );
                }
            }

            alAssistantCost = alCost;
        }

        /// <summary>
        /// Collects machining rows for saving. The ID comes from cell 3 and the money from the box
        /// in cell 2; rows whose money box is exactly empty are skipped.
        /// </summary>
        void SaveMachiningCost( ref ArrayList alMachiningCost )
        {
            int i;
            int MaxLength;
            string sMachining = "";
            string sMoney = "";
            ArrayList alCost;
            st_MachiningCostInfo stMachiningCost = new st_MachiningCostInfo();
            TORRETOTextBox tbCell = null;
            alCost = new ArrayList();
            MaxLength = dg_MachiningCost.Items.Count;

            for (i = 0; i < MaxLength; i++)
            {
                sMachining = dg_MachiningCost.Items[i].Cells[3].Text;
                tbCell = (torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox)dg_MachiningCost.Items[i].Cells[2].Controls[1];
                sMoney = tbCell.Text;

                if( "" != sMoney )
                {
                    stMachiningCost.sGoodsID = sGoodsID;
                    stMachiningCost.sMachiningID = sMachining;
                    stMachiningCost.sMoney = sMoney;
                    alCost.Add( stMachiningCost );
                }
            }

            alMachiningCost = alCost;
        }

        /// <summary>
        /// Copies the summary boxes as they currently read, which in the Ok handler are the values
        /// CalculateGoodsCost has just written. It also stamps the current employee and the
        /// server's local time in "yyyy-MM-dd HH:mm:ss" form.
        /// </summary>
        void SaveGoodsCost( ref st_GoodsCostInfo stGoodsCost )
        {
            stGoodsCost.sGoodsID = this.sGoodsID;
            stGoodsCost.sMachining = tb_Machining.Text;
            stGoodsCost.sFactory = tb_Factory.Text;
            stGoodsCost.sSell = tb_Sell.Text;
            stGoodsCost.sManage = tb_Manage.Text;
            stGoodsCost.sLogistics = tb_Logistics.Text;
            stGoodsCost.sAllCost = tb_AllCost.Text;
            stGoodsCost.sOutOperator = this.rbl_OutOperator.Value;
            stGoodsCost.sOutWarp = tb_OutWarp.Text;
            stGoodsCost.sOutFactoryCost = tb_OutFactoryCost.Text;
            stGoodsCost.sTaxOperator = this.rbl_TaxOperator.Value;
            stGoodsCost.sTaxWarp = tb_TaxWarp.Text;
            stGoodsCost.sMarketCost = tb_MarketCost.Text;
            stGoodsCost.sOwnerID = TORRETOAppInfo.EmployeeID;
            stGoodsCost.sRecordTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Turns codes into readable text as each material row is bound. Unit names are appended to
        /// the dosage, spec and real-dosage display cells (3, 4 and 6), and the price-unit code in
        /// cell 8 is replaced by its name. The raw cells 12 to 17 are left alone, so the later
        /// calculations still read bare numbers and IDs.
        /// </summary>
        private void dg_GoodsItemCost_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            string sSymbol = "";
            string sValue = "";
            string sField = "";

            // ItemIndex is -1 for header and footer rows, which have no data cells to convert.
            if(e.Item.ItemIndex == -1)
                return ;

            // Cell 3 already holds the number formatted by the column format set in Page_Load, so
            // a value like 12.50 becomes 12.50 followed by the unit name.
            sField = e.Item.Cells[3].Text;
            // "&nbsp;" marks an empty bound cell; no unit is appended to it, so it does not show a
            // unit with no number.
            if ( "&nbsp;" != sField )
            {
                sSymbol = e.Item.Cells[13].Text;
                if ( GoodsCostOperate.GetUnitNameByID( sSymbol, ref sValue ))
                {
                    e.Item.Cells[3].Text = sField + sValue;
                }
            }

            sField = e.Item.Cells[4].Text;
            sSymbol = e.Item.Cells[15].Text;
            if ( "&nbsp;" != sField ) 
            {
                if ( GoodsCostOperate.GetUnitNameByID( sSymbol, ref sValue ))
                {
                    e.Item.Cells[4].Text = sField + sValue;
                }
            }

            sField = e.Item.Cells[6].Text;
            sSymbol = e.Item.Cells[16].Text;
            if ( "&nbsp;" != sField ) 
            {
                if ( GoodsCostOperate.GetUnitNameByID( sSymbol, ref sValue ))
                {
                    e.Item.Cells[6].Text = sField + sValue;
                }
            }

            // Cell 8 is replaced rather than appended to, since it holds only a unit code.
            sSymbol = e.Item.Cells[8].Text;
            if ( "&nbsp;" != sSymbol )
            {
                if ( GoodsCostOperate.GetUnitNameByID( sSymbol, ref sValue ))
                {
                    e.Item.Cells[8].Text = sValue;
                }
            }
        }

        /// <summary>
        /// Replaces the assistant type code in cell 0 and the unit code in cell 2 with their names.
        /// A failed lookup leaves the code visible.
        /// </summary>
        private void dg_AssistantCost_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
             string sSymbol = "";
            string sValue = "";

            if(e.Item.ItemIndex == -1)
                return ;

            sSymbol = e.Item.Cells[0].Text;
            if ( GoodsCostOperate.GetSimpleDataNameByID( "AssistantType", sSymbol, ref sValue ) )
            {
                e.Item.Cells[0].Text = sValue;
            }

            sSymbol = e.Item.Cells[2].Text;
            if ( GoodsCostOperate.GetUnitNameByID( sSymbol, ref sValue ) )
            {
                e.Item.Cells[2].Text = sValue;
            }
        }

        /// <summary>
        /// Replaces the machining type code in cell 0 with its name from the "MachiningType" list;
        /// a failed lookup leaves the code visible.
        /// </summary>
        private void dg_MachiningCost_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
             string sSymbol = "";
            string sValue = "";

            if(e.Item.ItemIndex == -1)
                return ;

            sSymbol = e.Item.Cells[0].Text;
            if ( GoodsCostOperate.GetSimpleDataNameByID( "MachiningType", sSymbol, ref sValue ))
            {
                e.Item.Cells[0].Text = sValue;
            }
        }

        //成本报表
        private void TORRETOButtonDataSet1_Click(object sender, System.EventArgs e)
        {
            // Passes the current ID under asGoodsID before opening the report page.
            SetParam( "asGoodsID", sGoodsID );
            OpenWebForm( "FG_GoodsCostRpt.aspx" );
        }

        //保存
        private void TORRETOButtonOk1_Click(object sender, System.EventArgs e)
        {
            // Save handler: calculates first, so the grid and summary values that get saved are
            // the freshly computed ones, then saves all four parts in one SaveAllGoodsCost call.
            double dItemCost = 0;
            double dAssistantCost = 0;
            double dMachiningCost = 0;
            bool bSave = false;

            ArrayList alItemCost = null;
            ArrayList alAssistantCost = null;
            ArrayList alMachiningCost = null;
            st_GoodsCostInfo stGoodsCost = new st_GoodsCostInfo();

            // A row that fails validation stops the save before any summary box changes.
            if ( !CalculateItemCost( ref dItemCost ) )
                return ;
            CalculateAssistantCost( ref dAssistantCost );
            CalculateMachiningCost( ref dMachiningCost );
            CalculateGoodsCost( dItemCost, dAssistantCost, dMachiningCost );
            // This check runs after the calculations. With no material rows, CalculateItemCost
            // returns true with 0, so the summary boxes are already recalculated when this message
            // appears.
            if ( dg_GoodsItemCost.Items.Count <= 0 )
            {
                MessageBox( "请为该款式设置材料信息。" );
                return ;
            }

            SaveItemCost( ref alItemCost );
            SaveAssistantCost( ref alAssistantCost );
            SaveMachiningCost( ref alMachiningCost );
            SaveGoodsCost ( ref stGoodsCost );
            // LastError supplies the message on failure; the success message includes the item ID.
            bSave = GoodsCostOperate.SaveAllGoodsCost( alItemCost, alAssistantCost, alMachiningCost, stGoodsCost );
            
            if ( !bSave )
            {
                MessageBox( GoodsCostOperate.LastError );
                return;
            }
            MessageBox( "保存款式" + sGoodsID + "的成本信息成功。");
        }

        //测算
        private void TORRETOButtonCompute1_Click(object sender, System.EventArgs e)
        {
            // Compute handler: runs the same steps as the save handler but writes nothing to
            // storage.
            double dItemCost = 0;
            double dAssistantCost = 0;
            double dMachiningCost = 0;

            // The return value is ignored, so when a row fails validation dItemCost stays 0 and
            // the summary boxes are still recalculated with a zero item cost.
            CalculateItemCost( ref dItemCost );
            CalculateAssistantCost( ref dAssistantCost );
            CalculateMachiningCost( ref dMachiningCost );
            CalculateGoodsCost( dItemCost, dAssistantCost, dMachiningCost );
        }

        //退出
        private void TORRETOButtonExit1_Click(object sender, System.EventArgs e)
        {
            // In view mode nothing happens. In other modes the item is checked in, and then the
            // client-side "refurbish" function is called.
            if( "view" != OpenType.ToLower() )
            {
                GoodsCostOperate.CheckInGoods( sGoodsID );
                CallScriptFunction("refurbish");
            }
        }

        /// <summary>
        /// Refills every material row's price box. A row whose cell 11 is empty ("&amp;nbsp;") gets
        /// a price through GetOriginalPriceByID, using the ID in cell 1; any other row gets one
        /// through GetMaterialPriceByID, using cell 11. The first failed lookup shows LastError and
        /// stops, and rows already processed keep their new prices.
        /// </summary>
        private void TORRETOButtonCost1_Click(object sender, System.EventArgs e)
        {
            int i;
            int MaxLength = 0;
            bool bFetch = false;

            string sPrice = "";
            string sOMID = "";

            MaxLength = this.dg_GoodsItemCost.RowCount;
            for (i = 0; i < MaxLength; i++)
            {
                torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox tbCell = (torreto.IxveTia.Web.UI.WebControl.TORRETOTextBox)dg_GoodsItemCost.Items[i].Cells[7].Controls[1];
                sOMID = dg_GoodsItemCost.Items[i].Cells[11].Text;
                if ( "&nbsp;" == sOMID )
                {
                    sOMID = dg_GoodsItemCost.Items[i].Cells[1].Text;
                    bFetch = GoodsCostOperate.GetOriginalPriceByID( sOMID, ref sPrice );
                    if ( !bFetch )
                    {
                        MessageBox( GoodsCostOperate.LastError );
                        return;
                    }
                    // Each fetched price is passed through StringToPrice and PriceToString so the
                    // box shows it in the application's price format before the next Compute or
                    // Save reads it.
                    sPrice = TORRETODataConvert.PriceToString( TORRETODataConvert.StringToPrice( sPrice ), false );
                    tbCell.Text = sPrice;
                }else
                {
                    bFetch = GoodsCostOperate.GetMaterialPriceByID( sOMID, ref sPrice );
                    if ( !bFetch )
                    {
                        MessageBox( GoodsCostOperate.LastError );
                        return;
                    }
                    sPrice = TORRETODataConvert.PriceToString( TORRETODataConvert.StringToPrice( sPrice ), false );
                    tbCell.Text = sPrice;
                }
            }
        }
    }
}
