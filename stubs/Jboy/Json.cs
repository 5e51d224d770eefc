// Stand-in for the Jboy JSON library: the tree reader the config classes call. Parsing is handed on
// to System.Text.Json.
using System.Text.Json;

namespace Jboy
{
	public class JsonTree
	{
		readonly JsonElement element;

		internal JsonTree(JsonElement element)
		{
			this.element = element;
		}

		public static JsonTree ReadTree(string text)
		{
			return new JsonTree(JsonDocument.Parse(text).RootElement);
		}

		public JsonObject AsObject
		{
			get { return new JsonObject(element); }
		}

		public JsonArray AsArray
		{
			get { return new JsonArray(element); }
		}

		public JsonNumber AsNumber
		{
			get { return new JsonNumber(element.GetDouble()); }
		}

		public JsonString AsString
		{
			get { return new JsonString(element.GetString()); }
		}
	}

	public class JsonObject
	{
		readonly JsonElement element;

		internal JsonObject(JsonElement element)
		{
			this.element = element;
		}

		public JsonTree this[string key]
		{
			get { return new JsonTree(element.GetProperty(key)); }
		}
	}

	public class JsonArray
	{
		readonly JsonElement element;

		internal JsonArray(JsonElement element)
		{
			this.element = element;
		}

		public int Count
		{
			get { return element.GetArrayLength(); }
		}

		public JsonTree this[int index]
		{
			get { return new JsonTree(element[index]); }
		}
	}

	public class JsonNumber
	{
		public double Value { get; private set; }

		internal JsonNumber(double value)
		{
			Value = value;
		}
	}

	public class JsonString
	{
		public string Value { get; private set; }

		internal JsonString(string value)
		{
			Value = value;
		}
	}
}
