// Stand-in for the SimpleJSON library (namespace SimpleJSON), which no package registry serves:
// a JSON tree with what the ad layer calls. A missing key or index reads as a node that equals null,
// has Count 0 and AsInt 0, and that, when assigned through, creates the objects and arrays on its
// path.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SimpleJSON
{
	public class JSONNode
	{
		public virtual JSONNode this[string key] { get { return new JSONLazyCreator(this, key); } set { } }
		public virtual JSONNode this[int index] { get { return new JSONLazyCreator(this, index); } set { } }
		public virtual int Count { get { return 0; } }
		public virtual string Value { get { return string.Empty; } set { } }

		public virtual int AsInt
		{
			get
			{
				int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result);
				return result;
			}
			set { Value = value.ToString(CultureInfo.InvariantCulture); }
		}

		public virtual void Add(string key, JSONNode item)
		{
		}

		public static implicit operator JSONNode(string value)
		{
			return new JSONData(value);
		}

		public static implicit operator string(JSONNode node)
		{
			return node == null ? null : node.Value;
		}

		public static bool operator ==(JSONNode a, object b)
		{
			if (b == null)
			{
				return ReferenceEquals(a, null) || a is JSONLazyCreator;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>Parses JSON text; empty text gives null.</summary>
		public static JSONNode Parse(string text)
		{
			int position = 0;
			SkipSpace(text, ref position);
			if (position >= text.Length)
			{
				return null;
			}
			return ParseValue(text, ref position);
		}

		private static void SkipSpace(string text, ref int position)
		{
			while (position < text.Length && char.IsWhiteSpace(text[position]))
			{
				position++;
			}
		}

		private static JSONNode ParseValue(string text, ref int position)
		{
			SkipSpace(text, ref position);
			char c = text[position];
			if (c == '{' || c == '[')
			{
				JSONNode container = c == '{' ? new JSONClass() : (JSONNode)new JSONArray();
				position++;
				SkipSpace(text, ref position);
				while (text[position] != '}' && text[position] != ']')
				{
					if (container is JSONClass)
					{
						string key = ParseString(text, ref position);
						SkipSpace(text, ref position);
						position++;
						container.Add(key, ParseValue(text, ref position));
					}
					else
					{
						container.Add(null, ParseValue(text, ref position));
					}
					SkipSpace(text, ref position);
					if (text[position] == ',')
					{
						position++;
						SkipSpace(text, ref position);
					}
				}
				position++;
				return container;
			}
			if (c == '"')
			{
				return new JSONData(ParseString(text, ref position));
			}
			int start = position;
			while (position < text.Length && ",}] \t\r\n".IndexOf(text[position]) < 0)
			{
				position++;
			}
			string literal = text.Substring(start, position - start);
			return literal == "null" ? null : new JSONData(literal) { isLiteral = true };
		}

		private static string ParseString(string text, ref int position)
		{
			StringBuilder result = new StringBuilder();
			position++;
			while (text[position] != '"')
			{
				char c = text[position++];
				if (c == '\\')
				{
					c = text[position++];
					switch (c)
					{
						case 'n': c = '\n'; break;
						case 't': c = '\t'; break;
						case 'r': c = '\r'; break;
						case 'b': c = '\b'; break;
						case 'f': c = '\f'; break;
						case 'u':
							c = (char)int.Parse(text.Substring(position, 4), NumberStyles.HexNumber);
							position += 4;
							break;
					}
				}
				result.Append(c);
			}
			position++;
			return result.ToString();
		}

		internal static string Quote(string value)
		{
			StringBuilder result = new StringBuilder("\"");
			foreach (char c in value)
			{
				switch (c)
				{
					case '"': result.Append("\\\""); break;
					case '\\': result.Append("\\\\"); break;
					case '\n': result.Append("\\n"); break;
					case '\r': result.Append("\\r"); break;
					case '\t': result.Append("\\t"); break;
					default:
						if (c < ' ')
						{
							result.Append("\\u").Append(((int)c).ToString("x4"));
						}
						else
						{
							result.Append(c);
						}
						break;
				}
			}
			return result.Append('"').ToString();
		}
	}

	public class JSONData : JSONNode
	{
		private string value;
		internal bool isLiteral;

		public JSONData(string value)
		{
			this.value = value;
		}

		public override string Value { get { return value; } set { this.value = value; isLiteral = false; } }

		public override int AsInt
		{
			get { return base.AsInt; }
			set
			{
				base.AsInt = value;
				isLiteral = true;
			}
		}

		public override string ToString()
		{
			return isLiteral ? value : Quote(value);
		}
	}

	public class JSONArray : JSONNode
	{
		private List<JSONNode> items = new List<JSONNode>();

		public override JSONNode this[int index]
		{
			get { return index >= 0 && index < items.Count ? items[index] : base[index]; }
			set
			{
				if (index >= 0 && index < items.Count)
				{
					items[index] = value;
				}
				else
				{
					items.Add(value);
				}
			}
		}

		public override int Count { get { return items.Count; } }

		public override void Add(string key, JSONNode item)
		{
			items.Add(item);
		}

		public override string ToString()
		{
			return "[" + string.Join(",", items.Select(item => item == null ? "null" : item.ToString())) + "]";
		}
	}

	public class JSONClass : JSONNode
	{
		private List<KeyValuePair<string, JSONNode>> members = new List<KeyValuePair<string, JSONNode>>();

		public override JSONNode this[string key]
		{
			get
			{
				int found = members.FindIndex(member => member.Key == key);
				return found >= 0 ? members[found].Value : base[key];
			}
			set { Add(key, value); }
		}

		/// <summary>
		/// This indexer has only a getter, so assigning by index on an object falls to the base
		/// setter and is dropped in this stub. SimpleJSON instead replaces the value of the member
		/// at that position.
		/// </summary>
		public override JSONNode this[int index]
		{
			get { return index >= 0 && index < members.Count ? members[index].Value : base[index]; }
		}

		public override int Count { get { return members.Count; } }

		public override void Add(string key, JSONNode item)
		{
			int found = members.FindIndex(member => member.Key == key);
			if (found >= 0)
			{
				members[found] = new KeyValuePair<string, JSONNode>(key, item);
			}
			else
			{
				members.Add(new KeyValuePair<string, JSONNode>(key, item));
			}
		}

		public override string ToString()
		{
			return "{" + string.Join(",", members.Select(member => Quote(member.Key) + ":" + (member.Value == null ? "null" : member.Value.ToString()))) + "}";
		}
	}

	/// <summary>
	/// A missing key or index. Assigning through it puts a real node in its place, making the
	/// objects and arrays on its path as needed.
	/// </summary>
	internal class JSONLazyCreator : JSONNode
	{
		private JSONNode parent;
		private string key;
		private int index;

		public JSONLazyCreator(JSONNode parent, string key)
		{
			this.parent = parent;
			this.key = key;
		}

		public JSONLazyCreator(JSONNode parent, int index)
		{
			this.parent = parent;
			this.index = index;
		}

		private T Set<T>(T node) where T : JSONNode
		{
			if (key != null)
			{
				parent[key] = node;
			}
			else
			{
				parent[index] = node;
			}
			return node;
		}

		public override JSONNode this[string key]
		{
			get { return new JSONLazyCreator(this, key); }
			set { Set(new JSONClass())[key] = value; }
		}

		public override JSONNode this[int index]
		{
			get { return new JSONLazyCreator(this, index); }
			set { Set(new JSONArray())[index] = value; }
		}

		public override void Add(string key, JSONNode item)
		{
			Set(new JSONClass()).Add(key, item);
		}

		public override int AsInt
		{
			get { return 0; }
			set { Set(new JSONData(string.Empty)).AsInt = value; }
		}

		public override string Value
		{
			get { return string.Empty; }
			set { Set(new JSONData(value)); }
		}

		public override string ToString()
		{
			return string.Empty;
		}
	}
}
