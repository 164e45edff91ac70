// Replacement of the chat service's server: the daily sign-in's state: the days each user signed in on.
using System;
using System.Collections.Generic;

namespace ImServer
{
    public partial class Store
    {
        /// <summary>userId -> the local dates the user signed in on.</summary>
        private readonly Dictionary<string, HashSet<DateTime>> signInDays = new Dictionary<string, HashSet<DateTime>>();

        /// <summary>Signs the user in on day; false when that day is signed already.</summary>
        public bool SignIn(string userId, DateTime day)
        {
            lock (Sync)
            {
                if (!signInDays.TryGetValue(userId, out HashSet<DateTime> days))
                {
                    signInDays[userId] = days = new HashSet<DateTime>();
                }
                return days.Add(day.Date);
            }
        }

        /// <summary>
        /// The seven days of the user's sign-in round that holds today, each signed or not. A round
        /// starts with the first day of an unbroken run of days signed up to today or yesterday and
        /// lasts seven days, then the next round starts; with no such run there is no round (empty).
        /// </summary>
        public List<KeyValuePair<DateTime, bool>> SignInRound(string userId, DateTime today)
        {
            lock (Sync)
            {
                var round = new List<KeyValuePair<DateTime, bool>>();
                today = today.Date;
                if (!signInDays.TryGetValue(userId, out HashSet<DateTime> days))
                {
                    return round;
                }
                DateTime end = days.Contains(today) ? today : today.AddDays(-1);
                if (!days.Contains(end))
                {
                    return round;
                }
                DateTime first = end;
                while (days.Contains(first.AddDays(-1)))
                {
                    first = first.AddDays(-1);
                }
                DateTime start = first.AddDays((today - first).Days / 7 * 7);
                for (int i = 0; i < 7; i++)
                {
                    round.Add(new KeyValuePair<DateTime, bool>(start.AddDays(i), days.Contains(start.AddDays(i))));
                }
                return round;
            }
        }
    }
}
