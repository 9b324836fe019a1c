// Stands in for the Parse SDK's ParseQuery<T>: filters, order and limit over the saved objects of one class, answered at once.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse {
	public class ParseQuery<T> where T : ParseObject {
		readonly string className;
		readonly List<Func<ParseObject, bool>> filters = new List<Func<ParseObject, bool>>();
		string orderKey;
		int limit = 100;

		public ParseQuery(string className) {
			this.className = className;
		}

		ParseQuery<T> With(Func<ParseObject, bool> filter, string order, int max) {
			ParseQuery<T> q = new ParseQuery<T>(className) { orderKey = order, limit = max };
			q.filters.AddRange(filters);
			if (filter != null) q.filters.Add(filter);
			return q;
		}

		public ParseQuery<T> WhereEqualTo(string key, object value) {
			return With(o => o.ContainsKey(key) && Same(o[key], value), orderKey, limit);
		}

		public ParseQuery<T> WhereContainedIn<TIn>(string key, IEnumerable<TIn> values) {
			List<TIn> list = values.ToList();
			return With(o => o.ContainsKey(key) && list.Any(v => Same(o[key], v)), orderKey, limit);
		}

		public ParseQuery<T> OrderByDescending(string key) {
			return With(null, key, limit);
		}

		public ParseQuery<T> Limit(int count) {
			return With(null, orderKey, count);
		}

		/// <summary>
		/// Answers from the saved copies in memory and returns an already finished task, where the
		/// real SDK queries the server; each result is a separate copy, so changing it alters
		/// nothing saved.
		/// </summary>
		public Task<IEnumerable<T>> FindAsync() {
			IEnumerable<ParseObject> found = ParseStore.saved.Where(o => o.ClassName == className && filters.All(f => f(o)));
			if (orderKey != null) found = found.OrderByDescending(o => o.ContainsKey(orderKey) ? o[orderKey] : null, Comparer<object>.Create(Compare));
			return Task.FromResult<IEnumerable<T>>(found.Take(limit).Select(o => (T)o.Copy()).ToList());
		}

		public Task<T> FirstOrDefaultAsync() {
			return Task.FromResult(Limit(1).FindAsync().Result.FirstOrDefault());
		}

		static bool Number(object v) {
			return v is int || v is long || v is float || v is double || v is decimal || v is short;
		}

		static bool Same(object a, object b) {
			return Number(a) && Number(b) ? Convert.ToDouble(a) == Convert.ToDouble(b) : Equals(a, b);
		}

		static int Compare(object a, object b) {
			if (a == null || b == null) return (a == null ? 0 : 1) - (b == null ? 0 : 1);
			if (Number(a) && Number(b)) return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
			return string.CompareOrdinal(a.ToString(), b.ToString());
		}
	}
}
