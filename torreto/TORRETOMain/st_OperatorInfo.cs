namespace torreto.TORRETOMain
{

    /// <summary>
    /// 名称: OperatorInfo
    /// 描述：操作员信息结构
    /// @version 1.0
    /// </summary>
    public struct st_OperatorInfo
    {
        //操作员编码
        public string sID;
        //密码
        public string sPassword;
        //员工编码
        public string sEmployeeID;
        //是否激活
        public string sActiveFlag;
        //操作权限
        public string sFunctionRight;
        //备注
        public string sMemo;
        //所有者编号
        public string sOwnerID;
        //记录时间
        public string sRecordTime;
    }

    /// <summary>
    /// 名称: OperatorRightInfo
    /// 描述：系统权限结构
    /// @version 1.0
    /// </summary>
    public struct st_OperatorRightInfo
    {
        //选择标记
        public string sSelectedFlag;
        //操作员编码
        public string sOperatorID;
        //权限编码
        public string sRightID;
        //所有者编号
        public string sOwnerID;
        //记录时间
        public string sRecordTime;
    }
}
