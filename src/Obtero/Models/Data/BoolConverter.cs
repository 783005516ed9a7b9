using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// The server's flags, 0/1 or true/false (as numbers, booleans or text), to bool; written back as 0/1.
	/// Any number other than 0 reads as true.
	/// </summary>
	public class BoolConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(bool);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			switch (reader.TokenType)
			{
				case JsonToken.Null:
					return false;
				case JsonToken.Boolean:
					return (bool)reader.Value;
				case JsonToken.Integer:
				case JsonToken.Float:
					return Convert.ToDouble(reader.Value) != 0;
			}
			string text = reader.Value.ToString().Trim();
			double number;
			if (double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number))
			{
				return number != 0;
			}
			return bool.Parse(text);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			writer.WriteValue((bool)value ? 1 : 0);
		}
	}
}
