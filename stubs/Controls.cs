// Stand-in for the Welririx web controls: pages, the controls that the code-behind declares, grid
// state and the client commands. The host (Host.cs) builds them from the markup in src/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Data.Paging;

namespace Welririx.UI.Web.Controls
{
	/// <summary>A page of an applet, built from its .aspx file.</summary>
	public class Page : System.Web.UI.Page
	{
		/// <summary>The url the page was opened with.</summary>
		public string ViewPage = "";
		public readonly List<Cmd> Commands = new List<Cmd>();

		public Result AddCommand(Cmd command)
		{
			Commands.Add(command);
			command.Apply(this);
			return Result.Success;
		}

		/// <summary>Finds a control by id or decorated name anywhere on the page.</summary>
		public override System.Web.UI.Control FindControl(string id)
		{
			return WebHost.Find(this, id);
		}
	}

	public class InfoViewerPage : Page { }

	/// <summary>What all Welririx controls share: a binding and the applet method that the control fires.</summary>
	public class WebControl : System.Web.UI.Control
	{
		public string Bind = "";
		public string Text = "";
		public bool Required;
		public bool Disabled;
		/// <summary>The applet method fired by a click, a change or a popup request.</summary>
		public string OnClick = "";
		public string OnChange = "";
		public string OnPopup = "";
		public readonly Dictionary<string, string> Attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
	}

	public class NavigationBar : WebControl { }
	public class Button : WebControl { }
	public class MenuCommand : WebControl { }
	public class GroupBox : WebControl { }
	public class SearchGridLayout : WebControl { }

	public class EditBox : WebControl
	{
		/// <summary>"Date", "Int" or text.</summary>
		public string DataType = "";
		public bool DisabledCanEdit = true;
	}

	public class HTMLComments : WebControl
	{
		public bool DisabledCanEdit = true;
	}

	public class CheckBox : WebControl
	{
		/// <summary>Ticked when the page opens.</summary>
		public bool Checked;
	}

	public class DropDownItem
	{
		public string Text;
		public string Value;
	}

	public class DropDownBox : WebControl
	{
		public readonly List<DropDownItem> Items = new List<DropDownItem>();
		public void AddItem(DropDownItem item) { Items.Add(item); }
	}

	public class AttachmentsCtl : WebControl
	{
		public int ViewAccessId;
		public int DeleteAccessId;
		public int AddAccessId;
	}

	public class GridColumn : WebControl
	{
		public bool HideAlways;
		/// <summary>The column whose value is the row's key.</summary>
		public bool Key;
	}

	public class Grid : WebControl
	{
		public GridState State = new GridState();
		public string OnRowAdd = "";
		public string OnRowChange = "";
		public string OnRowDelete = "";
		public string OnRowSelected = "";
		/// <summary>The applet method fired by a zoom, or ZoomMoniker: the applet that a zoom opens with the row's key.</summary>
		public string OnZoom = "";
		public string ZoomMoniker = "";
		/// <summary>The applet method run when the window that ZoomMoniker opened closes.</summary>
		public string OnZoomClosed = "";
		public bool CanAdd { get { return State.CanAdd; } set { State.CanAdd = value; } }
		public bool CanEdit { get { return State.CanEdit; } set { State.CanEdit = value; } }
		public bool CanDelete { get { return State.CanDelete; } set { State.CanDelete = value; } }
		public int ViewAccessID;
		public int DeleteAccessID;
		public int AddAccessID;

		public List<GridColumn> GridColumns { get { return Controls.OfType<GridColumn>().ToList(); } }

		public Result AddData(DataTablePager table)
		{
			State.Columns = GridColumns;
			return State.AddData(table);
		}
	}

	/// <summary>A grid's rows, keys, selection and deleted keys.</summary>
	public class GridState
	{
		public List<GridColumn> Columns = new List<GridColumn>();
		public GridRowCollection Rows = new GridRowCollection();
		public ArrayList DeletedKeys = new ArrayList();
		public List<object> SelectedKeys = new List<object>();
		public bool CanAdd = true;
		public bool CanEdit = true;
		public bool CanDelete = true;

		public GridRowCollection SelectedRows
		{
			get
			{
				GridRowCollection rows = new GridRowCollection();
				foreach (GridRow r in Rows) if (SelectedKeys.Any(k => Converter.CastToString(k) == Converter.CastToString(r.Key))) rows.Add(r);
				return rows;
			}
		}

		public object SelectedKey { get { GridRowCollection s = SelectedRows; return s.Count > 0 ? s[0].Key : null; } }

		/// <summary>A bound grid is filled from its binding after every action anyway.</summary>
		public Result Refresh(bool reload) { return Result.Success; }
		public Result ClearData() { Rows.Clear(); return Result.Success; }
		public Result ClearSelections() { SelectedKeys.Clear(); return Result.Success; }

		public Result AddData(DataTablePager table)
		{
			Rows.Clear();
			foreach (DataRow dr in table.Table.Rows)
			{
				GridRow row = new GridRow();
				if (Columns.Count == 0)
				{
					foreach (DataColumn c in table.Table.Columns) row.Cells.Add(new GridCell(new GridColumn { ID = c.ColumnName, Bind = c.ColumnName }, dr[c]));
				}
				else
				{
					foreach (GridColumn col in Columns)
					{
						object v = table.Table.Columns.Contains(col.Bind) ? dr[col.Bind] : null;
						row.Cells.Add(new GridCell(col, v));
					}
				}
				row.Key = row.KeyCell.Value;
				Rows.Add(row);
			}
			return Result.Success;
		}

		public class GridCell
		{
			public GridColumn Column;
			public object Value;
			public GridCell(GridColumn column, object value) { Column = column; Value = value; }
		}

		public class GridCellCollection : List<GridCell>
		{
			public GridCell this[string bind] { get { return this.FirstOrDefault(c => c.Column.Bind == bind || c.Column.ID == bind); } }

			/// <summary>The cell whose column binds a path ending with this name.</summary>
			public GridCell GetByInternalColumnID(string name)
			{
				return this.FirstOrDefault(c => c.Column.Bind == name || c.Column.Bind.EndsWith("." + name) || c.Column.ID == name);
			}
		}

		public class GridRow
		{
			public object Key;
			public GridCellCollection Cells = new GridCellCollection();
			public GridCell KeyCell { get { return Cells.FirstOrDefault(c => c.Column.Key) ?? Cells.FirstOrDefault() ?? new GridCell(null, null); } }
		}

		public class GridRowCollection : List<GridRow> { }
	}

	public class TabPane : WebControl
	{
		public string CurrentTab = "";
	}

	/// <summary>A tab: its Method is the applet rule that fills it; LoadContent puts a user control in it.</summary>
	public class TabPage : WebControl
	{
		public string Moniker = "";
		public string AppletId = "";
		public string Method = "";

		public Result LoadContent(string path)
		{
			return WebHost.LoadUserControl(this, path);
		}
	}

	/// <summary>Holds user controls: an applet's layout, a contained applet's page, page extensions.</summary>
	public class UserControlContainer : WebControl
	{
		public string AppletId = "";
		public string AppletMoniker = "";
	}

	/// <summary>A command queued for the browser; the stand-in applies it to the page at once.</summary>
	public abstract class Cmd
	{
		public abstract void Apply(Page page);
	}

	public class CmdSetInternalButtonDisabled : Cmd
	{
		public string ButtonId;
		public bool Disabled;
		public CmdSetInternalButtonDisabled(string buttonId, bool disabled) { ButtonId = buttonId; Disabled = disabled; }
		public CmdSetInternalButtonDisabled(string navigationBarId, string buttonId, bool disabled) : this(buttonId, disabled) { }
		public override void Apply(Page page)
		{
			WebControl c = page.FindControl(ButtonId) as WebControl;
			if (c != null) c.Disabled = Disabled;
		}
		public override string ToString() { return "disable " + ButtonId + " = " + Disabled; }
	}

	public class CmdSetControlAttribute : Cmd
	{
		public string ControlId;
		public string Attribute;
		public object Value;
		public CmdSetControlAttribute(string controlId, string attribute, object value) { ControlId = controlId; Attribute = attribute; Value = value; }
		public override void Apply(Page page) { WebHost.SetAttribute(page.FindControl(ControlId), Attribute, Value); }
		public override string ToString() { return "set " + ControlId + "." + Attribute + " = " + Value; }
	}

	public class CmdShowTab : Cmd
	{
		public string PaneId;
		public string TabId;
		public bool Show;
		public CmdShowTab(string paneId, string tabId, bool show) { PaneId = paneId; TabId = tabId; Show = show; }
		public override void Apply(Page page)
		{
			System.Web.UI.Control tab = page.FindControl(TabId);
			if (tab != null) tab.Visible = Show;
		}
		public override string ToString() { return (Show ? "show tab " : "hide tab ") + TabId; }
	}

	public class CmdInvokeMethod : Cmd
	{
		public string ControlId;
		public string Method;
		public CmdInvokeMethod(string controlId, string method) { ControlId = controlId; Method = method; }
		public override void Apply(Page page) { }
		public override string ToString() { return "invoke " + ControlId + "." + Method; }
	}

	public class CmdShowMessageBox
	{
		public enum MessageBoxType { YesNo }
		public enum MessageBoxButton { Yes }
	}
}

namespace Welririx.UI.Web.Utility
{
	using Welririx.UI.Web.Controls;

	public static class ServerControlUtils
	{
		/// <summary>Loads each page extension (a user control path) into the container.</summary>
		public static Result AddPageExtensionCollection(AgencyPageExtensionColl extensions, string pageName, System.Web.UI.Control container)
		{
			Result result = Result.Success;
			foreach (string path in extensions) result += WebHost.LoadUserControl(container, path);
			return result;
		}
	}
}
