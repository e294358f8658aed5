// 公共页面 (TORRETO/RaldeDex): 错误页, 提示框
using Xunit;

namespace MMS.Tests
{
	/// <summary>
	/// Shares the same running Site as the other test classes.
	/// </summary>
	[Collection("site")]
	public class CommonTests
	{
		readonly Site site;
		public CommonTests(Site s) { site = s; }

		[Fact]
		public void ErrorPageShowsTextOrTheMessageOfItsID()
		{
			// A new Browser without Login has no session cookie and does not trigger
			// EnsureDatabase.
			var c = new Browser(site);
			Assert.Contains("会话丢失", c.Get("TORRETO/RaldeDex/ErrorPage.aspx?asErrorID=0001&asErrorText=" + System.Uri.EscapeDataString("会话丢失")).Text);
			Assert.Equal("text/html; charset=utf-8", c.Last.ContentType);
			// With no asErrorText, the page shows the stored message for error ID 0001.
			Assert.Contains("系统错误，请联系软件供应商获得技术支持", c.Get("TORRETO/RaldeDex/ErrorPage.aspx?asErrorID=0001").Text);
		}

		[Fact]
		public void MessageBoxRendersWithoutSession()
		{
			// The page must render for a browser that has no session.
			var p = new Browser(site).Get("TORRETO/RaldeDex/MessageBox.aspx");
			Assert.NotNull(p.Tag("messagetext"));
		}
	}
}
