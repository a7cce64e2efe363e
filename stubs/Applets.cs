// Stand-in for the Welririx applet classes. An applet instance lives in the session: each user action
// creates a fresh applet object, restores its CompList and state values, runs the handler and saves
// them again (see Host.cs, which does the web host's part).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web.Events
{
	public delegate Result EventDelegate(params object[] values);
}

namespace Welririx.UI.Web
{
	public enum PageValidationMode { UI }

	/// <summary>What one request knows: the applet instance, its window, the control that fired, the session.</summary>
	public class VContext
	{
		public string InstanceId;
		public Hashtable Session;
		public string SourceID;
		public Hashtable ControlValues = new Hashtable();
		public System.Web.UI.Page Page;
		internal Window Window;
	}

	/// <summary>The applet that opened this one, as the child sees it.</summary>
	public class ParentDelegateInfo
	{
		public string Moniker;
	}

	public abstract class VisualApplet
	{
		internal AppletInstance Instance;
		private Hashtable m_state = new Hashtable();
		/// <summary>The controls whose values this request's handler set.</summary>
		internal readonly HashSet<string> SetNames = new HashSet<string>();

		public VContext VContext = new VContext();
		public ComponentList CompList = new ComponentList();
		public CurrentUser CurrentUser { get { return CurrentUser.Instance; } }
		public bool PerformToWindow = true;
		public bool IsClean;
		public PageValidationMode PageValidationMode;

		protected string PagePath { get { return "Planning"; } }
		protected virtual string PageUrl { get { return ""; } }
		protected Welririx.UI.Web.Controls.Page Page { get { return VContext.Page as Welririx.UI.Web.Controls.Page; } }

		public ParentDelegateInfo ParentDelegate
		{
			get { return Instance.Parent == null ? null : new ParentDelegateInfo { Moniker = Instance.Parent.Moniker }; }
		}

		#region Life cycle
		protected virtual Result SetDefaultValues() { return Result.Success; }
		public virtual Result InitView() { return Result.Success; }
		public virtual Result InitView(object key) { return InitView(); }
		protected virtual Result InitialLoad() { return Result.Success; }
		public virtual Result OnValidate() { return Result.Success; }

		protected virtual Result RetrieveStateSettings()
		{
			CompList = Instance.CompList;
			m_state = Instance.State;
			return Result.Success;
		}

		protected virtual void SaveStateSettings(bool final)
		{
			Instance.CompList = CompList;
			Instance.State = m_state;
		}

		protected virtual void CleanUpStateSettings() { }

		internal Result RunSetDefaultValues() { return SetDefaultValues(); }
		internal Result RunInitialLoad() { return InitialLoad(); }
		internal Result RunRetrieveStateSettings() { return RetrieveStateSettings(); }
		internal void RunSaveStateSettings(bool final) { SaveStateSettings(final); }
		internal void RunCleanUpStateSettings() { CleanUpStateSettings(); }
		#endregion

		#region State
		public void SaveStateValue(string key, object value) { m_state[key] = value; }
		public object GetStateValue(string key) { return m_state[key]; }
		public void ClearStateValue(string key) { m_state.Remove(key); }
		#endregion

		#region Components
		public IComponent NewComponent(string moniker) { return ServerApplication.NewComponent(moniker, null, CurrentUser); }
		public IComponent NewComponent(string moniker, CurrentUser user) { return ServerApplication.NewComponent(moniker, null, user); }
		public IComponent NewComponent(string moniker, UserInfo user) { return ServerApplication.NewComponent(moniker, null, CurrentUser); }

		/// <summary>An array of one or more values stands for its first value.</summary>
		protected object UnwrapArray(object value)
		{
			object[] array = value as object[];
			return array != null && array.Length > 0 ? array[0] : value;
		}
		#endregion

		#region Windows
		public Result OpenWindow(string url, int width, int height) { return WebHost.OpenWindow(this, url, ""); }
		public Result OpenModalWindow(string url, int width, int height, string title) { return WebHost.OpenWindow(this, url, title); }

		/// <summary>Closes the current window; a child's main window hands nothing back to its parent.</summary>
		public Result CloseModalView() { return WebHost.CloseWindow(this, true, null, new object[0]); }
		/// <summary>Closes a popup and runs the named method of this applet with the values.</summary>
		public Result CloseModalView(string method, params object[] values) { return WebHost.CloseWindow(this, true, method, values); }
		/// <summary>Closes the current window, handing the values back when callback is true.</summary>
		public Result CloseModalView(bool callback, params object[] values) { return WebHost.CloseWindow(this, callback, null, values); }
		public Result CloseModalView(params object[] values) { return WebHost.CloseWindow(this, true, null, values); }
		public Result CloseView() { return WebHost.CloseWindow(this, false, null, new object[0]); }
		public Result CloseView(bool callback) { return WebHost.CloseWindow(this, callback, null, new object[0]); }

		public Result CallChildApplet(string moniker, EventDelegate callback, params object[] args)
		{
			return WebHost.CallChildApplet(this, moniker, callback, args);
		}

		/// <summary>Opens an applet inside a UserControlContainer of this applet's page.</summary>
		public Result CallContainedApplet(string moniker, object key, UserControlContainer container)
		{
			return WebHost.CallContainedApplet(this, moniker, key, container);
		}

		public Result CallParentDelegate(string method, params object[] args)
		{
			if (Instance.Parent == null) return new Result(4200, ResultSeverity.Error, "No parent applet");
			return WebHost.Invoke(Instance.Parent, method, args, VContext.SourceID);
		}
		#endregion

		#region Messages
		public Result OpenMessageBox(string text) { WebHost.ShowMessage(text); return Result.Success; }

		public Result OpenMessageBox(string text, CmdShowMessageBox.MessageBoxType type, EventDelegate callback, CmdShowMessageBox.MessageBoxButton defaultButton)
		{
			return WebHost.ShowQuestion(text, callback);
		}

		public Result OpenErrorBox(Exception ex) { WebHost.ShowError(ex); return Result.Success; }

		/// <summary>Checks required and typed fields of the current window; shows a message per field.</summary>
		public bool ValidatePageControls() { return WebHost.Validate(this); }

		public Result SetValidationMessage(string name, string message)
		{
			if (VContext.Window != null) VContext.Window.Validation[name ?? ""] = message;
			return Result.Success;
		}

		protected string LoadLocalString(string id)
		{
			string text = id;
			LoadLocalString(ref text, id);
			return text;
		}

		/// <summary>Reads the string id from the applet's strings file, with {0} arguments.</summary>
		protected Result LoadLocalString(ref string text, string id, params object[] args)
		{
			ResourceManager rm = new ResourceManager(GetType().FullName, GetType().Assembly);
			string format = null;
			try { format = rm.GetString(id, CultureInfo.InvariantCulture); } catch (MissingManifestResourceException) { }
			if (format == null) return new Result(4201, ResultSeverity.Warning, "No string " + id);
			text = string.Format(format, args);
			return Result.Success;
		}
		#endregion

		#region Controls
		public System.Web.UI.Control FindControl(string id)
		{
			return VContext.Page == null ? null : WebHost.Find(VContext.Page, id);
		}

		/// <summary>The decorated name of a control on the current page, or null.</summary>
		public string GetDecoratedName(string id)
		{
			System.Web.UI.Control c = FindControl(id);
			return c == null ? null : WebHost.DecoratedName(c);
		}

		private string NameOf(string id)
		{
			if (id == null) return null;
			if (VContext.ControlValues.ContainsKey(id)) return id;
			return GetDecoratedName(id) ?? id;
		}

		/// <summary>The name equal to part, else the one ending with it, else one containing it.</summary>
		private string NameContaining(string part)
		{
			if (part == null) return null;
			if (VContext.ControlValues.ContainsKey(part)) return part;
			string[] names = VContext.ControlValues.Keys.Cast<object>().Select(k => k.ToString()).OrderBy(k => k).ToArray();
			return names.FirstOrDefault(k => k.EndsWith(part)) ?? names.FirstOrDefault(k => k.Contains(part));
		}

		/// <summary>A control's value; a dropdown posts its first item until another is picked, and nothing without items.</summary>
		public object GetControlValue(string id)
		{
			string name = NameOf(id);
			object value = name == null ? null : VContext.ControlValues[name];
			DropDownBox dd = FindControl(id) as DropDownBox;
			if (dd != null && dd.Items.Count == 0) return null;
			if (dd != null && Converter.CastToString(value).Length == 0) return dd.Items[0].Value;
			return value;
		}
		public object GetControlValueContaining(string part) { string n = NameContaining(part); return n == null ? null : VContext.ControlValues[n]; }
		public object GetControlValContaining(string part) { return GetControlValueContaining(part); }
		public T GetControlValueContaining<T>(string part) where T : class { return GetControlValueContaining(part) as T; }
		public T GetControlValContaining<T>(string part) where T : class { return GetControlValueContaining(part) as T; }

		public Result SetControlValue(string id, object value)
		{
			string name = NameOf(id);
			if (name == null) return new Result(4202, ResultSeverity.Error, "No control " + id);
			VContext.ControlValues[name] = value;
			SetNames.Add(name);
			if (VContext.Window != null) VContext.Window.Filled.Add(name);
			return Result.Success;
		}

		public Result SetControlValueContaining(string part, object value)
		{
			string name = NameContaining(part);
			return name == null ? new Result(4202, ResultSeverity.Error, "No control " + part) : SetControlValue(name, value);
		}

		public Result SetControlAttribute(string id, string attribute, object value)
		{
			return Page == null ? Result.Success : Page.AddCommand(new CmdSetControlAttribute(id, attribute, value));
		}

		public Result ShowControl(string id, bool show) { return SetControlAttribute(id, "Visible", show); }
		public Result EnableControl(string id, bool enable) { return SetControlAttribute(id, "Disabled", !enable); }

		public Result SetCurrentTab(string paneId, string tabId)
		{
			TabPane pane = FindControl(paneId) as TabPane;
			if (pane != null) pane.CurrentTab = tabId;
			return Result.Success;
		}

		/// <summary>Loads a user control into the named tab of the tab pane.</summary>
		public Result FillTab(string paneId, string tabId, string path)
		{
			TabPage tab = FindControl(tabId) as TabPage;
			if (tab == null) return new Result(4203, ResultSeverity.Error, "No tab " + tabId);
			return tab.LoadContent(path);
		}
		#endregion
	}

	public class ChildVisualApplet : VisualApplet { }

	/// <summary>An applet shown inside another applet's page.</summary>
	public class ContainedVisualApplet : VisualApplet
	{
		public virtual Result InitViewEx(object key, UserControlContainer container)
		{
			container.AppletId = VContext.InstanceId;
			container.AppletMoniker = GetType().FullName;
			return WebHost.LoadUserControl(container, PageUrl);
		}
	}

	/// <summary>A viewer of one record of the grid it was opened from: next, previous, edit, save.</summary>
	public class InfoViewerApplet : VisualApplet
	{
		private const string KeyState = "InfoViewer.Key";
		private const string KeysState = "InfoViewer.Keys";
		private const string CompState = "InfoViewer.Component";
		internal const string EditState = "InfoViewer.Edit";

		/// <summary>A viewer opens its page.</summary>
		public override Result InitView()
		{
			return OpenWindow(PageUrl, 800, 600);
		}

		public Result InitInfoViewer(object key, string componentId)
		{
			SaveStateValue(KeyState, key);
			SaveStateValue(CompState, componentId);
			SaveStateValue(KeysState, Instance.SourceKeys);
			return Result.Success;
		}

		/// <summary>The key beside the current one in the source grid, or "" past its end.</summary>
		private object Neighbour(int step)
		{
			List<object> keys = GetStateValue(KeysState) as List<object>;
			if (keys == null) return "";
			int at = keys.FindIndex(k => Converter.CastToString(k) == Converter.CastToString(GetStateValue(KeyState)));
			int next = at + step;
			return at < 0 || next < 0 || next >= keys.Count ? (object)"" : keys[next];
		}

		public virtual Result InfoNextButtonClicked(object val, bool windowClosed) { return Moved(val); }
		public virtual Result InfoPreviousButtonClicked(object val, bool windowClosed) { return Moved(val); }

		/// <summary>The viewer's component is loaded by the key moved to, in view mode; past an end ("") the viewer stays.</summary>
		private Result Moved(object val)
		{
			if (Converter.CastToString(val).Length == 0) return Result.Success;
			SaveStateValue(KeyState, val);
			ClearStateValue(EditState);
			BusinessObject comp = CompList.GetByID((string)GetStateValue(CompState)) as BusinessObject;
			if (comp == null) return Result.Success;
			bool intKey = EntityInfo.Of(comp.GetType()).Key.PropertyType == typeof(int);
			comp.KeyValue = intKey ? (object)Converter.CastToInt(val) : Converter.CastToString(val);
			return comp.LoadByKey();
		}

		/// <summary>Fired by the viewer's Next button.</summary>
		public Result OnNextRecord() { return InfoNextButtonClicked(Neighbour(1), false); }
		/// <summary>Fired by the viewer's Previous button.</summary>
		public Result OnPreviousRecord() { return InfoPreviousButtonClicked(Neighbour(-1), false); }

		/// <summary>Puts the viewer in edit mode.</summary>
		public virtual Result InfoEditButtonClicked(string editID)
		{
			SaveStateValue(EditState, true);
			return Result.Success;
		}

		/// <summary>Fired by the viewer's Edit button.</summary>
		public Result OnEdit() { return InfoEditButtonClicked(VContext.SourceID); }

		/// <summary>Validates the page and stores the viewer's component.</summary>
		public virtual Result DefaultUpdateRule()
		{
			if (!ValidatePageControls()) return new Result(4204, ResultSeverity.Error, "");
			// The component is stored with the rows its grids changed.
			IServerLogical comp = CompList.GetByID((string)GetStateValue(CompState)) as IServerLogical;
			if (comp == null) return Result.Success;
			bool recursive = comp.ProcessCollectionsRecursively;
			comp.ProcessCollectionsRecursively = true;
			Result result = comp.Update();
			comp.ProcessCollectionsRecursively = recursive;
			return result;
		}

		public virtual Result DefaultSaveRule() { return DefaultUpdateRule(); }

		/// <summary>Fired by the viewer's Save button.</summary>
		public Result OnSaveRecord() { return DefaultUpdateRule(); }
	}
}

namespace Welririx.Search
{
	using Welririx.UI.Web;

	/// <summary>
	/// A search screen: the framework's search page holds the applet's layout (a user control with bound
	/// criteria and a result grid). PerformSearch builds the where-operatives from the bound, non-empty
	/// criteria and the columns from the result grid, and fills the grid.
	/// </summary>
	public class SearchApplet : VisualApplet
	{
		private const string LayoutState = "Search.Layout";

		public Result InitView(bool autoSearch, string layoutPath)
		{
			SaveStateValue(LayoutState, layoutPath);
			return WebHost.OpenSearchWindow(this, layoutPath);
		}

		public virtual Result PerformSearch() { return PerformSearchAddingWhereOps(new DBOperativeCollection()); }

		public Result PerformSearchAddingWhereOps(DBOperativeCollection whereOps)
		{
			return WebHost.Search(this, whereOps);
		}
	}
}
