/*
 * Null-safe substring and concatenation helpers: null or empty input, or n of zero or less, gives
 * an empty string, and Append of a null array gives an empty string too.
 */
namespace ObveZa.Basic {
	/// <summary>
	/// String helpers; n past the length gives the whole string.
	/// </summary>
	public static class String {
		public static string SubstringLeft(string value, int n) {
			if(string.IsNullOrEmpty(value) || n <= 0) {
				return string.Empty;
			}
			if(n >= value.Length) {
				return value;
			}
			return value.Substring(0, n);
		}

		public static string SubstringRight(string value, int n) {
			if(string.IsNullOrEmpty(value) || n <= 0) {
				return string.Empty;
			}
			if(n >= value.Length) {
				return value;
			}
			// Example: SubstringRight("abcde", 2) gives "de".
			return value.Substring(value.Length - n);
		}

		public static string Append(params string[] value) {
			if(value == null) {
				return string.Empty;
			}
			return string.Concat(value);
		}
	}
}
