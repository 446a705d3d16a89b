/*
 * Maps US state names and two-letter codes to the uppercase code, and checks ZIP and ZIP+4 text by
 * length, dash position and a numeric test from MathUtility. GetStatesList builds the fixed
 * entries, GetStatesTable turns them into a lowercase lookup, and GetStateValue, ParseState and
 * IsState build on it in that chain. The table is rebuilt on every lookup, so each state check
 * allocates the whole list and dictionary. The ZIP checks share no state with the state lookup.
 */
using System.Collections.Generic;

namespace Branevik.Util
{
	/// <remarks>
	/// This is a static (utility) class.  Private members.
	/// </remarks>
	public static class AddressUtility
	{
		/// <summary>
		/// Immutable pair of a short code and a long name, both set only by the constructor.
		/// </summary>
		public sealed class USState
		{
			// Private fields.
			private readonly string longText;
			private readonly string shortText;

			/// <value>
			/// Long name.
			/// </value>
			public string LongName
			{
				get { return longText; }
			}

			/// <value>
			/// Short name.
			/// </value>
			public string ShortName
			{
				get { return shortText; }
			}

			public override string ToString()
			{
				return "USState:  '" + LongName + "'";
			}

			/// <summary>
			/// Takes the short code first and the long name second; every entry in GetStatesList
			/// depends on this order.
			/// </summary>
			public USState(string shortName, string longName)
			{
				shortText = shortName;
				longText = longName;
			}
		} // End inner class USState.

		/// <remarks>
		/// Generate list of United States.
		/// </remarks>
		/// <returns>
		/// List of states.
		/// </returns>
		public static List<USState> GetStatesList()
		{
			// The capacity of 52 matches the entries: one blank entry, 50 states and DC. The blank
			// first entry later gives an empty-string key that maps to an empty code.
			var stateList = new List<USState>(52)
            {
                new USState(string.Empty, string.Empty),
                new USState("AL", "Alabama"),
                new USState("AK", "Alaska"),
                new USState("AZ", "Arizona"),
                new USState("AR", "Arkansas"),
                new USState("CA", "California"),
                new USState("CO", "Colorado"),
                new USState("CT", "Connecticut"),
                new USState("DE", "Delaware"),
                new USState("DC", "District of Columbia"),
                new USState("FL", "Florida"),
                new USState("GA", "Georgia"),
                new USState("HI", "Hawaii"),
                new USState("ID", "Idaho"),
                new USState("IL", "Illinois"),
                new USState("IN", "Indiana"),
                new USState("IA", "Iowa"),
                new USState("KS", "Kansas"),
                new USState("KY", "Kentucky"),
                new USState("LA", "Louisiana"),
                new USState("ME", "Maine"),
                new USState("MD", "Maryland"),
                new USState("MA", "Massachusetts"),
                new USState("MI", "Michigan"),
                new USState("MN", "Minnesota"),
                new USState("MS", "Mississippi"),
                new USState("MO", "Missouri"),
                new USState("MT", "Montana"),
                new USState("NE", "Nebraska"),
                new USState("NV", "Nevada"),
                new USState("NH", "New Hampshire"),
                new USState("NJ", "New Jersey"),
                new USState("NM", "New Mexico"),
                new USState("NY", "New York"),
                new USState("NC", "North Carolina"),
                new USState("ND", "North Dakota"),
                new USState("OH", "Ohio"),
                new USState("OK", "Oklahoma"),
                new USState("OR", "Oregon"),
                new USState("PA", "Pennsylvania"),
                new USState("RI", "Rhode Island"),
                new USState("SC", "South Carolina"),
                new USState("SD", "South Dakota"),
                new USState("TN", "Tennessee"),
                new USState("TX", "Texas"),
                new USState("UT", "Utah"),
                new USState("VT", "Vermont"),
                new USState("VA", "Virginia"),
                new USState("WA", "Washington"),
                new USState("WV", "West Virginia"),
                new USState("WI", "Wisconsin"),
                new USState("WY", "Wyoming")
            };

		    return stateList;
		}

		/// <summary>
		/// Both the lowercased long name and the lowercased code map to the original uppercase
		/// code, so "texas" and "tx" both give "TX".
		/// </summary>
		public static Dictionary<string, string> GetStatesTable()
		{
			var stateList = GetStatesList();

			var table = new Dictionary<string, string>(stateList.Count);

			foreach (var usState in stateList)
			{
				var longText = usState.LongName.ToLower();
				var shortText = usState.ShortName.ToLower();

				// New keys.
				table.Add(longText, usState.ShortName);
				// Skipping empty codes keeps the blank entry from adding "" twice, which would
				// make Add throw on a duplicate key.
				if (shortText.Length > 0) table.Add(shortText, usState.ShortName);
			}

			return table;
		}

		public static string GetStateValue(string text)
		{
			// Trimming and lowercasing let " Texas " match. A null argument throws here before any
			// lookup.
			var key = text.Trim().ToLower();
			var stateTable = GetStatesTable();

			if (stateTable.ContainsKey(key))
			{
				return stateTable[key];
			}
			return string.Empty;
		}

		public static bool IsState(string possibleState)
		{
			// A null default means unknown text gives null and so false. Blank text also gives
			// false, because it maps to an empty code, which ParseState turns into the default.
			var parsedState = ParseState(null, possibleState);
		    return parsedState != null;
		}

		public static string ParseState(string defaultState, string possibleState)
		{
			var state = GetStateValue(possibleState);

			// An empty result covers both unrecognized text and blank input, and either one
			// returns defaultState.
			return state.Length == 0 ? defaultState : state;
		}

		public static bool IsZip(string possibleZip)
		{
			var zip = ParseZip(possibleZip);

			return zip.Length != 0;
		}

		public static bool IsZipPlus4(string possibleZipPlus4)
		{
			var plus4 = ParsePlus4(possibleZipPlus4);

			return plus4.Length != 0;
		}


		public static string ParseZip(string zipText)
		{
			var text = zipText.Trim();
			string zip;

			// For 6 to 10 characters, the last dash must sit at index 5. "12345-6789" gives
			// "12345", while "123456" has no dash, so it gives an empty string. "12345-" also
			// passes as "12345".
			if (text.Length >= 6 && text.Length <= 10)
			{
				var index = text.LastIndexOf('-');
				zip = (index == 5) ? text.Substring(0, index) : string.Empty;
			}
			else if (text.Length == 5)
			{
				zip = text;
			}
			else
			{
				zip = string.Empty;
			}
			// The numeric test is applied last, so a dash-free five-character value such as
			// "12a45" still ends up empty.
			return !MathUtility.IsPositiveNumeric(zip) ? string.Empty : zip;
		}


		public static string ParsePlus4(string zipText)
		{
			var text = zipText.Trim();
			var index = text.LastIndexOf('-');
			string plus4;

			// Text of 7 to 10 characters with the last dash at index 5 leaves 1 to 4 characters
			// after it. "12345-6789" gives "6789" and "12345-67" gives "67". The first five
			// characters are not checked here.
			if (text.Length >= 7 && text.Length <= 10 && index == 5)
			{
				plus4 = text.Substring(index + 1);
				if (!MathUtility.IsPositiveNumeric(plus4)) plus4 = string.Empty;
			}
			else
			{
				plus4 = string.Empty;
			}
			return plus4;
		}
	}
}
