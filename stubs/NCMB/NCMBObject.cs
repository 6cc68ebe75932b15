// Stand-in for the mobile backend SDK: a stored object, one JSON file under <DataPath>/classes/<className>/<objectId>.json.
using System;
using System.Collections.Generic;
using System.IO;

namespace NCMB
{
	public class NCMBObject
	{
		const string ID_CHARS = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

		readonly Dictionary<string, object> m_Fields = new Dictionary<string, object>();
		static readonly Random m_Random = new Random();
		static DateTime m_LastSave;

		public string ClassName { get; private set; }
		public string ObjectId { get; set; }
		public DateTime? CreateDate { get; private set; }
		public DateTime? UpdateDate { get; private set; }

		public NCMBObject(string className)
		{
			ClassName = className;
		}

		public object this[string key]
		{
			get
			{
				object value;
				if (!m_Fields.TryGetValue(key, out value))
				{
					throw new NCMBException("The given key was not present in the dictionary: " + key);
				}
				return value;
			}
			set { m_Fields[key] = value; }
		}

		public bool ContainsKey(string key)
		{
			return m_Fields.ContainsKey(key);
		}

		internal bool TryGetValue(string key, out object value)
		{
			return m_Fields.TryGetValue(key, out value);
		}

		internal virtual string Folder
		{
			get { return Path.Combine(NCMBSettings.DataPath, "classes", ClassName); }
		}

		public void SaveAsync()
		{
			SaveAsync(null);
		}

		/// <summary>
		/// Runs synchronously here and calls back before it returns, unlike the SDK, whose save
		/// goes over the network and calls back later.
		/// </summary>
		public virtual void SaveAsync(NCMBCallback callback)
		{
			NCMBException error = NCMBSettings.Unreachable();
			if (error == null)
			{
				Save();
			}
			if (callback != null)
			{
				callback(error);
			}
		}

		internal void Save()
		{
			DateTime now = DateTime.UtcNow;
			lock (m_Random)
			{
				// Saves keep their order even within one clock tick, so the default order is the order of creation.
				if (now <= m_LastSave)
				{
					now = m_LastSave.AddTicks(1);
				}
				m_LastSave = now;
			}
			if (ObjectId == null)
			{
				// The id is made locally here, where the real backend assigns it when the object
				// is first saved.
				ObjectId = NewObjectId();
				CreateDate = now;
			}
			UpdateDate = now;

			Dictionary<string, object> data = new Dictionary<string, object>(m_Fields);
			data["objectId"] = ObjectId;
			data["createDate"] = CreateDate.Value.ToString("o");
			data["updateDate"] = UpdateDate.Value.ToString("o");
			Directory.CreateDirectory(Folder);
			File.WriteAllText(Path.Combine(Folder, ObjectId + ".json"), MiniJSON.Json.Serialize(data));
		}

		internal void Read(string file)
		{
			Dictionary<string, object> data = MiniJSON.Json.Deserialize(File.ReadAllText(file)) as Dictionary<string, object>;
			if (data == null)
			{
				throw new NCMBException("Broken record: " + file);
			}
			foreach (KeyValuePair<string, object> pair in data)
			{
				switch (pair.Key)
				{
				case "objectId":
					ObjectId = Convert.ToString(pair.Value);
					break;
				case "createDate":
					CreateDate = DateTime.Parse(Convert.ToString(pair.Value), null, System.Globalization.DateTimeStyles.RoundtripKind);
					break;
				case "updateDate":
					UpdateDate = DateTime.Parse(Convert.ToString(pair.Value), null, System.Globalization.DateTimeStyles.RoundtripKind);
					break;
				default:
					m_Fields[pair.Key] = pair.Value;
					break;
				}
			}
		}

		static string NewObjectId()
		{
			char[] id = new char[16];
			lock (m_Random)
			{
				for (int i = 0; i < id.Length; i++)
				{
					id[i] = ID_CHARS[m_Random.Next(ID_CHARS.Length)];
				}
			}
			return new string(id);
		}
	}
}
