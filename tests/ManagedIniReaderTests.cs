/*
 * Tests ManagedIniReader on temporary INI files. Sections and keys keep file order and values are
 * trimmed. Absent sections or keys give empty lists or null, a missing file reads as empty, and a
 * line that is not one key=value pair throws.
 */
using System;
using System.IO;
using Xunit;

namespace Branevik.Util.Tests
{
	public class ManagedIniReaderTests
	{
		/// <summary>
		/// Each call makes a fresh temp file, which the caller deletes in its finally block.
		/// </summary>
		private static string WriteIni(string text)
		{
			var file = Path.GetTempFileName();
			File.WriteAllText(file, text);
			return file;
		}

		[Fact]
		public void SectionsKeysAndValuesAreRead()
		{
			// Covers a ';' comment line, spaces around '=', a blank line, and a padded key and
			// value.
			var file = WriteIni("; shops\n[Shop]\nCity = Austin\nZip=78701\n\n[Home]\n  State = TX  \n");
			try
			{
				var reader = new ManagedIniReader(file);

				Assert.Equal(new[] { "Shop", "Home" }, reader.GetSections());
				Assert.Equal(new[] { "City", "Zip" }, reader.GetKeys("Shop"));
				Assert.Empty(reader.GetKeys("Work"));
				Assert.Equal("Austin", reader.GetValue("Shop", "City"));
				Assert.Equal("78701", reader.GetValue("Shop", "Zip"));
				Assert.Equal("TX", reader.GetValue("Home", "State"));
				Assert.Null(reader.GetValue("Shop", "State"));
				Assert.Null(reader.GetValue("Work", "City"));
				Assert.Contains("[Shop]" + Environment.NewLine + "City = Austin" + Environment.NewLine, reader.ToString());
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void MissingFileReadsAsEmpty()
		{
			var reader = new ManagedIniReader(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini"));

			Assert.Empty(reader.GetSections());
			Assert.Equal(string.Empty, reader.ToString());
		}

		[Theory]
		[InlineData("Austin")]
		[InlineData("City = Austin = TX")]
		public void BadLineThrows(string line)
		{
			var file = WriteIni("[Shop]\n" + line + "\n");
			try
			{
				// The message must name both the file path and the offending line in quotes.
				var e = Assert.Throws<ManagedIniException>(() => new ManagedIniReader(file));

				Assert.Contains(file, e.Message);
				Assert.Contains("\"" + line + "\"", e.Message);
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
