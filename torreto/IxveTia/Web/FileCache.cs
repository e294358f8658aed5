/*
 * Reads a whole file into a byte array. It can keep the array in the ASP.NET runtime cache under a
 * fixed prefix plus the file name, with a file dependency so the entry is dropped when the file
 * changes. The one-argument overload always uses the cache.
 */
using System;
using System.IO;

namespace torreto.IxveTia.Web
{
	/// <summary>
    /// FileCache 使用缓存机制读取文件的类。
	/// </summary>
	public class FileCache
	{
		/// <summary>
		/// Prefix that keeps these entries apart from other keys in the shared runtime cache.
		/// </summary>
		private const string sFileCacheName = "__FileCacheStorageName";

		/// <summary>
		/// 对象用于实现文件的加锁，防止多线程读写冲突
		/// </summary>
		private static object oLockObject = new object();

		/// <summary>
		/// 获取指定文件名的内容，将其以二进制字节数组的形式返回。使用缓存并设置依赖关系。
		/// </summary>
        /// <param name="sFileName">（输入变量）文件名</param>
		/// <returns>文件内容的字节数组</returns>
		public static byte[] GetFile(string sFileName)
		{
			return GetFile(sFileName,true);
		}

		/// <summary>
        /// 获取指定文件名的内容，将其以二进制字节数组的形式返回，通过参数设置是否添加依赖关系。
		/// </summary>
        /// <param name="sFileName">（输入变量）文件名</param>
        /// <param name="bUseCache">（输入变量）设置是否添加依赖关系的标识，当为真时，设置文件依赖
        /// 关系；当为假时，不设置文件依赖关系</param>
		/// <returns>返回文件的二进制字节数组</returns>
		public static byte[] GetFile(string sFileName, bool bUseCache)
		{
			byte[] bRes = null;

			//先从Cache中取出文件数据
			if (bUseCache)
			{
				// The key uses the file name exactly as passed, so two different spellings of the
				// same path get separate entries.
				bRes = System.Web.HttpRuntime.Cache[sFileCacheName + sFileName] as byte[];
				if (bRes != null) return bRes;
			}

			//如果Cache中没有则从文件中读取
			lock (oLockObject)
			{
				// A cache hit has already returned above, so this block reads the file; the lock
				// lets only one thread read and insert at a time.
				if (bRes == null)
				{
					FileInfo fi = new FileInfo(sFileName); //先判断文件是否存在
					if (!fi.Exists)
					{
						// A missing file throws a plain Exception rather than returning null.
						throw new Exception("文件不存在");
					}
					// The buffer is sized from the stream length, and a single Read call is used
					// to fill it.
					FileStream fs = fi.OpenRead();
					bRes = new byte[fs.Length];
					fs.Read(bRes, 0, (int)fs.Length);
					fs.Close();
					//插入缓存
					if (bUseCache) System.Web.HttpRuntime.Cache.Insert(sFileCacheName + sFileName, bRes, new System.Web.Caching.CacheDependency(fi.FullName));
				}
			}
			return bRes;
		}
	}
}
