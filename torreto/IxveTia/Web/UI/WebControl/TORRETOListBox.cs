/*
 * A list box styled with the ListBox CSS class that disables itself during Load according to the
 * hosting page's open type and its own InputType. OnLoad calls DisableInput, which reads OpenType
 * through ParentPage, so the control must sit on a TORRETOPage and InputType must be set before
 * Load.
 */
namespace torreto.IxveTia.Web.UI.WebControl
{
    using System;
    using System.ComponentModel;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using torreto.IxveTia.Data;

    public class TORRETOListBox : System.Web.UI.WebControls.ListBox
    {
        #region 私有变量
        private enumInputType _InputType;
        #endregion

        #region 私有属性
        [Browsable(false)]
        protected new TORRETOPage ParentPage
        {
            // Throws an invalid cast if the control is placed on a page that is not an
            // TORRETOPage.
            get { return (TORRETOPage)base.Page; }
        }
        #endregion

        #region 公共属性

        [Description("输入类型")]
        public enumInputType InputType
        {
            get { return _InputType; }
            set { _InputType = value; }
        }

        #endregion

        #region 构造

        public TORRETOListBox()
        {
            this.CssClass = "ListBox";
        }

        #endregion

        #region 加载事件

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            DisableInput();
        }
        #endregion

        #region DisableInput
        /// <summary>
        /// Only ever sets Enabled to false, so a list disabled in markup stays disabled. A missing
        /// or empty open type counts as view, as does 'read'. Matching ignores case and surrounding
        /// spaces: ' Edit ' becomes 'edit', and with InputType AddCopy the list is disabled.
        /// </summary>
        private void DisableInput()
        {
            string sOpenType = ParentPage.OpenType;
            if (sOpenType == null || string.Empty == sOpenType)
            {//默认为查看
                sOpenType = "read";
            }
            else
            {
                sOpenType = sOpenType.ToLower().Trim();
            }

            if ("read" == sOpenType)
            {//兼容
                sOpenType = "view";
            }

            // NotInput disables the list in every open type, before the switch is consulted.
            if (enumInputType.NotInput == InputType)
            {
                this.Enabled = false;
                return;
            }

            switch (sOpenType)
            {
                case "add":
                    if (InputType == enumInputType.OnlyEdit || InputType == enumInputType.OnlyCopy || InputType == enumInputType.EditCopy)
                    {
                        this.Enabled = false;
                    }
                    break;
                case "edit":
                    if (InputType == enumInputType.OnlyAdd || InputType == enumInputType.OnlyCopy || InputType == enumInputType.AddCopy)
                    {
                        this.Enabled = false;
                    }
                    break;
                case "copy":
                    if (InputType == enumInputType.OnlyAdd || InputType == enumInputType.OnlyEdit || InputType == enumInputType.AddEdit)
                    {
                        this.Enabled = false;
                    }
                    break;
                case "view":
                    // In view and list modes only Other stays enabled.
                    if (_InputType != enumInputType.Other)
                    {
                        this.Enabled = false;
                    }
                    break;
                case "list":
                    if (_InputType != enumInputType.Other)
                    {
                        this.Enabled = false;
                    }
                    break;
                // Any other open type, including whitespace that trims to an empty string,
                // disables the list.
                default:
                    this.Enabled = false;
                    break;
            }
        }
        #endregion



        /// <summary>
        /// Any exception from ParentPage.SetFocus, including a failed cast in ParentPage, is
        /// ignored.
        /// </summary>
        public void SetFocus()
        {
            try
            {
                ParentPage.SetFocus(this);
            }
            catch { }
        }
    }
}
