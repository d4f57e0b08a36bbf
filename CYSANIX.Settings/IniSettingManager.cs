using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace CYSANIX.Settings
{
	/// <summary>
	/// Represents a Win32 INI file
	/// </summary>
	public abstract class IniSettingManager
	{
		#region Direct Win32 Calls
		[DllImport("kernel32")]
		private static extern long WritePrivateProfileString(string Section, string Key, string Value, string FilePath);

		[DllImport("kernel32")]
		private static extern int GetPrivateProfileString(string Section, string Key, string Default, StringBuilder RetVal, int Size, string FilePath);
		#endregion

		#region Private & Public Properties
		
		private string _path = string.Empty;
		
		/// <summary>
		/// Gets or sets a path to store the INI file.
		/// </summary>
		public string Path
		{
			get { return _path; }
			// Trailing backslashes are trimmed because the file path is built as Path\File.ini. A
			// null value throws here.
			set { _path = value.TrimEnd("\\".ToArray()); }
		}

		/// <summary>
		/// Gets or sets the name of INI file.
		/// </summary>
		public string File { get; set; } = string.Empty;

		/// <summary>
		/// Gets a boolean value indicating whether the INI file is encrypted.
		/// </summary>
		public bool IsEncrypted { get; private set; }
		#endregion

		#region Constructors
		/// <summary>
		/// Each value type is kept in its own section, so one key name can hold independent values
		/// under String and Integer. The section names are the stored format, and renaming one
		/// hides the values already written.
		/// </summary>
		private const string STRING = "String";
		private const string INTEGER = "Integer";
		private const string DOUBLE = "Double";
		private const string BOOLEANE = "Booleane";

		public IniSettingManager() { }

		/// <summary>
		/// Initiates a setting manager for an INI file.
		/// </summary>
		/// <param name="path">The path to the INI file.</param>
		/// <param name="file_name">The file name of the INI file. You can specify a sub-directory before
		/// the file name.</param>
		/// <param name="is_encrypt">Specify whether you want to encrypt this INI file.</param>
		public IniSettingManager(string path, string file_name, bool is_encrypt = false)
		{
			Path = path;
			File = file_name;
			IsEncrypted = is_encrypt;
		}
		#endregion

		#region Common INI Access Methods
		/// <summary>
		/// Gets a String value from the INI file.
		/// </summary>
		/// <param name="key">The key to retrieve</param>
		/// <param name="default_value">A default value, if the value was not found.</param>
		/// <returns>A String value of the specified value; or if not found, the specified default value.</returns>
		public string GetString(string key, string default_value = "")
		{
			return KeyExists(STRING, key) ?
				Read(STRING, key) : default_value;
		}

		/// <summary>
		/// Gets an Integer value from the INI file.
		/// </summary>
		/// <param name="key">The key to retrieve.</param>
		/// <param name="default_value">A default value, if the value was not found.</param>
		/// <returns>An Integer that were contained in the key; or if not, the specified default value.</returns>
		public int GetInt(string key, int default_value)
		{
			// Both Parse and ToString use the current culture, so a value must be read under the
			// same culture settings it was written with.
			return KeyExists(INTEGER, key) ?
				int.Parse(Read(INTEGER, key)) : default_value;
		}

		/// <summary>
		/// Gets a Double value from the INI file.
		/// </summary>
		/// <param name="key">The key to retrieve.</param>
		/// <param name="default_value">A default value, if the value was not found.</param>
		/// <returns>A Double that were contained in the key; or if not, the specified default value.</returns>
		public double GetDouble(string key, double default_value)
		{
			return KeyExists(DOUBLE, key) ?
				double.Parse(Read(DOUBLE, key)) : default_value;
		}

		/// <summary>
		/// Gets a Boolean value from the INI file.
		/// </summary>
		/// <param name="key">The key to retrieve.</param>
		/// <param name="default_value">A default value, if the value was not found.</param>
		/// <returns>A Boolean that were contained in the key; or if not, the specified default value.</returns>
		public bool GetBool(string key, bool default_value)
		{
			return KeyExists(BOOLEANE, key) ?
				bool.Parse(Read(BOOLEANE, key)) : default_value;
		}

		/// <summary>
		/// Writes a String value to the INI file.
		/// </summary>
		/// <param name="key">The key to be written.</param>
		/// <param name="value">The value to be written.</param>
		public void SetString(string key, string value)
		{
			Write(STRING, key, value);
		}

		/// <summary>
		/// Writes an Integer value to the INI file.
		/// </summary>
		/// <param name="key">The key to be written.</param>
		/// <param name="value">The value to be written.</param>
		public void SetInt(string key, int value)
		{
			Write(INTEGER, key, value.ToString());
		}

		/// <summary>
		/// Writes a Double value to the INI file.
		/// </summary>
		/// <param name="key">The key to be written.</param>
		/// <param name="value">The value to be written.</param>
		public void SetDouble(string key, double value)
		{
			Write(DOUBLE, key, value.ToString());
		}

		/// <summary>
		/// Writes a Boolean value to the INI file.
		/// </summary>
		/// <param name="key">The key to be written.</param>
		/// <param name="value">The value to be written.</param>
		public void SetBool(string key, bool value)
		{
			Write(BOOLEANE, key, value.ToString());
		}

		/// <summary>
		/// Reads data contained from a specified key.
		/// </summary>
		/// <param name="section">The section to read that key from.</param>
		/// <param name="key">The key to read data from.</param>
		/// <returns>A String that contains data from the specified key.</returns>
		public string Read(string section, string key)
		{
			StringBuilder res = new StringBuilder(255);

			// The call returns the number of characters copied. A result of at least Capacity − 1
			// may mean truncation, so the buffer doubles and the read repeats: 255, 510, 1020, and
			// so on. A missing key yields an empty string.
			while (GetPrivateProfileString(section, key, "", res, res.Capacity, $"{Path}\\{File}.ini") >= res.Capacity - 1)
				res.Capacity *= 2;

			return IsEncrypted ? 
				ParamsEncrypt.Decrypt(res.ToString(), key) 
				: res.ToString();
		}
		
		/// <summary>
		/// Writes custom data in a specified key.
		/// </summary>
		/// <param name="section">The section to write that key under.</param>
		/// <param name="key">The key to be written.</param>
		/// <param name="value">The value to write.</param>
		public void Write(string section, string key, string value)
		{
			// A null value is passed through unencrypted. A null value deletes the key, and a null
			// key removes the whole section, which DeleteKey and DeleteSection rely on.
			WritePrivateProfileString(section, key, 
				IsEncrypted && value != null ? ParamsEncrypt.Encrypt(value, key) 
				: value, Path + "\\" + File + ".ini");
		}

		/// <summary>
		/// Deletes a specified key from a specified section.
		/// </summary>
		/// <param name="section">The section of the key to be deleted.</param>
		/// <param name="key">The key to be deleted.</param>
		public void DeleteKey(string section, string key)
		{
			Write(section, key, null);
		}

		/// <summary>
		/// Deletes a specified section and its keys.
		/// </summary>
		/// <param name="section">The section to delete.</param>
		public void DeleteSection(string section)
		{
			Write(section, null, null);
		}

		/// <summary>
		/// Verify whether a specified key exists or not.
		/// </summary>
		/// <param name="section">The section to check for the requested key.</param>
		/// <param name="key">The key to check for existence.</param>
		/// <returns>A Boolean that is true if the key exists and false if the key does not exist.</returns>
		public bool KeyExists(string section, string key)
		{
			// An empty or whitespace value counts as absent, so the Get methods return the default
			// for it.
			return !string.IsNullOrWhiteSpace(Read(section, key));
		}
		#endregion
	}

	/// <summary>
	/// Struct to help encryption and decryption values with a key.
	/// </summary>
	internal struct ParamsEncrypt
	{
		/// <summary>
		/// Encrypts the string with the specified key.
		/// </summary>
		/// <param name="value">The value to encrypt.</param>
		/// <param name="key">The key to encrypt with.</param>
		/// <returns>An encrypted string.</returns>
		public static string Encrypt(string value, string key)
		{
			// The UTF-8 bytes of the value are XORed with the UTF-8 bytes of the key name,
			// repeated. The result is written as uppercase hex, two characters per byte, so 3
			// bytes become 6 characters.
			byte[] valueBytes = Encoding.UTF8.GetBytes(value);
			byte[] keyBytes = Encoding.UTF8.GetBytes(key);

			for (int i = 0, j = 0; i < valueBytes.Length; i++)
			{
				valueBytes[i] ^= keyBytes[j];
				// The key index wraps around. With a 3-byte key, the value bytes use key bytes 0,
				// 1, 2, 0, 1, and so on.
				j = (j == keyBytes.Length - 1 ? 0 : j + 1);
			}

			return BitConverter.ToString(valueBytes).Replace("-", "");
		}

		/// <summary>
		/// Decrypts the string from the specified key.
		/// </summary>
		/// <param name="value">The value to decrypt.</param>
		/// <param name="key">The key to decrypt with.</param>
		/// <returns>A decrypted string.</returns>
		public static string Decrypt(string value, string key)
		{
			// Each even offset yields one two-digit hex pair. Input of odd length throws in
			// Substring.
			byte[] valueBytes = Enumerable.Range(0, value.Length)
										.Where(x => x % 2 == 0)
										.Select(x => Convert.ToByte(value.Substring(x, 2), 16))
										.ToArray();

			byte[] keyBytes = Encoding.UTF8.GetBytes(key);

			// XOR is its own inverse, so this loop undoes Encrypt when the same key name is used.
			for (int i = 0, j = 0; i < valueBytes.Length; i++)
			{
				valueBytes[i] ^= keyBytes[j];
				j = (j == keyBytes.Length - 1 ? 0 : j + 1);
			}

			return Encoding.UTF8.GetString(valueBytes);
		}
	}
}
