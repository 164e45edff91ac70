/*
 * Backs the meeting member list with a plain List of MeetUsers, building one 72-pixel
 * MeetingUserItem per entry. Each item receives the host's mute, camera and context-menu
 * callbacks. The host edits the list by index through append, replace, remove and move calls, and
 * finds entries by user id or name. MeetUsers and CallRecord are the JSON-bound member and
 * call-log records; their JsonIgnore members hold derived or local-only values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace WinFrmTalk.Meeting
{
    public class MeetMemberAdapter : IBaseAdapter
    {
        private List<MeetUsers> mData;
        public System.Action<MeetingUserItem> MemberContextMenu { get; internal set; }
        public System.Action<MeetUsers> MemberMute { get; internal set; }
        public bool ShowManager { get;  internal set; }
        public System.Action<MeetUsers> MemberCamera { get; internal set; }
        public string Manager { get; internal set; }

        public void SetDatas(List<MeetUsers> mdata)
        {
            this.mData = mdata;
        }
        public List<MeetUsers> GetData()
        {
            return this.mData;
        }
        public MeetUsers GetData(int index)
        {
            return this.mData[index];
        }

        public override int GetItemCount()
        {
            // An unset list counts as empty, so the view can render before SetDatas.
            if (this.mData == null)
            {
                return 0;
            }
            return this.mData.Count();
        }

        public override Control OnCreateControl(int index)
        {
            var data = this.GetData(index);
            // Manager, callbacks and data are all set before RefreshMemberType runs, and
            // MemberContextMenu receives the fully prepared item last.
            MeetingUserItem item = new MeetingUserItem();
            item.mamager = this.Manager;
            item.MemberMute = this.MemberMute;
            item.MemberCamera = this.MemberCamera;
            item.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            item.itemData = data;
            item.RefreshMemberType();
            if (!ShowManager)
            {
                item.HideDevice();
            }
            this.MemberContextMenu?.Invoke(item);
            return item;
        }

        public override int OnMeasureHeight(int index)
        {
            return 72;
        }

        public override void RemoveData(int index)
        {
            // Only the upper bound is checked; an index at or past the end is ignored.
            if (index < (int)GetItemCount())
            {
                this.mData.RemoveAt(index);
            }
        }

        /// <summary>
        /// Creates the list on first use and returns the new entry's index, e.g. 3 after appending
        /// to a list of three.
        /// </summary>
        internal int AppendData(MeetUsers user)
        {
            if (this.mData == null)
            {
                this.mData = new List<MeetUsers>();
            }
            this.mData.Add(user);
            return this.mData.Count - 1;
        }

        internal void ChangeDatas(int index, MeetUsers user)
        {
            if (index < this.GetItemCount())
            {
                this.mData[index] = user;
            }
        }

        public int GetIndexByUserId(string userId)
        {
            for (int i = 0; i < this.GetItemCount(); i++)
            {
                if (this.GetData(i).userId == userId)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// One string is compared against both id and name, so the first entry matching either
        /// wins.
        /// </summary>
        public int GetIndexByUserIdOrName(string userId)
        {
            for (int i = 0; i < this.GetItemCount(); i++)
            {
                if (this.GetData(i).userId == userId || this.GetData(i).userName == userId)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Takes the entry at fromIndex and reinserts it at toIndex by shifting the span between
        /// them one place. Example: [A,B,C,D] moving 1 to 3 shifts C and D left, then writes B
        /// last, giving [A,C,D,B].
        /// </summary>
        public void MoveData(int fromIndex, int toIndex)
        {
            if (fromIndex == toIndex)
                return;
            var temp = this.mData[fromIndex];
            if (fromIndex < toIndex)
            {
                for (int i = fromIndex + 1; i <= toIndex; i++)
                {
                    this.mData[i - 1] = this.mData[i];
                }
            }
            else
            {
                for (int i = fromIndex - 1; i >= toIndex; i--)
                {
                    this.mData[i + 1] = this.mData[i];
                }
            }
            this.mData[toIndex] = temp;
        }
    }

    public class MeetUsers
    {
        public string userId;
        public string userName;
        public long joinTime;
        public long exitTime;
        public int answer;
        public int silence;
        public int camera;
        public List<CallRecord> callRecords;
        public Dictionary<long, int> times;
        [Newtonsoft.Json.JsonIgnore]
        public bool IsCamera { get { return this.camera == 1; } }
        [Newtonsoft.Json.JsonIgnore]
        public bool IsAudio { get { return this.silence  == 1; } }
        [Newtonsoft.Json.JsonIgnore]
        public bool disCamera { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public bool disAudio { get; set; }

    }

    public class CallRecord
    {
        public long callTime;
        public string callFromId;

        public string callFromName;

        /// <summary>
        /// Records compare and hash by callTime alone, so two records with the same time count as
        /// duplicates in Contains, Distinct or a HashSet, whatever their caller fields.
        /// </summary>
        public override bool Equals(object obj)
        {
            CallRecord item = obj as CallRecord;
            if (item != null)
            {
                return callTime == item.callTime;
            }
            return false;
        }
        public override int GetHashCode()
        {
            return callTime.GetHashCode();
        }

        /// <summary>
        /// Defaults to 2 and is ignored by Newtonsoft in both directions, so JSON never sets or
        /// carries it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int type = 2;

    }

}
