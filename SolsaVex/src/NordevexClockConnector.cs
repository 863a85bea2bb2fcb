using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SolsaVex
{
    public class NordevexClockConnector
    {
        private readonly string host;
        private readonly ushort port;
        private readonly int password;

        public NordevexClockConnector(string host, ushort port = 8080, int password = 0)
        {
            this.host = host;
            this.port = port;
            this.password = password;
        }

        /// <summary>
        ///   Sets the date and time of the device. Always use UTC!
        /// </summary>
        /// <param name="date">The target date and time of the device, in UTC. If null, an empty date is sent.</param>
        public void SetDateTime(DateTime? date)
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}?date={1:yyyyMMddHHmmss}", MethodBase.GetCurrentMethod().Name, date);
            UploadString(method, string.Empty);
        }

        /// <summary>
        ///   Gets all users in the device's memory.
        /// </summary>
        /// <param name="skip"> The number of users to ignore.</param>
        /// <param name="take"> The maximum number of users to return; use int.MaxValue for all users</param>
        public List<User> GetAllUsers(int skip = 0, int take = int.MaxValue)
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}?skip={1}&take={2}", MethodBase.GetCurrentMethod().Name, skip, take);
            return JsonConvert.DeserializeObject<List<User>>(DownloadString(method));
        }

        /// <summary>
        ///   Gets only the User ID, Name, Role, Password and Card of the users, but not the Fingers, to minimise bandwidth.
        /// </summary>
        /// <returns> All users stored in the device.</returns>
        public List<User> GetAllUsersShort()
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}", MethodBase.GetCurrentMethod().Name);
            return JsonConvert.DeserializeObject<List<User>>(DownloadString(method));
        }

        /// <summary>
        ///   Gets the IDs of all users stored in the device.
        /// </summary>
        public List<int> GetAllUserIds()
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}", MethodBase.GetCurrentMethod().Name);
            return JsonConvert.DeserializeObject<List<int>>(DownloadString(method));
        }

        /// <summary>
        ///   Gets the user with the specified PIN, or NULL if the user does not exist.
        /// </summary>
        /// <param name="pin"> The user PIN. </param>
        public User GetUser(int pin)
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}?pin={1}", MethodBase.GetCurrentMethod().Name, pin);
            return JsonConvert.DeserializeObject<User>(DownloadString(method));
        }

        /// <summary>
        ///   Restarts the program or the system.
        /// </summary>
        /// <param name="device"> If set to <c> true</c>, the device is restarted. Otherwise, only the program is restarted.</param>
        public void Restart(bool device)
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}?device={1}", MethodBase.GetCurrentMethod().Name, device);
            UploadString(method, string.Empty);
        }

        /// <summary>
        ///   Gets the device serial number.
        /// </summary>
        public string GetSerialNumber()
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}", MethodBase.GetCurrentMethod().Name);
            return JsonConvert.DeserializeObject<string>(DownloadString(method));
        }

        /// <summary>
        ///   Gets the device info.
        /// </summary>
        public DeviceInfo GetDeviceInfo()
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}", MethodBase.GetCurrentMethod().Name);
            return JsonConvert.DeserializeObject<DeviceInfo>(DownloadString(method));
        }

        /// <summary>
        ///   Sets the device serial number.
        /// </summary>
        /// <param name="sn"> The new serial number. </param>
        public void SetSerialNumber(string sn)
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}?sn={1}", MethodBase.GetCurrentMethod().Name, Uri.EscapeDataString(sn));
            UploadString(method, string.Empty);
        }

        /// <summary>
        ///   Sets the user names in the device's memory. The other user attributes are unaffected.
        /// </summary>
        /// <param name="userNames"> The users to rename. </param>
        public void SetUserNames(Dictionary<int, string> userNames)
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}", MethodBase.GetCurrentMethod().Name);
            UploadString(method, JsonConvert.SerializeObject(userNames));
        }

        /// <summary>
        ///   Creates the specified user or updates an existing one.
        /// </summary>
        /// <param name="user"> The user to create or update. </param>
        /// <param name="updateName"> Determines whether to update the user name if the user already exists. If false, the specified user name is ignored. </param>
        public void CreateUser(User user, bool updateName)
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}?updateName={1}", MethodBase.GetCurrentMethod().Name, updateName);
            UploadString(method, JsonConvert.SerializeObject(user));
        }

        /// <summary>
        ///   Deletes the user with the specified PIN from the device.
        /// </summary>
        /// <param name="pin"> The PIN of the user to delete. </param>
        public void DeleteUser(int pin)
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}?pin={1}", MethodBase.GetCurrentMethod().Name, pin);
            UploadString(method, string.Empty);
        }

        /// <summary>
        ///   Gets all log entries from the device.
        /// </summary>
        /// <param name="onlyNew"> if set to <c> true</c> only the most recent log items are returned; otherwise all log entries are returned.</param>
        public List<PunchData> GetLog(bool onlyNew = true)
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}?onlyNew={1}", MethodBase.GetCurrentMethod().Name, onlyNew);
            var data = JsonConvert.DeserializeObject<List<JObject>>(DownloadString(method));
            var list = new List<PunchData>();
            
            foreach (var item in data)
            {
                try
                {
                    list.Add(item.ToObject<PunchData>());
                }
                catch
                {
                    // Unknown log type, ignoring
                }
            }

            return list;
        }

        public void SetBellSchedules(IEnumerable<BellSchedule> schedules)
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}", MethodBase.GetCurrentMethod().Name);
            UploadString(method, JsonConvert.SerializeObject(schedules));
        }

        public Dictionary<string, string> GetSettings(IEnumerable<string> settings = null)
        {
            var method = settings == null
                                   ? string.Format(CultureInfo.InvariantCulture, "{0}", MethodBase.GetCurrentMethod().Name)
                                   : string.Format(CultureInfo.InvariantCulture, "{0}?settings={1}", MethodBase.GetCurrentMethod().Name, string.Join(",", new List<string>(settings).ConvertAll(Uri.EscapeDataString).ToArray()));
            
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(DownloadString(method));
        }

        public void SetSettings(Dictionary<string, string> settings)
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}", MethodBase.GetCurrentMethod().Name);
            UploadString(method, JsonConvert.SerializeObject(settings));
        }

        public List<TimeZoneItem> GetTimeZones()
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}", MethodBase.GetCurrentMethod().Name);
            return JsonConvert.DeserializeObject<List<TimeZoneItem>>(DownloadString(method));
        }

        public void SetTimeZones(IEnumerable<TimeZoneItem> timeZones)
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}", MethodBase.GetCurrentMethod().Name);
            UploadString(method, JsonConvert.SerializeObject(timeZones));
        }

        public void SetUserTimeZone(int pin, int tz1, int tz2, int tz3)
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}?pin={1}&tz1={2}&tz2={3}&tz3={4}", MethodBase.GetCurrentMethod().Name, pin, tz1, tz2, tz3);
            UploadString(method, string.Empty);
        }

        public void SetPunchMenu(IEnumerable<PunchMenuItem> menu)
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}", MethodBase.GetCurrentMethod().Name);
            UploadString(method, JsonConvert.SerializeObject(menu));
        }

        public byte[] GetUserPhoto(int pin)
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}?pin={1}", MethodBase.GetCurrentMethod().Name, pin);
            return DownloadData(method);
        }

        public void SetUserPhoto(int pin, byte[] data)
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}?pin={1}", MethodBase.GetCurrentMethod().Name, pin);
            UploadData(method, data ?? new byte[0]);
        }

        public List<AttendancePhoto> GetAttendancePhotos(bool succeeded = true, bool failed = false)
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}?succeeded={1}&failed={2}", MethodBase.GetCurrentMethod().Name, succeeded, failed);
            return JsonConvert.DeserializeObject<List<AttendancePhoto>>(DownloadString(method));
        }

        public byte[] GetAttendancePhoto(int pin, DateTime date, bool succeeded = true)
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}?pin={1}&date={2:yyyyMMddHHmmss}&succeeded={3}", MethodBase.GetCurrentMethod().Name, pin, date, succeeded);
            return DownloadData(method);
        }

        /// <summary>
        /// Gets the current version of the NORDEVEX Clock program.
        /// </summary>
        public string GetVersion()
        {
            var method = string.Format(CultureInfo.InvariantCulture, "{0}", MethodBase.GetCurrentMethod().Name);
            return JsonConvert.DeserializeObject<string>(DownloadString(method));
        }

        /// <summary>
        /// Deletes the marked attendance photos from the device storage.
        /// </summary>
        /// <returns> Returns the number of marked photos deleted from the device, or -1 if the response is not a number.</returns>
        public int EmptyLog()
        {
            var response = UploadString("DeleteMarkedAttendancePhotos", string.Empty);

            int count;
            if (!int.TryParse(response, out count))
                return -1;

            return count; // Number of photos deleted
        }



        private WebClient GetWebClient()
        {
            var c = new WebClient { BaseAddress = "http://" + host + ":" + port + "/Api/" };
            c.Headers.Add("Communication-Password", password.ToString(CultureInfo.InvariantCulture));
            c.Encoding = Encoding.UTF8;
            return c;
        }

        private string UploadString(string address, string data)
        {
            using (var c = GetWebClient())
            {
                try
                {
                    return c.UploadString(address, data);
                }
                catch (WebException ex)
                {
                    HandleError(ex);
                    throw;
                }
            }
        }

        private void UploadData(string address, byte[] data)
        {
            using (var c = GetWebClient())
            {
                try
                {
                    c.UploadData(address, data);
                }
                catch (WebException ex)
                {
                    HandleError(ex);
                    throw;
                }
            }
        }

        private string DownloadString(string address)
        {
            using (var c = GetWebClient())
            {
                try
                {
                    return c.DownloadString(address);
                }
                catch (WebException ex)
                {
                    HandleError(ex);
                    throw;
                }
            }
        }

        private byte[] DownloadData(string uri)
        {
            using (var c = GetWebClient())
            {
                try
                {
                    return c.DownloadData(uri);
                }
                catch (WebException ex)
                {
                    HandleError(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Errors reported by the device appear in the response body
        /// </summary>
        private void HandleError(WebException e)
        {
            var resp = e.Response as HttpWebResponse;
            if (resp != null && resp.StatusCode == HttpStatusCode.InternalServerError)
            {
                var stream = resp.GetResponseStream();
                if (stream != null)
                {
                    using (var reader = new StreamReader(stream, Encoding.UTF8))
                    {
                        throw new Exception(reader.ReadToEnd(), e);
                    }
                }
            }

            e.Response?.Close();
        }
    }
}
