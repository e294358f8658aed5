namespace torreto.TORRETOMain
{
    /// <summary>
    /// EmployeeInfo 的摘要说明。
    /// 名称: EmployeeInfo
    /// 描述：员工信息结构
    /// @version 1.0
    /// </summary>
    public struct st_EmployeeInfo
    {
        //员工编码
        public string sID;
        //姓名
        public string sName;
        //性别
        public string sSex;
        //电话
        public string sTel;
        //邮件
        public string sEmail;
        //出生日期
        public string sBirthday;
        //身份证
        public string sIDCard;
        //加入工作的日期
        public string sJoinCompanyDate;
        //部门
        public string sDepartmentID;
        //住址
        public string sAddress;
        //备注
        public string sMemo;
        //所有者编号
        public string sOwnerID;
        //记录时间
        public string sRecordTime;
    }
}
