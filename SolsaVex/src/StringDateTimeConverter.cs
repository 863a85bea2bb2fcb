/*
 * Json.NET converter that reads a DateTime from a string token and writes it back in a fixed
 * invariant layout. BellSchedule.Time uses it through an attribute.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace SolsaVex
{
    public class StringDateTimeConverter : JsonConverter
    {
        /// <summary>
        /// reader.Value is cast to string, so a non-string token throws. DateTime.Parse uses the
        /// current culture.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) { return DateTime.Parse((string)reader.Value); }
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { writer.WriteValue(((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)); }
        public override bool CanConvert(Type objectType) { return objectType == typeof(string); }
    }
}
