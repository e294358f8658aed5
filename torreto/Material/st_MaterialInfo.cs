/*
 * Holds one material record as strings, in the same style as st_OriginalInfo, plus a type ID and
 * fields describing how a material splits from a parent material.
 */
namespace torreto.Material
{
    // 材料信息
    public struct st_MaterialInfo
    {
        public string sID;                     // 编号                
        public string sName;                   // 名称          
        public string sTypeID;                    // 所属材料类型                
        public string sSpec;                // 规格尺寸            
        public string sSpecUnit;            // 规格单位         
        /// <summary>
        /// Price, spec, split quantity and record time are strings too, so any parsing or SQL
        /// conversion is left to the code that fills or reads the struct.
        /// </summary>
        public string sPrice;               // 价格              
        public string sPriceUnit;           // 价格单位              
        public string sStandardUnit;     // 计量单位          
        public string sFetchUnit;           // 领用单位                 
        public string sPictureUrl;       // 图片URL          
        public string sIsCanSplit;       // 是否可拆分             
        public string sParentMaterialID;    // 对应父材料            
        public string sNeedNum;          // 拆分耗费数量              
        public string sMemo;             // 备注               
        public string sOwnerID;             // 负责人                
        public string sRecordTime;       // 录入时间              
    }

}
