// Stand-in for the Welririx business layer: components and collections mapped to SQLite tables by
// plain conventions (class name = table, property = column, a component-typed property = the key of
// the row it refers to, a child collection = the rows that refer to the parent).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Welririx.Core.Data;

namespace Welririx.Core.Business
{
	public static class NullDefault
	{
		public const string StringDefault = "";
	}

	public interface IComponent { }

	public interface IServerLogical : IComponent
	{
		UserInfo UserInfo { get; set; }
		bool AutoLoad { get; set; }
		bool IsLoaded { get; }
		bool ProcessCollectionsRecursively { get; set; }
		Result LoadByKey();
		Result Clear();
		Result Update();
	}

	/// <summary>What the component collections offer.</summary>
	public interface IComponentCollection : IComponent, IEnumerable
	{
		UserInfo UserInfo { get; set; }
		int Count { get; }
		Result Clear();
		Result Add(IComponent item);
		Result Remove(IComponent item);
		Result RemoveByKey(object key);
		Result FindByKey(object key, ref IComponent item);
		Result Load();
		Result Load(Welririx.Core.Data.DBOperativeCollection where);
	}

	/// <summary>Marks a component property that is worked out, not stored.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class NotStoredAttribute : Attribute { }

	/// <summary>Base of the business components: a bag of column values, its references and its child collections.</summary>
	public abstract class BusinessObject : IServerLogical
	{
		private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();
		private readonly Dictionary<string, BusinessObject> m_refs = new Dictionary<string, BusinessObject>();
		private readonly Dictionary<string, BusinessCollection> m_children = new Dictionary<string, BusinessCollection>();
		private bool m_loadTried;
		/// <summary>The fields set since the component was last loaded or stored.</summary>
		private readonly HashSet<string> m_set = new HashSet<string>();
		/// <summary>The column values and reference keys as last loaded or stored: Update writes what differs.</summary>
		private Dictionary<string, object> m_stored;
		/// <summary>LoadByKey found no row for the key.</summary>
		private bool m_gone;

		protected BusinessObject(string keyName) { KeyName = keyName; AutoLoad = true; }

		public readonly string KeyName;
		public UserInfo UserInfo { get; set; }
		public bool AutoLoad { get; set; }
		public bool IsLoaded { get; private set; }
		public bool ProcessCollectionsRecursively { get; set; }

		public object KeyValue
		{
			get { object v; m_values.TryGetValue(KeyName, out v); return v; }
			set { Set(KeyName, value); }
		}

		internal bool HasKey
		{
			get
			{
				object k = KeyValue;
				return k is int ? (int)k > 1 : k is string && ((string)k).Length > 0;
			}
		}

		// A reference set by key alone loads itself on first use of another property; the fields set on it stay.
		private void EnsureLoaded(string name)
		{
			if (name != KeyName && !IsLoaded && !m_loadTried && AutoLoad && HasKey)
			{
				m_loadTried = true;
				Dictionary<string, object> set = m_set.ToDictionary(n => n, n => m_values[n]);
				LoadByKey();
				m_gone = false;
				foreach (KeyValuePair<string, object> v in set) Set(v.Key, v.Value);
			}
		}

		protected T Get<T>(string name)
		{
			EnsureLoaded(name);
			object v;
			if (m_values.TryGetValue(name, out v) && v != null) return (T)v;
			if (typeof(T) == typeof(string)) return (T)(object)"";
			return default(T);
		}

		protected void Set(string name, object value)
		{
			if (name == KeyName && !object.Equals(KeyValue, value)) { IsLoaded = false; m_loadTried = false; m_gone = false; }
			else if (name != KeyName) m_set.Add(name);
			m_values[name] = value;
		}

		protected T Ref<T>(string name) where T : BusinessObject, new()
		{
			EnsureLoaded(name);
			BusinessObject r;
			if (!m_refs.TryGetValue(name, out r) || r == null)
			{
				r = new T();
				r.UserInfo = UserInfo;
				m_refs[name] = r;
			}
			return (T)r;
		}

		protected void SetRef(string name, object value) { m_refs[name] = (BusinessObject)value; }

		/// <summary>The rows of TColl's item type whose column fkName refers to this component; loaded on first use.</summary>
		protected TColl Children<TColl>(string name, string fkName) where TColl : BusinessCollection, new()
		{
			BusinessCollection c;
			if (!m_children.TryGetValue(name, out c))
			{
				c = new TColl();
				c.UserInfo = UserInfo;
				c.ParentKeyName = fkName;
				c.Filters[fkName] = KeyValue;
				if (IsLoaded) c.Load();
				m_children[name] = c;
			}
			return (TColl)c;
		}

		public virtual Result Clear()
		{
			m_values.Clear();
			m_refs.Clear();
			m_children.Clear();
			m_set.Clear();
			IsLoaded = false;
			m_loadTried = false;
			m_gone = false;
			return Result.Success;
		}

		public virtual Result LoadByKey()
		{
			m_loadTried = true;
			if (!HasKey) return Result.NoDataFound;
			EntityInfo info = EntityInfo.Of(GetType());
			DataTable table = Database.Query("SELECT * FROM " + info.Table + " WHERE " + KeyName + " = @p0", KeyValue);
			m_gone = table.Rows.Count == 0;
			if (m_gone) return Result.NoDataFound;
			Fill(table.Rows[0]);
			return Result.Success;
		}

		internal void Fill(DataRow row)
		{
			EntityInfo info = EntityInfo.Of(GetType());
			m_values.Clear();
			m_refs.Clear();
			m_children.Clear();
			foreach (PropertyInfo p in info.Columns)
			{
				object v = row.Table.Columns.Contains(p.Name) ? row[p.Name] : null;
				m_values[p.Name] = Database.FromDb(v, p.PropertyType);
			}
			foreach (PropertyInfo p in info.References)
			{
				BusinessObject r = (BusinessObject)Activator.CreateInstance(EntityInfo.Concrete(p.PropertyType));
				r.UserInfo = UserInfo;
				EntityInfo target = EntityInfo.Of(r.GetType());
				object fk = row.Table.Columns.Contains(p.Name) ? row[p.Name] : null;
				if (fk != null && !(fk is DBNull)) r.KeyValue = Database.FromDb(fk, target.Key.PropertyType);
				m_refs[p.Name] = r;
			}
			IsLoaded = true;
			m_loadTried = true;
			m_set.Clear();
			m_stored = Row();
		}

		/// <summary>The values to store: each column's, and each reference's key, by column name.</summary>
		private Dictionary<string, object> Row()
		{
			EntityInfo info = EntityInfo.Of(GetType());
			Dictionary<string, object> row = new Dictionary<string, object>();
			foreach (PropertyInfo p in info.Columns.Where(c => c.Name != KeyName))
			{
				object v;
				m_values.TryGetValue(p.Name, out v);
				row[p.Name] = Database.ToDb(v);
			}
			foreach (PropertyInfo p in info.References)
			{
				BusinessObject r;
				m_refs.TryGetValue(p.Name, out r);
				row[p.Name] = r != null && r.HasKey ? Database.ToDb(r.KeyValue) : null;
			}
			return row;
		}

		/// <summary>The component's own rules, checked before it is stored.</summary>
		protected virtual Result Validate() { return Result.Success; }

		/// <summary>
		/// Stores the component: a new one is inserted with a fresh key; a loaded one has the columns
		/// that changed since it was loaded or stored updated. One whose row is gone is not stored.
		/// </summary>
		public virtual Result Update()
		{
			Result result = Validate();
			if (!result.IsSuccess) return result;
			EntityInfo info = EntityInfo.Of(GetType());
			Result gone = new Result(4103, ResultSeverity.Error, info.Table + " " + KeyValue + " no longer exists.");
			if (m_gone) return gone;
			Dictionary<string, object> row = Row();
			List<string> names = row.Keys.Where(n => !IsLoaded || !object.Equals(row[n], m_stored[n])).ToList();
			List<object> values = names.Select(n => row[n]).ToList();
			if (!IsLoaded)
			{
				if (info.Key.PropertyType == typeof(int))
				{
					object max = Database.Scalar("SELECT MAX(" + KeyName + ") FROM " + info.Table);
					KeyValue = Math.Max(2, Converter.CastToInt(max) + 1);
				}
				names.Insert(0, KeyName);
				values.Insert(0, KeyValue);
				Database.Execute("INSERT INTO " + info.Table + " (" + string.Join(", ", names) + ") VALUES ("
					+ string.Join(", ", names.Select((n, i) => "@p" + i)) + ")", values.ToArray());
				IsLoaded = true;
				m_loadTried = true;
			}
			else if (names.Count > 0)
			{
				values.Add(KeyValue);
				if (Database.Execute("UPDATE " + info.Table + " SET " + string.Join(", ", names.Select((n, i) => n + " = @p" + i))
					+ " WHERE " + KeyName + " = @p" + names.Count, values.ToArray()) == 0) return gone;
			}
			m_set.Clear();
			m_stored = row;
			if (ProcessCollectionsRecursively)
			{
				foreach (BusinessCollection c in m_children.Values)
				{
					result += c.SaveAll(this);
				}
			}
			return result;
		}

		public virtual Result Delete()
		{
			EntityInfo info = EntityInfo.Of(GetType());
			Database.Execute("DELETE FROM " + info.Table + " WHERE " + KeyName + " = @p0", KeyValue);
			return Result.Success;
		}

		/// <summary>Points this component's reference property at the parent (used for child rows).</summary>
		internal void SetParent(string fkName, BusinessObject parent) { m_refs[fkName] = parent; }
	}

	/// <summary>Base of the component collections.</summary>
	public abstract class BusinessCollection : IComponentCollection
	{
		protected readonly List<BusinessObject> m_items = new List<BusinessObject>();
		private readonly List<BusinessObject> m_removed = new List<BusinessObject>();

		public UserInfo UserInfo { get; set; }
		/// <summary>Column = value conditions that Load() applies.</summary>
		public readonly Dictionary<string, object> Filters = new Dictionary<string, object>();
		internal string ParentKeyName;

		protected abstract Type ItemType { get; }

		/// <summary>A new item for the collection, keyed by its hash code until it is stored.</summary>
		internal BusinessObject NewItem()
		{
			BusinessObject item = (BusinessObject)Activator.CreateInstance(ItemType);
			item.UserInfo = UserInfo;
			item.KeyValue = item.GetHashCode();
			m_items.Add(item);
			return item;
		}

		public int Count { get { return m_items.Count; } }
		public IEnumerator GetEnumerator() { return m_items.ToList().GetEnumerator(); }

		public Result Clear()
		{
			m_items.Clear();
			m_removed.Clear();
			return Result.Success;
		}

		public Result Add(IComponent item)
		{
			m_items.Add((BusinessObject)item);
			return Result.Success;
		}

		public Result Remove(IComponent item)
		{
			if (!m_items.Remove((BusinessObject)item)) return new Result(4101, ResultSeverity.Error, "Item not in the collection");
			if (((BusinessObject)item).IsLoaded) m_removed.Add((BusinessObject)item);
			return Result.Success;
		}

		public Result RemoveByKey(object key)
		{
			IComponent item = null;
			Result result = FindByKey(key, ref item);
			return item != null ? Remove(item) : result;
		}

		public Result FindByKey(object key, ref IComponent item)
		{
			string k = Converter.CastToString(key);
			item = m_items.FirstOrDefault(i => Converter.CastToString(i.KeyValue) == k);
			return item != null ? Result.Success : Result.NoDataFound;
		}

		/// <summary>Loads the rows that meet the Filters.</summary>
		public virtual Result Load()
		{
			EntityInfo info = EntityInfo.Of(ItemType);
			DBOperativeCollection where = new DBOperativeCollection();
			foreach (KeyValuePair<string, object> f in Filters)
			{
				where.Add(new IDOperativeByCommonID(null, info.Name + "." + f.Key, ComparisonOperator.EqualsTo, f.Value));
			}
			return Load(where);
		}

		public virtual Result Load(DBOperativeCollection where)
		{
			EntityInfo info = EntityInfo.Of(ItemType);
			Query query = new Query();
			query.Where = where;
			query.Root = info;
			DataTable table = query.ExecuteEntities();
			m_items.Clear();
			m_removed.Clear();
			foreach (DataRow row in table.Rows)
			{
				BusinessObject item = (BusinessObject)Activator.CreateInstance(ItemType);
				item.UserInfo = UserInfo;
				item.Fill(row);
				m_items.Add(item);
			}
			return m_items.Count > 0 ? Result.Success : Result.NoDataFound;
		}

		/// <summary>Stores a parent's child rows: each item refers to the parent and stores what changed; removed rows are deleted.</summary>
		internal Result SaveAll(BusinessObject parent)
		{
			Result result = Result.Success;
			foreach (BusinessObject item in m_removed) result += item.Delete();
			m_removed.Clear();
			foreach (BusinessObject item in m_items)
			{
				item.SetParent(ParentKeyName, parent);
				result += item.Update();
			}
			return result;
		}
	}

	/// <summary>A collection of T.</summary>
	public abstract class BusinessCollection<T> : BusinessCollection where T : BusinessObject
	{
		protected override Type ItemType { get { return typeof(T); } }
	}

	/// <summary>The components an applet works on, by id.</summary>
	public class ComponentList
	{
		private readonly Dictionary<string, IComponent> m_items = new Dictionary<string, IComponent>();

		public Result Add(IComponent comp, string id)
		{
			if (comp == null) return new Result(4102, ResultSeverity.Error, "No component for " + id);
			m_items[id] = comp;
			return Result.Success;
		}

		public Result Add(string moniker, string id)
		{
			return Add(ServerApplication.NewComponent(moniker, null, CurrentUser.Instance), id);
		}

		public IComponent GetByID(string id)
		{
			IComponent comp;
			return id != null && m_items.TryGetValue(id, out comp) ? comp : null;
		}

		public Result Clear()
		{
			m_items.Clear();
			return Result.Success;
		}
	}
}
