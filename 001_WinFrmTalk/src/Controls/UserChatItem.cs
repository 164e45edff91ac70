/*
 * Builds the on-screen view of one chat message inside a WinForms user control. The designer
 * supplies the name, time and avatar, and AddToPannel adds a body control chosen by the message
 * type. It sets the control's width to crlWidth and its height to a value that depends on the
 * type, then wires left-click actions such as opening a link, file or map or playing voice. For
 * most bodies it also attaches a Copy/Forward/Collect context menu through BindMenuItemList. That
 * menu calls back into CopyData and ForwardMessage, and MouseDown runs ClickSelectItem to record
 * which body control was pressed, so the message object stored in each control's Tag is the state
 * these paths share.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using WinFrmTalk.BubbleLayout;
using WinFrmTalk.Dictionarys;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;
using WinFrmTalk.Properties;
using WinFrmTalk.View;

namespace WinFrmTalk.Controls
{
    public partial class UserChatItem : UserControl
    {
		/// <summary>
		/// Anchor for placing the voice player window; when it is null, PlayVoice prepares the
		/// player but never shows it.
		/// </summary>
		public Control VideoPoint;
		private ImageViewxVideo pictureBoxVideo;

		/// <summary>
		/// The current text body: replaced when a Text message is built and reassigned by
		/// ClickSelectItem when a text body is pressed.
		/// </summary>
		private RichTextBoxLinks.RichTextBoxEx richText = new RichTextBoxLinks.RichTextBoxEx();
		/// <summary>
		/// Replaced by AddToPannel for Image messages and by ClickSelectItem on MouseDown over an
		/// image body.
		/// </summary>
		public PictureBoxEx pictureBoxImage = new PictureBoxEx();
		/// <summary>
		/// Assigned only by ClickSelectItem for File messages; AddToPannel builds its file body in
		/// a local variable instead.
		/// </summary>
		private UserFileLeft panel_file = new UserFileLeft();
		private Panel pnlReplay = new Panel();

		/// <summary>
		/// Holds the menu from the most recent BindMenuItemList call; each call replaces it with a
		/// new menu.
		/// </summary>
		public ContextMenu cm;

        public UserChatItem()
        {
            InitializeComponent();

			// Re-raises header clicks as this control's own Click and MouseClick, so a handler on
			// the whole item also fires when the name, time or avatar is clicked.
			this.lblName.Click += this.Parent_Click;
			this.lblDateTime.Click += this.Parent_Click;
			this.pboxHead.Click += this.Parent_Click;
			this.lblName.MouseClick += this.Parent_MouseClick;
			this.lblDateTime.MouseClick += this.Parent_MouseClick;
			this.pboxHead.MouseClick += this.Parent_MouseClick;
		}

		/// <summary>
		/// Write-only: the label gets the value cut down with an ellipsis to fit 150 pixels in the
		/// label's font.
		/// </summary>
		public string fileName
		{
			set
			{
				this.lblName.Text = EQControlManager.StrAddEllipsis(value, this.lblName.Font, 150);
			}
		}

		public string Time
		{
			get
			{
				return this.lblDateTime.Text;
			}
			set
			{
				this.lblDateTime.Text = value;
			}
		}

		public PictureBox GetInco()
		{
			return this.pboxHead;
		}

		private void Parent_Click(object sender, EventArgs e)
		{
			this.OnClick(e);
		}

		private void Parent_MouseClick(object sender, MouseEventArgs e)
		{
			this.OnMouseClick(e);
		}

		/// <summary>
		/// Adds the body for the message's type below the header and sets this control's size.
		/// Every branch sets the width to crlWidth, but the height is fixed per type except for
		/// Text and Reply, which size to their content. The message itself is stored in the Tag of
		/// the Text, File, Image, Gif, Video and Reply-content controls so later handlers can
		/// recover it. Types without a case fall through to CreateDefaultView.
		/// </summary>
		public void AddToPannel(MessageObject message, int crlWidth)
        {
			switch (message.type)
			{
				case kWCMessageType.Text:
					{
						this.richText = new RichTextBoxLinks.RichTextBoxEx();
						// CopyData later finds this box with Controls[messageId], so the name must
						// stay equal to the message id.
						this.richText.Name = message.messageId;
						this.richText.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
						this.richText.Font = Applicate.myFont;
						this.richText.Location = new Point(this.lblName.Location.X, this.lblName.Location.Y + this.lblName.Height + 5);
						this.richText.BorderStyle = BorderStyle.None;
						this.richText.ScrollBars = RichTextBoxScrollBars.None;
						this.richText.ReadOnly = true;
						this.richText.BackColor = Color.WhiteSmoke;
						this.richText.Multiline = true;
						// A maximum height of 0 leaves the height unconstrained, while the width
						// stops at the space right of the name label.
						this.richText.MaximumSize = new Size(crlWidth - this.richText.Location.X, 0);
						this.richText.BringToFront();
						this.richText.Text = message.content;
						this.richText.Tag = message;
						this.richText.SetReadMode();
						this.richText.DetectUrls = true;

						RtfEmojiDictionary.Instance.Text2RtfEmojiSmoke(richText, message.content);

						// Each clicked link opens a new browser window with that link as the
						// address; the copied message only carries the link text.
						this.richText.LinkClicked += new LinkClickedEventHandler(delegate (object sender, LinkClickedEventArgs e)
						{
							var newMessage = message.CopyMessage();

							newMessage.content = e.LinkText;

							FrmBrowser browser = new FrmBrowser() { Text = "浏览器" };
							browser.OpenUrl(newMessage.content, false);

						});

						// Bubble size is zeroed before each measurement, and only the values left
						// after the second call, measured against crlWidth - 60, are used for the
						// box size below.
						message.BubbleWidth = 0;
						message.BubbleHeight = 0;

						EQControlManager.CalculateWidthAndHeight_Text(message, false, crlWidth - 57);

						message.BubbleWidth = 0;
						message.BubbleHeight = 0;

						EQControlManager.CalculateWidthAndHeight_Text(message, false, crlWidth - 60);


						// Read-and-delete messages get a fixed width of 220 and, further down, no
						// context menu.
						if (message.isReadDel == 1)
						{
							this.richText.Size = new Size(220, message.BubbleHeight);
						}
						else
						{
							this.richText.Size = new Size(message.BubbleWidth, message.BubbleHeight);
						}

						// 55 pixels cover the header and margins; e.g. a 40-pixel-high text box
						// gives an item height of 95.
						this.Size = new Size(crlWidth, this.richText.Height + 55);

						this.Controls.Add(this.richText);

						if (message.isReadDel != 1)
						{
							this.BindMenuItemList(this.richText, message);
						}

						break;
					}
				case kWCMessageType.File:
				case kWCMessageType.RoomFileUpload:
					var fileCtl = new UserFileLeft();
					var fileName = FileUtils.GetFileName(message.fileName);
					fileCtl.lab_fileName.Text = fileName;
					// Room uploads show a fixed label instead of a size, since only ordinary files
					// use fileSize here.
					fileCtl.lab_fileSize.Text = message.type == kWCMessageType.RoomFileUpload ? "群文件" : UIUtils.FromatFileSize(message.fileSize);

					fileCtl.Cursor = Cursors.Hand;

					fileCtl.Location = new Point(55, 40);
					fileCtl.Size = new Size(crlWidth - 80, 60);
					fileCtl.BringToFront();
					fileCtl.Tag = message;

					// Click handlers go on every child and every grandchild of the file control,
					// because clicks on inner labels do not reach the parent; controls nested
					// deeper get none.
					foreach (Control item in fileCtl.Controls)
					{
						item.MouseClick += new MouseEventHandler(delegate (object sender, MouseEventArgs e)
						{
							if (e.Button == MouseButtons.Left)
							{
								if (message.type == kWCMessageType.RoomFileUpload)
								{
									// Room uploads are opened through the group's record, looked
									// up from the chat jid, instead of from a local path.
									EQFileControl.RoomFileUploadClick(new Friend() { UserId = message.ChatJid }.GetFdByUserId(), message);
								}
								else
								{
									string filePath = message.fileName;

									OpenFile(filePath, message);
								}

							}
						});

						if (item.Controls.Count > 0)
						{
							foreach (Control control in item.Controls)
							{
								control.MouseClick += new MouseEventHandler(delegate (object sender, MouseEventArgs e)
								{
									if (e.Button == MouseButtons.Left)
									{
										if (message.type == kWCMessageType.RoomFileUpload)
										{
											EQFileControl.RoomFileUploadClick(new Friend() { UserId = message.ChatJid }.GetFdByUserId(), message);
										}
										else
										{
											string filePath = message.fileName;

											OpenFile(filePath, message);

										}
									}
								});
							}
						}
					}

					this.Controls.Add(fileCtl);
					// Fixed height 117: 40 for the header, 53 for the file box and 24 of margin.
					this.Size = new Size(crlWidth, 40 + 53 + 24);
					BindMenuItemList(fileCtl, message);

					break;
				case kWCMessageType.Image:

					this.Size = new Size(crlWidth, 40 + 120 + 15);

					this.pictureBoxImage = new PictureBoxEx();

					this.pictureBoxImage.Location = new Point(this.lblName.Location.X, this.lblName.Location.Y + this.lblName.Height + 5);

					this.pictureBoxImage.Size = new Size(120, 120);

					this.pictureBoxImage.ShowBorder = true;

					// A local file is used when present; otherwise the image is fetched from the
					// URL in content.
					if (File.Exists(message.fileName))
					{
						this.pictureBoxImage.SizeMode = PictureBoxSizeMode.Zoom;

						// The image is clipped to the 120×120 box and re-encoded into memory so
						// the source image can be disposed, which releases the file handle
						// Image.FromFile keeps. The memory stream stays open because an Image read
						// from a stream needs that stream for its lifetime.
						Image img = Image.FromFile(message.fileName);

						Bitmap bitmap = EQControlManager.ClipImage(img, this.pictureBoxImage.Width, this.pictureBoxImage.Height);

						string extension = FileUtils.GetFileExtension(message.fileName);

						MemoryStream stream = new MemoryStream();

						// Only an extension equal to ".png" keeps PNG; any other value, including
						// ".gif", is written as JPEG.
						bitmap.Save(stream, string.Equals(extension, ".png") ? ImageFormat.Png : ImageFormat.Jpeg);

						this.pictureBoxImage.Image = Image.FromStream(stream);

						img.Dispose();

						bitmap.Dispose();
					}
					else
					{

						// The loader callback repeats the local-file path using the downloaded
						// file it was given.
						ImageLoader.Instance.Load(message.content).NoCache().Into(delegate (Bitmap bitmap, string path)
						{
							if (!BitmapUtils.IsNull(bitmap))
							{
								this.pictureBoxImage.SizeMode = PictureBoxSizeMode.Zoom;

								Image img = Image.FromFile(path);

								Bitmap newBitmap = EQControlManager.ClipImage(img, this.pictureBoxImage.Width, this.pictureBoxImage.Height);

								string extension = FileUtils.GetFileExtension(path);

								MemoryStream stream = new MemoryStream();

								newBitmap.Save(stream, string.Equals(extension, ".png") ? ImageFormat.Png : ImageFormat.Jpeg);

								this.pictureBoxImage.Image = Image.FromStream(stream);

								img.Dispose();

								newBitmap.Dispose();
							}
						});
					}

					this.pictureBoxImage.Dock = DockStyle.None;
					this.pictureBoxImage.Name = message.messageId;
					this.pictureBoxImage.Tag = message;
					this.pictureBoxImage.Cursor = Cursors.Hand;
					this.Controls.Add(this.pictureBoxImage);
					this.BindMenuItemList(this.pictureBoxImage, message);

					break;
				case kWCMessageType.Gif:
					{
						this.Size = new Size(crlWidth, 40 + 120 + 15);
						PictureBox gif_picture = new PictureBox();
						gif_picture.Location = new Point(lblName.Location.X, lblName.Location.Y + lblName.Height + 5);
						gif_picture.Size = new Size(120, 120);
						gif_picture.SizeMode = PictureBoxSizeMode.Zoom;

						// Content containing "http" is treated as a URL and downloaded; anything
						// else is taken as a file name inside the local GIF folder.
						if (message.content.Contains("http"))
						{
							ImageLoader.Instance.Load(message.content).NoCache().Into(delegate (Bitmap bitmap, string path)
							{
								if (!BitmapUtils.IsNull(bitmap))
								{
									gif_picture.SizeMode = PictureBoxSizeMode.Zoom;

									Image img = Image.FromFile(path);

									MemoryStream stream = new MemoryStream();

									// Re-saved as GIF into memory, then disposed, so the
									// downloaded file is not held open.
									img.Save(stream, ImageFormat.Gif);

									gif_picture.Image = Image.FromStream(stream);

									img.Dispose();

								}
							});
						}
						else
						{
							ImageLoader.Instance.Load(AppDirectory.GifFolderPath + message.content).NoCache().Into(gif_picture);
						}

						gif_picture.SizeMode = PictureBoxSizeMode.Zoom;
						gif_picture.Dock = DockStyle.None;
						gif_picture.Name = message.messageId;
						gif_picture.Tag = message;

						this.Controls.Add(gif_picture);
						this.BindMenuItemList(gif_picture, message);
					}
					break;
				case kWCMessageType.Video:
					{
						this.Size = new Size(crlWidth, 40 + 120 + 15);
						this.pictureBoxVideo = new ImageViewxVideo();
						this.pictureBoxVideo.Location = new Point(this.lblName.Location.X, this.lblName.Location.Y + this.lblName.Height + 5);
						this.pictureBoxVideo.Size = new Size(130, 130);
						this.pictureBoxVideo.Tag = message;

						// The thumbnail is filled in by the thumbnail loader rather than here.
						ThubImageLoader.Instance.LoadImage(message, this.pictureBoxVideo);

						this.Controls.Add(this.pictureBoxVideo);
						this.BindMenuItemList(this.pictureBoxVideo, message);
						break;
					}
				case kWCMessageType.Location:
					{
						this.Size = new Size(crlWidth, 40 + 110);

						var panel = new Panel();
						panel.Cursor = Cursors.Hand;
						panel.Location = new Point(this.lblName.Location.X, this.lblName.Location.Y + this.lblName.Height + 5);
						// The panel's Tag is the message id string, not the message, and this body
						// gets no context menu.
						panel.Tag = message.messageId;

						PictureBox pic_image = new PictureBox();
						pic_image.Size = new Size(196, 70);
						pic_image.Location = new Point(1, 1);
						pic_image.SizeMode = PictureBoxSizeMode.StretchImage;
						pic_image.Dock = DockStyle.Top;

						ImageLoader.Instance.Load(message.content).NoCache().Into(
						   delegate (Bitmap bitmap, string path)
						   {
							   if (!BitmapUtils.IsNull(bitmap))
							   {
								   pic_image.BackgroundImageLayout = ImageLayout.Zoom;
								   // The map snapshot is clipped to the 196×70 picture and used as
								   // its background image.
								   pic_image.BackgroundImage = EQControlManager.ClipImage(bitmap, pic_image.Width, pic_image.Height, true);
							   }
						   }
					   );

						panel.Controls.Add(pic_image);

						var label_info = new Label();

						label_info.BackColor = Color.White;
						// The caption under the map shows the message's objectId.
						label_info.Text = message.objectId;
						label_info.TextAlign = ContentAlignment.MiddleCenter;
						label_info.AutoSize = false;
						label_info.Size = new Size(200, 22);
						label_info.Location = new Point(1, 71);

						panel.Controls.Add(label_info);

						// With a 70-pixel picture and a 22-pixel caption the panel is 200×92,
						// inside an item 150 high.
						panel.Size = new Size(200, pic_image.Height + label_info.Height);

						this.Controls.Add(panel);

						pic_image.MouseClick += new MouseEventHandler(delegate (object sender, MouseEventArgs e)
						{
							if (e.Button == MouseButtons.Left)
							{
								FrmBrowser browser = new FrmBrowser() { Text = "地图" };

								browser.OpenMap(message);
							}
						});

						break;
					}
				case kWCMessageType.History:
					{
						// History items show only a fixed label; no click action or menu is wired
						// here.
						this.Size = new Size(crlWidth, 40 + 26 + 15);

						var label = new Label();

						label.Font = Applicate.myFont;
						label.AutoSize = false;
						label.Size = new Size(150, 26);
						label.Location = new Point(this.lblName.Location.X, 40);
						label.Text = LanguageXmlUtils.GetValue("History", "[聊天记录]");
						this.Controls.Add(label);
						label.Cursor = Cursors.Hand;

						break;
					}
				case kWCMessageType.Voice:
					{
						this.Size = new Size(crlWidth, 40 + 45 + 15);

						UserFileLeft voice = new UserFileLeft();

						voice.Cursor = Cursors.Hand;

						voice.lab_fileName.Text = LanguageXmlUtils.GetValue("Voice", "语音");

						// Length in seconds shown as minutes and seconds, e.g. timeLen 7 gives
						// "00:07".
						voice.lab_fileSize.Text = "00:" + message.timeLen.ToString().PadLeft(2, '0');
						voice.Location = new Point(this.lblName.Location.X, this.lblName.Location.Y + this.lblName.Height + 5);

						// The whole item's Tag is set to the voice label text, not to the message.
						this.Tag = voice.lab_fileName.Text;
						this.Controls.Add(voice);


						// As with files, clicks are hooked on children and grandchildren so any
						// part of the voice box starts playback.
						foreach (Control item in voice.Controls)
						{
							item.MouseClick += new MouseEventHandler(delegate (object sender, MouseEventArgs e)
							{
								if (e.Button == MouseButtons.Left)
								{
									this.PlayVoice(message);

								}
							});

							if (item.Controls.Count > 0)
							{
								foreach (Control btn in item.Controls)
								{
									btn.MouseClick += new MouseEventHandler(delegate (object sender, MouseEventArgs e)
									{
										if (e.Button == MouseButtons.Left)
										{
											this.PlayVoice(message);

										}
									});
								}
							}
						}

						break;
					}
				case kWCMessageType.Reply:
					{
						RichTextBoxLinks.RichTextBoxEx msg_replay = BubbleUtils.CreateTextControl(Color.WhiteSmoke);

						// objectId holds the quoted message as JSON; it is decrypted first if its
						// isEncrypt flag is 1 so its text can be shown.
						var msg = JsonConvert.DeserializeObject<MessageObject>(message.objectId);

						if (msg.isEncrypt == 1)
						{
							SkSSLUtils.DecryptMessage_3DES(msg);
						}

						var from_content = EQControlManager.ChangeContentByType(msg);
						// A quoted withdrawn message shows only its converted text; any other type
						// is prefixed with the sender's name.
						var textMsg = msg.type == kWCMessageType.Withdraw ? from_content : msg.fromUserName + ": " + from_content;

						var strRtfMsg = BubbleUtils.CheckTextExistEmojiRtf(textMsg, Color.WhiteSmoke);

						// Measured against a 380-pixel width limit, passing the RTF form so emoji
						// size is taken into account.
						msg_replay.Size = MeasureUtils.MeasureString(textMsg, msg_replay.Font, 380, strRtfMsg);

						// If emoji conversion returned nothing the plain text is used; otherwise
						// the RTF with emoji images.
						if (UIUtils.IsNull(strRtfMsg))
						{
							msg_replay.Text = textMsg;
						}
						else
						{
							msg_replay.Rtf = strRtfMsg;
						}

						msg_replay.ForeColor = Color.Gray;
						msg_replay.Location = new Point(5, 0);
						msg_replay.Tag = from_content;
						msg_replay.SetReadMode();
						msg_replay.BringToFront();

						// Ctrl+C on either box copies the full quoted or reply text, not the
						// selection; see PrecopyToHandle.
						msg_replay.KeyDown += new KeyEventHandler(delegate (object sender, KeyEventArgs e)
						{
							PrecopyToHandle(sender, e, from_content);
						});


						RichTextBoxLinks.RichTextBoxEx msg_content_replay = BubbleUtils.CreateTextControl(Color.WhiteSmoke);

						textMsg = message.content;

						strRtfMsg = BubbleUtils.CheckTextExistEmojiRtf(textMsg, Color.WhiteSmoke);

						// The reply text is measured with the quote box's font.
						msg_content_replay.Size = MeasureUtils.MeasureString(textMsg, msg_replay.Font, 380, strRtfMsg);

						if (UIUtils.IsNull(strRtfMsg))
						{
							msg_content_replay.Text = textMsg;
						}
						else
						{
							msg_content_replay.Rtf = strRtfMsg;
						}

						msg_content_replay.WordWrap = true;

						msg_content_replay.ReadOnly = true;

						msg_content_replay.BringToFront();

						msg_content_replay.KeyDown += new KeyEventHandler(delegate (object sender, KeyEventArgs e)
						{
							PrecopyToHandle(sender, e, message.content);
						});

						msg_content_replay.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
						// The reply text starts 11 pixels below the quote; the 1-pixel separator
						// line sits 5 pixels below it.
						msg_content_replay.Location = new Point(5, msg_replay.Height + 11);
						msg_content_replay.Tag = message;
						msg_content_replay.DetectUrls = true;

						var pl_replay = new Panel();

						pl_replay.Controls.Add(msg_replay);
						pl_replay.Controls.Add(msg_content_replay);

						var label = new Label();

						label.BackColor = Color.FromArgb(220, 220, 220);

						label.Location = new Point(0, msg_replay.Height + 5);
						label.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
						label.Size = new Size(message.BubbleWidth, 1);

						pl_replay.Location = new Point(this.lblName.Location.X, this.lblName.Location.Y + this.lblName.Height + 5);
						// The panel and separator take their size from BubbleWidth and
						// BubbleHeight as they already stand on the message; this case does not
						// compute them.
						pl_replay.Size = new Size(message.BubbleWidth, message.BubbleHeight);
						pl_replay.BackColor = Color.WhiteSmoke;
						pl_replay.Controls.Add(label);

						this.Controls.Add(pl_replay);

						// The item height follows the panel: header 40 plus 10 of margin, e.g. a
						// 60-pixel panel gives 110.
						this.Size = new Size(crlWidth, pl_replay.Height + 40 + 10);

						// The panel's Tag is never set, so ClickSelectItem returns early for
						// presses on it.
						BindMenuItemList(pl_replay, message);

						break;
					}
				case kWCMessageType.RedPacket:
					{
						// Red packets and transfers get fixed 117 and 120 pixel heights and no
						// context menu.
						this.Size = new Size(crlWidth, 40 + 67 + 10);

						var readpaper = new UserReadPaper();

						readpaper.Size = new Size(200, 67);
						readpaper.isRedpaper = true;
						readpaper.MyMessage = message;
						readpaper.Location = new Point(this.lblName.Location.X, this.lblName.Location.Y + this.lblName.Height + 5);

						this.Controls.Add(readpaper);

						break;
					}
				case kWCMessageType.TRANSFER:
					{
						//转帐
						this.Size = new Size(crlWidth, 40 + 70 + 10);
						var useaccounts = new Useaccounts();
						useaccounts.Size = new Size(200, 70);
						useaccounts.Tag = message.messageId;

						useaccounts.money = "￥" + message.content;
						useaccounts.titletext = "来自" + message.fromUserName + "的转账";
						useaccounts.panel_file.BackgroundImage = Resources.oronge;

						useaccounts.Location = new Point(this.lblName.Location.X, this.lblName.Location.Y + this.lblName.Height + 5);

						this.Controls.Add(useaccounts);
						break;
					}
				default:
					{
						this.CreateDefaultView(message, crlWidth);
						break;
					}
			}
		}

		/// <summary>
		/// Fallback for unhandled types: an 80-pixel item with a one-line tip text under the name.
		/// </summary>
		private void CreateDefaultView(MessageObject message, int width)
		{
			this.Size = new Size(width, 80);

			var label = new LabelEx();

			label.AutoSize = true;
			label.Font = Applicate.myFont;
			label.Text = ToMessageTipText(message);
			label.Location = new Point(this.lblName.Location.X, this.lblName.Location.Y + this.lblName.Height + 5);
			this.Controls.Add(label);
		}

		/// <summary>
		/// Maps the remaining message types to a short bracketed tip; an unmapped type shows its
		/// enum member name.
		/// </summary>
		public string ToMessageTipText(MessageObject message)
		{
			switch (message.type)
			{
				case kWCMessageType.AudioChatCancel:
					{
						return "[取消了语音通话]";
					}
				case kWCMessageType.MeetingGroupShare:
					{
						return "[群会议邀请]";
					}
				case kWCMessageType.LiveShare:
					{
						return "[直播分享]";
					}
				case kWCMessageType.RoomVerityConfirm:
					{
						return "[群组邀请]";
					}
				case kWCMessageType.PokeMessage:
					{
						return "[戳一戳]";
					}
				case kWCMessageType.Type_Dice:
				case kWCMessageType.Type_Rps:
					{
						return "[表情]";
					}
				case kWCMessageType.InformationShare:
					{
						return "[社交圈]";
					}
				case kWCMessageType.WeGameShare:
					{
						return "[小游戏分享]";
					}
				case kWCMessageType.RoomNotice:
				case kWCMessageType.RoomNoticeEdit:
					{
						return "[群公告]";
					}
				case kWCMessageType.Link:
					{
						return "[链接]";
					}
				case kWCMessageType.Card:
					{
						return "[名片]";
					}
				case kWCMessageType.ImageTextSingle:
					{
						return "[单条图文]";
					}
				case kWCMessageType.ImageTextMany:
					{
						return "[多条图文]";
					}
				case kWCMessageType.TYPE_SECURE_LOST_KEY:
					{
						return "[请求群组通信密钥]";
					}
				default:
					{
						return message.type.ToString();
					}
			}
		}

		/// <summary>
		/// Only one player window is kept: an existing one is stopped and closed before a new one
		/// is made. If no playback device is found, a tip is shown and nothing plays.
		/// </summary>
		private void PlayVoice(MessageObject message)
		{
			var window = Applicate.GetWindow<FrmvoiceTest>();

			if (window != null)
			{
				//播放窗口关闭后停止音频播放
				window.StopPlay();

				window.Close();
			}

			window = new FrmvoiceTest();

			if (!window.GetDevicde())
			{
				HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("no_playback_device_found", "未发现播放设备"));

				return;
			}

			// The player receives a fresh message carrying just the content, file name, size and
			// length.
			window.userVoiceplayer1.VidoShowList(
						new MessageObject()
						{
							content = message.content,
							fileName = message.fileName,
							fileSize = message.fileSize,
							timeLen = Convert.ToInt32(message.timeLen)
						}
					);
			if (VideoPoint != null)
			{
				// VideoPoint's own Location is converted to screen coordinates and then shifted
				// back by it. E.g. with Location (10,30) and the control's client origin at screen
				// (200,300), PointToScreen gives (210,330) and the window goes to (200,310).
				var newLoc = VideoPoint.PointToScreen(VideoPoint.Location);
				window.Location = new Point(newLoc.X - VideoPoint.Location.X, newLoc.Y - 20);
				window.SetAutoClose();
				window.BringToFront();
				window.Show();

			}

		}

		/// <summary>
		/// Gives the control a new Copy/Forward/Collect menu bound to this message, replacing the
		/// cm field. It also hooks MouseDown so pressing the control records it as the current body
		/// for its message type.
		/// </summary>
		public void BindMenuItemList(Control item, MessageObject message)
		{
			var menuCopy = new MenuItem(
							LanguageXmlUtils.GetValue("copy", "复制"),
							new EventHandler(delegate (object sen, EventArgs eve)
							{
								this.CopyData(message);
								HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("copy_succeeded", "复制成功"));
							})
						);

			var menuForward = new MenuItem(
							LanguageXmlUtils.GetValue("forward", "转发"),
							new EventHandler(delegate (object sen, EventArgs eve)
							{
								// Clears the cached bubble size on the shared message object
								// before it is forwarded.
								message.BubbleWidth = 0;
								message.BubbleHeight = 0;
								this.ForwardMessage(message);

							})
						);

			var menuCollect = new MenuItem(
							LanguageXmlUtils.GetValue("collect", "收藏"),
							new EventHandler(delegate (object sen, EventArgs eve)
							{
								CollectUtils.CollectMessage(message);
							})
						);

			this.cm = new ContextMenu();

			this.cm.MenuItems.Add(menuCopy);
			this.cm.MenuItems.Add(menuForward);
			this.cm.MenuItems.Add(menuCollect);

			item.ContextMenu = cm;

			item.MouseDown += new MouseEventHandler(ClickSelectItem);
		}

		/// <summary>
		/// Puts the message on the clipboard in a form suited to its type; a null message or any
		/// type without a case does nothing.
		/// </summary>
		private void CopyData(MessageObject msg)
		{
			if (msg == null)
			{
				return;
			}

			switch (msg.type)
			{
				case kWCMessageType.Image:
					{
						// GIF images are copied as a file from the image folder so the animation
						// is kept; other images are copied as bitmap data.
						if (FileUtils.IsGif(msg.content))
						{
							var fileName = FileUtils.GetFileName(msg.content);

							var path = AppDirectory.ImageFolderPath + fileName;

							if (File.Exists(path))
							{
								Clipboard.SetFileDropList(new StringCollection() { path });
							}
						}
						else
						{

							Image img = null;

							if (File.Exists(msg.fileName))
							{
								img = Image.FromFile(msg.fileName);
							}
							else
							{
								var fileName = FileUtils.GetFileName(msg.content);

								var path = AppDirectory.ImageFolderPath + fileName;

								if (File.Exists(path))
								{
									img = Image.FromFile(path);
								}
							}

							if (!BitmapUtils.IsNull(img))
							{
								Clipboard.Clear();

								// Copies the image so it stays on the clipboard after the program
								// exits, retrying 3 times 200 ms apart if the clipboard is busy.
								Clipboard.SetDataObject(img, true, 3, 200);
							}

						}
						break;
					}
				case kWCMessageType.Text:
					{
						Clipboard.Clear();

						// Finds the text box by message id and copies its current selection
						// through ClipboardUtils.
						var richText = this.Controls[msg.messageId] as RichTextBox;

						ClipboardUtils.CopyMessage(msg, richText.SelectedText);

						break;
					}
				case kWCMessageType.Reply:
					Clipboard.Clear();
					Clipboard.SetText(msg.content);
					break;
				case kWCMessageType.File:
					{
						// A file with an objectId is treated as encrypted and is not copied.
						if (msg.objectId != null)
						{
							HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("encrypted_files_cannot_be_copied", "加密文件不可复制"));
						}
						else
						{
							var filePath = msg.fileName;

							if (!File.Exists(filePath))
							{
								// When the stored path is missing, the file is looked for in the
								// download folder under the name taken from content.
								filePath = AppDirectory.FileFolderPath + FileUtils.GetFileName(FileUtils.GetFileName(msg.content));

								if (!File.Exists(filePath))
								{
									filePath = AppDirectory.FileFolderPath + FileUtils.GetFileName(FileUtils.GetFileName(msg.content));

									if (!File.Exists(filePath))
									{
										HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("not_exist_cannot_be_copied", "文件不存在，无法复制"));
										return;
									}
								}

								Clipboard.SetFileDropList(new StringCollection() { filePath });
							}
							else
							{
								Clipboard.SetFileDropList(new StringCollection() { filePath });
							}
						}

						break;
					}
				case kWCMessageType.Video:
					{
						var filePath = msg.fileName;

						if (!File.Exists(filePath))
						{
							filePath = AppDirectory.VideoFolderPath + FileUtils.GetFileName(msg.content);

							if (!File.Exists(filePath))
							{
								HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("not_exist_cannot_be_copied", "文件不存在，无法复制"));
							}
						}

						var collection = new StringCollection();
						collection.Add(filePath);

						Clipboard.Clear();
						Clipboard.SetFileDropList(collection);
						break;
					}
			}
		}

		/// <summary>
		/// Only one friend selector may be open: if one exists it is brought forward with a tip and
		/// nothing is sent.
		/// </summary>
		private void ForwardMessage(MessageObject message)
		{
			var window = Applicate.GetWindow<FrmFriendSelect>();

			if (window != null)
			{
				window.Show();
				window.BringToFront();
				Applicate.GetWindow<FrmMain>().ShowTipBox("当前已有好友选择器正在使用，请关闭后再尝试");
				return;
			}

			window = new FrmFriendSelect();

			// After the user confirms, the picker is closed and the message is sent to each
			// selected friend for which EnableForward returns false. If that friend's chat is the
			// one currently open, the sent copy is also published on "update_normal_message".
			window.LoadFriendsData(1, "");

			window.AddConfrmListener(delegate (Dictionary<string, Friend> dic)
			{
				HttpUtils.Instance.PopView(window);

				foreach (var dis in dic)
				{
					if (!CollectUtils.EnableForward(dis.Value))
					{
						var _message = ChatMessageManager.SendForwardMessage(dis.Value, message);

						if (Applicate.IsChatFriend(dis.Value.UserId))
						{
							Messenger.Default.Send(_message, "update_normal_message");
						}
					}
				}
			});
		}

		/// <summary>
		/// MouseDown handler: stores the pressed control in the field for its message type.
		/// Controls whose Tag is not a MessageObject are ignored.
		/// </summary>
		private void ClickSelectItem(object sender, EventArgs e)
		{
			var msg = (sender as Control).Tag as MessageObject;

			if (msg == null)
			{
				return;
			}

			switch (msg.type)
			{
				case kWCMessageType.Image:
					this.pictureBoxImage = sender as PictureBoxEx;
					break;
				case kWCMessageType.Text:
					this.richText = sender as RichTextBoxLinks.RichTextBoxEx;
					break;
				case kWCMessageType.Video:
					this.pictureBoxVideo = sender as ImageViewxVideo;
					break;
				case kWCMessageType.File:
					this.panel_file = sender as UserFileLeft;
					break;
				case kWCMessageType.Reply:
					this.richText = sender as RichTextBoxLinks.RichTextBoxEx;
					break;
			}
		}

		/// <summary>
		/// Opens the file at its stored path, or from the download folder by the name in content
		/// when that path is missing. A message with a non-empty objectId whose id is not in
		/// Applicate.Filepwds needs the password dialog first, and the file opens only when the
		/// dialog returns OK. If no file is found, nothing happens.
		/// </summary>
		private void OpenFile(string filePath, MessageObject message)
		{
			if (!File.Exists(filePath))
			{
				if (!UIUtils.IsNull(message.objectId) && !Applicate.Filepwds.Contains(message.messageId))
				{
					this.OpenPwdFile(filePath, message);
				}
				else
				{
					var fileName = "";

					fileName = FileUtils.GetFileName(message.content);

					filePath = AppDirectory.FileFolderPath + fileName;

					if (File.Exists(filePath))
					{
						Help.ChatClick.OpenFile(filePath);
					}
				}
			}
			else
			{
				if (!UIUtils.IsNull(message.objectId) && !Applicate.Filepwds.Contains(message.messageId))
				{
					var window = new FrmOpenPwdFile()
					{
						filepwd = message.objectId,
						messageid = message.messageId
					};

					window.ShowDialog();

					if (window.DialogResult == DialogResult.OK)
					{
						Help.ChatClick.OpenFile(filePath);
					}

				}
				else
				{
					Help.ChatClick.OpenFile(filePath);
				}
			}
		}

		/// <summary>
		/// Password path for a missing stored file: after OK, only the copy in the download folder
		/// is tried.
		/// </summary>
		private void OpenPwdFile(string filePath, MessageObject message)
		{
			var window = new FrmOpenPwdFile();

			window.filepwd = message.objectId;
			window.messageid = message.messageId;
			window.ShowDialog();

			if (window.DialogResult == DialogResult.OK)
			{
				var fileName = "";

				fileName = FileUtils.GetFileName(message.content);

				filePath = AppDirectory.FileFolderPath + fileName;

				if (File.Exists(filePath))
				{
					Help.ChatClick.OpenFile(filePath);
				}
			}
		}

		/// <summary>
		/// On Ctrl+C in a RichTextBoxEx, replaces the clipboard with the given content, whatever is
		/// selected; other keys and other senders are ignored.
		/// </summary>
		public static void PrecopyToHandle(object sender, System.Windows.Forms.KeyEventArgs e, string content)
		{
			if (sender is RichTextBoxLinks.RichTextBoxEx)
			{
				if (e.Control && e.KeyCode == Keys.C)
				{
					Clipboard.Clear();
					Clipboard.SetText(content);
				}
			}

		}
	}
}
