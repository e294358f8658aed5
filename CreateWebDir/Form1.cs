/*
 * Program entry point and a small status window that tries to register a web virtual directory on
 * the local server from two command-line arguments. Main gives exactly two arguments to the
 * parameterized constructor; otherwise it uses the empty one, so both fields stay empty. On load,
 * the form checks the fields and calls CreateWebDir. It closes itself on success, or stays open
 * showing two messages until the close button is pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace CreateWebDir
{
	/// <summary>
	/// Form1 显示状态信息
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label errorInfo1;
		private System.Windows.Forms.Label errorInfo2;
		private System.Windows.Forms.Button bt_close;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// These stay empty unless the two-argument constructor sets them, and Form1_Load treats an
		/// empty value as failure.
		/// </summary>
		private string VirDir = string.Empty;//虚拟目录名
		private string ParthDir = string.Empty;//网站目录路径

		/// <summary>
		/// 构造函数1
		/// </summary>
		public Form1()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 构造函数2，传参构造函数，建立虚拟目录之用
		/// </summary>
		/// <param name="sVirDir">虚拟目录名</param>
		/// <param name="sParthDir">虚拟目录路径</param>
		public Form1(string sVirDir, string sParthDir)
		{
			InitializeComponent();
			VirDir = sVirDir;
			ParthDir = sParthDir;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.errorInfo1 = new System.Windows.Forms.Label();
			this.errorInfo2 = new System.Windows.Forms.Label();
			this.bt_close = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// errorInfo1
			// 
			this.errorInfo1.Location = new System.Drawing.Point(24, 32);
			this.errorInfo1.Name = "errorInfo1";
			this.errorInfo1.Size = new System.Drawing.Size(272, 16);
			this.errorInfo1.TabIndex = 0;
			// 
			// errorInfo2
			// 
			this.errorInfo2.Location = new System.Drawing.Point(24, 56);
			this.errorInfo2.Name = "errorInfo2";
			this.errorInfo2.Size = new System.Drawing.Size(272, 48);
			this.errorInfo2.TabIndex = 1;
			// 
			// bt_close
			// 
			this.bt_close.Location = new System.Drawing.Point(128, 120);
			this.bt_close.Name = "bt_close";
			this.bt_close.TabIndex = 2;
			this.bt_close.Text = "关闭";
			this.bt_close.Click += new System.EventHandler(this.bt_close_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(328, 166);
			this.Controls.Add(this.bt_close);
			this.Controls.Add(this.errorInfo2);
			this.Controls.Add(this.errorInfo1);
			this.Name = "Form1";
			this.Text = "提示信息";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// main,worker
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// Any other count, such as zero or three arguments, starts the form with empty fields,
			// so Load shows the empty-input message.
			if(2 == args.Length)
			{
				Application.Run(new Form1(args[0], args[1]));
			}
			else
			{
				Application.Run(new Form1());
			}
		}

		/// <summary>
		/// 显示尝试建立虚拟目录的过程信息
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			string sVirDir = VirDir;
			string sParthDir = ParthDir;
			if(String.Empty == sVirDir || String.Empty == sParthDir)
			{
				this.errorInfo1.Text = "创建虚拟目录失败，虚拟目录或路径为空";
				this.errorInfo2.Text = "请手工创建名称为MMSSite的虚拟目录，路径指向所安装目录下的MMSSite文件夹";
				return;
			}
			// On success the form closes during Load, so the user never sees the window.
			if(CreateWebDir(sVirDir, sParthDir))
			{//成功
				this.Close();
				return;
			}
			else
			{
				this.errorInfo1.Text = "创建虚拟目录失败";
				this.errorInfo2.Text = "请手工创建名称为MMSSite的虚拟目录，路径指向所安装目录下的MMSSite文件夹";
				return;
			}
		}

		private bool CreateWebDir(string sVirtualDir, string sPathDir)
		{
			bool bSuccess = false;
			string strServer ="localhost";
			IISManager im = new IISManager(strServer);
			if(im.ConnectServer() == false)
			{
				return false;
			}
			//判断虚拟目录是否已存在
			if(im.ExistsVirDir(sVirtualDir))
			{
				// An existing directory with the same name is removed first, so creation starts
				// fresh.
				im.DeleteVirDir(sVirtualDir);
			}
			//读取用户名和密码
			im.get_AnonymousUser();
			// The anonymous user name and password that get_AnonymousUser read are passed on as a
			// two-element array: the name at index 0 and the password at index 1.
			string[] anonymousUserValue = new string[2];
			anonymousUserValue[0] = im.AnonymousUserName;
			anonymousUserValue[1] = im.AnonymousUserPass;
			//建立虚拟目录
			VirtualDirectory vd = new VirtualDirectory(sVirtualDir, sPathDir, anonymousUserValue);
			if(im.CreateVirDir(vd))
			{
				bSuccess = true;
			}
			else
			{
				bSuccess = false;
			}
			//判断虚拟目录是否已存在
			if(!im.ExistsVirDir(sVirtualDir))
			{ 
				bSuccess = false;
			}
			im.Close();
			return bSuccess;
		}

		private void bt_close_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
