// Stand-in for the Welririx data layer: a SQLite file through Mono.Data.Sqlite and one query engine
// that turns common-id paths ("PlanHearing.HearingType.HearingType") into joins over references.
// SqlBuilder, DataSource/SchemaLoader, the collections and the search applet all go through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Mono.Data.Sqlite;
using Welririx.Core.Business;
using Welririx.Core.Data.Paging;

namespace Welririx.Core.Data
{
	public enum ComparisonOperator
	{
		EqualsTo, DoesNotEqual, GreaterThan, GreaterThanOrEqual, LessThan, LessThanOrEqual, LessThanOrEqualTo,
		Starts, Contains, IsNull, NullEqual
	}

	public enum Concatinator { And, Or }

	public abstract class DBOperative
	{
		public Concatinator Concatinator = Concatinator.And;
		public object Value;
	}

	/// <summary>A column named by common id and path; with an operator and value it is a condition.</summary>
	public class IDOperativeByCommonID : DBOperative
	{
		public string CommonID;
		public string Path;
		public ComparisonOperator Operator;

		public IDOperativeByCommonID(string commonId, string path) { CommonID = commonId; Path = path; }
		public IDOperativeByCommonID(string commonId, string path, ComparisonOperator op, object value)
		{
			CommonID = commonId; Path = path; Operator = op; Value = value;
		}
	}

	/// <summary>A nested group of conditions joined by its inner concatinator, joined to the rest by the outer.</summary>
	public class IDOpNestCollection : DBOperative
	{
		public DBOperativeCollection Items;
		public Concatinator Inner;
		public IDOpNestCollection(DBOperativeCollection items, Concatinator inner, Concatinator outer)
		{
			Items = items; Inner = inner; Concatinator = outer;
		}
	}

	public class DBOperativeCollection : List<DBOperative> { }

	/// <summary>The schema a DataSource selects from: its root entity.</summary>
	public class CDBSchema
	{
		public string Root;
	}

	public class SchemaLoader
	{
		public Result GenerateSchemaByCommonID(string commonId, string path, out CDBSchema schema)
		{
			schema = new CDBSchema { Root = path.Split('.')[0] };
			return Result.Success;
		}
		public Result AddToSchemaByCommonID(string commonId, string path, ref CDBSchema schema)
		{
			return Result.Success;
		}
	}

	public class DataSource
	{
		private CDBSchema m_schema;

		public Result Init(CDBSchema schema, string provider)
		{
			m_schema = schema;
			return Result.Success;
		}

		public Result Select_AsSingleTable(DBOperativeCollection selects, DBOperativeCollection wheres, DBOperativeCollection orderBy, out DataSetPager pager)
		{
			Query query = new Query();
			query.Root = EntityInfo.ByName(m_schema.Root);
			query.Where = wheres;
			foreach (IDOperativeByCommonID s in selects) query.Select.Add(s.Path);
			if (orderBy != null) foreach (IDOperativeByCommonID o in orderBy) query.OrderBy.Add(o.Path);
			pager = new DataSetPager(query.Execute());
			return Result.Success;
		}
	}

	public class SqlBuilder
	{
		private Query m_query;

		public SqlBuilder(string provider) { InitializeQuery(); }

		public void InitializeQuery() { m_query = new Query(); }
		public void SetAllWhereOperatives(DBOperativeCollection wheres) { m_query.Where = wheres; }
		public void AddTableToQuery(string commonId, string path) { m_query.Resolve(path); }
		public void AddSelectColumn(string commonId, string path) { m_query.Select.Add(path); }
		public void AddOrderBy(string commonId, string path) { m_query.OrderBy.Add(path); }

		public Result ExecuteSql(out DataSetPager pager)
		{
			pager = new DataSetPager(m_query.Execute());
			return pager.Tables[0].Rows.Count > 0 ? Result.Success : Result.NoDataFound;
		}
	}

	/// <summary>What the engine knows of a component class: its table, key, columns and references.</summary>
	public class EntityInfo
	{
		private static readonly Dictionary<Type, EntityInfo> s_byType = new Dictionary<Type, EntityInfo>();

		public Type Type;
		public string Name;
		public string Table;
		public PropertyInfo Key;
		public List<PropertyInfo> Columns = new List<PropertyInfo>();
		public List<PropertyInfo> References = new List<PropertyInfo>();

		public static EntityInfo Of(Type type)
		{
			lock (s_byType)
			{
				EntityInfo info;
				if (!s_byType.TryGetValue(type, out info))
				{
					info = new EntityInfo { Type = type, Name = type.Name, Table = type.Name };
					string keyName = ((BusinessObject)Activator.CreateInstance(type)).KeyName;
					// Explicitly implemented interface members count too (a class cannot have a member of its own name).
					IEnumerable<PropertyInfo> props = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
					props = props.Concat(type.GetInterfaces().SelectMany(i => i.GetProperties()));
					foreach (PropertyInfo p in props.GroupBy(q => q.Name).Select(g => g.First()))
					{
						if (p.DeclaringType.Assembly == typeof(BusinessObject).Assembly || !p.CanRead
							|| p.GetIndexParameters().Length > 0 || p.IsDefined(typeof(NotStoredAttribute), true)) continue;
						if (p.Name == keyName) info.Key = p;
						if (IsSimple(p.PropertyType)) info.Columns.Add(p);
						else if (Concrete(p.PropertyType) != null) info.References.Add(p);
					}
					s_byType[type] = info;
				}
				return info;
			}
		}

		private static bool IsSimple(Type t)
		{
			return t == typeof(string) || t == typeof(int) || t == typeof(long) || t == typeof(DateTime)
				|| t == typeof(bool) || t == typeof(decimal) || t == typeof(double) || t.IsEnum;
		}

		private static List<Type> s_components;
		private static int s_assemblies;

		/// <summary>The component classes of the loaded assemblies, looked up again when more are loaded.</summary>
		private static List<Type> Components()
		{
			Assembly[] loaded = AppDomain.CurrentDomain.GetAssemblies();
			if (s_components != null && s_assemblies == loaded.Length) return s_components;
			List<Type> types = new List<Type>();
			foreach (Assembly a in loaded)
			{
				if (a.IsDynamic) continue;
				Type[] all;
				try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
				types.AddRange(all.Where(t => !t.IsAbstract && typeof(BusinessObject).IsAssignableFrom(t)));
			}
			s_assemblies = loaded.Length;
			s_components = types;
			return types;
		}

		/// <summary>The component class for a property type (the class itself or the one that implements the interface).</summary>
		public static Type Concrete(Type type)
		{
			if (!typeof(IServerLogical).IsAssignableFrom(type)) return null;
			if (!type.IsAbstract && !type.IsInterface) return type;
			return Components().FirstOrDefault(t => type.IsAssignableFrom(t));
		}

		public static EntityInfo ByName(string name)
		{
			Type type = Components().FirstOrDefault(t => t.Name == name);
			if (type == null) throw new ArgumentException("No entity " + name);
			return Of(type);
		}

		public PropertyInfo Property(string name)
		{
			PropertyInfo p = Columns.Concat(References).FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
			if (p == null) throw new ArgumentException("No column " + name + " in " + Name);
			return p;
		}
	}

	/// <summary>One select over a root entity: paths become columns and joins, operatives become parameters.</summary>
	public class Query
	{
		public EntityInfo Root;
		public DBOperativeCollection Where;
		public List<string> Select = new List<string>();
		public List<string> OrderBy = new List<string>();
		private readonly Dictionary<string, string> m_aliases = new Dictionary<string, string>();
		private readonly List<string> m_joins = new List<string>();
		private readonly List<object> m_params = new List<object>();

		/// <summary>The SQL expression of a path; a path that ends on a reference means its key.</summary>
		public string Resolve(string path)
		{
			string[] parts = path.Split('.');
			if (Root == null) Root = EntityInfo.ByName(parts[0]);
			EntityInfo entity = Root;
			string alias = "t0";
			if (parts.Length == 1) return alias + "." + entity.Key.Name;
			for (int i = 1; i < parts.Length; i++)
			{
				PropertyInfo p = entity.Property(parts[i]);
				if (i == parts.Length - 1) return alias + "." + p.Name;
				if (!entity.References.Contains(p)) throw new ArgumentException(parts[i] + " is no reference in " + path);
				EntityInfo target = EntityInfo.Of(EntityInfo.Concrete(p.PropertyType));
				string prefix = string.Join(".", parts, 0, i + 1);
				string next;
				if (!m_aliases.TryGetValue(prefix, out next))
				{
					next = "t" + (m_aliases.Count + 1);
					m_aliases[prefix] = next;
					m_joins.Add(" LEFT JOIN " + target.Table + " " + next + " ON " + alias + "." + p.Name + " = " + next + "." + target.Key.Name);
				}
				alias = next;
				entity = target;
			}
			return alias + "." + entity.Key.Name;
		}

		/// <summary>The type of the column that a path ends on (a reference's key type).</summary>
		public Type LeafType(string path)
		{
			string[] parts = path.Split('.');
			EntityInfo entity = Root ?? EntityInfo.ByName(parts[0]);
			for (int i = 1; i < parts.Length; i++)
			{
				PropertyInfo p = entity.Property(parts[i]);
				if (!entity.References.Contains(p)) return p.PropertyType;
				entity = EntityInfo.Of(EntityInfo.Concrete(p.PropertyType));
			}
			return entity.Key.PropertyType;
		}

		private string Param(object value)
		{
			m_params.Add(Database.ToDb(value));
			return "@p" + (m_params.Count - 1);
		}

		private string Condition(DBOperativeCollection ops)
		{
			string sql = "";
			foreach (DBOperative op in ops)
			{
				string one;
				IDOpNestCollection nest = op as IDOpNestCollection;
				if (nest != null)
				{
					DBOperativeCollection inner = new DBOperativeCollection();
					foreach (DBOperative o in nest.Items) { o.Concatinator = nest.Inner; inner.Add(o); }
					one = "(" + Condition(inner) + ")";
				}
				else
				{
					IDOperativeByCommonID c = (IDOperativeByCommonID)op;
					string col = Resolve(c.Path);
					switch (c.Operator)
					{
						case ComparisonOperator.DoesNotEqual: one = col + " <> " + Param(c.Value); break;
						case ComparisonOperator.GreaterThan: one = col + " > " + Param(c.Value); break;
						case ComparisonOperator.GreaterThanOrEqual: one = col + " >= " + Param(c.Value); break;
						case ComparisonOperator.LessThan: one = col + " < " + Param(c.Value); break;
						case ComparisonOperator.LessThanOrEqual:
						case ComparisonOperator.LessThanOrEqualTo: one = col + " <= " + Param(c.Value); break;
						case ComparisonOperator.Starts: one = col + " LIKE " + Param(Converter.CastToString(c.Value) + "%"); break;
						case ComparisonOperator.Contains: one = col + " LIKE " + Param("%" + Converter.CastToString(c.Value) + "%"); break;
						case ComparisonOperator.IsNull: one = col + " IS NULL"; break;
						case ComparisonOperator.NullEqual: one = "(" + col + " IS NULL OR " + col + " = " + Param(c.Value) + ")"; break;
						default: one = col + " = " + Param(c.Value); break;
					}
				}
				sql += sql.Length == 0 ? one : (op.Concatinator == Concatinator.Or ? " OR " : " AND ") + one;
			}
			return sql;
		}

		private DataTable Run(string columns)
		{
			string where = Where != null && Where.Count > 0 ? " WHERE " + Condition(Where) : "";
			string order = OrderBy.Count > 0 ? " ORDER BY " + string.Join(", ", OrderBy.Select(Resolve)) : "";
			if (columns == null)
			{
				columns = string.Join(", ", Select.Select(s => Resolve(s) + " AS [" + s + "]"));
			}
			return Database.Query("SELECT " + columns + " FROM " + Root.Table + " t0" + string.Concat(m_joins) + where + order, m_params.ToArray());
		}

		/// <summary>The selected paths as columns named by their path.</summary>
		public DataTable Execute()
		{
			if (Root == null && Select.Count > 0) Resolve(Select[0]);
			return Run(null);
		}

		/// <summary>Whole rows of the root entity.</summary>
		public DataTable ExecuteEntities() { return Run("t0.*"); }
	}

	/// <summary>The SQLite file named by the "Database" setting, created from the schema ("Schema") when missing.</summary>
	public static class Database
	{
		public static SqliteConnection Open()
		{
			string file = ServerApplication.Settings["Database"];
			if (string.IsNullOrEmpty(file)) throw new InvalidOperationException("No Database setting");
			bool create = !File.Exists(file);
			SqliteConnection con = new SqliteConnection("Data Source=" + file);
			con.Open();
			if (create)
			{
				foreach (string setting in new[] { "Schema", "Data" })
				{
					string script = ServerApplication.Settings[setting];
					if (string.IsNullOrEmpty(script)) continue;
					using (SqliteCommand cmd = con.CreateCommand())
					{
						cmd.CommandText = File.ReadAllText(script);
						cmd.ExecuteNonQuery();
					}
				}
			}
			return con;
		}

		private static SqliteCommand Command(SqliteConnection con, string sql, object[] args)
		{
			SqliteCommand cmd = con.CreateCommand();
			cmd.CommandText = sql;
			for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, ToDb(args[i]) ?? DBNull.Value);
			return cmd;
		}

		public static DataTable Query(string sql, params object[] args)
		{
			using (SqliteConnection con = Open())
			using (SqliteCommand cmd = Command(con, sql, args))
			using (SqliteDataReader reader = cmd.ExecuteReader())
			{
				DataTable table = new DataTable();
				for (int i = 0; i < reader.FieldCount; i++) table.Columns.Add(reader.GetName(i), typeof(object));
				while (reader.Read())
				{
					object[] row = new object[reader.FieldCount];
					for (int i = 0; i < row.Length; i++)
					{
						object v = reader.GetValue(i);
						row[i] = v is long ? (object)(int)(long)v : v;
					}
					table.Rows.Add(row);
				}
				return table;
			}
		}

		public static object Scalar(string sql, params object[] args)
		{
			using (SqliteConnection con = Open())
			using (SqliteCommand cmd = Command(con, sql, args)) return cmd.ExecuteScalar();
		}

		public static int Execute(string sql, params object[] args)
		{
			using (SqliteConnection con = Open())
			using (SqliteCommand cmd = Command(con, sql, args)) return cmd.ExecuteNonQuery();
		}

		/// <summary>Dates as sortable text, empty strings and dates as NULL, booleans as 0/1.</summary>
		public static object ToDb(object v)
		{
			if (v == null || v is DBNull) return null;
			if (v is DateTime) return (DateTime)v == DateTime.MinValue ? null : ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss");
			if (v is string && ((string)v).Length == 0) return null;
			if (v is bool) return (bool)v ? 1 : 0;
			if (v is Enum) return v.ToString();
			return v;
		}

		public static object FromDb(object v, Type type)
		{
			if (v == null || v is DBNull) return type == typeof(string) ? "" : (type.IsValueType ? Activator.CreateInstance(type) : null);
			if (type == typeof(DateTime)) return v is DateTime ? v : DateTime.Parse(v.ToString());
			if (type == typeof(bool)) return Converter.CastToInt(v) != 0;
			if (type.IsEnum) return Enum.Parse(type, v.ToString());
			if (type == typeof(string)) return Converter.CastToString(v);
			return Convert.ChangeType(v, type);
		}
	}
}

namespace Welririx.Core.Data.Paging
{
	/// <summary>A query's result: one table.</summary>
	public class DataSetPager
	{
		public List<DataTablePager> Tables = new List<DataTablePager>();
		public DataSetPager(DataTable table) { Tables.Add(new DataTablePager(table)); }
	}

	public class DataTablePager
	{
		public DataTable Table;
		public DataTablePager(DataTable table) { Table = table; }
		public DataRowCollectionPager Rows { get { return new DataRowCollectionPager(Table.Rows); } }

		public class DataRowCollectionPager : IEnumerable
		{
			private readonly DataRowCollection m_rows;
			public DataRowCollectionPager(DataRowCollection rows) { m_rows = rows; }
			public int Count { get { return m_rows.Count; } }
			public DataRow this[int i] { get { return m_rows[i]; } }
			public IEnumerator GetEnumerator() { return m_rows.GetEnumerator(); }
		}
	}
}
