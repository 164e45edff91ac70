/*
 * Contract for signalling loading and handing over message lists with a user id.
 */
using System.Collections.Generic;

namespace WinFrmTalk.Helper
{
    public interface IShowMsgPanel
    {
        void OnShowLoading(); 
        void OnDownRecord(List<Model.MessageObject> data, string userid);
    }
}
