/*
 * Plain data holder that pairs a userId with a list of SeqMessage results and has no behavior of
 * its own.
 */
using System.Collections.Generic;

namespace WinFrmTalk.Model
{
    class FillChatMessage
    {
        public string userId { set; get; }
        public List<SeqMessage> resultList { set; get; }

        public FillChatMessage()
        {
        }
    }
}
