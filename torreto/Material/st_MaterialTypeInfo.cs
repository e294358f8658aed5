/*
 * Holds one material-type record with every field as a string, including the sequence number, the
 * flag and the record time, so any parsing or SQL conversion is left to the code that uses it.
 */
namespace torreto.Material
{
    // 材料类型信息               
    public struct st_MaterialTypeInfo
    {
        public string sID;                     // 编号            
        public string sName;                   // 名称                    
        public string sSequence;               // 顺序号              
        public string sIsMetal;                // 是否金属地区             
        public string sMemo;                   // 备注               
        public string sOwnerID;                // 负责人                
        public string sRecordTime;             // 录入时间              
    }
}
