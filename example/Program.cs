/*
 * Reads the INI file named by the first argument and checks each section's State and Zip values.
 * Good entries are printed with the state code and ZIP, and bad ones are printed and logged. A
 * malformed INI line logs the exception and ends the run with exit code 1.
 */
using System;
using Branevik.Util;

namespace Example
{
	/// <remarks>
	/// Checks the state and ZIP of each addressee in an INI file.
	/// </remarks>
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("Usage: Example <addresses.ini> <log file>");
				return 1;
			}

			var logger = new FileLogger("Example", args[1]);
			ManagedIniReader reader;
			try
			{
				reader = new ManagedIniReader(args[0]);
			}
			catch (ManagedIniException e)
			{
				logger.LogException(e, false);
				Console.Error.WriteLine(e.Message);
				return 1;
			}

			foreach (var section in reader.GetSections())
			{
				// GetValue returns null for an absent key, so the empty fallback makes a missing
				// value fail as invalid text.
				var state = reader.GetValue(section, "State") ?? string.Empty;
				var zip = reader.GetValue(section, "Zip") ?? string.Empty;
				// With a null default, an unrecognized state comes back null, which the first
				// branch tests.
				var code = AddressUtility.ParseState(null, state);
				var zip5 = AddressUtility.ParseZip(zip);
				string line;

				if (code == null)
				{
					line = string.Format("{0}: invalid state '{1}'", section, state);
				}
				else if (zip5.Length == 0)
				{
					line = string.Format("{0}: invalid ZIP '{1}'", section, zip);
				}
				else
				{
					var plus4 = AddressUtility.ParsePlus4(zip);
					var dashPlus4 = plus4.Length == 0 ? string.Empty : "-" + plus4;
					Console.WriteLine("{0}: {1} {2}{3}", section, code, zip5, dashPlus4);
					continue;
				}

				Console.WriteLine(line);
				logger.LogString(line);
			}

			return 0;
		}
	}
}
