/*
 * Runs NordevexClockConnector against an in-process ClockServer on a loopback port. The tests
 * check user management, user and attendance photos, punch logs, device setup, settings, bell
 * schedules, Unix time helpers and password errors. The constructor starts one server per test
 * instance, and both sides use the communication password 4321. Device-side events are raised with
 * device.Punch. What the device stored is read back through its PunchMenu and Bells members, so
 * the tests see what actually crossed the wire.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ClockDevice;
using SolsaVex;
using Xunit;

namespace NORDEVEX.Tests
{
    public class ClockTests : IDisposable
    {
        private readonly ClockServer device;
        private readonly NordevexClockConnector clock;
        private readonly int port;

        public ClockTests()
        {
            // Binding port 0 lets the OS pick a free port, which is read back and released before
            // ClockServer binds it.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            // The server and connector share password 4321, while
            // WrongPasswordSurfacesAsTheDeviceMessage builds a second connector with 1 to provoke
            // the rejection.
            device = new ClockServer(port, 4321);
            clock = new NordevexClockConnector("127.0.0.1", (ushort)port, 4321);
        }

        /// <summary>
        /// xUnit makes a new ClockTests for every test and disposes it afterwards, so each test's
        /// server is stopped before the next one starts.
        /// </summary>
        public void Dispose() => device.Dispose();

        [Fact]
        public void UsersAreCreatedUpdatedRenamedAndDeleted()
        {
            clock.CreateUser(new User { Pin = 1, Name = "Ann", Card = 11 }, true);
            clock.CreateUser(new User { Pin = 2, Name = "Bob" }, true);
            clock.CreateUser(new User { Pin = 3, Name = "Cy" }, true);
            // With the flag false and Pin 1 already present, the name stays "Ann" while Card 55
            // and the finger template still replace the stored values, as the next two asserts and
            // the GetAllUsers check show.
            clock.CreateUser(new User { Pin = 1, Name = "Ignored", Card = 55, Fingers = new List<byte[]> { new byte[] { 1, 2, 3 } } }, false);
            Assert.Equal("Ann", clock.GetUser(1).Name);
            Assert.Equal(55, clock.GetUser(1).Card);
            // With the flag true, the existing Pin 3 takes the new name.
            clock.CreateUser(new User { Pin = 3, Name = "Cyril" }, true);
            Assert.Equal("Cyril", clock.GetUser(3).Name);

            // The first user returned is Pin 1, which carries the template stored by the
            // false-flag call.
            Assert.Equal(new byte[] { 1, 2, 3 }, clock.GetAllUsers()[0].Fingers[0]);
            // Arguments (1, 1) return only the second of the three users, Pin 2.
            Assert.Equal(new[] { 2 }, clock.GetAllUsers(1, 1).Select(u => u.Pin));
            // The short listing leaves Fingers null for every user rather than an empty list.
            Assert.All(clock.GetAllUsersShort(), u => Assert.Null(u.Fingers));
            // Pin 9 has no user, and the call completes without an exception while still renaming
            // Pin 2.
            clock.SetUserNames(new Dictionary<int, string> { { 2, "Robert" }, { 9, "Nobody" } });
            Assert.Equal("Robert", clock.GetUser(2).Name);
            clock.SetUserTimeZone(3, 1, 2, 3);
            Assert.Equal(new[] { 1, 2, 3 }, new[] { clock.GetUser(3).TimeZone1, clock.GetUser(3).TimeZone2, clock.GetUser(3).TimeZone3 });

            clock.DeleteUser(3);
            // A deleted or unknown pin yields null from GetUser, not an exception.
            Assert.Null(clock.GetUser(3));
            Assert.Equal(new[] { 1, 2 }, clock.GetAllUserIds());
        }

        [Fact]
        public void UserPhotoIsStoredReplacedAndNeedsAUser()
        {
            clock.CreateUser(new User { Pin = 1, Name = "Ann" }, true);
            clock.SetUserPhoto(1, new byte[] { 0xFF, 0xD8, 7 });
            Assert.Equal(new byte[] { 0xFF, 0xD8, 7 }, clock.GetUserPhoto(1));
            // Passing null clears the photo, and reading it afterwards yields an empty array, not
            // null.
            clock.SetUserPhoto(1, null);
            Assert.Empty(clock.GetUserPhoto(1));
            // An unknown pin fails with a plain Exception whose message is the device's text.
            Assert.Equal("No user 5", Assert.Throws<Exception>(() => clock.SetUserPhoto(5, new byte[] { 1 })).Message);
        }

        [Fact]
        public void LogReturnsOnlyNewPunchesOrAllAndSkipsOtherEntries()
        {
            clock.CreateUser(new User { Pin = 1, Name = "Ann" }, true);
            clock.CreateUser(new User { Pin = 2, Name = "Bob" }, true);
            var set = new DateTime(2024, 6, 1, 8, 0, 0);
            // The device clock is set first, so the punch's timestamp can be checked against this
            // value below.
            clock.SetDateTime(set);
            device.Punch(1);
            clock.Restart(false);
            // Pin 9 has no user, so this punch must not show up in the log.
            device.Punch(9);
            // Only Pin 1's punch is returned; the restart and the Pin 9 punch are left out. This
            // read also marks Pin 1's punch as seen, which is why the next GetLog(true) returns
            // only Pin 2.
            var first = Assert.Single(clock.GetLog());
            Assert.Equal(1, first.Pin);
            Assert.InRange(first.Date, set.AddSeconds(-1), set.AddMinutes(1));

            device.Punch(2);
            Assert.Equal(new[] { 2 }, clock.GetLog(true).Select(p => p.Pin));
            // A second read with true finds nothing new, while false returns every punch again.
            Assert.Empty(clock.GetLog(true));
            Assert.Equal(new[] { 1, 2 }, clock.GetLog(false).Select(p => p.Pin));
        }

        [Fact]
        public void AttendancePhotosAreFilteredDownloadedAndEmptied()
        {
            clock.CreateUser(new User { Pin = 1, Name = "Ann" }, true);
            // Pin 1 is a user and punches with a photo; Pin 7 is not a user and punches without
            // one.
            device.Punch(1, new byte[] { 9, 9 });
            device.Punch(7);
            // The default call returns only the successful entry, (false, true) only the failed
            // Pin 7 entry, and (true, true) both.
            var ok = Assert.Single(clock.GetAttendancePhotos());
            Assert.True(ok.Succeeded);
            Assert.Equal(7, Assert.Single(clock.GetAttendancePhotos(false, true)).Pin);
            Assert.Equal(2, clock.GetAttendancePhotos(true, true).Count);

            // EmptyLog reports 0 here, yet Pin 1's photo is still downloadable. After the call
            // with false fails, EmptyLog reports 1 and only Pin 7's entry remains.
            Assert.Equal(0, clock.EmptyLog());
            Assert.Equal(new byte[] { 9, 9 }, clock.GetAttendancePhoto(1, ok.Date));
            Assert.Throws<Exception>(() => clock.GetAttendancePhoto(1, ok.Date, false));
            Assert.Equal(1, clock.EmptyLog());
            Assert.Equal(7, Assert.Single(clock.GetAttendancePhotos(true, true)).Pin);
        }

        [Fact]
        public void DeviceSetupIsStoredAndReported()
        {
            // Null is accepted as the date, and Restart(true) runs before any further request.
            clock.SetDateTime(null);
            clock.Restart(true);
            // The serial contains a space, '+', '&', '/' and a non-ASCII letter, and it must come
            // back unchanged from both GetSerialNumber and GetDeviceInfo.
            clock.SetSerialNumber("SN 1+2&3/ä");
            Assert.Equal("SN 1+2&3/ä", clock.GetSerialNumber());
            clock.CreateUser(new User { Pin = 1, Name = "Ann" }, true);
            var info = clock.GetDeviceInfo();
            Assert.Equal("SN 1+2&3/ä", info.Serial);
            Assert.Equal(info.Device, info.DeviceType);
            // The reported version must equal the ClockServer assembly version.
            Assert.Equal(typeof(ClockServer).Assembly.GetName().Version.ToString(), clock.GetVersion());

            var zone = new TimeZoneItem { Index = 2 };
            zone.Start[1] = new TimeSpan(8, 0, 0);
            zone.Stop[1] = new TimeSpan(16, 30, 0);
            // Zones are sent with index 2 before index 1 and come back ordered by Index, so
            // zones[1] is index 2 with its 16:30 stop.
            clock.SetTimeZones(new[] { zone, new TimeZoneItem { Index = 1 } });
            var zones = clock.GetTimeZones();
            Assert.Equal(new[] { 1, 2 }, zones.Select(z => z.Index));
            Assert.Equal(new TimeSpan(16, 30, 0), zones[1].Stop[1]);

            clock.SetPunchMenu(new[] { new PunchMenuItem { Action = 3, Items = new Dictionary<int, string> { { 1, "Lunch" } } } });
            // The int key 1 of Items is stored on the device under the string key "1".
            Assert.Equal("Lunch", (string)device.PunchMenu[0]["Items"]["1"]);
        }

        [Fact]
        public void SettingsNamesAreEscaped()
        {
            // Names containing '+', ',' and '&' must reach the device intact.
            clock.SetSettings(new Dictionary<string, string> { { "a+b", "1" }, { "c,d&e", "2" }, { "f", "3" } });
            // A second call with only "f" replaces that value and keeps the other names.
            clock.SetSettings(new Dictionary<string, string> { { "f", "4" } });
            // A requested name the device lacks, "missing", is left out of the result rather than
            // returned as null.
            var some = clock.GetSettings(new[] { "a+b", "c,d&e", "missing" });
            Assert.Equal(new Dictionary<string, string> { { "a+b", "1" }, { "c,d&e", "2" } }, some);
            Assert.Equal("4", clock.GetSettings()["f"]);
        }

        [Fact]
        public void BellTimesAreSentInvariantUnderAnotherCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // Under fi-FI, the culture-formatted time uses '.' separators. The device must still
            // receive "2024-01-01 12:00:00", and the finally block restores the thread's culture
            // for later code.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fi-FI");
            try
            {
                clock.SetBellSchedules(new[] { new BellSchedule { Time = new DateTime(2024, 1, 1, 12, 0, 0), Duration = 5, Days = 62 } });
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.Equal("2024-01-01 12:00:00", (string)device.Bells[0]["Time"]);
            Assert.Equal(62, (int)device.Bells[0]["Days"]);
        }

        [Fact]
        public void UnixTicksAreMillisecondsSince1970()
        {
            // One day is 86,400,000 ms, and adding 500 ms gives 86400500.
            Assert.Equal(86400500L, DateTimeExtensions.ToUnixTicks(new DateTime(1970, 1, 2, 0, 0, 0, 500)));
            Assert.Equal("86400500", DateTimeExtensions.ToUnixTicks((DateTime?)new DateTime(1970, 1, 2, 0, 0, 0, 500)));
            // The nullable overload returns a string, which is empty for null.
            Assert.Equal("", DateTimeExtensions.ToUnixTicks((DateTime?)null));
            // 1717228800000 ms is 1,717,228,800 s, which is 28,800 s (8 h) after the midnight that
            // starts 2024-06-01.
            Assert.Equal(new DateTime(2024, 6, 1, 8, 0, 0), DateTimeExtensions.FromUnixTicks(1717228800000L));
        }

        [Fact]
        public void WrongPasswordSurfacesAsTheDeviceMessage()
        {
            var other = new NordevexClockConnector("127.0.0.1", (ushort)port, 1);
            // Both a read and a write fail with a plain Exception carrying the device's own
            // message.
            Assert.Equal("Wrong communication password", Assert.Throws<Exception>(() => other.GetAllUserIds()).Message);
            Assert.Equal("Wrong communication password", Assert.Throws<Exception>(() => other.SetDateTime(null)).Message);
        }
    }
}
