/*
 * Builds the main menu page for the logged-in user. On Load it reads that user's comma-separated
 * function-right codes through CLoginOperate. If the read succeeds, it passes the string to
 * DisplayFunctionButton. That method turns each recognised code into a JavaScript function that
 * calls OpenWebForm on one page, plus an absolutely positioned input button whose onclick calls
 * that function, laid out six per row in list order. After the coded buttons it adds four fixed
 * buttons on the row below: password change, online users, about and exit. Each button's script
 * and markup are handed to base-page helpers under a shared key.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.IxveTia.Web.UI;
using torreto.MMSLogin;

namespace torreto.MMSLogin
{
	/// <summary>
	/// MMSMain 的摘要说明。
	/// </summary>
	public class MMSMain : TORRETOPage
	{
        /// <summary>
        /// Created anew on each Load from the page's connection string, connection type and DBMS
        /// type, and used only inside Page_Load.
        /// </summary>
        private CLoginOperate LoginOperate;	

		private void Page_Load(object sender, System.EventArgs e)
		{
            bool flag = false;
            string sFunctionRight = string.Empty;
            LoginOperate = new CLoginOperate(this.ConnectString, this.ConnectType, this.DbmsType);

                ////取得登录员工的功能权限
                flag = LoginOperate.GetLoginIDFunctionRight(TORRETOAppInfo.LoginID, ref sFunctionRight);

                // On failure the error text is shown and DisplayFunctionButton is skipped. No
                // buttons are drawn at all, not even the fixed password, online-user, about and
                // exit ones.
                if (flag == false)
                {
                    MessageBox(LoginOperate.LastError);
                    return;
                }

                // The rights string is split on commas, for example "00000001,00000016", and the
                // order of the codes decides each button's grid cell.
                this.DisplayFunctionButton(sFunctionRight);
		}

		/// <summary>
		/// InitializeComponent runs before base.OnInit, so both base-page flags are already false
		/// and the Load handler is wired by the time the base class initialises.
		/// </summary>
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
            IsNeedRightControl = false;
            IsNeedRightMenu = false;
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#region 动态创建功能键

		/// <summary>
		/// 根据登录者的功能权限动态创建功能键
		/// </summary>
		/// <param name="sFunctionRight"></param>
		private void DisplayFunctionButton(string sFunctionRight)
		{

			// nCol and nRow are the grid cell; nTmpCol and nTmpRow are its pixel position, and
			// nTmpRow is carried past the loop to place the fixed buttons.
			int i;
			int nCol=0;
			int nRow=0;
			int nTmpRow=0;
			int nTmpCol = 0;
			
			string sScript = string.Empty;		// onclick 事件脚本
			string sCreateButton = string.Empty;
			string sFunctonName = string.Empty;

			if (sFunctionRight == null && string.Empty == sFunctionRight)
			{
				return;
			}
			
			// Split keeps empty entries and does not trim. A trailing comma, an empty string or a
			// code with spaces around it yields an entry that matches no case.
			string[] sRight_Arr = sFunctionRight.Split(",".ToCharArray()); 
			int nLen = sRight_Arr.Length;
			for(i=0;i<nLen;i++)
			{

				sFunctonName = sRight_Arr[i];
				// The grid has six cells per row. For i = 7, nCol = 1 and nRow = 1, giving LEFT
				// 1*100+56 = 156px and TOP 1*105+80 = 185px; i = 0 sits at 56px, 80px.
				nCol=i%6;
				nRow=i/6;
				nTmpCol = nCol*100 + 56;
				nTmpRow = nRow*105 + 80;

				// The position is computed from the list index before the match. A code with no
				// case still uses up its cell and leaves a blank spot, and only the codes listed
				// below produce buttons.
				switch(sFunctonName)
				{
					// Every case follows one pattern: a named JavaScript function opening one page
					// through OpenWebForm, then an input whose class and onclick refer to that
					// function. When adding a case, the function name, the onclick call and the
					// key must stay in step.
					case "00000001":	// 员工管理
						sScript = "function employee(){OpenWebForm('../../TORRETO/TORRETOMain/EmployeeList.aspx', 0, 0, 0, 0);}";
						this.CallScriptDirect("employeeButton", sScript);
				
						sCreateButton="<INPUT class='employeeButton' style='Z-INDEX: 110; LEFT: "+nTmpCol.ToString()+"px; POSITION: absolute; TOP: "+nTmpRow.ToString()+"px' onclick='employee()' type='button'>";
						this.RegisterScriptBlock("employeeButton",sCreateButton);
						break;
					case "00000002":	// 操作者管理
						sScript = "function operator(){OpenWebForm('../../TORRETO/TORRETOMain/OperatorList.aspx', 0, 0, 0, 0);}";
						// This key is "operator" without the "Button" suffix that the other cases
						// use; the same key is passed to RegisterScriptBlock just below.
						this.CallScriptDirect("operator", sScript);
				
						sCreateButton="<INPUT class='operatorButton' style='Z-INDEX: 109; LEFT: "+nTmpCol.ToString()+"px; POSITION: absolute; TOP: "+nTmpRow.ToString()+"px' onclick='operator()' type='button'>";
						this.RegisterScriptBlock("operator",sCreateButton);
						break;
					case "00000003":	// 常用档案细目设置
						sScript = "function simpleData(){OpenWebForm('../../TORRETO/TORRETOMain/SimpleTypeList.aspx', 0, 0, 0, 0);}";
						this.CallScriptDirect("simpleDataButton", sScript);
				
						sCreateButton="<INPUT class='simpleDataButton' style='Z-INDEX: 111; LEFT: "+nTmpCol.ToString()+"px; POSITION: absolute; TOP: "+nTmpRow.ToString()+"px' onclick='simpleData()' type='button'>";
						this.RegisterScriptBlock("simpleDataButton",sCreateButton);
						break;
					case "00000004":	// 计量单位设置
						sScript = "function unit(){OpenWebForm('../../TORRETO/TORRETOMain/UnitList.aspx', 0, 0, 0, 0);}";
						this.CallScriptDirect("unitButton", sScript);
				
						sCreateButton="<INPUT class='unitButton' style='Z-INDEX: 119; LEFT: "+nTmpCol.ToString()+"px; POSITION: absolute; TOP: "+nTmpRow.ToString()+"px' onclick='unit()' type='button'>";
						this.RegisterScriptBlock("unitButton",sCreateButton);
						break;
					// The codes jump from 00000004 to 00000010, so any code in between falls
					// through to the default case.
					case "00000010":	// 原辅料资料管理
						// The page paths are relative to this page's URL, so the Material, Goods,
						// Bill and Stock pages sit one level up and the TORRETOMain pages two
						// levels up.
						sScript = "function original() {OpenWebForm('../Material/FM_OriginalList.aspx', 0, 0, 0, 0);}";
						this.CallScriptDirect("originalButton", sScript);
				
						sCreateButton="<INPUT class='originalButton' style='Z-INDEX: 102; LEFT: "+nTmpCol.ToString()+"px; POSITION: absolute; TOP: "+nTmpRow.ToString()+"px' onclick='original()' type='button'>";
						this.RegisterScriptBlock("originalButton",sCreateButton);
						break;
					case "00000011":	// 原辅料类别设置
						sScript = "function materialtype() {OpenWebForm('../Material/FM_MaterialTypeList.aspx', 0, 0, 0, 0);}";
						this.CallScriptDirect("materialtypeButton", sScript);
				
						sCreateButton="<INPUT class='materialtypeButton' style='Z-INDEX: 103; LEFT: "+nTmpCol.ToString()+"px; POSITION: absolute; TOP: "+nTmpRow.ToString()+"px' onclick='materialtype()' type='button'>";
						this.RegisterScriptBlock("materialtypeButton",sCreateButton);
						break;
					case "00000012":	// 原辅料管理
						sScript = "function material(){OpenWebForm('../Material/FM_MaterialList.aspx', 0, 0, 0, 0);}";
						this.CallScriptDirect("materialButton", sScript);
				
						sCreateButton="<INPUT class='materialButton' style='Z-INDEX: 104; LEFT: "+nTmpCol.ToString()+"px; POSITION: absolute; TOP: "+nTmpRow.ToString()+"px' onclick='material()' type='button'>";
						this.RegisterScriptBlock("materialButton",sCreateButton);
						break;
					case "00000013":	// 返修辅料资料管理
						sScript = "function assistant(){OpenWebForm('../Goods/FG_AssistantList.aspx', 0, 0, 0, 0);}";
						this.CallScriptDirect("assistantButton", sScript);
				
						sCreateButton="<INPUT class='assistantButton' style='Z-INDEX: 105; LEFT: "+nTmpCol.ToString()+"px; POSITION: absolute; TOP: "+nTmpRow.ToString()+"px' onclick='assistant()' type='button'>";
						this.RegisterScriptBlock("assistantButton",sCreateButton);
						break;
					case "00000014":	// 加工方式资料管理
						sScript = "function machining(){OpenWebForm('../Goods/FG_MachiningList.aspx', 0, 0, 0, 0);}";
						this.CallScriptDirect("machiningButton", sScript);
				
						sCreateButton="<INPUT class='machiningButton' style='Z-INDEX: 106; LEFT: "+nTmpCol.ToString()+"px; POSITION: absolute; TOP: "+nTmpRow.ToString()+"px' onclick='machining()' type='button'>";
						this.RegisterScriptBlock("machiningButton",sCreateButton);
						break;
					case "00000015":	// 成衣资料管理
						sScript = "function goods(){OpenWebForm('../Goods/FG_GoodsList.aspx', 0, 0, 0, 0);}";
						this.CallScriptDirect("goodsButton", sScript);
				
						sCreateButton="<INPUT class='goodsButton' style='Z-INDEX: 107; LEFT: "+nTmpCol.ToString()+"px; POSITION: absolute; TOP: "+nTmpRow.ToString()+"px' onclick='goods()' type='button'>";
						this.RegisterScriptBlock("goodsButton",sCreateButton);
						break;
					case "00000016":	// 生产单管理
						sScript = "function bill(){OpenWebForm('../Bill/FB_BillList.aspx', 0, 0, 0, 0);}";
						this.CallScriptDirect("billButton", sScript);
				
						sCreateButton="<INPUT class='billButton' style='Z-INDEX: 108; LEFT: "+nTmpCol.ToString()+"px; POSITION: absolute; TOP: "+nTmpRow.ToString()+"px' onclick='bill()' type='button'>";
						this.RegisterScriptBlock("billButton",sCreateButton);
						break;
					case "00000017":	// 入库指令管理
						sScript = "function inStock(){OpenWebForm('../Stock/FS_InStockList.aspx', 0, 0, 0, 0);}";
						this.CallScriptDirect("inStockButton", sScript);
				
						sCreateButton="<INPUT class='inStockButton' style='Z-INDEX: 116; LEFT: "+nTmpCol.ToString()+"px; POSITION: absolute; TOP: "+nTmpRow.ToString()+"px' onclick='inStock()' type='button'>";
						this.RegisterScriptBlock("inStockButton",sCreateButton);
						break;
					case "00000018":	// 现存量管理
						sScript = "function nowStock(){OpenWebForm('../Stock/FS_NowStockList.aspx', 0, 0, 0, 0);}";
						this.CallScriptDirect("nowStockButton", sScript);
				
						sCreateButton="<INPUT class='nowStockButton' style='Z-INDEX: 117; LEFT: "+nTmpCol.ToString()+"px; POSITION: absolute; TOP: "+nTmpRow.ToString()+"px' onclick='nowStock()' type='button'>";
						this.RegisterScriptBlock("nowStockButton",sCreateButton);
						break;
					case "00000019":	// 出库指令管理
						sScript = "function outStock(){OpenWebForm('../Stock/FS_OutStockList.aspx', 0, 0, 0, 0);}";
						this.CallScriptDirect("outStockButton", sScript);
				
						sCreateButton="<INPUT class='outStockButton' style='Z-INDEX: 118; LEFT: "+nTmpCol.ToString()+"px; POSITION: absolute; TOP: "+nTmpRow.ToString()+"px' onclick='outStock()' type='button'>";
						this.RegisterScriptBlock("outStockButton",sCreateButton);
						break;
					case "00000020":	// 货品成本
						sScript = "function goodscost(){OpenWebForm('../Goods/FG_GoodsCostList.aspx', 0, 0, 0, 0);}";
						this.CallScriptDirect("goodscostButton", sScript);
				
						sCreateButton="<INPUT class='goodscostButton' style='Z-INDEX: 120; LEFT: "+nTmpCol.ToString()+"px; POSITION: absolute; TOP: "+nTmpRow.ToString()+"px' onclick='goodscost()' type='button'>";
						this.RegisterScriptBlock("goodscostButton",sCreateButton);
						break;
					case "00000021":	// 生产能力计划
						sScript = "function billmp(){OpenWebForm('../Bill/FB_BillMPList.aspx', 0, 0, 0, 0);}";
						this.CallScriptDirect("billmpButton", sScript);
				
						sCreateButton="<INPUT class='billmpButton' style='Z-INDEX: 121; LEFT: "+nTmpCol.ToString()+"px; POSITION: absolute; TOP: "+nTmpRow.ToString()+"px' onclick='billmp()' type='button'>";
						this.RegisterScriptBlock("billmpButton",sCreateButton);
						break;
					// Unknown codes add nothing to the page, but they have already taken their
					// grid cell above.
					default :
						break;
				}
			}
			// nTmpRow still holds the top of the last grid row. With 8 codes (last i = 7, top
			// 185px) the fixed buttons go at 290px; with 6 codes (last top 80px) they go at 185px.
			nTmpRow+=105;			// 重置行,则下面的按钮从下一行开始显示
			nTmpCol = 56;			// 重置列,则下面的按钮从第一个功能按钮位置开始显示
			
			//
			// 密码修改、在线用户、关于、退出按钮（上面按钮的显示如果发生换行则这些按钮从空白行开始显示。
			//

			// 密码修改
			sScript = "function modifypassword(){OpenWebForm('../../TORRETO/TORRETOMain/ModifyPassword.aspx', 0, 0, 0, 0);}" ;
            // The fixed buttons use the same script-then-markup pair of calls as the coded ones,
            // each with its own key.
            this.CallScriptDirect("modifypasswordButton", sScript);
					
			sCreateButton="<INPUT class='modifypasswordButton' style='Z-INDEX: 114; LEFT: "+nTmpCol.ToString()+"px; POSITION: absolute; TOP: "+nTmpRow.ToString()+"px' onclick='modifypassword()' type='button'>";
			this.RegisterScriptBlock("modifypasswordButton",sCreateButton);

			// 在线用户
			nTmpCol = 156;
            sScript = "function onlineuser(){OpenWebForm('../../TORRETO/TORRETOMain/OnlineUserList.aspx', 0, 0, 0, 0);}" ;
            this.CallScriptDirect("onlineuserButton", sScript);
					
			sCreateButton="<INPUT class='onlineuserButton' style='Z-INDEX: 115; LEFT: "+nTmpCol.ToString()+"px; POSITION: absolute; TOP: "+nTmpRow.ToString()+"px' onclick='onlineuser()' type='button'>";
			this.RegisterScriptBlock("onlineuserButton",sCreateButton);

			// 关于
			nTmpCol = 256;
            sScript = "function about(){OpenWebForm('MMSAbout.aspx', 0, 0, 0, 0);}" ;
            this.CallScriptDirect("aboutButton", sScript);
					
			sCreateButton="<INPUT class='aboutButton' style='Z-INDEX: 112; LEFT: "+nTmpCol.ToString()+"px; POSITION: absolute; TOP: "+nTmpRow.ToString()+"px' onclick='about()' type='button'>";
			this.RegisterScriptBlock("aboutButton",sCreateButton);

			// 退出
			nTmpCol = 356;
			// The page opens MMSExit.aspx in a separate 1x1 window placed at top 768, left 1024,
			// then closes the current window. The exit page is therefore loaded in the new window,
			// not by navigating this one.
			sScript = "function ExitWindow(){window.open('MMSExit.aspx',null,'height=1,width=1,top=768,left=1024');window.close();}";
            this.CallScriptDirect("exitButton", sScript);
			// The onclick here calls ExitWindow, the name defined in the script above, which
			// differs from the lowercase naming of the other buttons.
			sCreateButton="<INPUT class='exitButton' style='Z-INDEX: 101; LEFT: "+nTmpCol.ToString()+"px; POSITION: absolute; TOP: "+nTmpRow.ToString()+"px' onclick='ExitWindow()' type='button'>";
			this.RegisterScriptBlock("exitButton",sCreateButton);			
		}
		#endregion
	}
}
