namespace torreto.Goods
{
	/// <summary>
	/// st_AssistantCostInfo 的摘要说明。
	/// </summary>
	public struct st_AssistantCostInfo
	{
		/// <summary>
		/// Quantity and money are strings, so no numeric format or range is enforced here.
		/// </summary>
		public string sGoodsID;//商品编码
		public string sAssistantID;//辅料编码
		public string sNum;//使用数量
		public string sMoney;//使用金额
	}
	/// <summary>
	/// st_AssistantInfo 的摘要说明。
	/// </summary>
	public struct st_AssistantInfo
	{
		public string sID;//辅料编码
		public string sName;//辅料名称
		public string sUnitID;//计量单位
		public string sTypeID;//辅料分类
		public string sMemo;//备注
		public string sOwnerID;//录入员工
		public string sRecordTime;//录入时间
	}
	/// <summary>
	/// st_GoodsCostInfo 的摘要说明。
	/// </summary>
	public struct st_GoodsCostInfo
	{
		/// <summary>
		/// Each cost is carried as given; nothing here keeps sAllCost tied to the other costs.
		/// </summary>
		public string sGoodsID;//商品编码
		public string sMachining;//加工费用
		public string sFactory;//出厂费用
		public string sSell;//销售费用
		public string sManage;//管理费用
		public string sLogistics;//物流费用
		public string sAllCost;//综合费用
		public string sOutOperator;//限外销商	
		public string sOutWarp;//限外销网站
		public string sOutFactoryCost;//限外销商出厂价
		public string sTaxOperator;//限内销商	
		public string sTaxWarp;//限内销网站
		public string sMarketCost;//限内销商出市场价
		public string sOwnerID;//录入员
		public string sRecordTime;//录入时间
	}
	/// <summary>
	/// st_GoodsInfo 的摘要说明。
	/// </summary>
	public struct st_GoodsInfo
	{
		public string sID;//商品编码
		public string sName;//商品名称
		public string sPictureUrl;//图片URL
		public string sMemo;//备注
		public string sOwnerID;//录入员
		public string sRecordTime;//录入时间
	}
	/// <summary>
	/// st_GoodsItemCostInfo 的摘要说明。
	/// </summary>
	public struct st_GoodsItemCostInfo
	{
		public string sGoodsID; //商品编码
		public string sTypeID;//成本分类，5为主材型号，4为耗材
		public string sOMID;//主材型号编码
		public string sDosage;//用量
		public string sDosageUnit;//用量单位
		public string sSpec;//比重
		public string sSpecUnit;//比重单位
		public string sWasteRate;//损耗率
		public string sRealDosage;//实际取材
		public string sFetchUnit;//取材单位
		public string sPrice;//单价
		public string sPriceUnit;//单位对应的单价
		public string sMoney; //成本金额
	}
	/// <summary>
	/// st_GoodsItemInfo 的摘要说明。
	/// </summary>
	public struct st_GoodsItemInfo
	{
		public string sID;//商品原材料编码
		public string sGoodsID;//商品编码
		public string sOriginalID;//原材料编码
		public string sMaterialID;//主材型号编码
		public string sWidth;//宽度规格
		public string sLength;//长度规格
		public string sUnitDosage;//平米用量
		public string sSpecUnit;//规格单位
		public string sNum;//平米用量
		public string sWasteRate;//损耗
		public string sMemo;//摘要
		public string sOwnerID;//录入员
		public string sRecordTime;//录入时间
	}
	/// <summary>
	/// st_MachiningCostInfo 的摘要说明。
	/// </summary>
	public struct st_MachiningCostInfo
	{
		public string sGoodsID;//商品编码
		public string sMachiningID;//加工费用编码
		public string sMoney;//使用金额
	}
	/// <summary>
	/// st_MachiningInfo 的摘要说明。
	/// </summary>
	public struct st_MachiningInfo
	{
		/// <summary>
		/// SaveMachiningInfo rewrites these fields into SQL form only in its own copy, because the
		/// struct is passed by value. GetMachiningInfoByID fills the text fields HTML-decoded.
		/// </summary>
		public string sID;//加工费用编码
		public string sName;//加工费用名称
		public string sTypeID;//加工费用分类
		public string sMemo;//备注
		/// <summary>
		/// Written only on insert; an edit keeps the stored owner.
		/// </summary>
		public string sOwnerID;//录入员
		/// <summary>
		/// Converted with SqlConvert.ToSqlDateTime on insert, and read back as the column's
		/// ToString text.
		/// </summary>
		public string sRecordTime;//录入时间
	}
}
