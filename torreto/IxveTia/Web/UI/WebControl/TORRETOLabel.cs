/*
 * Label that picks its CSS class from IsMustInput at render time: Label_MustInput when the flag is
 * set, otherwise Label.
 */
namespace torreto.IxveTia.Web.UI.WebControl
{
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using torreto.IxveTia.Data;

    public class TORRETOLabel : System.Web.UI.WebControls.Label
    {
        #region 私有变量
        private bool _isNeed;
        #endregion


        #region 公共属性

        public bool IsMustInput
        {
            get { return _isNeed; }
            set { _isNeed = value; }
        }
        #endregion

        #region 构造函数
        public TORRETOLabel()
        {
        }
        #endregion

        #region 界面显示

        /// <summary>
        /// Runs on every render, so any CssClass assigned earlier is overwritten; the flag is a
        /// plain field and is not kept in view state.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (IsMustInput)
            {
                this.CssClass = "Label_MustInput";
            }
            else
            {
                this.CssClass = "Label";
            }
            base.Render(writer);
        }

        #endregion

    }
}
