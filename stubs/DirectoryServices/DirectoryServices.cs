// STAND-IN for Windows' System.DirectoryServices (ADSI) over the IIS metabase, compiled into
// CreateWebDir only. It has just the members IISManager calls. The metabase keys under
// IIS://localhost/W3SVC/... are kept as <Key Location="/LM/W3SVC/..." Class="..."> elements with
// <Property Name="...">value</Property> children (values kept as text) in a small XML file, whose
// place the environment variable MMS_IIS_METABASE sets (default: mms-iis-metabase.xml in the temp
// folder). A missing file is seeded with the web root IIS://localhost/W3SVC/1/Root and its
// anonymous user IUSR_<machine>.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace System.DirectoryServices
{
	/// <summary>A metabase key, bound by its ADSI path IIS://server/W3SVC/...</summary>
	public class DirectoryEntry
	{
		private string sLocation;//e.g. /LM/W3SVC/1/Root/MMSSite; null for another server
		private string sClass;
		private bool bNew;//added by Children.Add, not yet committed
		private OrderedDictionary odProperties;

		public DirectoryEntry(string path)
		{
			sLocation = Metabase.Location(path);
		}

		internal DirectoryEntry(string sLocation, string sClass)
		{
			this.sLocation = sLocation;
			this.sClass = sClass;
			bNew = true;
		}

		internal string Location
		{
			get { return sLocation; }
		}

		public static bool Exists(string path)
		{
			string sLoc = Metabase.Location(path);
			return sLoc != null && Metabase.Find(Metabase.Load(), sLoc) != null;
		}

		public DirectoryEntries Children
		{
			get { return new DirectoryEntries(this); }
		}

		public PropertyCollection Properties
		{
			get
			{
				if(odProperties == null)
				{
					odProperties = new OrderedDictionary(StringComparer.OrdinalIgnoreCase);
					if(!bNew)
					{
						foreach(XmlElement xe in Metabase.Bind(Metabase.Load(), sLocation).SelectNodes("Property"))
						{
							odProperties[xe.GetAttribute("Name")] = xe.InnerText;
						}
					}
				}
				return new PropertyCollection(odProperties);
			}
		}

		/// <summary>Only AppCreate(bool inProcess): marks the key as an application root.</summary>
		public object Invoke(string methodName, params object[] args)
		{
			if(methodName != "AppCreate")
			{
				throw new NotSupportedException(methodName);
			}
			Properties["AppRoot"].Value = sLocation;
			Properties["AppIsolated"].Value = (bool)args[0] ? 0 : 1;
			return null;
		}

		public void CommitChanges()
		{
			XmlDocument doc = Metabase.Load();
			XmlElement xeKey;
			if(bNew)
			{
				Metabase.Bind(doc, sLocation.Substring(0, sLocation.LastIndexOf('/')));
				if(Metabase.Find(doc, sLocation) != null)
				{
					throw new COMException("The key already exists: " + sLocation, unchecked((int)0x800700B7));
				}
				xeKey = doc.CreateElement("Key");
				xeKey.SetAttribute("Location", sLocation);
				xeKey.SetAttribute("Class", sClass);
				doc.DocumentElement.AppendChild(xeKey);
				bNew = false;
			}
			else
			{
				xeKey = Metabase.Bind(doc, sLocation);
			}
			if(odProperties != null)
			{
				XmlNodeList xnlOld = xeKey.SelectNodes("Property");
				for(int i = xnlOld.Count - 1; i >= 0; i--)
				{
					xeKey.RemoveChild(xnlOld[i]);
				}
				foreach(DictionaryEntry de in odProperties)
				{
					Metabase.SetProperty(xeKey, (string)de.Key, (string)de.Value);
				}
			}
			Metabase.Save(doc);
		}

		public void Close()
		{
			// Only drops the cached property values; System.DirectoryServices also releases the
			// underlying ADSI object here.
			odProperties = null;
		}
	}

	public class DirectoryEntries
	{
		private DirectoryEntry deParent;

		internal DirectoryEntries(DirectoryEntry deParent)
		{
			this.deParent = deParent;
		}

		public DirectoryEntry Add(string name, string schemaClassName)
		{
			return new DirectoryEntry(deParent.Location + "/" + name, schemaClassName);
		}

		/// <summary>The child key of any class.</summary>
		public DirectoryEntry Find(string name)
		{
			return Find(name, null);
		}

		public DirectoryEntry Find(string name, string schemaClassName)
		{
			string sLoc = deParent.Location + "/" + name;
			XmlElement xeKey = Metabase.Bind(Metabase.Load(), sLoc);
			if(schemaClassName != null && !String.Equals(xeKey.GetAttribute("Class"), schemaClassName, StringComparison.OrdinalIgnoreCase))
			{
				throw new COMException("The key is not of class " + schemaClassName + ": " + sLoc, unchecked((int)0x80070003));
			}
			return new DirectoryEntry("IIS://localhost" + sLoc.Substring(3));
		}

		/// <summary>Deletes the key and every key below it at once.</summary>
		public void Remove(DirectoryEntry entry)
		{
			XmlDocument doc = Metabase.Load();
			Metabase.Bind(doc, entry.Location);
			XmlNodeList xnlKeys = doc.DocumentElement.SelectNodes("Key");
			for(int i = xnlKeys.Count - 1; i >= 0; i--)
			{
				string sLoc = ((XmlElement)xnlKeys[i]).GetAttribute("Location");
				if(String.Equals(sLoc, entry.Location, StringComparison.OrdinalIgnoreCase)
					|| sLoc.StartsWith(entry.Location + "/", StringComparison.OrdinalIgnoreCase))
				{
					doc.DocumentElement.RemoveChild(xnlKeys[i]);
				}
			}
			Metabase.Save(doc);
		}
	}

	public class PropertyCollection
	{
		private OrderedDictionary odProperties;

		internal PropertyCollection(OrderedDictionary odProperties)
		{
			this.odProperties = odProperties;
		}

		public PropertyValueCollection this[string propertyName]
		{
			get { return new PropertyValueCollection(odProperties, propertyName); }
		}
	}

	public class PropertyValueCollection
	{
		private OrderedDictionary odProperties;
		private string sName;

		internal PropertyValueCollection(OrderedDictionary odProperties, string sName)
		{
			this.odProperties = odProperties;
			this.sName = sName;
		}

		public object Value
		{
			get { return odProperties[sName]; }
			// Every value is kept as its string form, so a bool set here reads back as "True";
			// System.DirectoryServices keeps the typed value.
			set { odProperties[sName] = Convert.ToString(value); }
		}
	}

	/// <summary>The metabase file.</summary>
	internal class Metabase
	{
		private static string FileName
		{
			get
			{
				string sFile = Environment.GetEnvironmentVariable("MMS_IIS_METABASE");
				return String.IsNullOrEmpty(sFile) ? Path.Combine(Path.GetTempPath(), "mms-iis-metabase.xml") : sFile;
			}
		}

		/// <summary>IIS://localhost/W3SVC/1/Root -> /LM/W3SVC/1/Root; null for another server.</summary>
		internal static string Location(string sPath)
		{
			if(!sPath.StartsWith("IIS://", StringComparison.OrdinalIgnoreCase))
			{
				throw new COMException("Unknown provider: " + sPath, unchecked((int)0x800401E4));
			}
			string sRest = sPath.Substring(6).TrimEnd('/');
			int nSlash = sRest.IndexOf('/');
			string sServer = nSlash < 0 ? sRest : sRest.Substring(0, nSlash);
			if(!String.Equals(sServer, "localhost", StringComparison.OrdinalIgnoreCase)
				&& sServer != "127.0.0.1"
				&& !String.Equals(sServer, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
			{
				// A server other than this machine gives a null location, so Exists returns false
				// and binding throws; System.DirectoryServices would try to reach that server.
				return null;
			}
			return "/LM" + (nSlash < 0 ? string.Empty : sRest.Substring(nSlash));
		}

		internal static XmlDocument Load()
		{
			XmlDocument doc = new XmlDocument();
			if(File.Exists(FileName))
			{
				doc.Load(FileName);
				return doc;
			}
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
			doc.AppendChild(doc.CreateElement("Metabase"));
			AddKey(doc, "/LM/W3SVC", "IIsWebService");
			AddKey(doc, "/LM/W3SVC/1", "IIsWebServer");
			XmlElement xeRoot = AddKey(doc, "/LM/W3SVC/1/Root", "IIsWebVirtualDir");
			SetProperty(xeRoot, "AnonymousUserName", "IUSR_" + Environment.MachineName);
			SetProperty(xeRoot, "AnonymousUserPass", Guid.NewGuid().ToString("N").Substring(0, 14));
			Save(doc);
			return doc;
		}

		internal static void Save(XmlDocument doc)
		{
			doc.Save(FileName);
		}

		internal static XmlElement Find(XmlDocument doc, string sLocation)
		{
			foreach(XmlElement xe in doc.DocumentElement.SelectNodes("Key"))
			{
				if(String.Equals(xe.GetAttribute("Location"), sLocation, StringComparison.OrdinalIgnoreCase))
				{
					return xe;
				}
			}
			return null;
		}

		/// <summary>Find, or the COM error ADSI gives for a path that is not there.</summary>
		internal static XmlElement Bind(XmlDocument doc, string sLocation)
		{
			XmlElement xe = sLocation == null ? null : Find(doc, sLocation);
			if(xe == null)
			{
				throw new COMException("The system cannot find the path specified: " + sLocation, unchecked((int)0x80070003));
			}
			return xe;
		}

		internal static void SetProperty(XmlElement xeKey, string sName, string sValue)
		{
			XmlElement xe = xeKey.OwnerDocument.CreateElement("Property");
			xe.SetAttribute("Name", sName);
			xe.InnerText = sValue;
			xeKey.AppendChild(xe);
		}

		private static XmlElement AddKey(XmlDocument doc, string sLocation, string sClass)
		{
			XmlElement xe = doc.CreateElement("Key");
			xe.SetAttribute("Location", sLocation);
			xe.SetAttribute("Class", sClass);
			doc.DocumentElement.AppendChild(xe);
			return xe;
		}
	}
}
