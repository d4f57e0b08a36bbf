/*
 * Wraps a string that converts explicitly to and from string and is serialised as plain text.
 * XmlSerializer writes it as element content through IXmlSerializable. Json.NET uses
 * SecureStringConverter, attached by the attribute, to write a JSON string. A JSON null reads back
 * as a null reference rather than an empty instance.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace AppNetConfiguration
{
    // Секретная строка настроек (ключ ПО); приводится к строке и обратно, в файлах хранится строкой
    [JsonConverter(typeof(SecureStringConverter))]
    public class SecureString : IXmlSerializable
    {
        private string value;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor; it starts the value as an empty
        /// string rather than null.
        /// </summary>
        public SecureString() : this(string.Empty)
        {
        }

        public SecureString(string value)
        {
            this.value = value;
        }

        public static explicit operator SecureString(string value)
        {
            return new SecureString(value);
        }

        public static explicit operator string(SecureString secure)
        {
            // A null SecureString converts to a null string instead of throwing.
            return secure?.value;
        }

        public override string ToString()
        {
            return value;
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            // Reads the element's text and moves past its end tag, which is what XmlSerializer
            // expects ReadXml to consume.
            value = reader.ReadElementContentAsString();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            writer.WriteString(value);
        }
    }

    internal class SecureStringConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(SecureString);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return reader.TokenType == JsonToken.Null ? null : new SecureString((string)reader.Value);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // The explicit string operator unwraps the value, so the JSON holds the bare text.
            writer.WriteValue((string)(SecureString)value);
        }
    }
}
