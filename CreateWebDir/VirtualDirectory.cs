/*
 * Holds the name, folder path and anonymous credentials that IISManager.CreateVirDir writes. The
 * credentials come as one array, so a null array, or one with fewer than two elements, makes the
 * credential properties throw.
 */
using System;

namespace CreateWebDir
{
	/// <summary>
	/// VirtualDirectory 虚拟目录的名称、路径和匿名用户
	/// </summary>
	public class VirtualDirectory
	{
		private string sName = string.Empty;//虚拟目录名
		private string sPath = string.Empty;//网站目录路径
		private string[] asAnonymousUser;//[0] 匿名用户名, [1] 密码

		public VirtualDirectory(string sName, string sPath, string[] asAnonymousUser)
		{
			this.sName = sName;
			this.sPath = sPath;
			this.asAnonymousUser = asAnonymousUser;
		}

		public string Name
		{
			get { return sName; }
		}

		public string Path
		{
			get { return sPath; }
		}

		public string AnonymousUserName
		{
			get { return asAnonymousUser[0]; }
		}

		public string AnonymousUserPass
		{
			get { return asAnonymousUser[1]; }
		}
	}
}
