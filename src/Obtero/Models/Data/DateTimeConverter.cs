/*
 * Converts between the server's date-time text and DateTime, for fields that opt in through the
 * JsonConverter attribute.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// The server's date-time text ("yyyy-MM-dd HH:mm:ss", local time) to DateTime and back. A JSON
	/// null gives null for DateTime? and DateTime.MinValue for DateTime.
	/// </summary>
	public class DateTimeConverter : JsonConverter
	{
		/// <summary>
		/// Both reading and writing use this format, so text written by WriteJson reads back
		/// through the exact-format path.
		/// </summary>
		public const string FORMAT = "yyyy-MM-dd HH:mm:ss";

		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(DateTime) || objectType == typeof(DateTime?);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			if (reader.TokenType == JsonToken.Null)
			{
				// The cast to object lets the conditional return a boxed null for DateTime?. A
				// plain DateTime gets MinValue instead of failing on null.
				return (objectType == typeof(DateTime?)) ? (object)null : DateTime.MinValue;
			}
			// A value the reader has already turned into a date is passed through without parsing
			// again.
			if (reader.TokenType == JsonToken.Date)
			{
				return (DateTime)reader.Value;
			}
			string text = reader.Value.ToString();
			DateTime value;
			if (DateTime.TryParseExact(text, FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
			{
				return value;
			}
			// Text that does not match FORMAT goes to a general invariant-culture parse, which
			// throws FormatException if it fails as well.
			return DateTime.Parse(text, CultureInfo.InvariantCulture);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			if (value == null)
			{
				// A null DateTime? is written as JSON null rather than as formatted text.
				writer.WriteNull();
				return;
			}
			writer.WriteValue(((DateTime)value).ToString(FORMAT, CultureInfo.InvariantCulture));
		}
	}
}
