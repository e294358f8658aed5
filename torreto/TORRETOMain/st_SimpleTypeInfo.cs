namespace torreto.TORRETOMain
{
    /// <summary>
    /// 名称: SimpleTypeInfo
    /// 描述：系统简单数据类型结构
    /// @version 1.0
    /// </summary>
    public struct st_SimpleTypeInfo
    {
        //标识
        public string sTypeID;
        //简单数据类型
        public string sName;
        //模块
        public string sModule;
        //是否为缺省标志
        public string sDefaultFlag;
        //备注
        public string sMemo;
        //所有者编号
        public string sOwnerID;
        //记录时间
        public string sRecordTime;
    }
}
