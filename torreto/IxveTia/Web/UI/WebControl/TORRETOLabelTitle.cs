/*
 * Title label that presets the Label_Title class, stretches to full width during Load and pins its
 * LEFT and TOP styles to 0px and 8px before rendering.
 */
namespace torreto.IxveTia.Web.UI.WebControl
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class TORRETOLabelTitle : System.Web.UI.WebControls.Label
    {
        public TORRETOLabelTitle()
        {
            this.CssClass = "Label_Title";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Set on every Load, so a Width given in markup is replaced by 100%.
            this.Width = new Unit("100%");
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.Style["LEFT"] = "0px";
            base.Style["TOP"] = "8px";

        }


        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
        }

    }
}
