using System;
using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.CDR.Planning
{
	/// <summary>
	/// Result codes of the hearing component.
	/// </summary>
	public enum PlanHearingResultCodes : long
	{
		ERR_INVALID_HEARING_COMPLETE_DATE = 4073100
	}

	public interface IPlanHearing : IServerLogical
	{
		int PlanHearingKey { get; set; }
		string Name { get; set; }
		string Location { get; set; }
		string DocketNumber { get; set; }
		string Comments { get; set; }
		DateTime ScheduleDateTime { get; set; }
		DateTime StartDateTime { get; set; }
		DateTime CompleteDateTime { get; set; }
		string ResultNotes { get; set; }
		Employee RecordedBy { get; set; }
		IPlanningApplication Application { get; }
		IPlanHearingType HearingType { get; }
		IPlanHearingResult HearingResult { get; }
		IPlanHearingAttendeeCollection HearingAttendees { get; }
		IPlanHearingLogCollection HearingLogs { get; }
		IHearingDetailCollection Details { get; }

		Result AddHearing();
		Result UpdateHearing();
		Result IsHearingMaxLoadOkay(IPlanHearingType hearingType, DateTime scheduleDate, ref bool isOkay);
		Result PopulateHearingfromType(IPlanHearingType hearingType, DateTime today);
		Result UpdateMutlipleHearingsWithDetails(ref ArrayList hearingKeys, object[] values);
		Result DeleteMultipleHearings(ArrayList hearingKeys);
	}

	public interface IPlanHearingCollection : IComponentCollection { }

	/// <summary>
	/// A hearing of a planning application: its type, schedule, result, attendees, logs and details.
	/// </summary>
	public class PlanHearing : BusinessObject, IPlanHearing
	{
		public PlanHearing() : base("PlanHearingKey") { }

		#region Properties
		public int PlanHearingKey { get { return Get<int>("PlanHearingKey"); } set { Set("PlanHearingKey", value); } }
		public string Name { get { return Get<string>("Name"); } set { Set("Name", value); } }
		public string Location { get { return Get<string>("Location"); } set { Set("Location", value); } }
		public string DocketNumber { get { return Get<string>("DocketNumber"); } set { Set("DocketNumber", value); } }
		public string Comments { get { return Get<string>("Comments"); } set { Set("Comments", value); } }
		public DateTime ScheduleDateTime { get { return Get<DateTime>("ScheduleDateTime"); } set { Set("ScheduleDateTime", value); } }
		public DateTime StartDateTime { get { return Get<DateTime>("StartDateTime"); } set { Set("StartDateTime", value); } }
		public DateTime CompleteDateTime { get { return Get<DateTime>("CompleteDateTime"); } set { Set("CompleteDateTime", value); } }
		public string ResultNotes { get { return Get<string>("ResultNotes"); } set { Set("ResultNotes", value); } }
		/// <summary>The name of the employee who recorded the result.</summary>
		public string RecordedByName { get { return Get<string>("RecordedByName"); } set { Set("RecordedByName", value); } }

		[NotStored]
		public Employee RecordedBy
		{
			get { return new Employee { Name = RecordedByName }; }
			set { RecordedByName = value == null ? "" : value.Name; }
		}

		public IPlanningApplication Application { get { return Ref<PlanningApplication>("Application"); } }
		public IPlanHearingType HearingType { get { return Ref<PlanHearingType>("HearingType"); } }
		public IPlanHearingResult HearingResult { get { return Ref<PlanHearingResult>("HearingResult"); } }
		public IPlanHearingAttendeeCollection HearingAttendees { get { return Children<PlanHearingAttendeeCollection>("HearingAttendees", "PlanHearing"); } }
		public IPlanHearingLogCollection HearingLogs { get { return Children<PlanHearingLogCollection>("HearingLogs", "PlanHearing"); } }
		public IHearingDetailCollection Details { get { return Children<HearingDetailCollection>("Details", "PlanHearing"); } }
		#endregion

		#region Validation
		/// <summary>
		/// A hearing cannot be completed before it started.
		/// </summary>
		protected override Result Validate()
		{
			if (CompleteDateTime != DateTime.MinValue && StartDateTime != DateTime.MinValue && CompleteDateTime < StartDateTime)
			{
				return new Result((long)PlanHearingResultCodes.ERR_INVALID_HEARING_COMPLETE_DATE, ResultSeverity.Error, "The hearing cannot be completed before it started.");
			}
			return Result.Success;
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Saves the hearing; a new one is stored with its attendees and logs, an existing one with
		/// its collections when ProcessCollectionsRecursively is set.
		/// </summary>
		public Result AddHearing()
		{
			bool bIsNew = !IsLoaded;
			Result result = Update();
			if (result.IsSuccess && bIsNew)
			{
				foreach (PlanHearingAttendee attendee in HearingAttendees)
				{
					attendee.PlanHearing = this;
					result += attendee.Update();
				}
				foreach (PlanHearingLog log in HearingLogs)
				{
					log.PlanHearing = this;
					result += log.Update();
				}
			}
			return result;
		}

		public Result UpdateHearing()
		{
			return Update();
		}

		/// <summary>
		/// isOkay is true while the type's hearings scheduled on that day, this one left out, are under
		/// the type's maximum per day.
		/// </summary>
		public Result IsHearingMaxLoadOkay(IPlanHearingType hearingType, DateTime scheduleDate, ref bool isOkay)
		{
			Result result = Result.Success;
			PlanHearingCollection hearings = new PlanHearingCollection();
			hearings.UserInfo = UserInfo;
			DBOperativeCollection where = new DBOperativeCollection();
			where.Add(new IDOperativeByCommonID("CDR.Planning", "PlanHearing.HearingType", ComparisonOperator.EqualsTo, hearingType.HearingTypeKey));
			where.Add(new IDOperativeByCommonID("CDR.Planning", "PlanHearing.ScheduleDateTime", ComparisonOperator.GreaterThanOrEqual, scheduleDate.Date));
			where.Add(new IDOperativeByCommonID("CDR.Planning", "PlanHearing.ScheduleDateTime", ComparisonOperator.LessThan, scheduleDate.Date.AddDays(1)));
			where.Add(new IDOperativeByCommonID("CDR.Planning", "PlanHearing.PlanHearingKey", ComparisonOperator.DoesNotEqual, PlanHearingKey));
			result = hearings.Load(where);
			if (result.IsSuccess)
			{
				isOkay = hearings.Count < hearingType.MaxHearingsPerDay;
				result = Result.Success;
			}
			return result;
		}

		/// <summary>
		/// The hearing takes the type and the type's default attendees in place of its own.
		/// </summary>
		public Result PopulateHearingfromType(IPlanHearingType hearingType, DateTime today)
		{
			Result result = Result.Success;
			SetRef("HearingType", hearingType);
			result = HearingAttendees.Clear();
			foreach (PlanHearingTypeAttendee defaultAttendee in hearingType.DefaultAttendees)
			{
				PlanHearingAttendee attendee = new PlanHearingAttendee();
				attendee.UserInfo = UserInfo;
				attendee.PlanHearingAttendeeKey = attendee.GetHashCode();
				attendee.Name = defaultAttendee.Name;
				attendee.Title = defaultAttendee.Title;
				result += HearingAttendees.Add(attendee);
			}
			return result;
		}

		/// <summary>
		/// Sets one change on every hearing of the list. values[0] names it: "DateTime" (values[1] the
		/// schedule), "Location" (values[1]) or "Result" (code, date, recorded by, notes). A result code
		/// that the hearing's type does not accept leaves that hearing unchanged. On return the list holds
		/// the keys of the hearings that were not updated.
		/// </summary>
		public Result UpdateMutlipleHearingsWithDetails(ref ArrayList hearingKeys, object[] values)
		{
			Result result = Result.Success;
			ArrayList failedKeys = new ArrayList();
			string sChange = Converter.CastToString(values[0]);
			foreach (object oKey in hearingKeys)
			{
				PlanHearing hearing = new PlanHearing();
				hearing.UserInfo = UserInfo;
				hearing.PlanHearingKey = Converter.CastToInt(oKey);
				Result load = hearing.LoadByKey();
				if (!load.IsSuccess || load.IsNoDataFound)
				{
					failedKeys.Add(oKey);
					continue;
				}
				switch (sChange)
				{
					case "DateTime":
						hearing.ScheduleDateTime = (DateTime)values[1];
						break;
					case "Location":
						hearing.Location = Converter.CastToString(values[1]);
						break;
					case "Result":
						string sCode = Converter.CastToString(values[1]).Trim();
						if (!CDRUtils.ValidateFilterCode(CDRProductFamily.Planning, CDRFilterCodeGroupType.PlanHearingResult, hearing.HearingType.HearingTypeKey, sCode, null))
						{
							failedKeys.Add(oKey);
							continue;
						}
						hearing.HearingResult.Code = sCode;
						if (values[2] is DateTime) hearing.CompleteDateTime = (DateTime)values[2];
						hearing.RecordedByName = Converter.CastToString(values[3]);
						hearing.ResultNotes = Converter.CastToString(values[4]);
						break;
				}
				Result update = hearing.Update();
				if (!update.IsSuccess)
				{
					failedKeys.Add(oKey);
				}
			}
			hearingKeys = failedKeys;
			return result;
		}

		/// <summary>
		/// Deletes each hearing of the list with its attendees, logs and details.
		/// </summary>
		public Result DeleteMultipleHearings(ArrayList hearingKeys)
		{
			Result result = Result.Success;
			foreach (object oKey in hearingKeys)
			{
				PlanHearing hearing = new PlanHearing();
				hearing.UserInfo = UserInfo;
				hearing.PlanHearingKey = Converter.CastToInt(oKey);
				Result load = hearing.LoadByKey();
				if (!load.IsSuccess || load.IsNoDataFound) continue;
				foreach (BusinessObject attendee in hearing.HearingAttendees) result += attendee.Delete();
				foreach (BusinessObject log in hearing.HearingLogs) result += log.Delete();
				foreach (HearingDetail detail in hearing.Details)
				{
					foreach (BusinessObject change in detail.ChangeLog) result += change.Delete();
					result += detail.Delete();
				}
				result += hearing.Delete();
			}
			return result;
		}
		#endregion
	}

	public class PlanHearingCollection : BusinessCollection<PlanHearing>, IPlanHearingCollection { }
}
