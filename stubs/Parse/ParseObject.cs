// Stands in for the Parse SDK's ParseObject: fields by name, saved to an in-memory store (ParseStore) that queries read.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse {
	public static class ParseStore {
		internal static readonly List<ParseObject> saved = new List<ParseObject>();
		static int nextId;

		public static void Clear() {
			saved.Clear();
		}

		internal static void Save(ParseObject o) {
			if (o.ObjectId == null) o.ObjectId = "obj" + ++nextId;
			saved.RemoveAll(s => s.ObjectId == o.ObjectId);
			saved.Add(o.Copy());
		}
	}

	public class ParseObject {
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		public string ClassName { get; private set; }
		public string ObjectId { get; internal set; }
		public IEnumerable<string> Keys { get { return fields.Keys; } }

		public ParseObject(string className) {
			ClassName = className;
		}

		public object this[string key] {
			get { return fields[key]; }
			set { fields[key] = value; }
		}

		public bool ContainsKey(string key) {
			return fields.ContainsKey(key);
		}

		public T Get<T>(string key) {
			object v = fields[key];
			return v is T ? (T)v : (T)Convert.ChangeType(v, typeof(T));
		}

		/// <summary>
		/// Stores a copy in memory at once and returns a finished task, where the real SDK saves to
		/// the Parse server asynchronously.
		/// </summary>
		public Task SaveAsync() {
			ParseStore.Save(this);
			return Task.FromResult(true);
		}

		public static ParseQuery<ParseObject> GetQuery(string className) {
			return new ParseQuery<ParseObject>(className);
		}

		internal ParseObject Copy() {
			ParseObject c = new ParseObject(ClassName) { ObjectId = ObjectId };
			foreach (KeyValuePair<string, object> f in fields) c.fields[f.Key] = f.Value;
			return c;
		}
	}
}
