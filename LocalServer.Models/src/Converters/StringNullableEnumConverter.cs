using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace LocalServer.Models.Converters
{
    /// <summary>
    /// Reads and writes a nullable enum (T is e.g. PagePositionEnum?) as its member name; the name
    /// is matched in any case, and null stays null.
    /// </summary>
    public class StringNullableEnumConverter<T> : JsonConverter<T>
    {
        private readonly Type _enumType = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);

        public override bool HandleNull => true;

        public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Null)
            {
                return default;
            }

            return (T)Enum.Parse(_enumType, reader.GetString(), true);
        }

        public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStringValue(value.ToString());
        }
    }
}
