namespace torreto.TORRETOMain
{
    /// <summary>
    /// SimpleDataInfo 的摘要说明。
    /// 名称: SimpleDataInfo
    /// 描述：系统简单数据结构
    /// @version 1.0
    /// </summary>
    public struct st_SimpleDataInfo
    {
        //编码
        public string sID;
        //简单数据类型
        public string sTypeID;
        //简单数据编码
        public string sDataID;
        //简单数据名称
        public string sName;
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
