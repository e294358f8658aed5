namespace torreto.IxveTia.Data
{
	/// <summary>
	/// 鼠标样式的枚举
	/// </summary>
	public enum enumPageCursors
	{
        /// <summary>
        /// 默认
        /// </summary>
        Auto,
        /// <summary>
        /// 默认形状，通常是一个倾斜的箭头
        /// </summary>
        Default,
        /// <summary>
        /// 有时被称为"精线形"，不过那看起来不象一个交叉线
        /// </summary>
        Crosshair,
        /// <summary>
        /// 当光标下有超链接时的显示
        /// </summary>
        Hand,
        /// <summary>
        /// 表示移动,一般都是象一个盘踞着的五角星
        /// </summary>
        Move,
        /// <summary>
        /// 表示可以选择的文本区，通常是一个I形的。
        /// </summary>
        Text,
        /// <summary>
        /// 正在忙的显示，它的表示是根据操作系统来定的．．一般是一个沙漏,或者是一个类似时钟样式的光标
        /// </summary>
        Wait,
        /// <summary>
        /// 有帮助提供，通常是一个问号
        /// </summary>
        Help,
	}
}
