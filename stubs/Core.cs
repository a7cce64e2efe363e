// Stand-in for the Welririx framework's core: results, conversions, the server application and the
// signed-in user. Plain, with only the members that src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Core
{
	public enum ResultSeverity { Success, Information, Warning, Error, Severe, Critical }

	/// <summary>Outcome of a call: a code, a severity and a text. Information and warnings count as success.</summary>
	public class Result
	{
		public long Code;
		public ResultSeverity Severity;
		public string Description;

		public Result(long code, ResultSeverity severity, string description)
		{
			Code = code; Severity = severity; Description = description ?? "";
		}
		public Result(object source, long code, ResultSeverity severity, string description) : this(code, severity, description) { }

		public static Result Success { get { return new Result(0, ResultSeverity.Success, ""); } }
		public static Result NoDataFound { get { return new Result(100, ResultSeverity.Information, ""); } }

		public bool IsSuccess { get { return Severity < ResultSeverity.Error; } }
		public bool HasFailed { get { return !IsSuccess; } }
		public bool IsNoDataFound { get { return Code == NoDataFound.Code; } }

		/// <summary>The more severe of the two wins; on a tie the first stays.</summary>
		public static Result operator +(Result a, Result b)
		{
			if (a == null) return b;
			if (b == null) return a;
			return b.Severity > a.Severity ? b : a;
		}
		public override string ToString() { return Severity + " " + Code + ": " + Description; }
	}

	public static class Converter
	{
		public static int CastToInt(object value)
		{
			if (value == null || value is DBNull) return 0;
			if (value is int) return (int)value;
			int n;
			if (value is string) return int.TryParse(((string)value).Trim(), out n) ? n : 0;
			try { return Convert.ToInt32(value); } catch { return 0; }
		}
		public static string CastToString(object value)
		{
			if (value == null || value is DBNull) return "";
			if (value is DateTime) return ((DateTime)value) == DateTime.MinValue ? "" : ((DateTime)value).ToString("yyyy-MM-dd HH:mm");
			return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	/// <summary>The application server: settings, component creation by moniker, today's date, the schema loader.</summary>
	public static class ServerApplication
	{
		/// <summary>Settings: "Database" (the SQLite file), "Schema" and "Data" (the scripts that create it), "Rights" (the rights file), "Today".</summary>
		public static NameValueCollection Settings = new NameValueCollection(ConfigurationManager.AppSettings);

		public static IComponent NewComponent(string moniker, object parent, CurrentUser user)
		{
			Type type = FindType(moniker);
			if (type == null) return null;
			IComponent comp = (IComponent)Activator.CreateInstance(type);
			BusinessObject bo = comp as BusinessObject;
			if (bo != null) bo.UserInfo = user != null ? user.UserInfo : CurrentUser.Instance.UserInfo;
			return comp;
		}

		public static DateTime GetDateToday()
		{
			string today = Settings["Today"];
			return string.IsNullOrEmpty(today) ? DateTime.Today : DateTime.Parse(today).Date;
		}

		public static SchemaLoader GetSchemaLoader(string provider) { return new SchemaLoader(); }

		/// <summary>The page extensions registered for these classes; none are registered here, so the list is empty.</summary>
		public static Result GetPageExtensionCollection(ArrayList classNames, out AgencyPageExtensionColl extensions)
		{
			extensions = new AgencyPageExtensionColl();
			return Result.Success;
		}

		private static bool s_loaded;

		/// <summary>A class by full name from the application's assemblies.</summary>
		public static Type FindType(string fullName)
		{
			if (!s_loaded)
			{
				s_loaded = true;
				foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "Welririx.*.dll"))
				{
					System.Reflection.Assembly.LoadFrom(dll);
				}
			}
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(fullName, false);
				if (t != null) return t;
			}
			return null;
		}
	}

	/// <summary>Page extensions registered for a class: added to a page's UserControlContainer.</summary>
	public class AgencyPageExtensionColl : List<string> { }

	public class Employee
	{
		public string Name;
		public override string ToString() { return Name; }
	}

	public class UserInfo
	{
		public string UsersDefaultProvider = "Default";
		public Employee Employee;
	}

	/// <summary>
	/// Plain stand-in for the sign-in and access service: the granted access paths come from the
	/// rights file (setting "Rights"), one path a line; a path is granted when it or an ancestor is listed.
	/// </summary>
	public class CurrentUser
	{
		public static CurrentUser Instance = new CurrentUser();

		public UserInfo UserInfo = new UserInfo();
		public Employee Employee { get { return UserInfo.Employee; } }

		public CurrentUser()
		{
			UserInfo.Employee = new Employee { Name = "Planner" };
		}

		public string GetProvider() { return UserInfo.UsersDefaultProvider; }

		private static HashSet<string> Granted()
		{
			string file = ServerApplication.Settings["Rights"];
			HashSet<string> granted = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			if (!string.IsNullOrEmpty(file) && File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					if (line.Trim().Length > 0 && !line.StartsWith("#")) granted.Add(line.Trim().TrimEnd('/'));
				}
			}
			return granted;
		}

		public bool HasAccess(string path)
		{
			HashSet<string> granted = Granted();
			string p = (path ?? "").Trim().TrimEnd('/');
			while (p.Length > 0)
			{
				if (granted.Contains(p)) return true;
				int cut = p.LastIndexOf('/');
				p = cut < 0 ? "" : p.Substring(0, cut);
			}
			return false;
		}
		public bool HasAccess(params string[] parts) { return HasAccess(string.Join("/", parts)); }
		public bool HasAccess(IList<string> parts) { return HasAccess(string.Join("/", parts.ToArray())); }
		public bool HaveAccRight(string path, string statusPath) { return HasAccess(path) && HasAccess(statusPath); }

		/// <summary>The path of an access item, from the AccessItem table.</summary>
		public Result GetAccessPath(int accessId, out IList<string> path)
		{
			path = null;
			object value = Database.Scalar("SELECT AccessPath FROM AccessItem WHERE AccessId = @p0", accessId);
			if (value == null || value is DBNull) return new Result(4100, ResultSeverity.Error, "No access item " + accessId);
			path = new List<string>(((string)value).Split('/'));
			return Result.Success;
		}
	}
}

namespace Welririx
{
	/// <summary>The framework's own strings.</summary>
	public static class ApplicationResources
	{
		public static string GetString(string id)
		{
			switch (id)
			{
				case "GRID_SELECT_ALERT": return "Select a row from the grid.";
				case "CDR_GRID_EXCEPTION": return "Select only one row from the grid.";
			}
			return id;
		}
	}
}
