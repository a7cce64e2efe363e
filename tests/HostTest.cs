/*
 * Base class for xUnit tests that drive the web host in-process against a throwaway database. The
 * constructor resets WebHost and then points the static ServerApplication.Settings at a
 * per-instance database file, the Planning schema, sample data, a rights file and a fixed "Today".
 * Dispose deletes that database and the rights file that Grant may have written. The helpers read
 * control values from the top window and run scalar queries. Settings and WebHost are static,
 * which is why parallel test execution is disabled for the whole assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Welririx.Tests
{
	/// <summary>Each test starts the host on a fresh copy of the sample database, on 2026-12-14.</summary>
	public abstract class HostTest : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so the GUID gives every test its own database
		/// file.
		/// </summary>
		private readonly string m_db = Path.Combine(Path.GetTempPath(), "wx-" + Guid.NewGuid().ToString("N") + ".db");

		protected HostTest() : this("rights-all.txt") { }

		protected HostTest(string rights)
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			WebHost.Reset();
			ServerApplication.Settings["Database"] = m_db;
			ServerApplication.Settings["Schema"] = Path.Combine(dir, "Planning", "Planning.sql");
			ServerApplication.Settings["Data"] = Path.Combine(dir, "sample.sql");
			ServerApplication.Settings["Rights"] = Path.Combine(dir, rights);
			ServerApplication.Settings["Today"] = "2026-12-14";
		}

		public void Dispose()
		{
			File.Delete(m_db);
			// File.Delete does not throw for a missing file, so this is fine when Grant was never
			// called.
			File.Delete(m_db + ".rights");
		}

		/// <summary>Signs in a user who is granted just these access paths.</summary>
		protected void Grant(params string[] paths)
		{
			// The rights file sits next to the database so Dispose removes it, and it replaces the
			// rights file chosen in the constructor.
			File.WriteAllLines(m_db + ".rights", paths);
			ServerApplication.Settings["Rights"] = m_db + ".rights";
		}

		protected static object Field(string id)
		{
			Window top = WebHost.Top;
			// Find locates the control by id on the top window's page, and DecoratedName gives the
			// key under which Values holds its state.
			return top.Values[WebHost.DecoratedName(WebHost.Find(top.Page, id))];
		}

		protected static GridState Grid(string id) { return (GridState)Field(id); }

		protected static List<string> Keys(string grid)
		{
			return Grid(grid).Rows.Select(r => Converter.CastToString(r.Key)).ToList();
		}

		protected static string Messages { get { return string.Join("\n", WebHost.Messages); } }

		protected static object Scalar(string sql, params object[] args) { return Database.Scalar(sql, args); }

		/// <summary>Opens the hearing lookup and searches with the given criteria typed in.</summary>
		protected static void Lookup(params string[] criteria)
		{
			WebHost.OpenApplet("Welririx.CDR.Planning.HearingLookupApplet");
			// Criteria come in id/value pairs, so ("ebName", "x") types x into ebName before the
			// search runs.
			for (int i = 0; i < criteria.Length; i += 2) WebHost.Type(criteria[i], criteria[i + 1]);
			WebHost.Press("btnSearch");
		}
	}
}
