using torreto.IxveTia;
using torreto.IxveTia.Data;
using torreto.MMSBase;

namespace torreto.Stock
{
    /// <summary>
    /// 入库记录
    /// </summary>
    public struct st_InStockInfo
    {
        /// <summary>
        ///  szID
        /// </summary>
        public string	sID;            

        /// <summary>
        /// szOMID
        /// </summary>
        public string	sOMID;		

        /// <summary>
        /// szOMName
        /// </summary>
        public string	sOMName;

        /// <summary>
        /// fInNum
        /// </summary>
        public string	sInNum;

        /// <summary>
        /// szInNumUnit
        /// </summary>
        public string	sInNumUnit;

        /// <summary>
        /// fInPrice
        /// </summary>
        public string	sInPrice;

        /// <summary>
        /// szInPriceUnit
        /// </summary>
        public string	sInPriceUnit;

        /// <summary>
        /// szPositionID
        /// </summary>
        public string	sPositionID;

        /// <summary>
        /// dtInDate
        /// </summary>
        public string	sInDate;

        /// <summary>
        /// szManufacturerName
        /// </summary>
        public string	sManufacturerName;

        /// <summary>
        /// szInEmployeeID
        /// </summary>
        public string	sInEmployeeID;  

        /// <summary>
        /// dtQADate
        /// </summary>
        public string 	sQADate;  

        /// <summary>
        /// szQAID
        /// </summary>
        public string	sQAID;		

        /// <summary>
        /// szMemo
        /// </summary>
        public string	sMemo;		

        /// <summary>
        /// szOwnerID
        /// </summary>
        public string	sOwnerID;	

        /// <summary>
        /// dtRecordTime
        /// </summary>
        public string	sRecordTime;
    }

    /// <summary>
    /// 出库记录
    /// </summary>
    public struct st_OutStockInfo
    {
        /// <summary>
        /// szID
        /// </summary>
        public string	sID;

        /// <summary>
        /// szOMID
        /// </summary>
        public string	sOMID;

        /// <summary>
        /// szOMName
        /// </summary>
        public string	sOMName;

        /// <summary>
        /// fOutNum
        /// </summary>
        public string	sOutNum;

        /// <summary>
        /// szOutNumUnit
        /// </summary>
        public string	sOutNumUnit;

        /// <summary>
        /// dtOutDate
        /// </summary>
        public string	sOutDate;

        /// <summary>
        /// szOutEmployeeID
        /// </summary>
        public string	sOutEmployeeID;

        /// <summary>
        /// szMemo
        /// </summary>
        public string	sMemo;

        /// <summary>
        /// szOwnerID
        /// </summary>
        public string	sOwnerID;

        /// <summary>
        /// dtRecordTime
        /// </summary>
        public string	sRecordTime;
    }
}
