/*
 * Renders a generic share card as a fixed-width white panel and handles clicks on its parts.
 * ContentControl parses the JSON content into a ShareNormal and stacks optional sections from top
 * to bottom: a cover image or a title, a mark row, a description list, an app row and a button
 * row. The static MeasureHeight adds fixed per-section amounts for the same fields. ContentControl
 * stores clickNative in ClickNative, and the button handler and the notify update later compare
 * against it. Clicking an OA_DETAILS card or button registers with Messenger for an update that
 * replaces the buttons with a single result button; the registration ends after one such message
 * or on dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;
using Newtonsoft.Json;
using RichTextBoxLinks;
using WinFrmTalk.Controls;

namespace WinFrmTalk.BubbleLayout
{
    public class EQShareNormal : EQBaseControl
    {
        /// <summary>
        /// Width in pixels of the whole card and of the cover; inner sections use 225 or less,
        /// which leaves side margins.
        /// </summary>
        internal const int MaxWidth = 245;

        /// <summary>
        /// Set from the parsed content in ContentControl and stays null until that method has run.
        /// </summary>
        public string ClickNative { get; private set; }

        public EQShareNormal(MessageObject messageObject) : base(messageObject)
        {

        }
        public override Control ContentControl()
        {
            var mdata = JsonConvert.DeserializeObject<ShareNormal>(messageObject.content);
            // The card's url is copied onto the message object's other field.
            messageObject.other = mdata.url;
            ClickNative = mdata.clickNative;
            FlowLayoutPanel layout = new FlowLayoutPanel();
            layout.Cursor = Cursors.Hand;
            layout.Width = MaxWidth;
            // Height comes from the message's BubbleHeight rather than from the children added
            // below.
            layout.Height = messageObject.BubbleHeight;
            layout.BackColor = Color.White;
            layout.MouseClick += ContentMouseClick;

            // With a cover, the title is drawn on top of the image instead of as its own row, so
            // the two never take space together; MeasureHeight mirrors this with 120 or 22 pixels.
            if (!UIUtils.IsNull(mdata.cover))
            {
                ImageViewxVideo cover = new ImageViewxVideo();
                cover.Size = new Size(MaxWidth, 120);
                cover.Margin = new Padding(0);
                // The cover URL is kept in AccessibleName so Cover_MouseClick can read it back
                // from the sender.
                cover.AccessibleName = mdata.cover;
                // Video URLs are loaded through SyromexImageLoader with drawIcon true; other URLs
                // load directly with LoadAsync and drawIcon false.
                if (FileUtils.IsVideo(mdata.cover))
                {
                    cover.drawIcon = true;
                    SyromexImageLoader.Instance.LoadImage(mdata.cover, cover, null);
                }
                else
                {
                    cover.drawIcon = false;
                    cover.LoadAsync(mdata.cover);
                }
                cover.MouseClick += Cover_MouseClick;
                layout.Controls.Add(cover);
                //封面标题
                DrawTitleText(mdata.title, cover);
            }
            else
            {
                //标题
                DrawTitleText(mdata.title, layout);
            }
            // The call order sets the vertical order in the flow panel; each Draw method adds
            // nothing when its field is empty.
            DrawSealView(mdata, layout);
            DrawContentList(mdata, layout);
            DrawIconView(mdata, layout);
            DrawButtonList(mdata, layout);
            return layout;
        }
        /// <summary>
        /// Adds a separator and a 225-pixel row named "button_list", splitting its width evenly
        /// between the buttons; UpdateNotifyBubble uses the name to find and rebuild this row.
        /// </summary>
        private void DrawButtonList(ShareNormal mdata, FlowLayoutPanel parent)
        {
            if (!UIUtils.IsNull(mdata.btns))
            {
                var line = CreateLineview();
                line.Margin = new Padding(10, 5, 0, 0);
                parent.Controls.Add(line);

                FlowLayoutPanel btnlist = new FlowLayoutPanel();
                btnlist.Size = new Size(225, 36);
                btnlist.Margin = new Padding(10, 0, 0, 0);
                btnlist.Name = "button_list";

                // Float division, then rounding: 2 buttons give 112.5, which Convert.ToInt32
                // rounds to even as 112; 3 buttons give 75.
                int width = Convert.ToInt32((float)btnlist.Width / mdata.btns.Count);
                foreach (ShareBtn item in mdata.btns)
                {
                    var label = CreateButtonView(item, width);
                    btnlist.Controls.Add(label);
                }
                parent.Controls.Add(btnlist);
            }
        }
        /// <summary>
        /// Type 3 marks a finished button: it shows sucText in gray, and Btn_MouseClick ignores it.
        /// Other types show text in red. The button data travels in Tag and its URL in
        /// AccessibleName.
        /// </summary>
        private Label CreateButtonView(ShareBtn item,int btnWidth)
        {
            Label label = new Label()
            {
                Font = new Font("微软雅黑", 15, FontStyle.Regular, GraphicsUnit.Pixel, 134),
                Text = item.type == 3 ? item.sucText : item.text,
                BackColor = Color.Transparent,
                ForeColor = item.type == 3 ? Color.Gray : Color.FromArgb( 255, 36, 77),
                Size = new Size(btnWidth, 36),
                TextAlign = ContentAlignment.MiddleCenter,
                Margin= new Padding(0),
                AccessibleName = item.url,
                Tag = item
            };
            label.MouseClick += Btn_MouseClick;
            return label;
        }
        /// <summary>
        /// Builds the description block. Layout 1 is a two-column grid of text and thumbnails; any
        /// other layout stacks full-width items.
        /// </summary>
        private void DrawContentList(ShareNormal mdata, FlowLayoutPanel parent)
        {
            if (!UIUtils.IsNull(mdata.desc))
            {
                FlowLayoutPanel layout = new FlowLayoutPanel();
                int height = 0;
                foreach (var item in mdata.desc)
                {
                    var label = CreateDescribeView(item, mdata.layout);
                    layout.Controls.Add(label);
                    // showLine is read after CreateDescribeView, which sets it to 1 for every
                    // thumbnail in layout 1, so each thumbnail is followed by a separator.
                    if (item.showLine == 1)
                    {
                        var lineview = CreateLineview();
                        lineview.Margin = new Padding(0);
                        layout.Controls.Add(lineview);
                    }
                    // Only the item controls and their top margins are summed; separators add
                    // nothing here.
                    height += label.Height + label.Margin.Top;
                }
                if (mdata.layout == 1)
                {
                    // In layout 1 a row is a 175-pixel text label (43 + 8 + 5 = 56 tall) beside a
                    // thumbnail with 4 left margin (4 + 46 = 50 wide, 46 + 5 + 5 = 56 tall),
                    // filling the 225 width. A 1-pixel separator follows, so each pair costs 57.
                    // Integer division counts only full pairs: 4 items give 2 * 57 - 1 = 113, and
                    // 3 items give 56.
                    height = (mdata.desc.Count / 2) * 57 - 1;
                }
                layout.Width = 225;
                layout.Height = height;
                layout.Margin = new Padding(10, 5, 0, 0);
                parent.Controls.Add(layout);
            }
        }
        /// <summary>
        /// Returns one control per description item, chosen by the grid layout and the item type;
        /// unrecognized types yield null.
        /// </summary>
        private Control CreateDescribeView(ShareDescription item, int layout)
        {
            if (layout == 1)
            {
                // In the grid, type 0 becomes a fixed-size gray label and every other type becomes
                // a 46-pixel thumbnail.
                if (item.type == 0)
                {
                    return new Label()
                    {
                        Font = new Font("微软雅黑", 15, FontStyle.Regular, GraphicsUnit.Pixel, 134),
                        Text = item.content,
                        BackColor = Color.Transparent,
                        ForeColor = Color.FromArgb(153, 153, 153),
                        AutoEllipsis = true,
                        Size = new Size(175, 43),
                        Margin = new Padding(0, 8, 0, 5),
                    };
                }
                // Changes the shared item so that DrawContentList adds a separator after this
                // thumbnail.
                item.showLine = 1;
                var img = new ImageViewxVideo();
                img.Size = new Size(46, 46);
                img.SizeMode = PictureBoxSizeMode.StretchImage;
                img.Margin = new Padding(4,5,0,5);
                if (FileUtils.IsVideo(item.content))
                {
                    img.drawIcon = true;
                    SyromexImageLoader.Instance.LoadImage(item.content, img, null);
                }
                else
                {
                    img.drawIcon = false;
                    img.LoadAsync(item.content);
                }
                return img;
            }
            // Outside the grid, type 0 is text, type 1 is an image and type 2 is a form.
            if (item.type == 0)
            {
                RichTextBoxEx label = BubbleUtils.CreateTextControl(Color.White);
                label.Font = new Font("微软雅黑", 15, FontStyle.Regular, GraphicsUnit.Pixel, 134);
                label.Text = item.content.ToString();
                label.ForeColor = Color.FromArgb(51, 51, 51);
                label.Width = 235;
                var size = MeasureUtils.MeasureString(label.Text, label.Font, label.Width);
                // Measured height plus 2, capped at 78 pixels so long text is cut off rather than
                // growing the card; MeasureHeight repeats this with the same font and width.
                label.Height = Math.Min(size.Height + 2, 78);
                label.Margin = new Padding(0);



                // Only the first occurrence of linkText gets colored.
                if (!UIUtils.IsNull(item.linkText))
                {
                    HighlightText(label, item.linkText);
                }
                // Text that has a url opens it in the browser on click; text without one passes
                // the click to the bubble's general handler.
                if (!UIUtils.IsNull(item.url))
                {
                    label.AccessibleName = item.url;
                    label.MouseClick += Describe_MouseClick;
                }
                else
                {
                    label.MouseClick += ContentMouseClick;
                }
                return label;
            }
            else if (item.type == 1)
            {
                var img = new ImageViewxVideo();
                img.Size = new Size(225, 120);
                img.Margin = new Padding(0);
                img.AccessibleName = item.content;
                // Image items open through Cover_MouseClick, using the URL stored in
                // AccessibleName.
                img.MouseClick += Cover_MouseClick;
                if (FileUtils.IsVideo(item.content))
                {
                    img.drawIcon = true;
                    SyromexImageLoader.Instance.LoadImage(item.content, img, null);
                }
                else
                {
                    img.drawIcon = false;
                    img.LoadAsync(item.content);
                }
                return img;
            }
            else if (item.type == 2)
            {
                FlowLayoutPanel flp = new FlowLayoutPanel();
                int i = 0;
                // The form content is itself a JSON string holding a list of k/v pairs.
                var list = JsonConvert.DeserializeObject<List<ShareForm>>(item.content.ToString());
                foreach (ShareForm form in list)
                {
                    var label = new Label();
                    label.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, 134);
                    label.Text = string.Format("{0}:{1}", form.k, form.v);
                    label.BackColor = Color.Transparent;
                    label.ForeColor = Color.FromArgb(153, 153, 153);
                    label.AutoEllipsis = true;
                    label.Size = new Size(225, 20);
                    label.Margin = new Padding(0, 3, 0, 0);
                    label.MouseClick += ContentMouseClick;
                    flp.Controls.Add(label);
                    // At most 4 rows are shown, each 20 tall with a 3-pixel top margin, so the
                    // panel is i * 23 tall; 6 pairs give 4 rows and 92 pixels.
                    if (++i >= 4)
                        break;
                }
                flp.Width = 225;
                flp.Height = i * 23;
                flp.Margin = new Padding(0, 0, 0, 0);
                flp.MouseClick += ContentMouseClick;
                return flp;
            }
            return null;
        }
        /// <summary>
        /// The seal view consists only of the mark row.
        /// </summary>
        private void DrawSealView(ShareNormal mdata, FlowLayoutPanel parent)
        {
            DrawMarkView(mdata, parent);
        }
        /// <summary>
        /// Adds an 18-pixel row with a 14-pixel icon and orange markText only when markIcon is set;
        /// markText alone is not shown.
        /// </summary>
        private void DrawMarkView(ShareNormal mdata, FlowLayoutPanel parent)
        {
            if (!UIUtils.IsNull(mdata.markIcon))
            {
                var icon = new PictureBox();
                icon.Size = new Size(14, 14);
                icon.Margin = new Padding(0);
                icon.LoadAsync(mdata.markIcon);
                icon.SizeMode = PictureBoxSizeMode.StretchImage;
                icon.Location = new Point(0, 3);
                icon.MouseClick += ContentMouseClick;
                var content = new Label();
                content.Font = new Font("微软雅黑", 13, FontStyle.Regular, GraphicsUnit.Pixel, 134);
                content.Text = mdata.markText;
                content.BackColor = Color.Transparent;
                content.ForeColor = Color.FromArgb(255, 153, 0);
                content.AutoEllipsis = true;
                content.Size = new Size(170, 18);
                content.Location = new Point(16, 0);
                content.MouseClick += ContentMouseClick;
                Panel layout = new Panel();
                layout.Size = new Size(184, 18);
                layout.Controls.Add(icon);
                layout.Controls.Add(content);
                layout.Margin = new Padding(10, 10, 0, 5);
                layout.MouseClick += ContentMouseClick;
                parent.Controls.Add(layout);
            }
        }
        /// <summary>
        /// Only when appIcon is set, adds a separator and a footer row with the icon and appName in
        /// light gray.
        /// </summary>
        private void DrawIconView(ShareNormal mdata, FlowLayoutPanel parent)
        {
            if (!UIUtils.IsNull(mdata.appIcon))
            {
                var line = CreateLineview();
                line.Margin = new Padding(15, 5, 0, 0);
                parent.Controls.Add(line);

                var icon = new PictureBox();
                icon.Size = new Size(15, 15);
                icon.Margin = new Padding(0);
                icon.LoadAsync(mdata.appIcon);
                icon.SizeMode = PictureBoxSizeMode.StretchImage;
                icon.Location = new Point(0, 1);
                icon.MouseClick += ContentMouseClick;
                var content = new Label();
                content.Font = new Font("微软雅黑", 12, FontStyle.Regular, GraphicsUnit.Pixel, 134);
                content.Text = mdata.appName;
                content.BackColor = Color.Transparent;
                content.ForeColor = Color.FromArgb(204, 204, 204);
                content.AutoEllipsis = true;
                content.Size = new Size(170, 18);
                content.Location = new Point(19, 0);
                content.MouseClick += ContentMouseClick;
                Panel layout = new Panel();
                layout.Size = new Size(184, 18);
                layout.Controls.Add(icon);
                layout.Controls.Add(content);
                layout.Margin = new Padding(14, 10, 0, 0);
                layout.MouseClick += ContentMouseClick;
                parent.Controls.Add(layout);
            }
        }
        private void DrawTitleText(string title, Control parent)
        {
            // The parent's type picks the style: on a PictureBox the title overlays the image;
            // otherwise it is its own row in the flow panel.
            bool isCover = parent is PictureBox;
            if (!UIUtils.IsNull(title))
            {
                Label content = new Label();
                content.Font = new Font("微软雅黑", 16, FontStyle.Regular, GraphicsUnit.Pixel, 134);
                content.Text = title;
                content.BackColor = Color.Transparent;
                content.AutoEllipsis = true;
                parent.Controls.Add(content);
                if (isCover)
                {
                    content.Location = new Point(7, 0);
                    content.Size = new Size(parent.Width - 20, parent.Height - 8);
                    content.TextAlign = ContentAlignment.BottomLeft;
                    content.ForeColor = Color.White;
                    // The overlay label would catch clicks meant for the image, so it forwards
                    // them with parent as the sender, letting Cover_MouseClick read the cover URL.
                    content.MouseClick += (object obj, MouseEventArgs eve) =>
                    {
                        Cover_MouseClick(parent, eve);
                    };
                }
                else
                {
                    content.MouseClick += ContentMouseClick;
                    // AutoSize bounded by MaximumSize keeps the title to one 22-pixel line at most
                    // 230 wide.
                    content.AutoSize = true;
                    content.MaximumSize = new Size(230, 22);
                    content.ForeColor = Color.FromArgb(51, 51, 51);
                    content.Margin = new Padding(7, 10, 0, 0);
                    content.Size = new Size(225, 22);
                }
            }
        }
        /// <summary>
        /// Shared 215x1 light gray separator; callers set its margins.
        /// </summary>
        private Label CreateLineview()
        {
            return new Label()
            {
                BackColor = Color.FromArgb(238, 238, 238),
                Size = new Size(215, 1)
            };
        }
        /// <summary>
        /// Reports no bubble frame for this card type.
        /// </summary>
        internal override bool AvailableBubbleFrame()
        {
            return false;
        }
        public override Color GetBackColor(bool isLeft)
        {
            return Color.White;
        }
        /// <summary>
        /// Returns true on every path; when clickNative is OA_DETAILS and the message has a
        /// fileName, it also registers for the notify update through OpenOaDetail.
        /// </summary>
        internal override bool OnClickInterceptEvent()
        {
            var mdata = JsonConvert.DeserializeObject<ShareNormal>(messageObject.content);
            if (mdata != null && "OA_DETAILS".Equals(mdata.clickNative) && !UIUtils.IsNull(messageObject.fileName))
            {
                OpenOaDetail(messageObject.fileName);
                return true;
            }
            return true;
        }
        private void Describe_MouseClick(object sender, MouseEventArgs e)
        {
            // The URL was stored in AccessibleName when the text control was built.
            Control obj = (Control)sender;
            OpenUrl(obj.AccessibleName);
        }
        private void Cover_MouseClick(object sender, MouseEventArgs e)
        {
            Control obj = (Control)sender;
            // AccessibleName holds the media URL; videos go to the player and anything else goes
            // to the image viewer.
            if (FileUtils.IsVideo(obj.AccessibleName))
            {
                var msg = new MessageObject() { content = obj.AccessibleName };
                Mediax.OpenVideoPlay(msg);
            }
            else
            {
                // An existing viewer window is reused and shown; otherwise a new one is created.
                var image = Applicate.GetWindow<FrmLookImage2>();
                if (image == null)
                {
                    image = new FrmLookImage2();
                }
                else
                {
                    Applicate.FormShow(image);
                }
                var msg = new MessageObject() { content = obj.AccessibleName };
                image.ShowImage(msg);
            }
        }
        private void Btn_MouseClick(object sender, MouseEventArgs e)
        {
            // Order matters: type 3 buttons do nothing; next, OA_DETAILS cards register for the
            // update whatever the button type; then type 1 sends a background GET, and any other
            // type opens the URL in the browser.
            var data = (sender as Control).Tag as ShareBtn;
            if (data.type == 3)
            {
                return;
            }
            if (ClickNative == "OA_DETAILS" && !UIUtils.IsNull(messageObject.fileName))
            {
                OpenOaDetail(messageObject.fileName);
                return;
            }
            if (data.type == 1)
            {
                OpenHttp(data.url, data.sucText);
                return;
            }
            OpenUrl(data.url);
        }

        /// <summary>
        /// Handles an Update_Notify_Bubble message. It applies only when the button's navtive
        /// equals ClickNative and its id equals the message's fileName. The content is then
        /// rewritten to hold just that button and saved, and the button row is rebuilt.
        /// </summary>
        private void UpdateNotifyBubble(ShareBtn data)
        {
            if (ClickNative == data.navtive && data.id == messageObject.fileName)
            {
                var mdata = JsonConvert.DeserializeObject<ShareNormal>(messageObject.content);
                mdata.btns = new List<ShareBtn>() { data };
                messageObject.content = JsonConvert.SerializeObject(mdata);
                messageObject.UpdateContent();
                // Searches child controls recursively for the row named in DrawButtonList.
                var array = this.Controls.Find("button_list", true);
                if (array != null && array.Length > 0)
                {
                    var panel = array[0];
                    panel.Controls.Clear();
                    // A single button now spans the whole row instead of a share of it.
                    int width = panel.Width;
                    foreach (ShareBtn item in mdata.btns)
                    {
                        var label = CreateButtonView(item, width);
                        panel.Controls.Add(label);
                    }
                }
            }
            // Runs for matching and non-matching messages alike, so each registration lasts for
            // one update message.
            Messenger.Default.Unregister(this);
        }
        private void OpenUrl(string url)
        {
            // One browser window is reused, and a URL it already shows is not loaded again.
            var form = Applicate.GetWindow<WinFrmTalk.View.FrmBrowser>();
            if (form == null)
            {
                form = new WinFrmTalk.View.FrmBrowser();
                form.Text = "浏览器";
            }
            else
            {
                Applicate.FormShow(form);
            }
            if (!string.Equals(form.Url, url))
            {
                form.OpenUrl(url);
            }
        }
        /// <summary>
        /// Sends a GET and shows sucText as a tip only on success; the response text is ignored.
        /// </summary>
        private void OpenHttp(string url, string sucText)
        {
            HttpUtils.Instance.Get().Url(url).Build().Execute((s, text) =>
            {
                if (s)
                {
                    HttpUtils.Instance.ShowTip(sucText);
                }
            });
        }

        /// <summary>
        /// Colors the first match of text in blue by selecting it; the selection is left in place
        /// afterward.
        /// </summary>
        public void HighlightText(RichTextBox textBox, string text)
        {
            int index = textBox.Text.IndexOf(text);
            if (index > -1)
            {
                textBox.Select(index, text.Length);
                textBox.SelectionColor = Color.FromArgb(26, 115, 232);
            }
        }

        /// <summary>
        /// Predicts card height from the data alone, using fixed section sizes plus 5 pixels. For
        /// example, a cover, a mark icon and buttons with no descriptions give 120 + 28 + 46 + 5 =
        /// 199.
        /// </summary>
        public static int MeasureHeight(ShareNormal mdata)
        {
            int height = 0;
            if (!UIUtils.IsNull(mdata.cover))
            {
                height += 120;
            }
            else if (!UIUtils.IsNull(mdata.title))
            {
                height += 22;
            }
            if (!UIUtils.IsNull(mdata.markIcon))
            {
                height += 28;
            }
            if (!UIUtils.IsNull(mdata.desc))
            {
                if (mdata.layout == 1)
                {
                    // The same pair formula as DrawContentList, plus its 5-pixel top margin.
                    height += 5;
                    height += (mdata.desc.Count / 2) * 57 - 1;
                }
                else
                {
                    // A fixed 10 pixels is added before the stacked items.
                    height += 10;
                    foreach (var item in mdata.desc)
                    {
                        if (item.type == 0)
                        {
                            //content => string
                            Font EBChatFont = new Font("微软雅黑", 15, FontStyle.Regular, GraphicsUnit.Pixel, 134);
                            var size = MeasureUtils.MeasureString(item.content, EBChatFont, 235);
                            height += Math.Min(size.Height + 2, 78);
                        }
                        else if (item.type == 1)
                        {
                            //content => 图片地址
                            height += 120;
                        }
                        else if (item.type == 2)
                        {
                            //表单 content => 表单内容
                            var list = JsonConvert.DeserializeObject<List<ShareForm>>(item.content.ToString());
                            // Matches the 4-row cap and 23-pixel rows of the form panel.
                            height += 23 * Math.Min(4, list.Count);
                        }
                    }
                }
            }
            if (!UIUtils.IsNull(mdata.appIcon))
            {
                height += 39;
            }
            if (!UIUtils.IsNull(mdata.btns))
            {
                height += 46;
            }
            return height + 5;
        }

        /// <summary>
        /// Registers UpdateNotifyBubble for Update_Notify_Bubble messages carrying a ShareBtn; the
        /// first such message or disposal removes the registration.
        /// </summary>
        public void OpenOaDetail(string appovalId)
        {
            Messenger.Default.Register<ShareBtn>(this, MessageActions.Update_Notify_Bubble, UpdateNotifyBubble);
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Unregisters so that Messenger keeps no handler for a disposed bubble.
            Messenger.Default.Unregister(this);
        }
    }
}
