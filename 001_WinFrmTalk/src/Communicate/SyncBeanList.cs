/*
 * Holds a list of SyncBean items in its data property; the constructor sets it to an empty list,
 * so callers can add items without a null check.
 */
using System.Collections.Generic;
using WinFrmTalk.Communicate;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.Properties;
using WinFrmTalk.Controls;
using System.Windows.Forms;

namespace WinFrmTalk.Communicate
{ 
    public class SyncBeanList
    {
        public SyncBeanList()
        {
            this.data = new List<SyncBean>();
        }

        public List<SyncBean> data{set;get;}
    }


}
