using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using NORDEVEX.API.Definitions;
using NORDEVEX.API.Definitions.Employees;
using NORDEVEX.API.Definitions.Policies;
using NORDEVEX.API.Definitions.Shifts;
using NORDEVEX.API.PunchAnalysis;
using NORDEVEX.API.Schedules;
using NORDEVEX.API.Timecard;
using NORDEVEX.API.Transactions;
using Newtonsoft.Json;

namespace NORDEVEX.API
{
	/// <summary>
	/// Json client
	/// </summary>
	public class NordevexApiClient:
		ITimecardApi,
		IEmployeeApi,
		IJobApi,
		IMiscEntryApi,
		ITransactionApi,
		IScheduleApi,
		IWageApi,
		IDepartmentApi,
		ISettingsApi,
		IBenefitApi,
		IDivisionApi,
		IHeadquartersApi,
		IBadgeRepositoryApi
	{
		/// <summary>
		/// Replaced at the start of each request, so headers and query values never carry over from
		/// an earlier call.
		/// </summary>
		private WebClientEx webClient;
		private string baseUri;
		/// <summary>
		/// Every WebClientEx this class creates shares this container, so cookies set by one
		/// response go out with all later requests. Its count also decides whether the
		/// Authorization header is sent.
		/// </summary>
		readonly CookieContainer container = new CookieContainer();
		/// <summary>
		/// The basic authorization header
		/// </summary>
		private string basicAuth = "Basic dTpw";

		/// <summary>
		/// Constructs a new <see cref="NordevexApiClient"/>
		/// </summary>
		/// <param name="host"></param>
		/// <param name="port"></param>
		public NordevexApiClient(string host, ushort port = 3003)
		{
			this.baseUri = string.Format("http://{0}:{1}/JsonApi/", host, port);
		}


		/// <summary>
		/// Gets all the employees from AccessManager
		/// </summary>
		public Employee[] GetEmployees(int[] employeeIds)
		{
			// The C# method name becomes the last route segment, so renaming a public method
			// changes the endpoint it calls. For this method the request goes to
			// "Employee/GetEmployees". The format string has no placeholders, so the name comes
			// back unchanged.
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<Employee[]>(UploadString("Employee/" + methodName, JsonConvert.SerializeObject(employeeIds)));
		}

		/// <summary>
		/// Gets the employee with the given id
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public EmployeeWithStatus GetEmployee(int id)
		{
			// The id is a path segment sent as a GET, so id 42 gives "Employee/GetEmployee/42".
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name + "/{0}", id);
			return JsonConvert.DeserializeObject<EmployeeWithStatus>(DownloadString("Employee/" + methodName));
		}

		/// <summary>
		/// Gets the employee with the given card number
		/// </summary>
		/// <param name="cardNumber"></param>
		/// <returns></returns>
		public EmployeeWithStatus GetEmployee(uint cardNumber)
		{
			// This overload shares its route name with the int overload, so the card number goes
			// in the query and the path id is fixed at 0. Card 1234 gives
			// "Employee/GetEmployee/0?cardNumber=1234". The query is built into the address
			// because DownloadString takes no query dictionary.
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name + "/0?cardNumber={0}", cardNumber);
			return JsonConvert.DeserializeObject<EmployeeWithStatus>(DownloadString("Employee/" + methodName));
		}

		/// <summary>
		/// Gets all the employees from AccessManager
		/// </summary>
		public EmployeeShort[] GetAllEmployeesShort()
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			// The body is empty because this route takes no ids.
			return JsonConvert.DeserializeObject<EmployeeShort[]>(UploadString("Employee/" + methodName, string.Empty));
		}

		/// <summary>
		/// Gets the current and future statuses of employees with the given ids
		/// </summary>
		public EmployeeStatusHistory[] GetEmployeeStatuses(int[] employeeIds)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<EmployeeStatusHistory[]>(UploadString("Employee/" + methodName, JsonConvert.SerializeObject(employeeIds)));
		}

		/// <summary>
		/// Adds an employee status
		/// </summary>
		/// <param name="status"></param>
		public void AddEmployeeStatus(EmployeeStatusHistory status)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			UploadString("Employee/" + methodName, JsonConvert.SerializeObject(status));
		}

		/// <summary>
		/// Deletes an employee status
		/// </summary>
		public int DeleteEmployeeStatus(int employeeId, DateTime date)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			// Dates are formatted with the invariant culture so the query text does not depend on
			// the client machine's locale. The server has to parse the same form.
			return JsonConvert.DeserializeObject<int>(UploadString("Employee/" + methodName, string.Empty,
				new Dictionary<string, string>
					{
						{ "employeeId", employeeId.ToString() },
						{ "date", date.ToString(CultureInfo.InvariantCulture) }
					}));
		}

		/// <summary>
		/// Updates an employee status
		/// </summary>
		public void UpdateEmployeeStatus(int employeeId, DateTime date, EmployeeStatus status)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			UploadString("Employee/" + methodName, JsonConvert.SerializeObject(status), new Dictionary<string, string>
						{
							{ "employeeId", employeeId.ToString() },
							{ "date", date.ToString(CultureInfo.InvariantCulture) }
						});
		}


		/// <summary>
		/// Adds an employee
		/// </summary>
		/// <param name="employee"></param>
		public int AddEmployee(EmployeeWithStatus employee)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<int>(UploadString("Employee/" + methodName, JsonConvert.SerializeObject(employee)));
		}

		/// <summary>
		/// Updates the given employee
		/// </summary>
		/// <param name="employee"></param>
		public void UpdateEmployee(Employee employee)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			UploadString("Employee/" + methodName, JsonConvert.SerializeObject(employee));
		}

		/// <summary>
		/// Deletes an employee with the given id
		/// </summary>
		/// <param name="id"></param>
		public int DeleteEmployee(int id)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);

			return JsonConvert.DeserializeObject<int>(UploadString("Employee/" + methodName, string.Empty,
				new Dictionary<string, string> { { "employeeId", id.ToString() } }));
		}


		/// <summary>
		/// Gets the jobs with the given ids
		/// </summary>
		public Job[] GetJobs(int[] jobIds)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<Job[]>(UploadString("Job/" + methodName, JsonConvert.SerializeObject(jobIds)));
		}

		/// <summary>
		/// Sets an existing job, or adds a new job.
		/// </summary>
		/// <param name="job"></param>
		public int AddJob(Job job)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<int>(UploadString("Job/" + methodName, JsonConvert.SerializeObject(job)));
		}

		/// <summary>
		/// Updates a job
		/// </summary>
		/// <param name="job"></param>
		public void UpdateJob(Job job)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			UploadString("Job/" + methodName, JsonConvert.SerializeObject(job));
		}

		/// <summary>
		/// Deletes the job with the given id (if found)
		/// </summary>
		/// <param name="jobId"></param>
		public int DeleteJob(int jobId)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<int>(UploadString("Job/" + methodName, string.Empty, new Dictionary<string, string>{{ "jobId", jobId.ToString() }}));
		}

		/// <summary>
		/// Gets the miscellaneous transactions in the given date range
		/// </summary>
		public EmployeeMiscEntries[] GetMiscTransactions(int[] employeeIds, DateTime startDate, DateTime endDate)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<EmployeeMiscEntries[]>(UploadString("MiscEntry/" + methodName, JsonConvert.SerializeObject(employeeIds),
			                                                                  new Dictionary<string, string>
			                                                                  	{
			                                                                  		{
			                                                                  			"startDate",
			                                                                  			startDate.ToString(CultureInfo.InvariantCulture)
			                                                                  			},
			                                                                  		{
			                                                                  			"endDate",
			                                                                  			endDate.ToString(CultureInfo.InvariantCulture)
			                                                                  			}
			                                                                  	}));
		}

		/// <summary>
		/// Updates/adds a misc entry
		/// </summary>
		public void AddOrUpdateMiscEntry(int employeeId, MiscEntry entry)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			UploadString("MiscEntry/" + methodName, JsonConvert.SerializeObject(entry),
							new Dictionary<string, string>
									{
										{"employeeId", employeeId.ToString()}
									});
		}

		/// <summary>
		/// Deletes a misc entry
		/// </summary>
		public int DeleteMiscEntry(int employeeId, DateTime date)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<int>(UploadString("MiscEntry/" + methodName, string.Empty,
							new Dictionary<string, string>
									{
										{"date", date.ToString(CultureInfo.InvariantCulture)},
										{"employeeId", employeeId.ToString()}
									}));
		}

		/// <summary>
		/// Gets the transactions for the given range. Only valid transactions are returned (employee required)
		/// </summary>
		public EmployeeTransactions[] GetTransactions(int[] employeeIds, DateTime startDate, DateTime endDate)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<EmployeeTransactions[]>(UploadString("Transaction/" + methodName, JsonConvert.SerializeObject(employeeIds), new Dictionary<string, string>
			                                                                                                                            	{
			                                                                                                                            		{
			                                                                                                                            			"startDate",
			                                                                                                                            			startDate.ToString(CultureInfo.InvariantCulture)
			                                                                                                                            			},
			                                                                                                                            		{
			                                                                                                                            			"endDate",
			                                                                                                                            			endDate.ToString(CultureInfo.InvariantCulture)
			                                                                                                                            			}
			                                                                                                                            	}));
		}

		/// <summary>
		/// Updates/adds a transaction
		/// </summary>
		public void AddOrUpdateTransaction(int employeeId, Punch punch)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			UploadString("Transaction/" + methodName, JsonConvert.SerializeObject(punch),
				new Dictionary<string, string> { { "employeeId", employeeId.ToString() } });
		}

		/// <summary>
		/// Deletes a transaction
		/// </summary>
		public int DeleteTransaction(int employeeId, DateTime date)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<int>(UploadString("Transaction/" + methodName, string.Empty,
				new Dictionary<string, string> { { "date", date.ToString(CultureInfo.InvariantCulture) }, { "employeeId", employeeId.ToString() } }));
		}


		/// <summary>
		/// Gets the schedules for the given employee ids within the given time span
		/// </summary>
		public EmployeeSchedule[] GetSchedules(int[] employeeIds, DateTime start, DateTime end)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<EmployeeSchedule[]>(UploadString("Schedule/" + methodName, JsonConvert.SerializeObject(employeeIds),
				                                                               new Dictionary<string, string>
				                                                               	{
				                                                               		{"start", start.ToString(CultureInfo.InvariantCulture)},
				                                                               		{"end", end.ToString(CultureInfo.InvariantCulture)}
				                                                               	}));
		}

		/// <summary>
		/// Upserts/updates schedules
		/// </summary>
		public void SetSchedules(EmployeeSchedule[] schedules)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			UploadString("Schedule/" + methodName, JsonConvert.SerializeObject(schedules));
		}

		/// <summary>
		/// Deletes schedules
		/// </summary>
		public int DeleteSchedules(int[] employeeIds, DateTime start, DateTime end)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<int>(UploadString("Schedule/" + methodName, JsonConvert.SerializeObject(employeeIds),
				                                                    new Dictionary<string, string>
				                                                    	{
				                                                    		{"start", start.ToString(CultureInfo.InvariantCulture)},
				                                                    		{"end", end.ToString(CultureInfo.InvariantCulture)}
				                                                    	}));
		}

		/// <summary>
		/// Gets all the wages for the given employees with information for resolving sub wages
		/// </summary>
		public EmployeeWage[] GetEmployeeWages(int[] employeeIds)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<EmployeeWage[]>(UploadString("Wage/" + methodName, JsonConvert.SerializeObject(employeeIds)));
		}

		/// <summary>
		/// Calculates the wage of the employee at the given date
		/// </summary>
		public CalculatedWage GetWage(EmployeeWage source, DateTime date, int jobId, int depId)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);

			return JsonConvert.DeserializeObject<CalculatedWage>(UploadString("Wage/" + methodName, JsonConvert.SerializeObject(source),
				new Dictionary<string, string>
					{
						{"date", date.ToString(CultureInfo.InvariantCulture)}, 
                        {"jobId", jobId.ToString()}, 
                        {"depId", depId.ToString()}
					}));
		}

		/// <summary>
		/// Updates/inserts a new wage
		/// </summary>
		public void AddOrUpdateWage(int employeeId, Wage wage)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			UploadString("Wage/" + methodName, JsonConvert.SerializeObject(wage),
				new Dictionary<string, string>{
					{"employeeId", employeeId.ToString()}
					});
		}

		/// <summary>
		/// Deletes a wage for the given employee and date
		/// </summary>
		public int DeleteWage(int employeeId, DateTime date)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<int>(UploadString("Wage/" + methodName, string.Empty,
				new Dictionary<string, string> { { "date", date.ToString(CultureInfo.InvariantCulture) }, { "employeeId", employeeId.ToString() } }));
		}


		/// <summary>
		/// Gets the departments with the given ids
		/// </summary>
		public Department[] GetDepartments(int[] departmentIds)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<Department[]>(UploadString("Department/" + methodName, JsonConvert.SerializeObject(departmentIds)));
		}

		/// <summary>
		/// Adds a new department
		/// </summary>
		/// <param name="item"></param>
		public int AddDepartment(Department item)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<int>(UploadString("Department/" + methodName, JsonConvert.SerializeObject(item)));
		}

		/// <summary>
		/// Updates a department. The department must exist.
		/// </summary>
		public void UpdateDepartment(Department department)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			UploadString("Department/" + methodName, JsonConvert.SerializeObject(department));
		}

		/// <summary>
		/// Deletes a department with the given department id
		/// </summary>
		/// <param name="departmentId"></param>
		/// <returns></returns>
		public int DeleteDepartment(int departmentId)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<int>(UploadString("Department/" + methodName, string.Empty, new Dictionary<string, string> { { "departmentId", departmentId.ToString() } }));
		}


		/// <summary>
		/// Gets the value of the given setting
		/// </summary>
		public string GetSetting(string setting)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<string>(UploadString("Settings/" + methodName, string.Empty, new Dictionary<string, string>{
				{ "setting", setting }
			}));
		}


		/// <summary>
		/// Add a benefit to an employee at a specified time
		/// </summary>
		public int AddBenefit(int employeeId, Benefit benefit)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<int>(UploadString("Benefit/" + methodName, JsonConvert.SerializeObject(benefit), new Dictionary<string, string> { { "employeeId", employeeId.ToString() } }));
		}

		/// <summary>
		/// Add a calculated balance to an employee at a specified time
		/// </summary>
		public int AddBenefitBalance(int employeeId, Benefit benefit)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<int>(UploadString("Benefit/" + methodName, JsonConvert.SerializeObject(benefit), new Dictionary<string, string> { { "employeeId", employeeId.ToString() } }));
		}

		/// <summary>
		/// Update a benefit added to an employee
		/// </summary>
		public void UpdateBenefit(Benefit benefit)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			UploadString("Benefit/" + methodName, JsonConvert.SerializeObject(benefit));
		}

		/// <summary>
		/// Delete a benefit added to an employee
		/// </summary>
		public int DeleteBenefit(int benefitId)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<int>(UploadString("Benefit/" + methodName, string.Empty, new Dictionary<string, string> { { "benefitId", benefitId.ToString() } }));
		}

		/// <summary>
		/// Gets the benefits for the given employee
		/// </summary>
		public EmployeeBenefits[] GetBenefits(int employeeId, int categoryId)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<EmployeeBenefits[]>(UploadString("Benefit/" + methodName, string.Empty, new Dictionary<string, string>
			{
				{"employeeId", employeeId.ToString()},
				{"categoryId", categoryId.ToString()},
			}));
		}


		/// <summary>
		/// Gets the divisions with the given ids. Passed null returns all
		/// </summary>
		public Division[] GetDivisions(int[] divisionIds)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			// Newtonsoft serializes a null array as the JSON literal null and an empty array as
			// [], so the two stay distinct on the wire.
			return JsonConvert.DeserializeObject<Division[]>(UploadString("Division/" + methodName, JsonConvert.SerializeObject(divisionIds)));
		}

		/// <summary>
		/// Adds a new Division
		/// </summary>
		/// <param name="division"></param>
		/// <returns></returns>
		public int AddDivision(Division division)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<int>(UploadString("Division/" + methodName, JsonConvert.SerializeObject(division)));
		}

		/// <summary>
		/// Update the Division
		/// </summary>
		/// <param name="division"></param>
		public void UpdateDivision(Division division)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			UploadString("Division/" + methodName, JsonConvert.SerializeObject(division));
		}

		/// <summary>
		/// Deletes a Division with the given Division id
		/// </summary>
		/// <param name="divisionId"></param>
		/// <returns></returns>
		public int DeleteDivision(int divisionId)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<int>(UploadString("Division/" + methodName, string.Empty, new Dictionary<string, string> { { "divisionId", divisionId.ToString() } }));
		}


		/// <summary>
		/// Gets the headquarters entities with the given ids. Passed null returns all
		/// </summary>
		public Headquarters[] GetHeadquarters(int[] headquartersIds)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<Headquarters[]>(UploadString("Headquarters/" + methodName, JsonConvert.SerializeObject(headquartersIds)));
		}

		/// <summary>
		/// Adds a new headquarters
		/// </summary>
		public int AddHeadquarters(Headquarters headquarters)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<int>(UploadString("Headquarters/" + methodName, JsonConvert.SerializeObject(headquarters)));
		}

		/// <summary>
		/// Update the headquarters with the given
		/// </summary>
		public void UpdateHeadquarters(Headquarters headquarters)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			UploadString("Headquarters/" + methodName, JsonConvert.SerializeObject(headquarters));
		}

		/// <summary>
		/// Deletes a headquarters with the given headquarters id
		/// </summary>
		public int DeleteHeadquarters(int headquartersId)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<int>(UploadString("Headquarters/" + methodName, string.Empty, new Dictionary<string, string> { { "headquartersId", headquartersId.ToString() } }));
		}



		/// <summary>
		/// Gets the timecards the employees with the given ids. Passing null returns all employees
		/// </summary>
		public EmployeeTimecards[] GetTimecards(int[] employeeIds, DateTime startDate, DateTime endDate, bool showAbsences)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			// bool.ToString() sends "True" or "False".
			return JsonConvert.DeserializeObject<EmployeeTimecards[]>(UploadString("Timecard/" + methodName, JsonConvert.SerializeObject(employeeIds),
				                                                                new Dictionary<string, string>{
				                                                                    {"startDate", startDate.ToString(CultureInfo.InvariantCulture)},
				                                                                    {"endDate", endDate.ToString(CultureInfo.InvariantCulture)},
				                                                                	{"showAbsences", showAbsences.ToString()}
				                                                                }));
		}

		/// <summary>
		/// Gets the timecards the employees with the given ids. Passing null returns all employees
		/// </summary>
		public EmployeeTimecardsLite[] GetTimecardsLite(int[] employeeIds, DateTime startDate, DateTime endDate, bool showAbsences)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<EmployeeTimecardsLite[]>(UploadString("Timecard/" + methodName, JsonConvert.SerializeObject(employeeIds),
																new Dictionary<string, string>{
				                                                    {"startDate", startDate.ToString(CultureInfo.InvariantCulture)},
				                                                    {"endDate", endDate.ToString(CultureInfo.InvariantCulture)},
				                                                	{"showAbsences", showAbsences.ToString()}
				                                                }));
		}

		/// <summary>
		/// Gets the timecards the employees with the given ids. Passing null returns all employees
		/// </summary>
		public EmployeeTimecards[] GetTimecardsWithWage(int[] employeeIds, DateTime startDate, DateTime endDate, bool autoLunchBreak)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<EmployeeTimecards[]>(UploadString("Timecard/" + methodName, JsonConvert.SerializeObject(employeeIds),
																new Dictionary<string, string>{
				                                                    {"startDate", startDate.ToString(CultureInfo.InvariantCulture)}, 
                                                                    {"endDate", endDate.ToString(CultureInfo.InvariantCulture)},
				                                                    {"autoLunchBreak", autoLunchBreak.ToString()}
				                                                }));
		}

		/// <summary>
		/// Gets the <see cref="ShiftGroup"/> groups with the given ids. Passed null returns all
		/// </summary>
		public ShiftGroup[] GetShiftGroups(int[] shiftGroupIds)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<ShiftGroup[]>(UploadString("Timecard/" + methodName, JsonConvert.SerializeObject(shiftGroupIds)));
		}

		/// <summary>
		/// Gets the categories with the given ids. Passing null returns all categories
		/// </summary>
		public Category[] GetCategories(int[] categoryIds)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<Category[]>(UploadString("TimeCard/" + methodName, JsonConvert.SerializeObject(categoryIds)));
		}

		/// <summary>
		/// Gets the groups with the given ids. Passing null returns all groups
		/// </summary>
		public Group[] GetGroups(int[] groupIds)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<Group[]>(UploadString("TimeCard/" + methodName, JsonConvert.SerializeObject(groupIds)));
		}

		/// <summary>
		/// Gets the policies with the given ids. Passing null will return all policies
		/// </summary>
		public Policy[] GetPolicies(int[] policyIds)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<Policy[]>(UploadString("Timecard/" + methodName, JsonConvert.SerializeObject(policyIds)));
		}

		/// <summary>
		/// Gets the devices with the given ids. Passing null returns all devices
		/// </summary>
		public Device[]  GetDevices(int[] deviceIds)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<Device[]>(UploadString("Timecard/" + methodName, JsonConvert.SerializeObject(deviceIds)));
		}

		/// <summary>
		/// Logs in with the given credentials. Required before any further requests are made
		/// </summary>
		public void Login(string userName, string password)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			// The password travels as a JSON string in the body and the user name travels in the
			// query. This call must come before the cookie check below, because that check reads
			// the cookies this response added.
			UploadString("TimeCard/" + methodName, JsonConvert.SerializeObject(password), 
				new Dictionary<string, string>{{"userName", userName}});

			// Create a header for authenticating without cookies (load balancing)
			if (container.Count == 0)
			{
				// Runs only when the login response left no cookie in the shared container. The
				// header then becomes "Basic " plus the Base64 of the UTF-8 bytes of userName, a
				// colon and password. If the server did set a cookie, the header keeps its earlier
				// value, and it is not sent anyway because requests add it only while the
				// container is empty.
				basicAuth = string.Format("Basic {0}", Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + password)));
			}
		}

		/// <summary>
		/// Gets the punch analysis for the given time span
		/// </summary>
		public PunchAnalysisDay[] GetPunchAnalysis(int[] employeeIds, DateTime startDate, DateTime endDate, bool enableRounding)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			return JsonConvert.DeserializeObject<PunchAnalysisDay[]>(UploadString("Timecard/" + methodName, JsonConvert.SerializeObject(employeeIds),
				new Dictionary<string, string>{
					{"startDate", startDate.ToString(CultureInfo.InvariantCulture)},
					{"endDate", endDate.ToString(CultureInfo.InvariantCulture)},
					{"enableRounding", enableRounding.ToString()}
				}));
		}

		#region BadgeRepository

		/// <summary>
		/// Adds the given badge to the given device. Badge will be authorized on device only.
		/// </summary>
		public void AddBadgeToDevice(int badge, int deviceId)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			UploadString("BadgeRepository/" + methodName, string.Empty, new Dictionary<string, string>
																				{
																					{"badge", badge.ToString()},
																					{"deviceId", deviceId.ToString()}
																				});
		}

		/// <summary>
		/// Clears the given badge from the given device.
		/// </summary>
		public void RemoveBadgeFromDevice(int badge, int deviceId)
		{
			var methodName = string.Format(CultureInfo.InvariantCulture, MethodBase.GetCurrentMethod().Name);
			UploadString("BadgeRepository/" + methodName, string.Empty, new Dictionary<string, string>
																				{
																					{"badge", badge.ToString()},
																					{"deviceId", deviceId.ToString()}
																				});
		}

		#endregion


		/// <summary>
		/// Sends data to the given route and returns the response body as a string. An empty string
		/// still goes out as an empty body. Query entries are escaped and appended to the URL.
		/// </summary>
		string UploadString(string address, string data, IDictionary<string, string> queryString = null)
		{
			try
			{
				// Each request gets a new client, but the container passed in is the same object
				// every time.
				webClient = new WebClientEx(container);

				// Only required if cookies aren't specified
				if (container.Count == 0)
				{
					// The header is sent only while no cookie is stored. Once the server has set a
					// cookie, that cookie carries the session and this header is left off.
					webClient.Headers.Add("Authorization", basicAuth);
				}

				webClient.Headers.Add("Accept", "application/json");
				webClient.Headers.Add("Content-Type", "application/json");

				if (queryString != null)
				{
					foreach (var pair in queryString)
					{
						// Each value is percent-escaped before it goes into the query.
						// Invariant-culture dates have the form "MM/dd/yyyy HH:mm:ss", so '/'
						// arrives as %2F, ':' as %3A and the space as %20. A null value makes
						// Uri.EscapeDataString throw ArgumentNullException before any request is
						// sent. That is not a WebException, so it bypasses HandleError.
						webClient.QueryString.Add(pair.Key, Uri.EscapeDataString(pair.Value));
					}
				}

				// WebClient.UploadString without a method argument sends a POST.
				return webClient.UploadString(baseUri + address, data);
			}
			catch (WebException e)
			{
				// For a 500 response with a readable body, HandleError throws its own exception
				// and the rethrow below is never reached. For every other failure, the original
				// WebException is rethrown with its stack intact.
				HandleError(e);
				throw;
			}
			finally
			{
				webClient.QueryString.Clear();
			}
		}

		/// <summary>
		/// Sends a GET with the same headers as UploadString but takes no query dictionary, so any
		/// query must already be part of the address.
		/// </summary>
		string DownloadString(string address)
		{
			try
			{
				webClient = new WebClientEx(container);

				// Only required if cookies aren't specified
				if (container.Count == 0)
				{
					webClient.Headers.Add("Authorization", basicAuth);
				}

				webClient.Headers.Add("Accept", "application/json");
				webClient.Headers.Add("Content-Type", "application/json");

				return webClient.DownloadString(baseUri + address);
			}
			catch (WebException e)
			{
				HandleError(e);
				throw;
			}
		}

		/// <summary>
		/// Turns a 500 response into an Exception whose message is the server's response body, with
		/// the WebException kept as the inner exception. Any other status, or a 500 with no
		/// response stream, only closes the response and returns, leaving the caller to rethrow.
		/// </summary>
		void HandleError(WebException e)
		{
			if (e.Response is HttpWebResponse && ((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.InternalServerError)
			{
				// Exception is serialized into response
				var stream = e.Response.GetResponseStream();
				if(stream != null)
				{
					using (var reader = new StreamReader(stream, Encoding.UTF8))
					{
						// Throwing inside the using still disposes the reader, and with it the
						// response stream.
						throw new Exception(reader.ReadToEnd(), e);
					}
				}
			}
			// Response is null for failures that produced no HTTP reply, such as a refused
			// connection, so the call is null-conditional.
			e.Response?.Close();
		}

		/// <summary>
		/// Web client
		/// </summary>
		class WebClientEx : WebClient
		{
			readonly CookieContainer container;

			public WebClientEx(CookieContainer container)
			{
				this.container = container;
			}

			protected override WebRequest GetWebRequest(Uri address)
			{
				var webRequest = base.GetWebRequest(address);
				var request = webRequest as HttpWebRequest;
				if (request != null)
				{
					// Only HTTP requests carry a cookie container; other request types pass
					// through unchanged.
					request.CookieContainer = container;
				}
				return webRequest;
			}

			/// <summary>
			/// Both response overrides read cookies, so the asynchronous and synchronous paths
			/// store them the same way.
			/// </summary>
			protected override WebResponse GetWebResponse(WebRequest request, IAsyncResult result)
			{
				WebResponse response = base.GetWebResponse(request, result);
				ReadCookies(response);
				return response;
			}

			protected override WebResponse GetWebResponse(WebRequest request)
			{
				WebResponse response = base.GetWebResponse(request);
				ReadCookies(response);
				return response;
			}

			private void ReadCookies(WebResponse webResponse)
			{
				var response = webResponse as HttpWebResponse;
				if (response != null)
				{
					// Adding a cookie with the same name, domain and path as a stored one replaces
					// it, so repeated reads do not duplicate entries.
					container.Add(response.Cookies);
				}
			}
		}
	}
}
