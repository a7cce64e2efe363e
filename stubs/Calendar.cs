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
