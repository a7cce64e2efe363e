// The start: a console program that does the host's part. It reads a user's clicks and typing as
// commands, one a line, from standard input or a file, and prints what the screen shows after each.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Example
{
	/// <summary>
	/// Runs each non-blank command line against WebHost and, whether the command failed or not,
	/// prints the resulting screen state.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Each alternative names one command word that Run recognises and the arguments it takes;
		/// the text appears in the error raised for an unknown word.
		/// </summary>
		const string Usage = "open MONIKER [ARGS] | type ID TEXT | press ID | popup ID | select GRID [KEYS] | zoom GRID KEY"
			+ " | add GRID | change GRID KEY | delete GRID KEY | cell GRID KEY COLUMN TEXT | tab ID | drag KEY DATE [EMPLOYEE] | answer Yes|No | close";

		public static int Main(string[] args)
		{
			string here = AppDomain.CurrentDomain.BaseDirectory;
			// The database defaults to "planning.db" in the working directory, and the rights file
			// to one next to the executable; a null input means standard input.
			string db = "planning.db", rights = Path.Combine(here, "rights-all.txt"), input = null;
			// Options are read left to right and each one consumes the following argument. Any
			// other argument is the input file, and the last one wins: "--db x.db run.txt" gives
			// db x.db and input run.txt.
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--db") db = args[++i];
				else if (args[i] == "--rights") rights = args[++i];
				else if (args[i] == "--today") ServerApplication.Settings["Today"] = args[++i];
				else input = args[i];
			}
			ServerApplication.Settings["Database"] = db;
			ServerApplication.Settings["Schema"] = Path.Combine(here, "Planning", "Planning.sql");
			ServerApplication.Settings["Data"] = Path.Combine(here, "sample.sql");
			ServerApplication.Settings["Rights"] = rights;
			TextReader reader = input == null ? Console.In : new StreamReader(input);
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				line = line.Trim();
				// Blank lines and lines starting with "#" are skipped without being echoed or
				// followed by a print.
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				// A failing command only prints its message, so the rest of the script still runs.
				try
				{
					Run(line);
				}
				catch (Exception ex)
				{
					Console.WriteLine("  ! " + ex.Message);
				}
				Print();
			}
			return 0;
		}

		/// <summary>
		/// Converts an open argument: "42" becomes the int 42, "true" and "false" become bools, the
		/// two characters "" become an empty string, and any other word stays text.
		/// </summary>
		private static object Arg(string text)
		{
			int n;
			if (int.TryParse(text, out n)) return n;
			if (text == "true" || text == "false") return text == "true";
			return text == "\"\"" ? "" : text;
		}

		private static void Run(string line)
		{
			string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			// For the type command this keeps the text after the second word with its own spacing,
			// so "type ebName A  B" gives "A  B". The search starts after the command word so it
			// cannot match inside it. With two words or fewer, rest is "".
			string rest = w.Length > 2 ? line.Substring(line.IndexOf(w[1], w[0].Length) + w[1].Length).Trim() : "";
			switch (w[0])
			{
				case "open": WebHost.OpenApplet(w[1], w.Skip(2).Select(Arg).ToArray()); break;
				case "type": WebHost.Type(w[1], rest); break;
				case "press": WebHost.Press(w[1]); break;
				case "popup": WebHost.Popup(w[1]); break;
				case "select": WebHost.Select(w[1], w.Skip(2).ToArray()); break;
				case "zoom": WebHost.Zoom(w[1], w[2]); break;
				case "add": WebHost.RowAdd(w[1]); break;
				case "change": WebHost.RowChange(w[1], w[2]); break;
				case "delete": WebHost.RowDelete(w[1], w[2]); break;
				// The cell text is rejoined with single spaces, so runs of spaces collapse, unlike
				// rest in type.
				case "cell": WebHost.EditCell(w[1], w[2], w[3], string.Join(" ", w.Skip(4))); break;
				case "tab": WebHost.ShowTab(w[1]); break;
				case "drag": WebHost.Drag(w[1], w[2], w.Length > 3 ? w[3] : ""); break;
				case "answer": WebHost.Answer(w[1]); break;
				case "close": WebHost.Close(); break;
				// A command with too few words throws when indexed, and an unknown word throws
				// here; Main prints both.
				default: throw new ArgumentException("Commands: " + Usage);
			}
		}

		/// <summary>The open windows, then the top window's fields, grids, validation messages and commands, then the messages.</summary>
		private static void Print()
		{
			Console.WriteLine("  windows: " + string.Join(" | ", WebHost.Windows.Select(w => w.Title.Length > 0 ? w.Title : w.Url)));
			Window top = WebHost.Top;
			if (top != null)
			{
				System.Collections.Generic.List<string> fields = new System.Collections.Generic.List<string>();
				foreach (System.Web.UI.Control c in Descendants(top.Page))
				{
					if (c.ID == null || !WebHost.Shown(c)) continue;
					string name = WebHost.DecoratedName(c);
					object value = top.Values[name];
					GridState gs = value as GridState;
					if (gs != null)
					{
						Console.WriteLine("  grid " + name + ": " + string.Join(", ", gs.Columns.Where(col => !col.HideAlways).Select(col => col.ID)));
						// Where the key column is hidden, each row begins with the key that the row commands take.
						bool hiddenKey = gs.Columns.Any(col => col.Key && col.HideAlways);
						foreach (GridState.GridRow row in gs.Rows)
						{
							// Keys are compared as strings, so a selected key of 5 marks a row
							// whose key is "5".
							string mark = gs.SelectedKeys.Any(k => Converter.CastToString(k) == Converter.CastToString(row.Key)) ? "*" : " ";
							Console.WriteLine("   " + mark + " " + (hiddenKey ? "[" + Converter.CastToString(row.Key) + "] " : "") + string.Join(" | ", row.Cells.Where(cell => !cell.Column.HideAlways).Select(cell => Converter.CastToString(cell.Value))));
						}
					}
					else if (c is TabPage)
					{
						Console.WriteLine("  tab " + name + (((TabPane)c.Parent).CurrentTab == c.ID ? " (current)" : ""));
					}
					else if (c is Button && ((Button)c).Disabled)
					{
						Console.WriteLine("  button " + name + " (disabled)");
					}
					else if (c is DropDownBox)
					{
						DropDownBox dd = (DropDownBox)c;
						Console.WriteLine("  " + name + ": " + Converter.CastToString(value) + " [" + string.Join("; ", dd.Items.Select(i => i.Value + "=" + i.Text)) + "]");
					}
					else if (Converter.CastToString(value).Length > 0)
					{
						fields.Add(name + "=" + Converter.CastToString(value));
					}
				}
				if (fields.Count > 0) Console.WriteLine("  fields: " + string.Join(", ", fields));
				foreach (var v in top.Validation) Console.WriteLine("  invalid " + v.Key + ": " + v.Value);
				foreach (Cmd cmd in top.Page.Commands) Console.WriteLine("  command: " + cmd);
				// Commands are cleared once printed, so each print shows only those added since
				// the previous one.
				top.Page.Commands.Clear();
			}
			foreach (string m in WebHost.Messages) Console.WriteLine("  " + m);
		}

		/// <summary>
		/// Yields the controls in pre-order: each parent comes before its children, which is the
		/// order Print lists them in.
		/// </summary>
		private static System.Collections.Generic.IEnumerable<System.Web.UI.Control> Descendants(System.Web.UI.Control root)
		{
			foreach (System.Web.UI.Control c in root.Controls)
			{
				yield return c;
				foreach (System.Web.UI.Control d in Descendants(c)) yield return d;
			}
		}
	}
}
