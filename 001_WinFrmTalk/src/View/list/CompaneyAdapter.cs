/*
 * Supplies rows for a list from a tree-like ItemData, where GetNode maps a row index to a node.
 * Each row is a UseCompaneyNode placed from its node, given the userPartner's mouse-down handler
 * and then bound through userPartner, and row height depends on node level. BindFriendData and
 * userPartner must both be set before rows are counted or built.
 */
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Controls;
using WinFrmTalk.Controls.CustomControls;
namespace WinFrmTalk.View.list
{
    public class CompaneyAdapter : IBaseAdapter
    {
        public ItemData datas;

        public UserPartner userPartner;

        public override int GetItemCount()
        {
           return datas.Count;
        }

        public override Control OnCreateControl(int index)
        {
            var item = new UseCompaneyNode();
            item.Size = new Size(261, 30);
            var ItemData = GetIndexData(index);
            item.SetLocation(ItemData);
            item.MouseDown += userPartner.UseNode_MouseDown;
            userPartner.binddata(item);
            return item;

        }

        public ItemData GetIndexData(int index)
        {
            return datas.GetNode(index) as ItemData;

        }

        public override int OnMeasureHeight(int index)
        {
            var item = GetIndexData(index);
            // Level-1 nodes get 56 pixels (8 * 7); every other level gets 40 (8 * 5).
            if (item.NodeLevel == 1)
            {
                return 8 * 7;
            }
            else
            {
                return 8 * 5;
            }
        }

        public override void RemoveData(int index)
        {
            
        }

        public void BindFriendData(ItemData data)
        {
            datas = data;
        }

    }
}
