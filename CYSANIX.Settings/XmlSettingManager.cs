using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace CYSANIX.Settings
{
	public abstract class XmlSettingManager
	{
		private string _path = string.Empty;

		/// <summary>
		/// Gets or sets a path to store the Xml file.
		/// </summary>
		public string Path
		{
			get { return _path; }
			// Trailing backslashes are removed because every file path is built as Path + "\" +
			// name. For example, "C:\cfg\\" becomes "C:\cfg". A null path throws here.
			set { _path = value.TrimEnd("\\".ToArray()); }
		}

		public XmlSettingManager() { }

		/// <summary>
		/// Initiates and load an Xml file from a xml settings 'system'.
		/// </summary>
		/// <param name="path">The path to set XmlSettingManager for.</param>
		public XmlSettingManager(string path)
		{
			Path = path;
		}

		/// <summary>
		/// Writes a custom value to a file.
		/// </summary>
		/// <param name="file_name">The file name of the setting to write to.</param>
		/// <param name="value">A specified value to write to the file.</param>
		public void WriteSetting(string file_name, object value)
		{
			// The serializer is built for the runtime type of value, so a null value throws before
			// any file is opened. An existing file of the same name is overwritten.
			XmlSerializer serializer = new XmlSerializer(value.GetType());

			using (TextWriter textWriter = new StreamWriter($"{Path}\\{file_name}.xml"))
			{
				serializer.Serialize(textWriter, value);
			}
		}

		/// <summary>
		/// Reads a setting from a file.
		/// </summary>
		/// <typeparam name="T">The type of the setting file to read.</typeparam>
		/// <param name="file_name">The file name of the setting to read from.</param>
		/// <param name="result">The data associated with the read settings object.</param>
		public bool ReadSetting<T>(string file_name, ref object result)
		{
			try
			{
				if (File.Exists($"{Path}\\{file_name}.xml"))
				{
					XmlSerializer serializer = new XmlSerializer(typeof(T));
					using (TextReader textReader = new StreamReader($"{Path}\\{file_name}.xml"))
					{
						result = serializer.Deserialize(textReader);
					}

					return true;
				}

				return false;
			}
			catch
			{
				return false;
			}
		}
	}
}
