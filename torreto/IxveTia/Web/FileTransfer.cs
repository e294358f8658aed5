/*
 * Saves a file posted through an HTML file input into a server folder, and streams a server file
 * to the browser as a download attachment. Both methods report failure by returning false and
 * setting the inherited LastError. Uploads are written under a static lock, so across all
 * instances only one file is written at a time.
 */
using System;
using System.IO;
using System.Drawing.Imaging;
using System.Text;

using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using torreto.IxveTia.Web;
using torreto.IxveTia.Web.UI;

namespace torreto.IxveTia.Web
{
	/// <summary>
    /// FileTransfer 实现具有文件上传下载功能的类，该类继承WTC。
	/// </summary>
	public class FileTransfer : TORRETO
	{
        /// <summary>
        /// 构造函数
        /// </summary>
		public FileTransfer()
		{
		}
        /// <summary>
        /// 对象用于实现文件的互斥，防止多线程写文件冲突。
        /// </summary>
		private static object oLockObject = new object();

        /// <summary>
        /// 使用FileTransfer.UpLoadFile()函数将Web页面上一个Input-->File形状的HTML控件中所指定的
        /// 一个文件保存到Web服务器上你指定的路径中。
        /// 建议：用本函数之前应该先判断文件名的后缀，这样可以确保不会上传你设计的应用程序不支持的文件类型。
        /// 注意，虽然允许你指定文件名，但是你并不能指定完整的路径和文件名（防止破坏Web服务器文件系统）。
        /// （因此，你指定文件名的请求将被网页浏览器忽略。）
        /// </summary>
        /// <param name="InputFile">（输入变量）时基于 Input-->File 类型的 HTML 控件数据接收的实例对象</param>
        /// <param name="sUpPath">（输入变量）要保存到 Web 服务器的路径</param>
        /// <param name="sUpFileName">上传文件名</param>
        /// <param name="nFileLength">（输出变量）返回上传文件的长度（文件字节数）</param>
        /// <param name="bIsOverWrite">（输入变量）设置是否允许覆盖服务器上的同名文件，当为真时，允许
        /// 覆盖同名文件；当为假时，不允许覆盖同名文件</param>
        /// <returns>函数执行成功返回真；否则返回假</returns>
		public bool UpLoadFile(System.Web.UI.HtmlControls.HtmlInputFile InputFile, string sUpPath, ref string sUpFileName,
			ref int nFileLength, bool bIsOverWrite)
		{
			int	nFileLen = 0;
			int	nFileRead = 0;
			byte[]	buffContent = null;
			string sPathFlag = string.Empty;
			string sFileName = string.Empty;
			string sStorePath = string.Empty;
			string sExtendName = string.Empty;
			Stream	sFileStream = null;
			FileStream  fsUploadFile = null;
            FileInfo oF = null;

			//验证
			if (null == InputFile.PostedFile)
			{
				this.LastError = "请选择要上传的文件。";
				return false;
			}
			// A posted file with a null or empty name counts as no file selected.
			if (null == InputFile.PostedFile.FileName || string.Empty == InputFile.PostedFile.FileName)
			{
				this.LastError = "请选择要上传的文件。";
				return false;
			}
			//获取数据长度
			nFileLen = InputFile.PostedFile.ContentLength;
			// A zero length covers both an empty file and an invalid name, so both get the same
			// message.
			if (0 == nFileLen)
			{
				this.LastError = "文件名无效或文件长度为零。";
				return false;
			}
			buffContent = new Byte[nFileLen];

			// Only the extension of the client's file name is kept. GetFileName strips any client
			// path, and the caller's name gains that extension: "report" plus "a.PDF" gives
			// "report.PDF", which the caller sees through the ref parameter.
			sFileName = Path.GetFileName(InputFile.PostedFile.FileName);
            oF = new FileInfo(sFileName);
            sExtendName = oF.Extension; //获取文件的后缀
			sUpFileName = sUpFileName + sExtendName;

			//拼接完整文件名
			sPathFlag = sUpPath.Substring(sUpPath.Length-1,1);
			// Adds a backslash only when sUpPath does not already end with one, so "up" and "up\"
			// both lead to "up\report.PDF". An empty sUpPath makes Substring throw.
			if("\\" == sPathFlag)
			{
				sStorePath = sUpPath + sUpFileName;
			}
			else
			{
				sStorePath = sUpPath + "\\" + sUpFileName;
			}
			//判断是否允许覆盖
			if(!bIsOverWrite)
			{
                // This check runs only when overwriting is not allowed; otherwise File.Create
                // below replaces any existing file of the same name.
                oF = new FileInfo(sStorePath);
                //验证是否存在相关的文件
                if (true == oF.Exists)
				{
					this.LastError = "指定的文件已经存在。";
					return false;
				}
			}

            lock (oLockObject)
            {
                //接收并保存文件
                sFileStream = InputFile.PostedFile.InputStream;

                //从客户端接收数据到服务器内存中
                nFileRead = sFileStream.Read(buffContent, 0, nFileLen);

                //从服务器将数据流写到硬盘上
                fsUploadFile = File.Create(sStorePath);

                //文件创建成功后开始写内容
                fsUploadFile.Write(buffContent, 0, nFileRead);

                fsUploadFile.Close();

                // Reports the number of bytes the single Read call returned, which is also the
                // number written to disk.
                nFileLength = nFileRead;
            }

			return true;
		}

        /// <summary>
        /// 服务器向客户机上传文件的功能。
        /// </summary>
        /// <param name="page">（输入变量）继承自WTCPage的页面类型</param>
        /// <param name="sFileName">（输入变量）待下载的文件名（带有绝对路径）</param>
        /// <returns>函数执行成功返回真；否则返回假</returns>
		public bool DownLoadFile(TORRETOPage page, string sFileName)
		{
			System.IO.Stream stmRes = null;
			FileInfo oF = null;

			oF = new FileInfo(sFileName);

			// A missing file returns false before the response is touched.
			if (!oF.Exists)
			{
				LastError = "指定的文件不存在。";
				return false;
			}
			stmRes = page.Response.OutputStream;

			// Clears any output and headers written so far so that only the file is sent; with
			// buffering off, data goes to the client as it is written.
			page.Response.Clear();
			page.Response.ClearHeaders();
			page.Response.Buffer = false;

			page.Response.ContentType = "application/octet-stream";
		
			//设置Response输出的编码格式。
			page.Response.ContentEncoding = Encoding.Default;
			// The name is URL-encoded so that non-ASCII characters survive in the header;
			// HttpUtility.UrlEncode turns a space into "+".
			page.Response.AddHeader("Content-Disposition", "attachment;filename="+HttpUtility.UrlEncode(oF.Name));

			//用批量数据块二进制方式写到Response文件中去了。
			page.Response.WriteFile(sFileName,0,oF.Length);
			page.Response.Flush();
			
			page.Response.Flush();
			page.Response.Close();
			// Response.End ends the request by aborting the thread, so callers cannot count on
			// receiving the true below.
			page.Response.End();
			return true;
		}

	}
}
