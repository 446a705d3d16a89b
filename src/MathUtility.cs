namespace Branevik.Util
{
	/// <remarks>
	/// This is a static (utility) class.
	/// </remarks>
	public static class MathUtility
	{
		/// <remarks>
		/// Check that the text is made of the digits 0-9 only and that its value is above zero.
		/// </remarks>
		/// <param name="text">Text to check.</param>
		/// <returns>
		/// True if the text is a positive number.
		/// </returns>
		public static bool IsPositiveNumeric(string text)
		{
			var isPositive = false;

			// Empty text and all-zero text such as "000" return false. The value is never
			// converted, so long text cannot overflow.
			foreach (var c in text)
			{
				if (c < '0' || c > '9') return false;
				if (c != '0') isPositive = true;
			}

			return isPositive;
		}
	}
}
