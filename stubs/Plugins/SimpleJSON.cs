// Stands in for SimpleJSON, the small JSON reader: JSON.Parse hands the text to System.Text.Json and wraps the result
// in nodes with the indexers and conversions the scripts use. A missing key or index reads as an empty node equal to null.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrWhiteSpace(aJSON)) return null;
			using (JsonDocument doc = JsonDocument.Parse(aJSON))
				return JSONNode.From(doc.RootElement);
		}
	}

	public class JSONNode
	{
		public string Value;

		public virtual JSONNode this[int aIndex] { get { return new JSONNode(); } }
		public virtual JSONNode this[string aKey] { get { return new JSONNode(); } }
		public virtual int Count { get { return 0; } }

		public double AsDouble
		{
			get { double v; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0; }
		}
		public int AsInt { get { return (int)AsDouble; } }
		public JSONArray AsArray { get { return this as JSONArray; } }

		internal static JSONNode From(JsonElement e)
		{
			if (e.ValueKind == JsonValueKind.Array)
			{
				JSONArray a = new JSONArray();
				foreach (JsonElement item in e.EnumerateArray()) a.list.Add(From(item));
				return a;
			}
			if (e.ValueKind == JsonValueKind.Object)
			{
				JSONClass c = new JSONClass();
				foreach (JsonProperty p in e.EnumerateObject()) c.dict[p.Name] = From(p.Value);
				return c;
			}
			return new JSONNode { Value = e.ValueKind == JsonValueKind.String ? e.GetString() : e.ValueKind == JsonValueKind.Null ? null : e.GetRawText() };
		}

		public static implicit operator string(JSONNode d)
		{
			return (object)d == null ? null : d.Value;
		}

		// A node without a value (a missing key, or JSON null) equals null, as SimpleJSON's do.
		public static bool operator ==(JSONNode a, object b)
		{
			if (b == null) return (object)a == null || (a.Value == null && !(a is JSONArray) && !(a is JSONClass));
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(JSONNode a, object b) { return !(a == b); }
		public override bool Equals(object obj) { return this == obj; }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class JSONArray : JSONNode
	{
		internal readonly List<JSONNode> list = new List<JSONNode>();

		public override JSONNode this[int aIndex] { get { return aIndex >= 0 && aIndex < list.Count ? list[aIndex] : new JSONNode(); } }
		public override int Count { get { return list.Count; } }
	}

	public class JSONClass : JSONNode
	{
		internal readonly Dictionary<string, JSONNode> dict = new Dictionary<string, JSONNode>();

		public override JSONNode this[string aKey] { get { JSONNode n; return dict.TryGetValue(aKey, out n) ? n : new JSONNode(); } }
		public override int Count { get { return dict.Count; } }
	}
}
