/*
 * A self-contained JSON reader and writer. Parse runs a recursive Reader over the text and builds
 * a tree of JSONObject, JSONArray, JSONString, JSONNumber, JSONBool and JSONNull nodes, and
 * ToString walks the tree back to compact text through each node's WriteTo. Reading a missing key
 * or index gives a detached JSONLazyCreator rather than throwing, so chains such as node["a"]["b"]
 * are safe, but setting a key on such a node changes nothing in the tree. The As* conversions
 * parse a node's Value text, so a string "12" reads as 12, while number and boolean nodes override
 * them with their stored data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    /// <summary>
    /// A node of a JSON tree: an object, array, string, number, boolean or null. A key or index that
    /// is not there reads as a node that equals null, converts to 0, false or null, and has no children.
    /// Enumerating a node yields its children as key/value pairs (an array's keys are empty).
    /// </summary>
    public abstract class JSONNode : IEnumerable<KeyValuePair<string, JSONNode>>
    {
        /// <summary>
        /// JSONLazyCreator reports None here, and the == operator uses Tag to decide which
        /// comparisons apply.
        /// </summary>
        public abstract JSONNodeType Tag { get; }

        /// <summary>
        /// Every read here makes a new detached node, and the setters discard the value; only
        /// JSONObject and JSONArray override them.
        /// </summary>
        public virtual JSONNode this[string aKey]
        {
            get { return new JSONLazyCreator(); }
            set { }
        }

        public virtual JSONNode this[int aIndex]
        {
            get { return new JSONLazyCreator(); }
            set { }
        }

        /// <summary>
        /// The base returns "", so a node without text converts to 0 and false.
        /// </summary>
        public virtual string Value
        {
            get { return ""; }
            set { }
        }

        public virtual int Count { get { return 0; } }

        public virtual void Add(string aKey, JSONNode aItem) { }

        /// <summary>
        /// With an empty key, JSONObject.Add makes up a Guid key and JSONArray ignores the key, so
        /// this call always appends.
        /// </summary>
        public virtual void Add(JSONNode aItem) { Add("", aItem); }

        /// <summary>
        /// Only JSONObject overrides this, so on an array it returns null and removes nothing.
        /// </summary>
        public virtual JSONNode Remove(string aKey) { return null; }

        public virtual IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            yield break;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public virtual bool IsNull { get { return false; } }

        /// <summary>
        /// Parsing uses the invariant culture, so "1.5" gives 1.5 on any device; text that does not
        /// parse gives 0.
        /// </summary>
        public virtual double AsDouble
        {
            get
            {
                double v;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0;
            }
        }

        /// <summary>
        /// bool.TryParse ignores case, so "True" is true; any other text counts as true when its
        /// number is non-zero, so "2" is true and "abc" is false.
        /// </summary>
        public virtual bool AsBool
        {
            get
            {
                bool v;
                if (bool.TryParse(Value, out v)) return v;
                return AsDouble != 0;
            }
        }

        /// <summary>
        /// The cast from long is unchecked, so a value past the int range wraps: 4294967297 gives
        /// 1.
        /// </summary>
        public int AsInt { get { return (int)AsLong; } }

        /// <summary>
        /// Whole numbers are parsed as long first, which keeps digits a double would lose
        /// (9007199254740993); otherwise the double is truncated, so "2.9" gives 2 and "1e3" gives
        /// 1000.
        /// </summary>
        public virtual long AsLong
        {
            get
            {
                long v;
                return long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : (long)AsDouble;
            }
        }

        public float AsFloat { get { return (float)AsDouble; } }

        /// <summary>
        /// These give C# null, not a null-equal node, when the kind differs or the key was missing,
        /// so check them before looping.
        /// </summary>
        public JSONArray AsArray { get { return this as JSONArray; } }

        public JSONObject AsObject { get { return this as JSONObject; } }

        /// <summary>
        /// The output has no spaces or line breaks.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            WriteTo(sb);
            return sb.ToString();
        }

        internal abstract void WriteTo(StringBuilder sb);

        /// <summary>
        /// A null string becomes a JSON null, so assigning one stores null and not an empty string.
        /// </summary>
        public static implicit operator JSONNode(string s) { return s == null ? new JSONNull() : new JSONString(s); }
        /// <summary>
        /// JSON null and a missing key both give C# null here, although JSONNull.Value is the text
        /// "null".
        /// </summary>
        public static implicit operator string(JSONNode d) { return d == null || d.IsNull ? null : d.Value; }
        public static implicit operator JSONNode(double n) { return new JSONNumber(n); }
        public static implicit operator double(JSONNode d) { return d == null ? 0 : d.AsDouble; }
        public static implicit operator JSONNode(float n) { return new JSONNumber(n); }
        public static implicit operator float(JSONNode d) { return d == null ? 0 : d.AsFloat; }
        public static implicit operator JSONNode(int n) { return new JSONNumber(n); }
        public static implicit operator int(JSONNode d) { return d == null ? 0 : d.AsInt; }
        public static implicit operator JSONNode(long n) { return new JSONNumber(n); }
        public static implicit operator long(JSONNode d) { return d == null ? 0 : d.AsLong; }
        public static implicit operator JSONNode(bool b) { return new JSONBool(b); }
        public static implicit operator bool(JSONNode d) { return d != null && d.AsBool; }
        /// <summary>
        /// This lets a pair from enumeration stand for its value node, as in foreach (JSONNode
        /// child in node).
        /// </summary>
        public static implicit operator JSONNode(KeyValuePair<string, JSONNode> aKeyValue) { return aKeyValue.Value; }

        /// <summary>
        /// A null node (JSON null or a missing key) equals null; a number equals a number of the same
        /// value, a string the same text, a boolean the same truth; two nodes otherwise only if they
        /// are the same node.
        /// </summary>
        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            // A C# null and any node whose IsNull is true (JSONNull or a missing key) all count as
            // null.
            bool aNull = ReferenceEquals(a, null) || a.IsNull;
            if (b == null) return aNull;
            // Two distinct nodes are equal only when both are null, so two separate JSONNumber(1)
            // nodes are not equal.
            if (b is JSONNode bn) return aNull && bn.IsNull;
            if (aNull) return false;
            // A number never equals a string, so JSONNumber(5) == "5" is false; a boolean compares
            // its text, so JSONBool(true) == "true" is true.
            if (b is string s) return a.Tag != JSONNodeType.Number && a.Value == s;
            if (b is bool bb) return a.Tag == JSONNodeType.Boolean && a.AsBool == bb;
            // A numeric string node compares by value, so JSONString("5") == 5 is true; a value
            // Convert cannot turn into a double, such as a char, throws inside and gives false.
            if (b is IConvertible && (a.Tag == JSONNodeType.Number || a.Tag == JSONNodeType.String))
            {
                try { return a.AsDouble == Convert.ToDouble(b, CultureInfo.InvariantCulture); }
                catch (Exception) { return false; }
            }
            return false;
        }

        public static bool operator !=(JSONNode a, object b) { return !(a == b); }

        /// <summary>
        /// Because Equals defers to ==, a JSON null node equals null.
        /// </summary>
        public override bool Equals(object obj) { return this == obj; }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Reads JSON text into a tree. Malformed text throws a FormatException.
        /// </summary>
        public static JSONNode Parse(string aJSON)
        {
            // A null argument is read as empty text, which throws "a value expected" at position
            // 0.
            string text = aJSON ?? "";
            var reader = new Reader(text);
            JSONNode node = reader.ReadValue();
            reader.SkipSpace();
            // Whitespace after the value is allowed, but "{} x" throws.
            if (reader.pos < text.Length) throw reader.Error("text after the end of the value");
            return node;
        }

        internal static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        /// <summary>
        /// pos is the reader's only state; each step skips whitespace before looking at a
        /// character, and any error message carries pos.
        /// </summary>
        private class Reader
        {
            private readonly string text;
            internal int pos;

            internal Reader(string text) { this.text = text; }

            /// <summary>
            /// Returning the exception lets callers write throw reader.Error(...), so the compiler
            /// knows the path ends there.
            /// </summary>
            internal FormatException Error(string what)
            {
                return new FormatException("JSON parse error at " + pos + ": " + what);
            }

            /// <summary>
            /// char.IsWhiteSpace also accepts characters beyond space, tab, CR and LF, such as the
            /// non-breaking space.
            /// </summary>
            internal void SkipSpace()
            {
                while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++;
            }

            /// <summary>
            /// Expect throws when the character is absent; Take consumes it only when it is present
            /// and otherwise leaves pos unchanged.
            /// </summary>
            private void Expect(char c)
            {
                SkipSpace();
                if (pos >= text.Length || text[pos] != c) throw Error("'" + c + "' expected");
                pos++;
            }

            private bool Take(char c)
            {
                SkipSpace();
                if (pos < text.Length && text[pos] == c) { pos++; return true; }
                return false;
            }

            internal JSONNode ReadValue()
            {
                SkipSpace();
                if (pos >= text.Length) throw Error("a value expected");
                char c = text[pos];
                if (c == '{')
                {
                    pos++;
                    var obj = new JSONObject();
                    // Handles "{}" and "{ }" before the loop, which demands a key.
                    if (Take('}')) return obj;
                    do
                    {
                        SkipSpace();
                        // Keys must be quoted strings, so a trailing comma such as {"a":1,} fails
                        // here.
                        if (pos >= text.Length || text[pos] != '"') throw Error("a key expected");
                        string key = ReadString();
                        Expect(':');
                        // A repeated key replaces the earlier value through the indexer and keeps
                        // the first key's position.
                        obj[key] = ReadValue();
                    } while (Take(','));
                    Expect('}');
                    return obj;
                }
                if (c == '[')
                {
                    pos++;
                    var arr = new JSONArray();
                    if (Take(']')) return arr;
                    // A trailing comma as in [1,] fails because ReadValue then meets ']', which is
                    // not a number character.
                    do { arr.Add(ReadValue()); } while (Take(','));
                    Expect(']');
                    return arr;
                }
                if (c == '"') return new JSONString(ReadString());
                // Word checks only the literal itself, so "nulls" reads null and then fails on the
                // leftover "s" at the caller.
                if (Word("true")) return new JSONBool(true);
                if (Word("false")) return new JSONBool(false);
                if (Word("null")) return new JSONNull();
                // Collects a run of sign, digit, dot and exponent characters and lets
                // double.TryParse judge it, so "-12.5e3" gives -12500, and "+1" and "007" are also
                // accepted.
                int start = pos;
                while (pos < text.Length && "+-0123456789.eE".IndexOf(text[pos]) >= 0) pos++;
                double number;
                if (pos == start || !double.TryParse(text.Substring(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    // pos goes back to where the value began, so the error points at the bad
                    // character.
                    pos = start;
                    throw Error("unexpected character '" + c + "'");
                }
                return new JSONNumber(number);
            }

            private bool Word(string w)
            {
                if (string.CompareOrdinal(text, pos, w, 0, w.Length) != 0) return false;
                pos += w.Length;
                return true;
            }

            private string ReadString()
            {
                // Skips the opening quote, which the caller has already checked.
                pos++;
                var sb = new StringBuilder();
                while (true)
                {
                    if (pos >= text.Length) throw Error("unterminated string");
                    char c = text[pos++];
                    if (c == '"') return sb.ToString();
                    // Unescaped characters, control characters included, are copied as they are.
                    if (c != '\\') { sb.Append(c); continue; }
                    if (pos >= text.Length) throw Error("unterminated string");
                    char e = text[pos++];
                    switch (e)
                    {
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        case 't': sb.Append('\t'); break;
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case 'u':
                            int code;
                            // Exactly four hex digits are read; a surrogate pair arrives as two
                            // escapes, each appended as one char.
                            if (pos + 4 > text.Length || !int.TryParse(text.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                                throw Error("bad \\u escape");
                            sb.Append((char)code);
                            pos += 4;
                            break;
                        // Any other escaped character is taken literally, which covers \", \\ and
                        // \/; an unknown escape \q gives q.
                        default: sb.Append(e); break;
                    }
                }
            }
        }
    }

    public class JSONObject : JSONNode
    {
        /// <summary>
        /// A list rather than a dictionary keeps insertion order for writing and position indexing;
        /// lookups scan it linearly.
        /// </summary>
        private readonly List<KeyValuePair<string, JSONNode>> items = new List<KeyValuePair<string, JSONNode>>();

        public override JSONNodeType Tag { get { return JSONNodeType.Object; } }

        /// <summary>
        /// Keys compare ordinally and case-sensitively.
        /// </summary>
        private int IndexOf(string aKey)
        {
            for (int i = 0; i < items.Count; i++)
                if (items[i].Key == aKey) return i;
            return -1;
        }

        public override JSONNode this[string aKey]
        {
            get
            {
                int i = IndexOf(aKey);
                return i < 0 ? new JSONLazyCreator() : items[i].Value;
            }
            set
            {
                // A C# null is stored as JSONNull, so WriteTo never meets a null child.
                var pair = new KeyValuePair<string, JSONNode>(aKey, ReferenceEquals(value, null) ? new JSONNull() : value);
                int i = IndexOf(aKey);
                if (i < 0) items.Add(pair);
                else items[i] = pair;
            }
        }

        /// <summary>
        /// An int index addresses a member by insertion position; setting an out-of-range position
        /// is ignored.
        /// </summary>
        public override JSONNode this[int aIndex]
        {
            get { return aIndex < 0 || aIndex >= items.Count ? new JSONLazyCreator() : items[aIndex].Value; }
            set { if (aIndex >= 0 && aIndex < items.Count) this[items[aIndex].Key] = value; }
        }

        public override int Count { get { return items.Count; } }

        public override void Add(string aKey, JSONNode aItem)
        {
            // A null or empty key gets a fresh Guid text, so Add never overwrites an existing
            // member.
            if (string.IsNullOrEmpty(aKey)) aKey = Guid.NewGuid().ToString();
            this[aKey] = aItem;
        }

        /// <summary>
        /// Gives the removed node, or null when the key is absent; the other members keep their
        /// order.
        /// </summary>
        public override JSONNode Remove(string aKey)
        {
            int i = IndexOf(aKey);
            if (i < 0) return null;
            JSONNode node = items[i].Value;
            items.RemoveAt(i);
            return node;
        }

        public override IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        internal override void WriteTo(StringBuilder sb)
        {
            sb.Append('{');
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0) sb.Append(',');
                WriteString(sb, items[i].Key);
                sb.Append(':');
                items[i].Value.WriteTo(sb);
            }
            sb.Append('}');
        }
    }

    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> list = new List<JSONNode>();

        public override JSONNodeType Tag { get { return JSONNodeType.Array; } }

        /// <summary>
        /// Setting an index outside 0..Count-1, negative ones included, appends: arr[arr.Count] = x
        /// and arr[-1] = x both push x.
        /// </summary>
        public override JSONNode this[int aIndex]
        {
            get { return aIndex < 0 || aIndex >= list.Count ? new JSONLazyCreator() : list[aIndex]; }
            set
            {
                JSONNode node = ReferenceEquals(value, null) ? new JSONNull() : value;
                if (aIndex < 0 || aIndex >= list.Count) list.Add(node);
                else list[aIndex] = node;
            }
        }

        public override int Count { get { return list.Count; } }

        /// <summary>
        /// The key is ignored and a null item is stored as JSONNull.
        /// </summary>
        public override void Add(string aKey, JSONNode aItem)
        {
            list.Add(ReferenceEquals(aItem, null) ? new JSONNull() : aItem);
        }

        public override IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            // Array children are enumerated with empty keys.
            foreach (JSONNode node in list) yield return new KeyValuePair<string, JSONNode>("", node);
        }

        internal override void WriteTo(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0) sb.Append(',');
                list[i].WriteTo(sb);
            }
            sb.Append(']');
        }
    }

    public class JSONString : JSONNode
    {
        private string data;

        public JSONString(string aData) { data = aData; }

        public override JSONNodeType Tag { get { return JSONNodeType.String; } }

        public override string Value
        {
            get { return data; }
            set { data = value; }
        }

        internal override void WriteTo(StringBuilder sb) { WriteString(sb, data); }
    }

    public class JSONNumber : JSONNode
    {
        private double data;

        public JSONNumber(double aData) { data = aData; }

        public override JSONNodeType Tag { get { return JSONNodeType.Number; } }

        public override string Value
        {
            // "R" writes text that parses back to the same double: 3 becomes "3" and 0.1 becomes
            // "0.1".
            get { return data.ToString("R", CultureInfo.InvariantCulture); }
            // Text that does not parse sets the number to 0, because TryParse zeroes its output on
            // failure.
            set { double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out data); }
        }

        public override double AsDouble { get { return data; } }

        /// <summary>
        /// Truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
        /// </summary>
        public override long AsLong { get { return (long)data; } }

        internal override void WriteTo(StringBuilder sb) { sb.Append(Value); }
    }

    public class JSONBool : JSONNode
    {
        private bool data;

        public JSONBool(bool aData) { data = aData; }

        public override JSONNodeType Tag { get { return JSONNodeType.Boolean; } }

        public override string Value
        {
            get { return data ? "true" : "false"; }
            // Text that does not parse sets false.
            set { bool.TryParse(value, out data); }
        }

        public override bool AsBool { get { return data; } }

        /// <summary>
        /// true gives 1, and the base AsLong falls back to this, so AsInt on true is also 1.
        /// </summary>
        public override double AsDouble { get { return data ? 1 : 0; } }

        internal override void WriteTo(StringBuilder sb) { sb.Append(Value); }
    }

    public class JSONNull : JSONNode
    {
        public override JSONNodeType Tag { get { return JSONNodeType.NullValue; } }

        public override bool IsNull { get { return true; } }

        /// <summary>
        /// The text "null" is what gets written out; the string conversion operator still gives C#
        /// null because IsNull is true.
        /// </summary>
        public override string Value
        {
            get { return "null"; }
            set { }
        }

        public override bool AsBool { get { return false; } }

        internal override void WriteTo(StringBuilder sb) { sb.Append("null"); }
    }

    /// <summary>
    /// What a missing key or index reads as: equal to null, with no value and no children.
    /// </summary>
    internal class JSONLazyCreator : JSONNode
    {
        /// <summary>
        /// Value stays the base "", and if such a node is stored in a tree it is written as null.
        /// </summary>
        public override JSONNodeType Tag { get { return JSONNodeType.None; } }

        public override bool IsNull { get { return true; } }

        internal override void WriteTo(StringBuilder sb) { sb.Append("null"); }
    }
}
