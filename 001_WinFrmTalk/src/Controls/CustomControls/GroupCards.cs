using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.Controls.CustomControls
{
    /// <summary>
    /// One of the user's groups, whose members a new group may take in (FrmBuildGroups): avatar and
    /// name; a click adds it or takes it out again, told by DeleteGroups (isAdd).
    /// </summary>
    public class USEGroupCard : UserControl
    {
        private readonly AvatarViewx head = new AvatarViewx { Bounds = new Rectangle(12, 4, 40, 40), SizeMode = PictureBoxSizeMode.Zoom };
        private readonly Label name = new Label { Bounds = new Rectangle(0, 46, 64, 18), TextAlign = ContentAlignment.MiddleCenter, AutoEllipsis = true, UseMnemonic = false };

        public event _DeleteGroups DeleteGroups;

        public USEGroupCard(Friend group)
        {
            Group = group;
            Size = new Size(64, 66);
            Margin = new Padding(0, 0, 4, 0);
            Cursor = Cursors.Hand;
            name.Text = group.GetRemarkName();
            AvatarLoader.Instance.DisplayGroupAvatar(group.UserId, group.RoomId, head);
            Controls.Add(head);
            Controls.Add(name);
            foreach (Control c in new Control[] { this, head, name })
            {
                c.Click += (s, e) =>
                {
                    SetAdded(!Added);
                    DeleteGroups?.Invoke(this, Added);
                };
            }
            SetAdded(false);
        }

        public Friend Group { get; }

        public bool Added { get; private set; }

        public void SetAdded(bool added)
        {
            Added = added;
            BackColor = added ? Color.FromArgb(222, 238, 252) : Color.White;
        }
    }

    /// <summary>A group added to a new group's members: its name and "×", which takes it out (CancelGroups).</summary>
    public class USEGrouopsAdded : UserControl
    {
        public event _CancelGroups CancelGroups;

        public USEGrouopsAdded(Friend group)
        {
            Group = group;
            AutoSize = true;
            Margin = new Padding(0, 0, 6, 0);
            BackColor = Color.FromArgb(240, 240, 240);
            var name = new Label { AutoSize = true, Text = group.GetRemarkName(), UseMnemonic = false, Margin = new Padding(4, 3, 0, 0) };
            var cancel = new Label { AutoSize = true, Text = "×", Cursor = Cursors.Hand, ForeColor = Color.Gray, Margin = new Padding(2, 3, 4, 0) };
            cancel.Click += (s, e) => CancelGroups?.Invoke(this);
            var row = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Margin = Padding.Empty };
            row.Controls.Add(name);
            row.Controls.Add(cancel);
            Controls.Add(row);
        }

        public Friend Group { get; }
    }
}
