/*
 * Fills a share card for a post with a title, a source label, an optional icon and a tip line that
 * starts hidden. SetData branches on info.source. A value of 0 means a social post, whose icon
 * depends on info.type and whose title is the post text or the file name. Any other value means a
 * short video, whose title is built from the publisher name. Icons come through ImageLoader
 * callbacks, so picIcon can change after SetData returns. Changui restyles the title for voice,
 * video and file posts, and GetTips supplies the tip suffix.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WinFrmTalk.BubbleControl
{
    public partial class SocialShareLayout : UserControl
    {
        /// <summary>
        /// Each child of panInfo forwards MouseClick, so a click anywhere on the card reaches
        /// handlers attached to this control.
        /// </summary>
        public SocialShareLayout()
        {
            this.InitializeComponent();
            this.lblSource.MouseClick += new MouseEventHandler(this.Parent_MouseClick);
            this.lblTitle.MouseClick += new MouseEventHandler(this.Parent_MouseClick);
            this.picIcon.MouseClick += new MouseEventHandler(this.Parent_MouseClick);
            this.lab_lineSilver.MouseClick += new MouseEventHandler(this.Parent_MouseClick);
            this.lbltip.MouseClick += new MouseEventHandler(this.Parent_MouseClick);
        }

        //将事件传递给父级 Control_MouseDown不需处理
        private void Parent_MouseClick(object sender, MouseEventArgs e)
        {
            this.OnMouseClick(e);
        }

        /// <summary>
        /// info must not be null, because its fields are read directly.
        /// </summary>
        public void SetData(Model.InfoShareContent info)
        {
            #region SetData
            if (info.source == 0)
            {
                this.lblSource.Text = "社交圈";

                // Text posts hide the icon and widen the title by 50 px into that space, which
                // turns the designer width of 165 into 215.
                switch (info.type)// 0 文本 1 图片 2 语音 3 视频 4 文件
                {
                    case 0://文字
                        this.picIcon.Visible = false;
                        this.lblTitle.Width += 50;
                        break;
                    case 1:
                        // Picture posts load a thumbnail asynchronously, and a placeholder
                        // rectangle is shown on error.
                        ImageLoader.Instance.Load(info.image).NoCache().IsThum()
                            .Error(path =>
                            {
                                this.picIcon.Image = Properties.Resources.ic_black_rect;
                            })
                            .Into((image, path) =>
                            {
                                // For a ".gif" extension, the loader's image is disposed and
                                // replaced by one read from the file at path. The file is opened
                                // with FileShare.ReadWrite so that other handles to it are not
                                // blocked. The comparison is case-sensitive, so ".GIF" takes the
                                // else path.
                                if (FileUtils.GetFileExtension(info.image).Equals(".gif"))
                                {
                                    image.Dispose();
                                    Image gitImage = Image.FromStream(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                                    this.picIcon.Image = gitImage;
                                }
                                else
                                {
                                    this.picIcon.Image = image;
                                }
                            });
                        break;
                    case 2:
                        // Voice, video and file posts get a fixed type icon and the smaller gray
                        // title style from Changui.
                        Changui();
                        this.picIcon.Image = Properties.Resources.ic_flie_type_voice;
                        break;
                    case 3:
                        Changui();
                        this.picIcon.Image = Properties.Resources.ic_muc_flie_type_v;
                        break;
                    case 4:
                        Changui();
                        // fileType selects an icon for the values 0 to 8. Values 1 and 3 share the
                        // video icon, and unknown values get the generic icon.
                        switch (info.fileType)
                        {
                            case 0:
                                this.picIcon.Image = Properties.Resources.ic_muc_flie_type_y;
                                break;
                            case 1:
                                this.picIcon.Image = Properties.Resources.ic_muc_flie_type_v;
                                break;
                            case 2:
                                this.picIcon.Image = Properties.Resources.ic_muc_flie_type_w;
                                break;
                            case 3:
                                this.picIcon.Image = Properties.Resources.ic_muc_flie_type_v;
                                break;
                            case 4:
                                this.picIcon.Image = Properties.Resources.ic_muc_flie_type_p;
                                break;
                            case 5:
                                this.picIcon.Image = Properties.Resources.ic_muc_flie_type_f;
                                break;
                            case 6:
                                this.picIcon.Image = Properties.Resources.ic_muc_flie_type_t;
                                break;
                            case 7:
                                this.picIcon.Image = Properties.Resources.ic_muc_flie_type_a;
                                break;
                            case 8:
                                this.picIcon.Image = Properties.Resources.ic_muc_flie_type_z;
                                break;
                            default:
                                this.picIcon.Image = Properties.Resources.ic_muc_flie_type_what; ;
                                break;
                        }
                        break;
                }

                string text = string.Empty;
                // Post text is shortened to twice the label width minus 10 px, so a width of 165
                // gives 320 px. A file name used in place of missing text is not shortened.
                if (UIUtils.IsNull(info.text))
                {
                    text = info.fileName;
                }
                else
                {
                    text = EQControlManager.StrAddEllipsis(info.text, this.lblTitle.Font, this.lblTitle.Width * 2 - 10);
                }
                // When the text is empty, the title is hidden and lbltip is shown instead. This
                // check runs after Changui, so it overrides the visibility that Changui set.
                if (UIUtils.IsNull(text))
                {
                    this.lbltip.Visible = true;
                    this.lblTitle.Visible = false;
                }
                else
                {
                    this.lbltip.Visible = false;
                    this.lblTitle.Visible = true;
                }
                // lbltip is filled even when it is hidden: a prefix, then the publisher name, then
                // the suffix from GetTips.
                lbltip.Text = "来自" + info.publisherName + GetTips(info.type);
                this.lblTitle.Text = text;
            }
            else
            {
                //小视频.
                this.lblSource.Text = "视界";
                // When the video thumbnail arrives, it is passed through ClipImage at picIcon's 38
                // by 38 size.
                ImageLoader.Instance.Load(info.image).NoCache()
                    .IsThum()
                    .Into((image, path) =>
                    {
                        picIcon.Image = EQControlManager.ClipImage(image, picIcon.Width, picIcon.Height, true);
                    });
                //视频内容为博主的名字
                string name = EQControlManager.StrAddEllipsis(info.publisherName, this.lblTitle.Font, this.lblTitle.Width * 2 - 80);
                // The name was cut to twice the width minus 80 px (250 px at a width of 165),
                // which leaves room for the rest of the format string.
                this.lblTitle.Text = string.Format("#“{0}”的小视频", name);
            }

            #endregion
        }
        /// <summary>
        /// Switches the title to a 12 px regular gray font and shows lbltip. The Location
        /// assignment keeps the current position.
        /// </summary>
        private void Changui()
        {
            this.lbltip.Visible = true;
            this.lblTitle.Font = new Font("微软雅黑", 12, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblTitle.Location = new Point(this.lblTitle.Location.X, this.lblTitle.Location.Y);
            this.lblTitle.ForeColor = Color.Gray;
        }
        /// <summary>
        /// 获取tips
        /// </summary>
        /// <param name="type">动态类型，1 图片</param>
        /// <returns></returns>
        private string GetTips(int type)
        {
            // Type 1 gives the picture suffix, and every other type, including voice, video and
            // file, gives the generic post suffix.
            string tips = string.Empty;
            if (type == 1) tips = "的图片";
            else tips = "的动态";
            return tips;
        }
    }
}
