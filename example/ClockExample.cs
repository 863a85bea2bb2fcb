// Part 004: sets a clock device's time, creates two users, renames one and reads users, ids and new punches back.
using System;
using System.Collections.Generic;
using System.Globalization;
using SolsaVex;

namespace Example
{
    internal static class ClockExample
    {
        public static int Run(string[] args)
        {
            // The arguments are host, port and an optional third number that defaults to 0.
            // Invariant culture keeps parsing independent of locale.
            var clock = new NordevexClockConnector(args[0], ushort.Parse(args[1], CultureInfo.InvariantCulture),
                                                   args.Length > 2 ? int.Parse(args[2], CultureInfo.InvariantCulture) : 0);
            // The device clock is given UTC, not local time.
            clock.SetDateTime(DateTime.UtcNow);
            clock.CreateUser(new User { Pin = 1, Name = "Ann Smith", Card = 1001 }, true);
            clock.CreateUser(new User { Pin = 2, Name = "Bob Jones", Card = 1002, Password = 1234 }, true);
            // Users are renamed by pin: pin 2 becomes "Robert Jones".
            clock.SetUserNames(new Dictionary<int, string> { { 2, "Robert Jones" } });
            foreach (var user in clock.GetAllUsers())
                Console.WriteLine($"user {user.Pin}: {user.Name}, card {user.Card}");
            Console.WriteLine("ids: " + string.Join(", ", clock.GetAllUserIds()));
            foreach (var punch in clock.GetLog())
                Console.WriteLine($"punch {punch.Pin} at {punch.Date:yyyy-MM-dd HH:mm:ss}");
            return 0;
        }
    }
}
