namespace torreto.IxveTia.VersionControl
{
	/// <summary>
	/// 版本信息: 本程序为演示版, 没有注册码可使其成为正式版
	/// </summary>
	public class TORRETOVersionInfo
	{
		/// <summary>
		/// 是否正式版(演示版始终为false)
		/// </summary>
		public static bool IsFormal
		{
			get { return false; }
		}

		/// <summary>
		/// 版本号
		/// </summary>
		public static string VersionNo
		{
			get { return "1.0"; }
		}

		/// <summary>
		/// 版本标识串,与FunctionValue.xml的Value6相同时演示版可输入注册码
		/// </summary>
		public static string VersionStr
		{
			get { return "MMSDEMO"; }
		}

		/// <summary>
		/// 产品编号
		/// </summary>
		public static string ProductID
		{
			get { return "MMS"; }
		}

		/// <summary>
		/// 许可的产品编号
		/// </summary>
		public static string LegalProductID
		{
			get { return "MMS"; }
		}

		/// <summary>
		/// 合法使用单位
		/// </summary>
		public static string LegalCompanyName
		{
			get { return "演示用户"; }
		}

		/// <summary>
		/// 演示版的单位名称
		/// </summary>
		public static string DemoCompanyName
		{
			get { return "演示版"; }
		}

		/// <summary>
		/// 许可用户数
		/// </summary>
		public static int LegalUserCount
		{
			get { return 1; }
		}

		/// <summary>
		/// 许可的数据库类型(0为不限)
		/// </summary>
		public static int LegalDbmsType
		{
			get { return 0; }
		}
	}
}
