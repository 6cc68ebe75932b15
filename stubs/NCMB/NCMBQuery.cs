// Stand-in for the mobile backend SDK: a query over the stored objects of one class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace NCMB
{
	public class NCMBQuery<T> where T : NCMBObject
	{
		readonly string m_ClassName;
		readonly List<Func<NCMBObject, bool>> m_Conditions = new List<Func<NCMBObject, bool>>();
		readonly List<KeyValuePair<string, bool>> m_Orders = new List<KeyValuePair<string, bool>>();

		public int Skip { get; set; }
		public int Limit { get; set; }

		public NCMBQuery(string className)
		{
			m_ClassName = className;
			Skip = 0;
			Limit = 100;
		}

		public NCMBQuery<T> WhereEqualTo(string key, object value)
		{
			m_Conditions.Add(o => { object v; return o.TryGetValue(key, out v) && Same(v, value); });
			return this;
		}

		public NCMBQuery<T> WhereGreaterThan(string key, object value)
		{
			return Where(key, value, c => c > 0);
		}

		public NCMBQuery<T> OrderByDescending(string key)
		{
			m_Orders.Clear();
			return AddDescendingOrder(key);
		}

		public NCMBQuery<T> AddDescendingOrder(string key)
		{
			m_Orders.Add(new KeyValuePair<string, bool>(key, true));
			return this;
		}

		/// <summary>
		/// Reads the local files synchronously and calls back before it returns, unlike the SDK,
		/// which sends the query over the network.
		/// </summary>
		public void FindAsync(NCMBQueryCallback<T> callback)
		{
			NCMBException error = NCMBSettings.Unreachable();
			List<T> objects = null;
			if (error == null)
			{
				IEnumerable<T> found = Matches();
				IOrderedEnumerable<T> sorted = null;
				IComparer<object> comparer = Comparer<object>.Create(Compare);
				foreach (KeyValuePair<string, bool> order in m_Orders)
				{
					string key = order.Key;
					if (sorted == null)
					{
						sorted = order.Value ? found.OrderByDescending(o => Field(o, key), comparer) : found.OrderBy(o => Field(o, key), comparer);
					}
					else
					{
						sorted = order.Value ? sorted.ThenByDescending(o => Field(o, key), comparer) : sorted.ThenBy(o => Field(o, key), comparer);
					}
				}
				if (sorted != null)
				{
					found = sorted;
				}
				objects = found.Skip(Math.Max(Skip, 0)).Take(Math.Max(Limit, 0)).ToList();
			}
			if (callback != null)
			{
				callback(objects, error);
			}
		}

		/// <summary>
		/// Counts synchronously and calls back before it returns, unlike the SDK's network request.
		/// </summary>
		public void CountAsync(NCMBCountCallback callback)
		{
			NCMBException error = NCMBSettings.Unreachable();
			int count = error == null ? Matches().Count() : 0;
			if (callback != null)
			{
				callback(count, error);
			}
		}

		NCMBQuery<T> Where(string key, object value, Func<int, bool> test)
		{
			m_Conditions.Add(o => { object v; return o.TryGetValue(key, out v) && Comparable(v, value) && test(Compare(v, value)); });
			return this;
		}

		IEnumerable<T> Matches()
		{
			List<T> all = new List<T>();
			string folder = Path.Combine(NCMBSettings.DataPath, "classes", m_ClassName);
			if (Directory.Exists(folder))
			{
				foreach (string file in Directory.GetFiles(folder, "*.json"))
				{
					T obj = (T)Activator.CreateInstance(typeof(T), m_ClassName);
					obj.Read(file);
					all.Add(obj);
				}
			}
			return all.OrderBy(o => o.CreateDate).ThenBy(o => o.ObjectId, StringComparer.Ordinal).Where(o => m_Conditions.All(c => c(o))).ToList();
		}

		static object Field(NCMBObject o, string key)
		{
			object v;
			return o.TryGetValue(key, out v) ? v : null;
		}

		static bool IsNumber(object v)
		{
			return v is int || v is long || v is double || v is float || v is short || v is byte || v is decimal || v is uint || v is ulong;
		}

		static bool Comparable(object a, object b)
		{
			return (IsNumber(a) && IsNumber(b)) || (a is string && b is string);
		}

		static bool Same(object a, object b)
		{
			if (IsNumber(a) && IsNumber(b))
			{
				return Convert.ToDouble(a) == Convert.ToDouble(b);
			}
			return Equals(a, b);
		}

		// Missing values sort lowest, then numbers, then strings, then anything else.
		static int Compare(object a, object b)
		{
			int ra = Rank(a), rb = Rank(b);
			if (ra != rb)
			{
				return ra.CompareTo(rb);
			}
			if (ra == 1)
			{
				return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
			}
			if (ra == 2)
			{
				return string.CompareOrdinal((string)a, (string)b);
			}
			return 0;
		}

		static int Rank(object v)
		{
			if (v == null)
			{
				return 0;
			}
			if (IsNumber(v))
			{
				return 1;
			}
			return v is string ? 2 : 3;
		}
	}
}
