using System;
using System.Collections.Generic;

namespace WinFrmTalk.Model
{
    /// <summary>
    /// Orders contacts by their first letter (GetFristASCIICode, '#' last), then by shown name.
    /// </summary>
    public class FriendComparable : IComparer<Friend>
    {
        public int Compare(Friend x, Friend y)
        {
            int a = x.GetFristASCIICode(), b = y.GetFristASCIICode();
            if (a != b)
            {
                return a == '#' ? 1 : b == '#' ? -1 : a.CompareTo(b);
            }
            return string.Compare(x.GetRemarkName(), y.GetRemarkName(), StringComparison.CurrentCulture);
        }
    }
}
