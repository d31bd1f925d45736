// Stand-in for the JsonFx JSON library (JsonReader, JsonWriter): hands on to Newtonsoft.Json; public fields are written, nulls kept.
namespace JsonFx.Json {

	/// <summary>
	/// Reads JSON text into objects.
	/// </summary>
	public class JsonReader {

		/// <summary>
		/// The object the JSON text describes.
		/// </summary>
		public static T Deserialize<T>( string value ) {
			return Newtonsoft.Json.JsonConvert.DeserializeObject<T>( value, JsonWriter.Settings );
		}
	}

	/// <summary>
	/// Writes objects as JSON text.
	/// </summary>
	public class JsonWriter {

		/// <summary>
		/// Settings shared by reading and writing: nulls are kept.
		/// </summary>
		internal static readonly Newtonsoft.Json.JsonSerializerSettings Settings = new Newtonsoft.Json.JsonSerializerSettings {
			NullValueHandling = Newtonsoft.Json.NullValueHandling.Include,
		};

		/// <summary>
		/// The object as JSON text.
		/// </summary>
		public static string Serialize( object value ) {
			return Newtonsoft.Json.JsonConvert.SerializeObject( value, Settings );
		}
	}
}
