// Stand-in for the Welririx calendar: the item collections that a calendar screen asks a populator to fill.
using System;
using System.Collections.Generic;
using Welririx.Core;

namespace Welririx.Core.Calendar
{
	/// <summary>An applet that fills the calendar screen's month (summary) and day (detail) views.</summary>
	public interface ICalendarPopulator
	{
		Result GetSummaryCalendarItems(ISummaryCalendarItemCollection items, string[] employeeIds, bool showCompleted, bool showUnassigned);
		Result GetDetailCalendarItems(IDetailCalendarItemCollection items, string[] employeeIds, bool showCompleted, bool showUnassigned);
		Result OnZoom(string key);
		Result OnRescheduleItem(string key, string employeeId, DateTime startDate, IDetailCalendarItemCollection items);
	}

	public class SummaryCalendarItem
	{
		public DateTime Date;
		public string Text;
		public SummaryCalendarItem(DateTime date, string text) { Date = date; Text = text; }
	}

	public class DetailCalendarItem
	{
		public string Key;
		public DateTime Start;
		public DateTime End;
		public string Type;
		public string EmployeeId;
		public string Description;
		public object Tag;
		public bool CanReschedule;

		public DetailCalendarItem(string key, DateTime start, DateTime end, string type, string employeeId, string description, object tag)
		{
			Key = key; Start = start; End = end; Type = type; EmployeeId = employeeId; Description = description; Tag = tag;
		}
	}

	public interface ISummaryCalendarItemCollection
	{
		DateTime BeginRange { get; }
		DateTime EndRange { get; }
		void Add(SummaryCalendarItem item);
	}

	public interface IDetailCalendarItemCollection
	{
		DateTime BeginRange { get; }
		DateTime EndRange { get; }
		void Add(DetailCalendarItem item);
		void SetCanReschedule(bool canReschedule, string type);
	}

	public class SummaryCalendarItemCollection : List<SummaryCalendarItem>, ISummaryCalendarItemCollection
	{
		public DateTime BeginRange { get; set; }
		public DateTime EndRange { get; set; }
	}

	public class DetailCalendarItemCollection : List<DetailCalendarItem>, IDetailCalendarItemCollection
	{
		public DateTime BeginRange { get; set; }
		public DateTime EndRange { get; set; }

		/// <summary>Items of this type may be dragged to another day.</summary>
		public void SetCanReschedule(bool canReschedule, string type)
		{
			foreach (DetailCalendarItem item in this) if (item.Type == type) item.CanReschedule = canReschedule;
		}
	}
}

namespace Welririx.UI.Web
{
	using System.Linq;
	using Welririx.Core.Calendar;
	using Welririx.UI.Web.Controls;

	/// <summary>
	/// The framework's calendar screen, plain: it holds a populator applet (given by moniker) and asks it
	/// for the month (summary) or day (detail) items of the date typed, with the "show completed" and
	/// "show unassigned" choices; a zoom on an item is a double-click, Drag moves an item to another day.
	/// </summary>
	public class CalendarApplet : VisualApplet
	{
		private const string PopulatorState = "Calendar.Populator";
		private const string ViewState = "Calendar.View";
		private const string MovableState = "Calendar.Movable";

		public Result InitView(string populatorMoniker)
		{
			Result result = CallChildApplet(populatorMoniker, null);
			SaveStateValue(PopulatorState, WebHost.Instances.Last(i => i.Parent == Instance).InstanceId);
			SaveStateValue(ViewState, "Month");
			return result + WebHost.OpenCalendarWindow(this);
		}

		protected override Result InitialLoad() { return Show(); }

		private AppletInstance Populator { get { return WebHost.Instances.First(i => i.InstanceId == (string)GetStateValue(PopulatorState)); } }

		private DateTime Date
		{
			get
			{
				object d = GetControlValue("ebDate");
				return d is DateTime && (DateTime)d != DateTime.MinValue ? (DateTime)d : ServerApplication.GetDateToday();
			}
		}

		private Result Ask(Func<ICalendarPopulator, Result> call)
		{
			return WebHost.Request(Populator, null, null, a => call((ICalendarPopulator)a));
		}

		public Result OnMonth() { SaveStateValue(ViewState, "Month"); return Show(); }
		public Result OnDay() { SaveStateValue(ViewState, "Day"); return Show(); }
		/// <summary>A child of the populator closed: the items are asked for again.</summary>
		public Result RefreshForChild() { return Show(); }

		private Result Show()
		{
			bool completed = (bool)GetControlValue("cbShowCompleted");
			bool unassigned = (bool)GetControlValue("cbShowUnassigned");
			DateTime date = Date.Date;
			if ((string)GetStateValue(ViewState) == "Month")
			{
				SummaryCalendarItemCollection items = new SummaryCalendarItemCollection();
				items.BeginRange = new DateTime(date.Year, date.Month, 1);
				// As in the day view, the range ends on the last day shown.
				items.EndRange = items.BeginRange.AddMonths(1).AddDays(-1);
				Result result = Ask(p => p.GetSummaryCalendarItems(items, new string[0], completed, unassigned));
				return result + Rows(items.Select(i => new object[] { i.Date.ToString("yyyy-MM-dd"), i.Date, i.Text, "" }));
			}
			return ShowDay(Day(date, completed, unassigned));
		}

		/// <summary>Shows the day view's items; the keys of those that may be rescheduled are kept for a drag.</summary>
		private Result ShowDay(DetailCalendarItemCollection items)
		{
			SaveStateValue(MovableState, items.Where(i => i.CanReschedule).Select(i => i.Key).ToList());
			return Rows(items.Select(i => new object[] { i.Key, i.Start, i.Type, i.Description }));
		}

		private DetailCalendarItemCollection Day(DateTime date, bool completed, bool unassigned)
		{
			DetailCalendarItemCollection items = new DetailCalendarItemCollection();
			items.BeginRange = date;
			items.EndRange = date;
			Ask(p => p.GetDetailCalendarItems(items, new string[0], completed, unassigned));
			return items;
		}

		private Result Rows(IEnumerable<object[]> rows)
		{
			GridState gs = (GridState)GetControlValue("gdItems");
			gs.Rows.Clear();
			foreach (object[] r in rows)
			{
				GridState.GridRow row = new GridState.GridRow { Key = r[0] };
				for (int i = 0; i < r.Length; i++) row.Cells.Add(new GridState.GridCell(gs.Columns[i], r[i]));
				gs.Rows.Add(row);
			}
			return Result.Success;
		}

		/// <summary>A double-click on an item; in the month view, on a day: that day is shown.</summary>
		public Result OnZoomItem(object key)
		{
			if ((string)GetStateValue(ViewState) == "Day") return Ask(p => p.OnZoom(Converter.CastToString(key)));
			SetControlValue("ebDate", DateTime.Parse((string)key, System.Globalization.CultureInfo.InvariantCulture));
			return OnDay();
		}

		/// <summary>
		/// An item of the day view that may be rescheduled, dragged onto a day (and an employee, when one
		/// is given): the populator gets that day's other items, and that day is shown.
		/// </summary>
		public Result OnDrag(string key, DateTime date, string employeeId)
		{
			List<string> movable = GetStateValue(MovableState) as List<string>;
			if ((string)GetStateValue(ViewState) != "Day" || movable == null || !movable.Contains(key)) return OpenMessageBox("Not allowed.");
			DetailCalendarItemCollection items = Day(date.Date, (bool)GetControlValue("cbShowCompleted"), (bool)GetControlValue("cbShowUnassigned"));
			items.RemoveAll(i => i.Key == key);
			Result result = Ask(p => p.OnRescheduleItem(key, employeeId, date, items));
			SetControlValue("ebDate", date.Date);
			ShowDay(items);
			return result;
		}
	}
}
