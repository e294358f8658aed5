using System;
using System.DirectoryServices;

namespace CreateWebDir
{
	/// <summary>
	/// IISManager 通过 DirectoryServices 管理 IIS 元数据库中默认网站 (W3SVC/1) 的虚拟目录
	/// </summary>
	public class IISManager
	{
		private string sServer = string.Empty;//服务器名
		private DirectoryEntry deRoot = null;//网站根目录 IIS://服务器/W3SVC/1/Root
		private string sAnonymousUserName = string.Empty;//匿名用户名
		private string sAnonymousUserPass = string.Empty;//匿名用户密码

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="sServer">服务器名</param>
		public IISManager(string sServer)
		{
			this.sServer = sServer;
		}

		public string AnonymousUserName
		{
			get { return sAnonymousUserName; }
		}

		public string AnonymousUserPass
		{
			get { return sAnonymousUserPass; }
		}

		private string RootPath
		{
			get { return "IIS://" + sServer + "/W3SVC/1/Root"; }
		}

		/// <summary>
		/// 连接服务器，网站根目录存在时返回 true
		/// </summary>
		public bool ConnectServer()
		{
			try
			{
				// A missing root returns false before anything is bound, so deRoot stays null.
				if(!DirectoryEntry.Exists(RootPath))
				{
					return false;
				}
				deRoot = new DirectoryEntry(RootPath);
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// 判断虚拟目录是否存在
		/// </summary>
		public bool ExistsVirDir(string sVirDir)
		{
			return DirectoryEntry.Exists(RootPath + "/" + sVirDir);
		}

		/// <summary>
		/// 删除虚拟目录
		/// </summary>
		public void DeleteVirDir(string sVirDir)
		{
			// Throws when no child of that name exists, or when ConnectServer has not bound
			// deRoot.
			DirectoryEntry de = deRoot.Children.Find(sVirDir);
			deRoot.Children.Remove(de);
		}

		/// <summary>
		/// 读取网站根目录的匿名用户名和密码
		/// </summary>
		public void get_AnonymousUser()
		{
			sAnonymousUserName = (string)deRoot.Properties["AnonymousUserName"].Value;
			sAnonymousUserPass = (string)deRoot.Properties["AnonymousUserPass"].Value;
		}

		/// <summary>
		/// 建立虚拟目录并设为应用程序
		/// </summary>
		public bool CreateVirDir(VirtualDirectory vd)
		{
			try
			{
				DirectoryEntry de = deRoot.Children.Add(vd.Name, "IIsWebVirtualDir");
				de.Properties["Path"].Value = vd.Path;
				de.Properties["AccessRead"].Value = true;
				de.Properties["AccessScript"].Value = true;
				de.Properties["AnonymousUserName"].Value = vd.AnonymousUserName;
				de.Properties["AnonymousUserPass"].Value = vd.AnonymousUserPass;
				de.Properties["AppFriendlyName"].Value = vd.Name;
				// The argument true asks IIS to run the application in-process.
				de.Invoke("AppCreate", true);
				de.CommitChanges();
				de.Close();
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// 关闭连接
		/// </summary>
		public void Close()
		{
			if(deRoot != null)
			{
				deRoot.Close();
			}
		}
	}
}
