using System.Collections.Generic;

namespace WinFrmTalk.Helper
{
    /// <summary>Request parameter helpers.</summary>
    public static class Parameter
    {
        /// <summary>
        /// The values concatenated in the dictionary's order, with no separator: the form in which
        /// the sign-in MAC covers them.
        /// </summary>
        public static string JoinValues(Dictionary<string, string> values)
        {
            return string.Concat(values.Values);
        }
    }
}
