using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;

namespace WinFrmTalk.View
{
    /// <summary>
    /// 创建群聊 (the recent list's "+" menu): the group's name and description, the user's groups
    /// whose members it may take in (USEGroupCard; the ones added show as USEGrouopsAdded), and the
    /// friends to invite (FriendPickerBase). Confirming creates the group with them:
    /// GroupUtils.HttpCreateRoom, or HttpCreateEncryptRoom when groups were added (their members
    /// come through roomIds). Without a name the group is named after its first members.
    /// </summary>
    public class FrmBuildGroups : FriendPickerBase
    {
        private readonly TextBox txtName = new TextBox { Bounds = new Rectangle(90, 46, 270, 26), MaxLength = 40 };
        private readonly TextBox txtDesc = new TextBox { Bounds = new Rectangle(90, 78, 270, 26), MaxLength = 100 };
        private readonly FlowLayoutPanel addedPanel = new FlowLayoutPanel { Bounds = new Rectangle(110, 108, 250, 28), WrapContents = false };
        private readonly FlowLayoutPanel cardsPanel = new FlowLayoutPanel { Bounds = new Rectangle(20, 136, 340, 84), WrapContents = false, AutoScroll = true };
        private string name, desc;

        public FrmBuildGroups()
        {
            Text = LanguageXmlUtils.GetValue("create_group_chat", "创建群聊");
            Controls.Add(new Label { Bounds = new Rectangle(20, 46, 70, 26), TextAlign = ContentAlignment.MiddleLeft, Text = LanguageXmlUtils.GetValue("group_name", "群名称") });
            Controls.Add(new Label { Bounds = new Rectangle(20, 78, 70, 26), TextAlign = ContentAlignment.MiddleLeft, Text = LanguageXmlUtils.GetValue("group_desc", "群介绍") });
            Controls.Add(new Label { Bounds = new Rectangle(20, 110, 90, 24), TextAlign = ContentAlignment.MiddleLeft, Text = LanguageXmlUtils.GetValue("add_group_members", "加入群组成员") });
            Controls.AddRange(new Control[] { txtName, txtDesc, addedPanel, cardsPanel });
            foreach (Friend group in new Friend().GetGroupsList(0))
            {
                var card = new USEGroupCard(group);
                card.DeleteGroups += OnGroupCard;
                cardsPanel.Controls.Add(card);
            }
            searchBox.Top = 226;
            SetListTop(262);
            SetItems(new Friend().GetFriendsList().OrderBy(f => f.GetFristASCIICode()).ThenBy(f => f.GetRemarkName()));
            AddConfrmListener(Create);
        }

        private void OnGroupCard(USEGroupCard card, bool isAdd)
        {
            if (!isAdd)
            {
                addedPanel.Controls.OfType<USEGrouopsAdded>().FirstOrDefault(a => a.Group == card.Group)?.Dispose();
                return;
            }
            var added = new USEGrouopsAdded(card.Group);
            added.CancelGroups += a =>
            {
                card.SetAdded(false);
                a.Dispose();
            };
            addedPanel.Controls.Add(added);
        }

        /// <summary>The friends ticked and the groups added, read as the window closes; also the name and description.</summary>
        protected override Dictionary<string, Friend> GetSelection()
        {
            Dictionary<string, Friend> chosen = base.GetSelection();
            foreach (USEGrouopsAdded added in addedPanel.Controls.OfType<USEGrouopsAdded>())
            {
                chosen[added.Group.UserId] = added.Group;
            }
            name = txtName.Text.Trim();
            desc = txtDesc.Text.Trim();
            return chosen;
        }

        private void Create(Dictionary<string, Friend> chosen)
        {
            if (UIUtils.IsNull(name))
            {
                name = string.Join("、", new[] { Applicate.MyAccount.nickname }.Concat(chosen.Values.Select(f => f.GetRemarkName())).Take(4));
            }
            if (chosen.Values.Any(f => f.IsGroup == 1))
            {
                GroupUtils.HttpCreateEncryptRoom(name, desc, chosen);
                return;
            }
            GroupUtils.HttpCreateRoom(name, desc, chosen.Count == 0 ? null : JsonConvert.SerializeObject(chosen.Keys));
        }
    }
}
