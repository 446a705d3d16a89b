/*
 * Unit tests for AddressUtility that pin how states are found by full name or two-letter code, and
 * how ZIP text splits into a five-digit ZIP and an optional four-digit suffix.
 */
using Xunit;

namespace Branevik.Util.Tests
{
	public class AddressUtilityTests
	{
		[Fact]
		public void StatesAreLookedUpByLongOrShortName()
		{
			// Lookups below ignore case and surrounding spaces, and ParseState returns the parsed
			// code rather than its default when the text is valid.
			Assert.Equal(52, AddressUtility.GetStatesList().Count);
			Assert.Equal("WY", AddressUtility.GetStatesTable()["wyoming"]);
			Assert.Equal("DC", AddressUtility.GetStateValue("  District Of COLUMBIA "));
			Assert.True(AddressUtility.IsState(" nh"));
			Assert.Equal("TX", AddressUtility.ParseState("NY", "tX"));
		}

		[Theory]
		[InlineData("Narnia")]
		[InlineData("")]
		public void UnknownStateFallsBackToDefault(string text)
		{
			Assert.Equal(string.Empty, AddressUtility.GetStateValue(text));
			Assert.False(AddressUtility.IsState(text));
			Assert.Equal("TX", AddressUtility.ParseState("TX", text));
		}

		/// <summary>
		/// A bad five-digit part empties both results, while a bad or all-zero suffix drops only
		/// the suffix; for example, "12345-1e10" still yields 12345.
		/// </summary>
		[Theory]
		[InlineData("12345", "12345", "")]
		[InlineData(" 02134-0001 ", "02134", "0001")]
		[InlineData("1234", "", "")]
		[InlineData("123456", "", "")]
		[InlineData("1234-56789", "", "")]
		[InlineData("12a45", "", "")]
		[InlineData("+1234", "", "")]
		[InlineData("-1234", "", "")]
		[InlineData("12.45", "", "")]
		[InlineData("00000", "", "")]
		[InlineData("12345-1e10", "12345", "")]
		[InlineData("12345-0000", "12345", "")]
		public void ZipCodesAreParsed(string text, string zip, string plus4)
		{
			Assert.Equal(zip, AddressUtility.ParseZip(text));
			Assert.Equal(plus4, AddressUtility.ParsePlus4(text));
			Assert.Equal(zip.Length != 0, AddressUtility.IsZip(text));
			Assert.Equal(plus4.Length != 0, AddressUtility.IsZipPlus4(text));
		}
	}
}
