using WinFrmTalk.Model;

namespace WinFrmTalk
{
    /// <summary>
    /// Who the recent list's filter (FrmRecentMenu's "筛选", FrmRecentLabelFilter) reports to: the
    /// time and label switches, the time range (seconds), a label chosen or dropped, and the menu
    /// item that opens the filter.
    /// </summary>
    public interface ILabelFilter
    {
        void OnChangeFilterSwitch(bool timeEnabled, bool labelEnabled);

        void OnChangeFilterData(long start, long end);

        void OnChangeLabelFilter(FriendLabel label, bool select);

        void OnFilterEditClick();
    }
}
