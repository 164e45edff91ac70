// Replacement of the chat service's server: the daily sign-in's paths: sign/sign/query/map (the days of the user's sign-in round, "yyyy-MM-dd" -> 1 signed or 0, in order) and sign/sign/add (signs the user in today).
using System;
using System.Collections.Generic;

namespace ImServer
{
    public static class SignInApi
    {
        public static void Register(Server server)
        {
            server.Route("sign/sign/query/map", Query);
            server.Route("sign/sign/add", SignIn);
        }

        private static object Query(Request r)
        {
            var map = new Dictionary<string, int>();
            foreach (KeyValuePair<DateTime, bool> day in r.Store.SignInRound(r.UserId, DateTime.Now))
            {
                map[day.Key.ToString("yyyy-MM-dd")] = day.Value ? 1 : 0;
            }
            return map;
        }

        private static object SignIn(Request r)
        {
            if (!r.Store.SignIn(r.UserId, DateTime.Now))
            {
                throw new ApiError(100601, "already signed in today");
            }
            return Query(r);
        }
    }
}
