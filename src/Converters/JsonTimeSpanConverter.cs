/*
 * Converts TimeSpan values to and from JSON strings. Reading parses with the invariant culture,
 * and writing emits the default ToString format, so written values read back unchanged.
 */
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Selvevel.Food.Shop.Client.Converters
{
    public class JsonTimeSpanConverter : JsonConverter<System.TimeSpan>
    {
        public override System.TimeSpan Read(ref Utf8JsonReader reader, System.Type typeToConvert, JsonSerializerOptions options)
        {
            // A JSON null gives Parse a null string and throws, and a non-string token makes
            // GetString throw.
            return System.TimeSpan.Parse(reader.GetString(), CultureInfo.InvariantCulture);
        }

        public override void Write(Utf8JsonWriter writer, System.TimeSpan value, JsonSerializerOptions options)
        {
            if (writer == null)
            {
                throw new System.ArgumentNullException(nameof(writer));
            }

            writer.WriteStringValue(value.ToString());
        }
    }
}
