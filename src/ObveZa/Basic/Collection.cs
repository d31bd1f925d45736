using System.Collections.Generic;

namespace ObveZa.Basic {
	/// <summary>
	/// Checks and conversions for lists, arrays and dictionaries.
	/// </summary>
	public static class Collection {
		public static bool IsNullOrEmpty<T>(List<T> list) {
			return list == null || list.Count <= 0;
		}

		public static bool IsNullOrEmpty<T>(T[] array) {
			return array == null || array.Length <= 0;
		}

		/// <summary>
		/// Reads the array as key, value pairs into the dictionary (new when null), replacing
		/// existing keys; an unpaired last key and null keys are skipped.
		/// </summary>
		public static Dictionary<string, string> CollectionToDictionary(ref Dictionary<string, string> dictionary, string[] array) {
			if(dictionary == null) {
				dictionary = new Dictionary<string, string>();
			}
			if(array == null) {
				return dictionary;
			}

			for(int i = 1; i < array.Length; i += 2) {
				if(array[i - 1] == null) {
					continue;
				}
				dictionary[array[i - 1]] = array[i];
			}
			return dictionary;
		}
	}
}
