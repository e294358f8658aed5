namespace torreto.IxveTia.Data
{
	/// <summary>
	/// 输入类型的枚举
	/// </summary>
	public enum enumInputType
	{
        /// <summary>
        /// 增改复制
        /// </summary>
        AddEditCopy,
        /// <summary>
        /// 增改
        /// </summary>
        AddEdit,
        /// <summary>
        /// 增加复制
        /// </summary>
        AddCopy,
        /// <summary>
        /// 改复制
        /// </summary>
        EditCopy,
        /// <summary>
        /// 仅增加
        /// </summary>
        OnlyAdd,
        /// <summary>
        /// 仅编辑
        /// </summary>
        OnlyEdit,
        /// <summary>
        /// 仅复制
        /// </summary>
        OnlyCopy,
        /// <summary>
        /// 不可输入
        /// </summary>
        NotInput,
        /// <summary>
        /// 其他组合
        /// </summary>
        Other,
	}
}
