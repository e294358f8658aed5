using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using Xunit;

namespace CreateWebDir.Tests
{
	// Runs CreateWebDir.exe under mono on $DISPLAY (xvfb-run) with MMS_IIS_METABASE at a temp file.
	// Mono draws each control as an X window named by its text, so xwininfo shows the form's message.
	public class CreateWebDirTests : IDisposable
	{
		private const string ROOT = "/LM/W3SVC/1/Root";
		private readonly string sDir = Path.Combine(Path.GetTempPath(), "createwebdir-" + Guid.NewGuid().ToString("N"));
		private readonly string sMetabase;

		public CreateWebDirTests()
		{
			Directory.CreateDirectory(sDir);
			sMetabase = Path.Combine(sDir, "metabase.xml");
		}

		public void Dispose()
		{
			Directory.Delete(sDir, true);
		}

		// IIS keeps an IIsWebDirectory key for a plain folder; it is replaced like a virtual directory.
		[Theory]
		[InlineData("IIsWebVirtualDir")]
		[InlineData("IIsWebDirectory")]
		public void TwoArgumentsReplaceTheExistingKeyAndCloseTheForm(string sClass)
		{
			WriteMetabase(true, "<Key Location='" + ROOT + "/MMSSite' Class='" + sClass + "'><Property Name='Path'>/old</Property></Key>"
				+ "<Key Location='" + ROOT + "/MMSSite/Old' Class='IIsWebDirectory' />");
			string sSite = Path.Combine(sDir, "MMSSite");
			using(Process p = Start("MMSSite \"" + sSite + "\"", true))
			{
				bool bClosed = p.WaitForExit(30000);
				if(!bClosed)
				{
					p.Kill();
				}
				Assert.True(bClosed, "the form did not close");
				Assert.Equal(0, p.ExitCode);
			}
			XmlDocument doc = new XmlDocument();
			doc.Load(sMetabase);
			Assert.Equal(1, doc.SelectNodes("//Key[starts-with(@Location,'" + ROOT + "/MMSSite')]").Count);
			XmlNode xnKey = doc.SelectSingleNode("//Key[@Location='" + ROOT + "/MMSSite'][@Class='IIsWebVirtualDir']");
			Assert.Equal(sSite, xnKey.SelectSingleNode("Property[@Name='Path']").InnerText);
			Assert.Equal("IUSR_TEST", xnKey.SelectSingleNode("Property[@Name='AnonymousUserName']").InnerText);
			Assert.Equal("secret", xnKey.SelectSingleNode("Property[@Name='AnonymousUserPass']").InnerText);
		}

		[Theory]
		[InlineData("")]
		[InlineData("MMSSite")]
		public void OtherArgumentsShowTheManualCreationMessage(string sArgs)
		{
			AssertShowsAndStays(sArgs, "创建虚拟目录失败，虚拟目录或路径为空");
			Assert.False(File.Exists(sMetabase));
		}

		[Fact]
		public void NoWebRootShowsTheFailure()
		{
			WriteMetabase(false, string.Empty);
			string sBefore = File.ReadAllText(sMetabase);
			AssertShowsAndStays("MMSSite \"" + sDir + "\"", "创建虚拟目录失败");
			Assert.Equal(sBefore, File.ReadAllText(sMetabase));
		}

		private void WriteMetabase(bool bWebRoot, string sKeys)
		{
			File.WriteAllText(sMetabase, "<Metabase>" + (bWebRoot ? "<Key Location='" + ROOT + "' Class='IIsWebVirtualDir'>"
				+ "<Property Name='AnonymousUserName'>IUSR_TEST</Property><Property Name='AnonymousUserPass'>secret</Property></Key>" : string.Empty)
				+ sKeys + "</Metabase>");
		}

		// Mono 6.8 on this machine now and then dies of SIGSEGV while starting a form (exit code 128 + signal,
		// before anything is written); such a start is tried again, up to three times.
		private Process Start(string sArgs, bool bWait = false)
		{
			string sExe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../CreateWebDir/bin/CreateWebDir.exe"));
			for(int i = 0; ; i++)
			{
				ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + sExe + "\" " + sArgs);
				psi.UseShellExecute = false;
				psi.EnvironmentVariables["MMS_IIS_METABASE"] = sMetabase;
				Process p = Process.Start(psi);
				if(!(bWait ? p.WaitForExit(30000) : p.WaitForExit(1500)) || p.ExitCode < 128 || i == 2)
				{
					return p;
				}
				p.Dispose();
			}
		}

		// The form stays open with the message (first label) and the manual-creation hint.
		private void AssertShowsAndStays(string sArgs, string sMessage)
		{
			using(Process p = Start(sArgs))
			{
				try
				{
					string sWindows = string.Empty;
					for(int i = 0; i < 120 && !p.HasExited && !sWindows.Contains("\"" + sMessage + "\""); i++)
					{
						Thread.Sleep(500);
						sWindows = Windows();
					}
					Assert.Contains("\"" + sMessage + "\"", sWindows);
					Assert.Contains("\"请手工创建名称为MMSSite的虚拟目录，路径指向所安装目录下的MMSSite文件夹\"", sWindows);
					Assert.False(p.HasExited);
				}
				finally
				{
					if(!p.HasExited)
					{
						p.Kill();
					}
					p.WaitForExit();
				}
			}
		}

		private static string Windows()
		{
			ProcessStartInfo psi = new ProcessStartInfo("xwininfo", "-root -tree");
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			psi.StandardOutputEncoding = Encoding.UTF8;
			psi.EnvironmentVariables["LC_ALL"] = "C.UTF-8";
			using(Process p = Process.Start(psi))
			{
				string s = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return s;
			}
		}
	}
}
