using System.Windows.Forms;
using WinFrmTalk.View.list;

namespace WinFrmTalk.Controls.CustomControls
{
    /// <summary>
    /// The older company tree: UseCompaneyNode rows of an ItemData tree (CompaneyAdapter). A left
    /// click selects a node and opens or closes it.
    /// </summary>
    public class UserPartner : UserControl
    {
        private readonly SuperListView listView = new SuperListView { Dock = DockStyle.Fill };
        private readonly CompaneyAdapter adapter = new CompaneyAdapter();
        private ItemData selected;

        public UserPartner()
        {
            adapter.userPartner = this;
            Controls.Add(listView);
        }

        public void BindData(ItemData root)
        {
            adapter.BindFriendData(root);
            listView.SetAdapter(adapter);
        }

        public void UseNode_MouseDown(object sender, MouseEventArgs e)
        {
            var node = (UseCompaneyNode)sender;
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            selected = node.itemData;
            if (selected.ExistChild)
            {
                selected.IsExpand = !selected.IsExpand;
                int first = listView.FristIndex;
                listView.SetAdapter(adapter);
                listView.ShowRangeStart(first, 0);
                return;
            }
            for (int i = listView.FristIndex; i <= listView.LastIndex; i++)
            {
                if (listView.GetItemControl(i) is UseCompaneyNode row)
                {
                    binddata(row);
                }
            }
        }

        /// <summary>Shows a row as selected when it is the selected node.</summary>
        public void binddata(UseCompaneyNode node)
        {
            node.IsSelected = node.itemData == selected;
        }
    }
}
