/*
 * A Json.NET converter that reads a value that may be either one object or an array into a list. A
 * single object becomes a one-element List<T>. An array is deserialized normally. Any other token
 * returns existingValue unchanged.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ValroTix.Web.Controls
{
    public class SingleValueArrayConverter<T> : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            object retVal = existingValue;
            if (reader.TokenType == JsonToken.StartObject)
            {
                T instance = (T)serializer.Deserialize(reader, typeof(T));
                retVal = new List<T>() { instance };
            }
            else if (reader.TokenType == JsonToken.StartArray)
            {
                // objectType is the declared property type, for example List<database>, so the
                // array deserializes straight into it.
                retVal = serializer.Deserialize(reader, objectType);

            }
            return retVal;
        }
        public override bool CanConvert(Type objectType)
        {
            return true;
        }

    }
}
