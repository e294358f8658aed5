/*
 * Builds the About page. On the first request it loads the license text from a file under
 * ResourceUrl and fills the version, licensee and user-count labels from TORRETOVersionInfo. It
 * then chooses which section to show: a non-formal build shows either a demo-limit notice or the
 * five-part registration-code entry, and a formal build hides both. Submitting the registration
 * form copies the five parts into TORRETOAppInfo.SDKey1 to SDKey5 and tells the user to log in
 * again.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.IxveTia.Web.UI.WebControl;
using torreto.IxveTia.VersionControl;

namespace torreto.MMSLogin
{
	public class MMSAbout : torreto.IxveTia.Web.UI.TORRETOPage
	{
		protected TORRETOTextBoxMultiLine mtb_About;
		protected TORRETOButtonExit TORRETOButtonExit1;
		protected TORRETOLabel lb_LegalUserCount; 
		protected TORRETOLabel tb_LegalCompanyName; 
		protected TORRETOLabel tb_LegalUserCount;
		protected TORRETOLabel lb_ProductName;
        protected TORRETOLabel lb_VersionNo;
		protected TORRETOLabel tb_VersionNo;
		protected TORRETOLabel lb_NeedSoft; 
		protected TORRETOLabel lb_Framework; 
		protected TORRETOLabel lb_IE; 
		protected TORRETOLabel lb_CopyRight;
		protected TORRETOLabel lb_Guidance;
		protected TORRETOHyperLink hl_Http;
		protected TORRETOLabel lb_Tel;
		protected TORRETOLabel lb_Mobile;
		protected TORRETOHyperLink hl_Email1;
		protected TORRETOHyperLink hl_Email2;
		protected TORRETOLabel lb_Limit; 
		protected TORRETOTextBoxMultiLine tb_Limit;
		protected TORRETOLabel lb_RegCode; 
		protected TORRETOTextBox tb_RegCode1;
		protected TORRETOTextBox tb_RegCode2;
		protected TORRETOTextBox tb_RegCode3;
		protected TORRETOTextBox tb_RegCode4;
		protected TORRETOTextBox tb_RegCode5;
		protected TORRETOButton bt_Register;
		protected TORRETOLabel lb_Split1; 
		protected TORRETOLabel lb_Split2;
		protected TORRETOLabel lb_Split3;
		protected TORRETOLabel lb_Split4;
        protected TORRETOLabel lb_LegalCompanyName;		
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			string strVersionType=string.Empty;
			string strAboutContent=string.Empty;
			string strAboutFilePath=string.Empty;
			string strAboutFileUrl=string.Empty;
		
			// Everything in this block runs only on the first request, so on a postback such as
			// the Register click none of this setup is repeated.
			if( !IsPostBack )
			{
				// 读取文件“License.txt”,得到“服务协议”的内容
                // 获取文件的服务器物理路径
                strAboutFileUrl = ResourceUrl + "TORRETO/License/License.txt";
                strAboutFilePath=this.MapFileUrlToPath(strAboutFileUrl);                
                
                // The file is decoded with Encoding.Default, the server's ANSI code page, not
                // UTF-8, so License.txt must be saved in that encoding for its Chinese text to
                // show correctly. A missing file throws here and ends the request.
                System.IO.StreamReader loSR= new System.IO.StreamReader (strAboutFilePath,System.Text.Encoding.Default);
                strAboutContent=loSR.ReadToEnd();
                loSR.Close();
               
				mtb_About.Text = strAboutContent;
				
				// 获取版本号
				lb_VersionNo.Text="版本号";
                // The edition suffix follows the database engine. Access reads as 标准版, SQL Server
                // as 企业版, and any other type adds nothing. For SQL Server the line becomes "：" +
                // VersionNo + "企业版".
                if( enumDbmsType.Access == DbmsType  )
					strVersionType = "标准版";
				else if( enumDbmsType.SQLServer == DbmsType )
					strVersionType = "企业版";
                else
                    strVersionType = "";
 
				tb_VersionNo.Text = "："+TORRETOVersionInfo.VersionNo+strVersionType;
				
				// 合法许可使用的单位名称
				lb_LegalCompanyName.Text = "合法使用单位";
				tb_LegalCompanyName.Text = "："+TORRETOVersionInfo.LegalCompanyName;
				           			
				// 许可用户数
				lb_LegalUserCount.Text="许可用户数";
				tb_LegalUserCount.Text = "："+TORRETOVersionInfo.LegalUserCount+"用户";
				
				// 需要的软件环境
				lb_NeedSoft.Text = "需要的软件环境";
				lb_Framework.Text = "Microsoft .NET Framework 1.1";
				lb_IE.Text = "Internet Explorer(IE) 5.5以上";
				
				// 技术支持
				lb_Guidance.Text = "技术支持";

				hl_Http.Text = "http://www.softvendor.example";
				hl_Http.NavigateUrl = "http://www.softvendor.example";
				
				hl_Email1.Text = "Email:support@softvendor.example";
				hl_Email1.NavigateUrl = "mailto:support@softvendor.example";
				
				hl_Email2.Text = "Email:service@softvendor.example";
				hl_Email2.NavigateUrl = "mailto:service@softvendor.example";

				// 功能限制
				if( TORRETOVersionInfo.IsFormal == false )
				{
					// The demo-limit branch is taken when any of three checks holds: VersionStr is
					// empty, VersionStr differs from SDKey6, or ProductID differs from
					// LegalProductID. Only a non-formal build whose VersionStr equals SDKey6 and
					// whose product IDs match gets the registration form.
					if( ( ""==TORRETOVersionInfo.VersionStr ) ||       					   // 演示版										
					    ( TORRETOVersionInfo.VersionStr != TORRETOAppInfo.SDKey6 )  ||         // 注册过或过期的演示版
					    ( TORRETOVersionInfo.ProductID != TORRETOVersionInfo.LegalProductID ) )   // 盗版										
					{   					
						lb_RegCode.Visible = false; 
						tb_RegCode1.Visible = false;
						tb_RegCode2.Visible = false;
						tb_RegCode3.Visible = false;
						tb_RegCode4.Visible = false;
						tb_RegCode5.Visible = false;
						bt_Register.Visible = false;
						lb_Split1.Visible = false;
						lb_Split2.Visible = false;
						lb_Split3.Visible = false;
						lb_Split4.Visible = false;	
						
						lb_Limit.Text = TORRETOVersionInfo.DemoCompanyName+"的功能限制";
						lb_Limit.Visible = true;
						tb_Limit.Visible = true;
						tb_Limit.Text = "演示版中，原料允许录入的最大记录数为"  + 200 + "条，材料允许录入的最大记录数为" 
						                + 200 + "条，款式允许录入的最大记录数为" 
						                + 100 + "条，订单允许录入的最大记录数为"+ 80 +"条。";					                
					}
					else
					{ 
						lb_Limit.Visible = false; 
						tb_Limit.Visible = false;				
						lb_RegCode.Visible = true; 
						tb_RegCode1.Visible = true;
						tb_RegCode2.Visible = true;
						tb_RegCode3.Visible = true;
						tb_RegCode4.Visible = true;
						tb_RegCode5.Visible = true;
						bt_Register.Visible = true;
						lb_Split1.Visible = true;
						lb_Split2.Visible = true;
						lb_Split3.Visible = true;
						lb_Split4.Visible = true;
						// Focus starts in the first of the five code boxes, which
						// bt_Register_Click reads in order from one to five.
						tb_RegCode1.SetFocus();
					}
				}
				else // 正式版
				{
					// A formal build hides both the limit notice and every registration control,
					// so neither section appears.
					lb_Limit.Visible = false; 
					tb_Limit.Visible = false;				
                    lb_RegCode.Visible = false; 
					tb_RegCode1.Visible = false;
					tb_RegCode2.Visible = false;
					tb_RegCode3.Visible = false;
					tb_RegCode4.Visible = false;
					tb_RegCode5.Visible = false;
					bt_Register.Visible = false;
					lb_Split1.Visible = false;
					lb_Split2.Visible = false;
					lb_Split3.Visible = false;
					lb_Split4.Visible = false;	
				}
				            
                lb_CopyRight.Text = "版权所有 (C) 2005-2009 保留所有权利。";  
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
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
			this.bt_Register.Click += new System.EventHandler(this.bt_Register_Click);
			IsNeedRightControl = false;
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        /// <summary>
        /// Handles the Register button as a postback, after Page_Load has skipped its first-request
        /// setup.
        /// </summary>
        private void bt_Register_Click(object sender, EventArgs e)
        {
			string strRegCode1;
			string strRegCode2;
			string strRegCode3;
			string strRegCode4;
			string strRegCode5;		

			strRegCode1 = tb_RegCode1.Value;    
			strRegCode2 = tb_RegCode2.Value;            
			strRegCode3 = tb_RegCode3.Value;            
			strRegCode4 = tb_RegCode4.Value;            
			strRegCode5 = tb_RegCode5.Value;   	
             
           // All five parts are required, so a single empty box shows the prompt and leaves every
           // SDKey unchanged.
           if ( ("" == strRegCode1 )|| ("" == strRegCode2 )|| ("" == strRegCode3 )|| ("" == strRegCode4 )|| ("" == strRegCode5 ) )
           {
				MessageBox("请输入完整的注册码");
				return;
           }
            
 			// StringToInt converts the first four parts to integers and the fifth is kept as a
 			// string. The keys are written straight into TORRETOAppInfo with no further check in
 			// this method, and the message then asks the user to log in again.
 			TORRETOAppInfo.SDKey1 = TORRETODataConvert.StringToInt(strRegCode1);
			TORRETOAppInfo.SDKey2 = TORRETODataConvert.StringToInt(strRegCode2);
			TORRETOAppInfo.SDKey3 = TORRETODataConvert.StringToInt(strRegCode3);
			TORRETOAppInfo.SDKey4 = TORRETODataConvert.StringToInt(strRegCode4);
			TORRETOAppInfo.SDKey5 = strRegCode5;			
        
            MessageBox("注册完成，请重新登录系统");
            return;
        }
	}
}
