// Stand-in for the JSON library the add-in uses (namespace System.Json): named values, objects
// and arrays written as JSON text, and a parser for responses; the text itself is handled by Newtonsoft.Json.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace System.Json
{
    public static class JsonUtility
    {
        /// <summary>Process-wide: whether ToString indents the text.</summary>
        public static bool GenerateIndentedJsonText = true;
    }

    /// <summary>A value with the name it has in its object; null inside an array.</summary>
    public abstract class JsonObject
    {
        protected JsonObject(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        internal abstract void WriteTo(JsonWriter writer);

        public override string ToString()
        {
            var text = new StringWriter();
            using (var writer = new JsonTextWriter(text))
            {
                writer.Formatting = JsonUtility.GenerateIndentedJsonText ? Formatting.Indented : Formatting.None;
                WriteTo(writer);
            }
            return text.ToString();
        }
    }

    public class JsonStringValue : JsonObject
    {
        public JsonStringValue(string name) : this(name, null) { }

        public JsonStringValue(string name, string value) : base(name)
        {
            Value = value;
        }

        public string Value { get; set; }

        internal override void WriteTo(JsonWriter writer)
        {
            writer.WriteValue(Value);
        }
    }

    public abstract class JsonCollection : JsonObject, IEnumerable<JsonObject>
    {
        private readonly List<JsonObject> items = new List<JsonObject>();

        protected JsonCollection(string name) : base(name) { }

        public int Count { get { return items.Count; } }

        public void Add(JsonObject item)
        {
            items.Add(item);
        }

        public IEnumerator<JsonObject> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        Collections.IEnumerator Collections.IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class JsonObjectCollection : JsonCollection
    {
        public JsonObjectCollection() : base(null) { }

        public JsonObjectCollection(string name) : base(name) { }

        /// <summary>The member of that name, or null.</summary>
        public JsonObject this[string name]
        {
            get
            {
                foreach (var item in this)
                {
                    if (item.Name == name) return item;
                }
                return null;
            }
        }

        internal override void WriteTo(JsonWriter writer)
        {
            writer.WriteStartObject();
            foreach (var item in this)
            {
                writer.WritePropertyName(item.Name);
                item.WriteTo(writer);
            }
            writer.WriteEndObject();
        }
    }

    public class JsonArrayCollection : JsonCollection
    {
        public JsonArrayCollection() : base(null) { }

        public JsonArrayCollection(string name) : base(name) { }

        internal override void WriteTo(JsonWriter writer)
        {
            writer.WriteStartArray();
            foreach (var item in this)
            {
                item.WriteTo(writer);
            }
            writer.WriteEndArray();
        }
    }

    /// <summary>Reads JSON text; numbers and literals come back as their text in a JsonStringValue.</summary>
    public class JsonTextParser
    {
        public JsonObject Parse(string text)
        {
            using (var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
            {
                return Convert(null, JToken.ReadFrom(reader));
            }
        }

        private static JsonObject Convert(string name, JToken token)
        {
            var obj = token as JObject;
            if (obj != null)
            {
                var result = new JsonObjectCollection(name);
                foreach (var property in obj.Properties())
                {
                    result.Add(Convert(property.Name, property.Value));
                }
                return result;
            }
            var array = token as JArray;
            if (array != null)
            {
                var result = new JsonArrayCollection(name);
                foreach (var item in array)
                {
                    result.Add(Convert(null, item));
                }
                return result;
            }
            return new JsonStringValue(name, token.Type == JTokenType.Null ? null : token.ToString());
        }
    }
}
