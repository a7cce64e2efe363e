-- Sample data for the start and the tests. Keys start at 2: a key of 1 or less means a new record.
INSERT INTO ApplicationType VALUES (2, 'Subdivision', 'Subdivision plan'), (3, 'Rezoning', 'Rezoning by-law');
INSERT INTO PlanApplicationStatus VALUES ('NEW', 'Received', 'HEARD'), ('HEARD', 'Heard', NULL), ('DECIDED', 'Decided', NULL);
INSERT INTO ApplicationGroup VALUES (2, 'Harbour Lands', 'Planning'), (3, 'Old Town', 'Planning'), (4, 'Permits', 'CDR');
INSERT INTO PlanningApplication VALUES (2, 'SUB-2026-001', 2, 'NEW', 2), (3, 'SUB-2026-002', 2, 'NEW', NULL),
	(4, 'REZ-2026-001', 3, 'HEARD', 3), (5, 'REZ-2026-002', 3, 'NEW', NULL);
INSERT INTO ApplicationDetailType VALUES (2, 'Traffic impact', NULL, 2), (3, 'Heritage review', NULL, 2), (4, 'Zoning map', NULL, 3);
INSERT INTO ApplicationDetail VALUES (2, 'Counts taken in May', 2, 2);
INSERT INTO PlanHearingType VALUES
	(2, 'PUBLIC', 'Public hearing', 'Mail the notices; book the hall.', '2020-01-01 00:00:00', NULL, 2, NULL, 2),
	(3, 'COUNCIL', 'Council hearing', NULL, '2020-01-01 00:00:00', NULL, 1, NULL, 2),
	(5, 'PUBLIC', 'Public hearing', NULL, '2015-01-01 00:00:00', '2019-12-31 00:00:00', 2, NULL, 2),
	(4, 'PUBLIC', 'Public hearing', 'Read the rezoning notice aloud.', '2020-01-01 00:00:00', NULL, 3, NULL, 3),
	(6, 'APPEAL', 'Appeal hearing', NULL, '2027-06-01 00:00:00', NULL, 1, NULL, 3);
INSERT INTO PlanHearingTypeAttendee VALUES (2, 'Clerk', 'Hearing clerk', 2), (3, 'Planner', 'Case planner', 2),
	(4, 'Mayor', 'Chair', 3), (5, 'Chair', 'Committee chair', 4);
INSERT INTO PlanHearingResult VALUES ('APPR', 'Approved'), ('DENY', 'Denied'), ('DEFR', 'Deferred');
INSERT INTO FilterCode VALUES (2, 'PlanHearingResult', 2, 'APPR', 'Approved'), (3, 'PlanHearingResult', 2, 'DENY', 'Denied'),
	(4, 'PlanHearingResult', 2, 'DEFR', 'Deferred'), (5, 'PlanHearingResult', 3, 'APPR', 'Approved'),
	(6, 'PlanHearingResult', 3, 'DENY', 'Denied'), (7, 'PlanHearingResult', 4, 'APPR', 'Approved'),
	(8, 'PlanHearingResult', 4, 'DENY', 'Denied'), (9, 'PlanHearingResult', 6, 'APPR', 'Approved');
INSERT INTO PlanHearing VALUES
	(2, 'Harbour public hearing', 'City Hall', 'D-101', 'Bring the maps', '2026-12-15 10:00:00', NULL, NULL, NULL, NULL, 2, 2, NULL),
	(3, 'Harbour council', 'Council Chamber', 'D-102', NULL, '2026-12-15 14:00:00', NULL, NULL, NULL, NULL, 2, 3, NULL),
	(4, 'Second subdivision', 'City Hall', 'D-103', NULL, '2026-12-15 16:00:00', NULL, NULL, NULL, NULL, 3, 2, NULL),
	(5, 'Rezoning public', 'Library', 'D-201', NULL, '2026-12-10 09:00:00', '2026-12-10 09:00:00', '2026-12-10 11:00:00',
		'Approved as proposed', 'Planner', 4, 4, 'APPR'),
	(6, 'Rezoning second', 'Library', 'D-202', NULL, '2026-12-18 09:00:00', NULL, NULL, NULL, NULL, 5, 4, NULL);
INSERT INTO PlanHearingAttendee VALUES (2, 'Clerk', 'Hearing clerk', NULL, 2), (3, 'Planner', 'Case planner', NULL, 2),
	(4, 'Chair', 'Committee chair', NULL, 5);
INSERT INTO PlanHearingLog VALUES (2, 'Notice', 'Planner', '2026-12-01 09:00:00', 'Notices mailed', 2),
	(3, 'Minutes', 'Clerk', '2026-12-10 11:30:00', 'Minutes filed', 5);
INSERT INTO AccessItem VALUES (2, 'CDR/Planning/Hearing Detail Types/Noise study/Access'),
	(3, 'CDR/Planning/Hearing Detail Types/Site visit/Access'), (4, 'CDR/Planning/Hearing Detail Types/Traffic review/Access');
INSERT INTO ConditionFormula VALUES (2, 'Always');
INSERT INTO HearingDetailType VALUES (2, 'Noise study', 'Welririx.CDR.Planning.NoiseStudyDetail', NULL, 1, 2, 2, 2),
	(3, 'Site visit', NULL, NULL, 2, NULL, 2, 3), (4, 'Traffic review', NULL, NULL, 3, 2, 2, 4);
INSERT INTO HearingDetail VALUES (2, 'Noise study', 'Measure at night', 2, 2);
INSERT INTO HearingDetailLog VALUES (2, '2026-12-02 09:00:00', 'Planner', 'Noise study', 2);
