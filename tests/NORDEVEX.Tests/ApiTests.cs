/*
 * Runs NordevexApiClient against an ApiServer started in process on a free loopback port, and
 * checks what each call stores, returns or throws. xUnit builds a new instance for every test, so
 * the constructor gives each test its own server and a client that is already logged in. Dispose
 * then stops that server, and nothing carries over between tests. Ids therefore start afresh, and
 * the read-only definitions and settings are the ones the server loads at start. Dates are built
 * from the fixed Day, through the AddEmployee and PunchAt helpers. Tests that need another
 * account, or no session cookies, start a second server with Start.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ApiServerStub;
using NORDEVEX.API;
using NORDEVEX.API.Definitions;
using NORDEVEX.API.Definitions.Employees;
using NORDEVEX.API.Schedules;
using NORDEVEX.API.Timecard;
using Xunit;

namespace NORDEVEX.Tests
{
    public class ApiTests : IDisposable
    {
        static readonly DateTime Day = new DateTime(2024, 6, 3);
        readonly ApiServer server;
        readonly NordevexApiClient client;

        public ApiTests()
        {
            server = Start("admin", "secret", out client);
            client.Login("admin", "secret");
        }

        public void Dispose() => server.Dispose();

        /// <summary>
        /// Lets the system pick a free port by binding a listener to port 0, then frees the port
        /// and hands its number to both the server and the client. Passing false for cookies turns
        /// off session cookies, so the client has to fall back on Basic authorization.
        /// </summary>
        static ApiServer Start(string user, string password, out NordevexApiClient client, bool cookies = true)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new ApiServer(port, user, password) { SessionCookies = cookies };
            server.Start();
            client = new NordevexApiClient("127.0.0.1", (ushort)port);
            return server;
        }

        /// <summary>
        /// Returns the new employee's id. Badge is the card number as text, and FullName is the
        /// name plus " Berg", so "Ben" reads back as "Ben Berg" in the short list.
        /// </summary>
        int AddEmployee(string name, long card = 0) =>
            client.AddEmployee(new EmployeeWithStatus { Name = name, FullName = name + " Berg", Badge = card.ToString(), CardNumber = card, HireDate = Day, Active = true });

        /// <summary>
        /// hours counts from Day's midnight, so 24 + 8 is eight o'clock on the next day; InsertDate
        /// stays Day.
        /// </summary>
        static Punch PunchAt(double hours, int? jobId = null) => new Punch { OriginalDate = Day.AddHours(hours), InsertDate = Day, JobId = jobId };

        [Fact]
        public void LoginOpensTheSessionAndRefusesWrongPasswordsAndCallsBeforeIt()
        {
            // The constructor's login has opened a session, and a fresh server has no jobs.
            Assert.Empty(client.GetJobs(null));

            using (Start("admin", "secret", out var other))
            {
                // other has not logged in, so the server answers 401 instead of the list.
                var before = Assert.Throws<WebException>(() => other.GetJobs(null));
                Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)before.Response).StatusCode);
                var wrong = Assert.Throws<WebException>(() => other.Login("admin", "wrong"));
                Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)wrong.Response).StatusCode);
            }

            // Without a session cookie (load balancing) the client goes on with Basic authorization
            using (Start("admin", "secret", out var basic, cookies: false))
            {
                basic.Login("admin", "secret");
                // Id 1 is the first job on this fresh server, and the call after Login works
                // without a session cookie.
                Assert.Equal(1, basic.AddJob(new Job { Name = "Packing" }));
            }
        }

        [Fact]
        public void EmployeesAreStoredReadUpdatedAndDeleted()
        {
            // The card number 4000000000 is above int's range; further down it is looked up again
            // through the uint overload of GetEmployee.
            var anna = client.AddEmployee(new EmployeeWithStatus { Name = "Anna", LastName = "Berg", CardNumber = 4000000000, HireDate = Day,
                Statuses = new[] { new EmployeeStatus { Date = Day, PolicyId = 1, Status = 1 } } });
            var ben = AddEmployee("Ben", 7);

            Assert.Equal(new[] { "Anna", "Ben" }, client.GetEmployees(null).Select(e => e.Name));
            Assert.Equal("Ben", client.GetEmployees(new[] { ben }).Single().Name);
            var read = client.GetEmployee(anna);
            Assert.Equal("Berg", read.LastName);
            Assert.Equal(1, read.Statuses.Single().PolicyId);
            Assert.Equal(anna, client.GetEmployee(4000000000u).Id);
            // An unknown id gives null rather than an exception.
            Assert.Null(client.GetEmployee(99));
            Assert.Equal("Ben Berg", client.GetAllEmployeesShort().Last().FullName);

            read.City = "Turku";
            client.UpdateEmployee(read);
            Assert.Equal("Turku", client.GetEmployee(anna).City);
            // Delete returns how many records it removed: 1, then 0 once the employee is gone.
            Assert.Equal(1, client.DeleteEmployee(ben));
            Assert.Equal(0, client.DeleteEmployee(ben));
            Assert.Single(client.GetEmployees(null));
        }

        [Fact]
        public void EmployeeStatusesGiveTheCurrentAndFutureOnes()
        {
            var anna = AddEmployee("Anna");
            // The statuses sit around the real current date, not Day, because the test expects the
            // server to choose the status in force today.
            var today = DateTime.Today;
            client.AddEmployeeStatus(new EmployeeStatusHistory { EmployeeId = anna, Statuses = new[]
            {
                new EmployeeStatus { Date = today.AddDays(-20), Status = 1 },
                new EmployeeStatus { Date = today.AddDays(-10), Status = 2 },
                new EmployeeStatus { Date = today.AddDays(10), Status = 3 }
            } });

            // The status from 20 days ago has been superseded by the one from 10 days ago, so only
            // the status in force (2) and the future one (3) come back.
            Assert.Equal(new[] { 2, 3 }, client.GetEmployeeStatuses(new[] { anna }).Single().Statuses.Select(s => s.Status));
            client.UpdateEmployeeStatus(anna, today.AddDays(10), new EmployeeStatus { Date = today.AddDays(10), Status = 4, Comment = "leave" });
            Assert.Equal("leave", client.GetEmployeeStatuses(null).Single().Statuses.Last().Comment);
            // Removing the status in force makes the older one (1) current again, so 1 comes back
            // along with the updated future status 4.
            Assert.Equal(1, client.DeleteEmployeeStatus(anna, today.AddDays(-10)));
            Assert.Equal(new[] { 1, 4 }, client.GetEmployeeStatuses(new[] { anna }).Single().Statuses.Select(s => s.Status));
        }

        [Fact]
        public void JobsDepartmentsDivisionsAndHeadquartersAreStored()
        {
            var job = client.AddJob(new Job { Name = "Assembly", Wage = 18.5 });
            var department = client.AddDepartment(new Department { Name = "Production" });
            var division = client.AddDivision(new Division { Name = "North" });
            var headquarters = client.AddHeadquarters(new Headquarters { Name = "Main", CompanyCode = "NW" });

            // Updates send the whole record by its id; a wage of 21 replaces 18.5.
            client.UpdateJob(new Job { Id = job, Name = "Welding", Wage = 21 });
            client.UpdateDepartment(new Department { Id = department, Name = "Shipping" });
            client.UpdateDivision(new Division { Id = division, Name = "South" });
            client.UpdateHeadquarters(new Headquarters { Id = headquarters, Name = "Head office" });
            Assert.Equal(21, client.GetJobs(new[] { job }).Single().Wage);
            Assert.Equal("Shipping", client.GetDepartments(null).Single().Name);
            Assert.Equal("South", client.GetDivisions(null).Single().Name);
            Assert.Equal("Head office", client.GetHeadquarters(new[] { headquarters }).Single().Name);

            Assert.Equal(1, client.DeleteJob(job));
            Assert.Equal(1, client.DeleteDepartment(department));
            Assert.Equal(1, client.DeleteDivision(division));
            Assert.Equal(1, client.DeleteHeadquarters(headquarters));
            // A second delete of the same id removes nothing and gives 0.
            Assert.Equal(0, client.DeleteJob(job));
            Assert.Empty(client.GetJobs(null));
        }

        [Fact]
        public void ReadOnlyDefinitionsAndSettingsComeFromTheDataFile()
        {
            // These come from the data the server loads at start, not from anything the test adds.
            Assert.Equal(new[] { "Regular", "Vacation", "Sick" }, client.GetCategories(null).Select(c => c.Name));
            Assert.Equal("Vacation", client.GetCategories(new[] { 2 }).Single().Name);
            Assert.Equal("Warehouse", client.GetGroups(new[] { 2 }).Single().Name);
            Assert.Equal(3, client.GetPolicies(null).Last().PayPeriod);
            Assert.Equal(8.5, client.GetShiftGroups(new[] { 1 }).Single().Shifts.Single().Gross);
            Assert.Equal("Front door", client.GetDevices(null).First().Name);
            Assert.Equal("Northwind Works", client.GetSetting("CompanyName"));
            // An unknown setting name gives null.
            Assert.Null(client.GetSetting("NoSuchSetting"));
        }

        [Fact]
        public void PunchesAndMiscEntriesAreAddedUpdatedReadByRangeAndDeleted()
        {
            var anna = AddEmployee("Anna");
            client.AddOrUpdateTransaction(anna, PunchAt(8));
            client.AddOrUpdateTransaction(anna, PunchAt(16));
            client.AddOrUpdateTransaction(anna, PunchAt(24 + 8));

            // A range from Day to Day covers that whole day, and null means every employee. Anna
            // is the only employee, and her next-day punch at 8 is left out.
            var punches = client.GetTransactions(null, Day, Day).Single().Transactions;
            Assert.Equal(new[] { 8, 16 }, punches.Select(p => p.OriginalDate.Hour));
            // Sending back a punch that was read updates it in place. The list still holds three
            // punches, now 8 and 17 on Day and 8 on the next day.
            punches[1].OriginalDate = Day.AddHours(17);
            client.AddOrUpdateTransaction(anna, punches[1]);
            Assert.Equal(new[] { 8, 17, 8 }, client.GetTransactions(new[] { anna }, Day, Day.AddDays(1)).Single().Transactions.Select(p => p.OriginalDate.Hour));
            // Punches are deleted by employee and time.
            Assert.Equal(1, client.DeleteTransaction(anna, Day.AddHours(17)));
            Assert.Single(client.GetTransactions(new[] { anna }, Day, Day).Single().Transactions);

            client.AddOrUpdateMiscEntry(anna, new MiscEntry { Date = Day, CategoryId = 2, Hours = 4 });
            client.AddOrUpdateMiscEntry(anna, new MiscEntry { Date = Day.AddDays(5), CategoryId = 3, Hours = 8 });
            // The range includes its end day, so the entry five days after Day is counted.
            Assert.Equal(new[] { 4.0, 8.0 }, client.GetMiscTransactions(null, Day, Day.AddDays(5)).Single().MiscEntries.Select(m => m.Hours));
            Assert.Equal(1, client.DeleteMiscEntry(anna, Day));
            Assert.Single(client.GetMiscTransactions(new[] { anna }, Day, Day.AddDays(5)).Single().MiscEntries);
        }

        [Fact]
        public void SchedulesAreSetReadAndDeletedByRange()
        {
            var anna = AddEmployee("Anna");
            client.SetSchedules(new[] { new EmployeeSchedule { EmployeeId = anna, Schedules = Enumerable.Range(0, 3)
                .Select(i => new Schedule { Date = Day.AddDays(i), ShiftGroupId = 1, ShiftNumber = 1, Work = true }).ToArray() } });
            // A second set for the same date replaces the first: Day now holds shift group 2,
            // while Day + 1 keeps group 1.
            client.SetSchedules(new[] { new EmployeeSchedule { EmployeeId = anna, Schedules = new[] { new Schedule { Date = Day, ShiftGroupId = 2, Work = false } } } });

            var schedules = client.GetSchedules(new[] { anna }, Day, Day.AddDays(1)).Single().Schedules;
            Assert.Equal(new[] { 2, 1 }, schedules.Select(s => s.ShiftGroupId));
            // Deletes the schedules of Day + 1 and Day + 2 for every employee, leaving only Day's.
            Assert.Equal(2, client.DeleteSchedules(null, Day.AddDays(1), Day.AddDays(9)));
            Assert.Single(client.GetSchedules(null, Day, Day.AddDays(9)).Single().Schedules);
        }

        [Fact]
        public void WagesAreStoredAndGetWageGivesTheWageInForce()
        {
            var anna = AddEmployee("Anna");
            client.AddOrUpdateWage(anna, new Wage { StartDate = Day, Amount = 15 });
            client.AddOrUpdateWage(anna, new Wage { StartDate = Day.AddDays(30), Amount = 17, UseJobCosting = true,
                JobWages = new[] { new JobCostingWage { ReferenceId = 5, OverridenWage = 22 } },
                DepartmentWages = new[] { new JobCostingWage { ReferenceId = 8, BaseWage = 17, UseBase = true } } });

            var wages = client.GetEmployeeWages(new[] { anna }).Single();
            Assert.Equal(new[] { 15.0, 17.0 }, wages.Wages.Select(w => w.Amount));
            // Day + 29 still falls under the first wage of 15, whatever the other two arguments
            // are.
            Assert.Equal(15, client.GetWage(wages, Day.AddDays(29), 5, 0).Calculated);
            // From Day + 30 the second wage applies. Here 5 matches the job wage with ReferenceId
            // 5, whose override of 22 wins.
            Assert.Equal(22, client.GetWage(wages, Day.AddDays(30), 5, 8).Calculated);
            // With 0 in place of 5, the department wage with ReferenceId 8 and UseBase gives its
            // base of 17.
            Assert.Equal(17, client.GetWage(wages, Day.AddDays(30), 0, 8).Calculated);
            // No wage starts before Day, so none is in force and the result is null.
            Assert.Null(client.GetWage(wages, Day.AddDays(-1), 0, 0));
            Assert.Equal(1, client.DeleteWage(anna, Day));
            Assert.Single(client.GetEmployeeWages(null).Single().Wages);
        }

        [Fact]
        public void BenefitsAddUpPerCategoryLessTheHoursTaken()
        {
            var anna = AddEmployee("Anna");
            var added = client.AddBenefit(anna, new Benefit { CategoryId = 2, AmountHours = 40, StartDate = Day, EndDate = Day.AddYears(1) });
            client.AddBenefitBalance(anna, new Benefit { CategoryId = 2, AmountHours = 10, StartDate = Day.AddDays(-1) });
            var sick = client.AddBenefit(anna, new Benefit { CategoryId = 3, AmountHours = 16, StartDate = Day });
            client.AddOrUpdateMiscEntry(anna, new MiscEntry { Date = Day.AddDays(3), CategoryId = 2, Hours = 8 });
            // The update lowers the added hours from 40 to 32, which is what ManuallyAdded then
            // shows.
            client.UpdateBenefit(new Benefit { Id = added, CategoryId = 2, AmountHours = 32, StartDate = Day });

            var vacation = client.GetBenefits(anna, 2).Single();
            Assert.Equal(10, vacation.CarriedOver);
            Assert.Equal(32, vacation.ManuallyAdded);
            Assert.Equal(8, vacation.Taken);
            Assert.Equal(1, vacation.TakenCount);
            // Left is carried over plus added, less taken: 10 + 32 - 8 = 34.
            Assert.Equal(34, vacation.Left);
            // The cycle is reported from the balance's start, the day before Day.
            Assert.Equal(Day.AddDays(-1), vacation.CurrentCycleStartDate);
            // Category 0 gives the benefits of every category: vacation and sick.
            Assert.Equal(2, client.GetBenefits(anna, 0).Length);
            Assert.Equal(1, client.DeleteBenefit(sick));
            Assert.Empty(client.GetBenefits(anna, 3));
        }

        [Fact]
        public void TimecardsPairPunchesAndPunchAnalysisGivesFirstInAndLastOut()
        {
            var anna = AddEmployee("Anna");
            client.AddOrUpdateWage(anna, new Wage { StartDate = Day.AddDays(-7), Amount = 20 });
            client.SetSchedules(new[] { new EmployeeSchedule { EmployeeId = anna, Schedules = new[] { new Schedule { Date = Day.AddDays(1), Work = true } } } });
            // Punches at 8, 12, 12:30 and 16:30 on Day, and at 9 on Day + 2, all for job 5.
            foreach (var hours in new[] { 8, 12, 12.5, 16.5, 24 * 2 + 9 })
                client.AddOrUpdateTransaction(anna, PunchAt(hours, 5));

            var lines = client.GetTimecards(new[] { anna }, Day, Day.AddDays(2), true).Single().Timecards;
            // The four punches on Day pair into two 4-hour lines. Day + 1 is scheduled for work
            // but has no punches, and Day + 2 has an in punch with no out, so both give missing
            // lines with no regular hours.
            Assert.Equal(new[] { 4.0, 4, 0, 0 }, lines.Select(l => l.Reg));
            Assert.Equal(Day.AddHours(12.5), lines[1].StartPunch.OriginalDate);
            Assert.True(lines[2].IsMissing && lines[2].StartDate == null && lines[2].Date == Day.AddDays(1));
            Assert.True(lines[3].IsMissing && lines[3].StopPunch == null);
            // The same range with false as the last argument gives three lines, one fewer than
            // with true above.
            Assert.Equal(3, client.GetTimecardsLite(null, Day, Day.AddDays(2), false).Single().Timecards.Length);
            var paid = client.GetTimecardsWithWage(null, Day, Day, false).Single().Timecards;
            // Both lines on Day are paid at 20, from the wage that started seven days before Day.
            Assert.Equal(new double?[] { 20, 20 }, paid.Select(l => l.Wage));

            var days = client.GetPunchAnalysis(null, Day, Day.AddDays(2), false);
            Assert.Equal(Day.AddHours(8), days[0].InActual);
            Assert.Equal(Day.AddHours(16.5), days[0].OutActual);
            // Worked time is the two 4-hour pairs, leaving out the half hour between 12 and 12:30.
            // It comes back as the time of day of a DateTime.
            Assert.Equal(TimeSpan.FromHours(8), days[0].ActualWorkedHours.TimeOfDay);
            // The second entry has no out time.
            Assert.Null(days[1].OutActual);
        }

        [Fact]
        public void BadgesAreAddedToAndRemovedFromDevicesAndErrorsCarryTheServerText()
        {
            client.AddBadgeToDevice(101, 1);
            client.AddBadgeToDevice(102, 1);
            client.RemoveBadgeFromDevice(101, 1);
            // BadgesOn reads the server's own record for device 1, so only 102 should remain
            // there.
            Assert.Equal(new[] { 102 }, server.BadgesOn(1));

            // Removing a badge that is not there fails with a plain Exception that carries the
            // server's message text.
            var error = Assert.Throws<Exception>(() => client.RemoveBadgeFromDevice(101, 1));
            Assert.Equal("Badge 101 is not on device 1", error.Message);
            Assert.Equal("Device 9 not found", Assert.Throws<Exception>(() => client.AddBadgeToDevice(101, 9)).Message);
            Assert.Equal("Job 42 not found", Assert.Throws<Exception>(() => client.UpdateJob(new Job { Id = 42 })).Message);
        }

        [Fact]
        public void QueryValuesAreEscaped()
        {
            // In a query string, + reads as a space and & starts a new parameter. The login and
            // the two settings are found only if the client escapes these values.
            using (Start("ad+min", "p&w", out var other))
            {
                other.Login("ad+min", "p&w");
                Assert.Equal("True", other.GetSetting("Hours+Minutes"));
                Assert.Equal("False", other.GetSetting("Bank&Holiday"));
            }
        }
    }
}
