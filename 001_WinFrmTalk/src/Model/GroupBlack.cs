/*
 * Response envelope pairing a result code and current time with Backitem entries.
 */
using System.Collections.Generic;

namespace WinFrmTalk.Model
{
    public class GroupBlack
    {
        public long currentTime { get; set; }

        public List<Backitem> data { get; set; }

        public int resultCode { get; set; }
    }
}
