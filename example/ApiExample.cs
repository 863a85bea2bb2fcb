// Part 001: logs in to the time-and-attendance server with NordevexApiClient, adds employees, a job and
// a department, punches one employee in and out, and reads the employees, timecards and punch analysis back.
using System;
using NORDEVEX.API;
using NORDEVEX.API.Definitions;
using NORDEVEX.API.Definitions.Employees;
using NORDEVEX.API.Timecard;

namespace Example
{
    internal static class ApiExample
    {
        public static int Run(string[] args)
        {
            // The arguments are host, port, user name and password. ushort.Parse throws on a port
            // that is not numeric or is above 65535.
            var client = new NordevexApiClient(args[0], ushort.Parse(args[1]));
            client.Login(args[2], args[3]);

            // The job and department are created first because the employees need their ids.
            var jobId = client.AddJob(new Job { Name = "Assembly", Code = "ASM", Active = true, Wage = 18.5 });
            var departmentId = client.AddDepartment(new Department { Name = "Production", Code = "PRD", Active = true });
            var today = DateTime.Today;
            var anna = client.AddEmployee(new EmployeeWithStatus { Name = "Anna", LastName = "Berg", FullName = "Anna Berg", Badge = "101",
                CardNumber = 101, HireDate = today, JobId = jobId, DepartmentId = departmentId, Active = true });
            client.AddEmployee(new EmployeeWithStatus { Name = "Ben", LastName = "Dahl", FullName = "Ben Dahl", Badge = "102",
                CardNumber = 102, HireDate = today, JobId = jobId, DepartmentId = departmentId, Active = true });

            // Punches at 08:00 and 16:30 today give an 8.5-hour span between in and out.
            client.AddOrUpdateTransaction(anna, new Punch { OriginalDate = today.AddHours(8), InsertDate = DateTime.Now, JobId = jobId, DepartmentId = departmentId, DeviceId = 1 });
            client.AddOrUpdateTransaction(anna, new Punch { OriginalDate = today.AddHours(16.5), InsertDate = DateTime.Now, JobId = jobId, DepartmentId = departmentId, DeviceId = 1 });

            foreach (var e in client.GetEmployees(null))
                Console.WriteLine($"employee {e.Id}: {e.FullName}, badge {e.Badge}, job {e.JobId}, department {e.DepartmentId}");
            // Start and end are both today, so only today's timecard lines are printed.
            foreach (var card in client.GetTimecards(new[] { anna }, today, today, false))
                foreach (var line in card.Timecards)
                    Console.WriteLine($"timecard {card.EmployeeId} {line.Date:yyyy-MM-dd}: {line.StartDate:HH:mm}-{line.StopDate:HH:mm} {line.Reg} h");
            // This reads back the same single day for the employee who punched.
            foreach (var day in client.GetPunchAnalysis(new[] { anna }, today, today, false))
                Console.WriteLine($"punch analysis {day.EmployeeId} {day.Date:yyyy-MM-dd}: in {day.InActual:HH:mm}, out {day.OutActual:HH:mm}, worked {day.ActualWorkedHours:HH:mm}");
            return 0;
        }
    }
}
