-- Schema of the planning hearings: one table a business component, one column a property; a column
-- named after a component property holds the key of the row it refers to.
CREATE TABLE ApplicationType (ApplicationTypeKey INTEGER PRIMARY KEY, ApplicationType TEXT, Description TEXT);
-- NextStatus: the status an application takes once all its hearings have a result; only the status
-- that waits for its hearings names one.
CREATE TABLE PlanApplicationStatus (Code TEXT PRIMARY KEY, Description TEXT, NextStatus TEXT);
CREATE TABLE ApplicationGroup (ApplicationGroupKey INTEGER PRIMARY KEY, ApplicationGroupName TEXT, ProductFamily TEXT);
CREATE TABLE PlanningApplication (PlanningApplicationKey INTEGER PRIMARY KEY, ApplicationNumber TEXT,
	ApplicationType INTEGER, PlanApplicationStatus TEXT, ApplicationGroup INTEGER);
CREATE TABLE ApplicationDetailType (ApplicationDetailTypeKey INTEGER PRIMARY KEY, Description TEXT, ClassName TEXT,
	ApplicationType INTEGER);
CREATE TABLE ApplicationDetail (ApplicationDetailKey INTEGER PRIMARY KEY, Comments TEXT, ApplicationDetailType INTEGER,
	PlanningApplication INTEGER);
CREATE TABLE PlanHearingType (HearingTypeKey INTEGER PRIMARY KEY, HearingType TEXT, Description TEXT,
	StandardOperationProcedure TEXT, EffectiveDate DATETIME, ExpireDate DATETIME, MaxHearingsPerDay INTEGER,
	AddOnProcessState INTEGER, ApplicationType INTEGER);
CREATE TABLE PlanHearingTypeAttendee (HearingTypeAttendeeKey INTEGER PRIMARY KEY, Name TEXT, Title TEXT, HearingType INTEGER);
CREATE TABLE PlanHearingResult (Code TEXT PRIMARY KEY, Description TEXT);
CREATE TABLE FilterCode (FilterCodeKey INTEGER PRIMARY KEY, GroupType TEXT, ParentKey INTEGER, Code TEXT, Description TEXT);
CREATE TABLE PlanHearing (PlanHearingKey INTEGER PRIMARY KEY, Name TEXT, Location TEXT, DocketNumber TEXT, Comments TEXT,
	ScheduleDateTime DATETIME, StartDateTime DATETIME, CompleteDateTime DATETIME, ResultNotes TEXT, RecordedByName TEXT,
	Application INTEGER, HearingType INTEGER, HearingResult TEXT);
CREATE TABLE PlanHearingAttendee (PlanHearingAttendeeKey INTEGER PRIMARY KEY, Name TEXT, Title TEXT, Comments TEXT,
	PlanHearing INTEGER);
CREATE TABLE PlanHearingLog (HearingLogKey INTEGER PRIMARY KEY, LogType TEXT, LoggedBy TEXT, LogDateTime DATETIME,
	Comments TEXT, PlanHearing INTEGER);
CREATE TABLE AccessItem (AccessId INTEGER PRIMARY KEY, AccessPath TEXT);
CREATE TABLE ConditionFormula (ConditionFormulaKey INTEGER PRIMARY KEY, HandlerDisplayName TEXT);
CREATE TABLE HearingDetailType (HearingDetailTypeKey INTEGER PRIMARY KEY, Description TEXT, ClassName TEXT, PagePath TEXT,
	DisplayOrder INTEGER, HearingType INTEGER, AddOnConditionFormula INTEGER, AccessItem INTEGER);
CREATE TABLE HearingDetail (HearingDetailKey INTEGER PRIMARY KEY, Description TEXT, Comments TEXT, HearingDetailType INTEGER,
	PlanHearing INTEGER);
CREATE TABLE HearingDetailLog (HearingDetailLogKey INTEGER PRIMARY KEY, ChangedOn DATETIME, ChangedBy TEXT, Description TEXT,
	HearingDetail INTEGER);
