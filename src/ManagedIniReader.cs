using System.IO;
using System.Text;
using System.Collections.Generic;
using System;

namespace Branevik.Util
{
	/// <remarks>
	/// Parser for INI files.  ';' IS the comment delimiter.  Values cannot have a comment.
	/// </remarks>
	public class ManagedIniReader
	{
		// "section name", { "key1" => "val1", "key2" => "val2", ... , keyN => "valN" }
		private readonly Dictionary<string, Dictionary<string, string>> sectionTable;

		/// <remarks>
		/// Get the sections.
		/// </remarks>
		/// <returns>
		/// List of section names.
		/// </returns>
		public List<string> GetSections()
		{
			var list = new List<string>();

			foreach (var kvp in sectionTable)
			{
				list.Add(kvp.Key);
			}

			return list;
		}

		/// <remarks>
		/// Get the keys for a section.
		/// </remarks>
		/// <param name="section">INI section.</param>
		/// <returns>
		/// List of keys.</returns>
		public List<string> GetKeys(string section)
		{
			var list = new List<string>();

			if (sectionTable.ContainsKey(section))
			{
				var keyTable = sectionTable[section];
			
				foreach (var kvp in keyTable)
				{
					list.Add(kvp.Key);
				}
			}

			return list;
    	}

		/// <remarks>
		/// Get a value for a key in a section.
		/// </remarks>
		/// <param name="section">INI section.</param>
		/// <param name="key">INI key.</param>
		/// <returns>INI value, or null if section,key does not exist.</returns>
		public string GetValue(string section, string key)
		{
			// Section and key lookups are case-sensitive, and a null section throws.
			if (sectionTable.ContainsKey(section))
			{
				var keyTable = sectionTable[section];
	
				if (keyTable.ContainsKey(key))
				{
					return keyTable[key];
				}
			}

			return null;
		}

		/// <remarks>
		/// Convert standard type to string.
		/// </remarks>
		/// <returns>
		/// String representation of the object.
		/// </returns>
		public override string ToString()
		{
			var sb = new StringBuilder();

			foreach (var kvp in sectionTable)
			{
				var sectionName = kvp.Key;
				sb.AppendFormat("[{0}]{1}", sectionName, Environment.NewLine);

				var sectionDictionary = kvp.Value;
			
				foreach (var sectionKVP in sectionDictionary)
				{
					var sectionKey = sectionKVP.Key;
					var sectionValue = sectionKVP.Value;
					sb.AppendFormat("{1} = {2}{0}", Environment.NewLine, sectionKey, sectionValue);
				}
			}

			return sb.ToString();
		}

		/// <remarks>
		/// Process INI file and store results in internal list.
		/// </remarks>
		/// <param name="iniFile">INI file.</param>
		private void Initialize(string iniFile)
		{
			// A missing file leaves the reader empty instead of throwing.
			if (File.Exists(iniFile))
			{
				using (var sr = File.OpenText(iniFile))
				{
					// Key lines before the first [section] header throw KeyNotFoundException,
					// because no section is registered under the empty name.
					var lastSection = string.Empty;
					var line = sr.ReadLine();

					while (line != null)
					{
						var parsedLine = line.Trim();

						// Only whole lines that start with ';' after trimming are comments; a ';'
						// later in a line stays part of the value.
						if (!parsedLine.StartsWith(";"))
						{
							lastSection = ParseLine(lastSection, iniFile, parsedLine);
						}
						line = sr.ReadLine();
					}
				}
			}
		}

		/// <remarks>
		/// Parses the INI file.
		/// </remarks>
		/// <param name="lastSection">The last section.</param>
		/// <param name="iniFile">INI file.</param>
		/// <param name="line">Line of INI file.</param>
		private string ParseLine(string lastSection, string iniFile, string line)
		{
			if (line.Length > 0)
			{
				if (line.StartsWith("[") && line.EndsWith("]"))
				{
					// [section] header.

					char[] trimChars = { '[', ']' };
					// Trim strips every leading and trailing bracket, so "[[a]]" gives "a", while
					// inner spaces stay. A repeated header throws from Add.
					var sectionHeader = line.Trim(trimChars);
					var table = new Dictionary<string, string>();
					sectionTable.Add(sectionHeader, table);
					return sectionHeader; // Last section.
				}

				if (line.IndexOf('=') != -1)
				{
					//	"NAME = VALUE"

					var equalChar = new[] { '=' };
					var keyValue = line.Split(equalChar);

					// A value containing '=' splits into more than two parts and is rejected. A
					// repeated key keeps the last value.
					if (keyValue.Length == 2)
					{
						var key = keyValue[0].Trim();
						var value = keyValue[1].Trim();
						var table = sectionTable[lastSection];
						table[key] = value;
					}
					else
					{
						var errorMessage = string.Format("Error parsing .map file.{0}File:  {1}{0}Line:  \"{2}\".", Environment.NewLine, iniFile, line);
						throw new ManagedIniException(errorMessage);
					}
				}
				else
				{
					var errorMessage = string.Format("Error parsing .map file.{0}File:  {1}{0}Line:  \"{2}\".", Environment.NewLine, iniFile, line);
					throw new ManagedIniException(errorMessage);
				}
			}

			return lastSection;
		}

		/// <remarks>
		/// Initializes a new instance of the <see cref="ManagedIniReader"/> class.
		/// </remarks>
		/// <param name="iniFile">INI file.</param>
		public ManagedIniReader(string iniFile)
		{
			// The table must exist before Initialize, because Initialize fills it.
			sectionTable = new Dictionary<string, Dictionary<string, string>>();
			Initialize(iniFile);
		}
	}
}
