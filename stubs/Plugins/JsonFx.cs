// Replacement for JsonFx.Json (plug-in not in the repo): hands on to Newtonsoft.Json; whole numbers in object slots come back as int.
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JsonFx.Json
{
    public static class JsonReader
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            DateParseHandling = DateParseHandling.None,
            Converters = { new PlainObjectConverter() }
        };

        public static T Deserialize<T>(string value) => JsonConvert.DeserializeObject<T>(value, settings);

        class PlainObjectConverter : JsonConverter
        {
            public override bool CanWrite => false;
            public override bool CanConvert(Type objectType) => objectType == typeof(object);

            public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                JToken token = JToken.ReadFrom(reader);
                // Here objects and arrays come back as JObject and JArray, whereas JsonFx gives
                // dictionaries and arrays.
                if (!(token is JValue value)) return token;
                return value.Value is long number && number >= int.MinValue && number <= int.MaxValue ? (int)number : value.Value;
            }

            public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
        }
    }

    public static class JsonWriter
    {
        public static string Serialize(object value) => JsonConvert.SerializeObject(value);
    }
}
