/*
 * Base class that gives derived types a LastError string, empty at start, where their methods
 * store the message of the latest failure.
 */
namespace torreto.IxveTia
{
	public class TORRETO
    {
        #region Property
        public string LastError
        {
            get { return this._sLastError; }
            set { this._sLastError = value; }
        }

        #endregion

        #region Member Definition

        private string _sLastError = string.Empty;

        #endregion

        /// <summary>
        /// ixvetia 的构造函数
        /// </summary>
        public TORRETO()
		{
		}
	}
}
