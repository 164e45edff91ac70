/*
 * Supplies LiveHistory records to the list view, creating one MyLiveItem per index at a fixed
 * height. Each row gets the form's context menu and a right-button handler that records it as the
 * form's selection. The form appends pages through AddRangeData, finds rows with GetIndexByRoomId
 * and removes them by index.
 */
using BaseControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;

namespace WinFrmTalk.Live {
    public class MyLiveListAdapter : IBaseAdapter {
        public List<LiveHistory> data = new List<LiveHistory>();
        FrmMyLiveList frmMyLiveList;
        public MyLiveListAdapter(FrmMyLiveList frmMyLiveList) {
            this.frmMyLiveList = frmMyLiveList;
        }

        public override int GetItemCount() {
            return data.Count();
        }

        public override Control OnCreateControl(int index) {
            MyLiveItem item = new MyLiveItem();
            item.Margin = Padding.Empty;
            item.SetData(data[index]);
            // Only the first row hides its separator line.
            if (index==0) {
                item.SpliteVisible = false;
            }
            frmMyLiveList.BindCmsToItem(item);
            item.MouseDown += (sender, e)=> {
                if (e.Button != MouseButtons.Right) { return; }
                frmMyLiveList.selectionItem = sender as MyLiveItem;
            };
            return item;
        }

        public override int OnMeasureHeight(int index) {
            // Every row is 86 pixels high, whatever its index.
            return 86;
        }

        public override void RemoveData(int index) {
            data.RemoveAt(index);
        }

        public void AddRangeData(List<LiveHistory> list) {
            // A null or empty list leaves data unchanged.
            if(list != null && list.Count > 0) {
                data.AddRange(list);
            }
        }

        public int GetIndexByRoomId(string roomId) {
            // Returns -1 when no record has that room id.
            return data.FindIndex(l=>l.roomId.Equals(roomId));
        }
    }
}
