// Stand-in for JsonFx 1.x (JsonFx.Json), the JSON library the game was built with; it is not
// served here. Only the two static calls the game makes, handed on to Newtonsoft.Json, which reads
// and writes public fields and properties as JsonFx does.
using Newtonsoft.Json;

namespace JsonFx.Json
{
	public static class JsonReader
	{
		public static T Deserialize<T>(string value)
		{
			return JsonConvert.DeserializeObject<T>(value);
		}
	}

	public static class JsonWriter
	{
		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value);
		}
	}
}
