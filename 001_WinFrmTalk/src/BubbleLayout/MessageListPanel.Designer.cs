namespace WinFrmTalk.BubbleLayout
{
    partial class MessageListPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cmsMsgMenu = new CCWin.SkinControl.SkinContextMenuStrip();
            this.menuItem_Transcribe = new System.Windows.Forms.ToolStripMenuItem();
            this.separator_one = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.separator_two = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Recall = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Relay = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Collect = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_SaveCustomize = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_MultiSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Reply = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Translate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_AudioToText = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_ImageOcr = new System.Windows.Forms.ToolStripMenuItem();
            this.separator_three = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Download = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_SaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_SavePan = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_OpenFileFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.separator_four = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_CancelUpload = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Search = new System.Windows.Forms.ToolStripMenuItem();
            this.xListview = new TestListView.SuperListView();
            this.menuItem_modifyMeeting = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsMsgMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsMsgMenu
            // 
            this.cmsMsgMenu.Arrow = System.Drawing.Color.Black;
            this.cmsMsgMenu.Back = System.Drawing.Color.White;
            this.cmsMsgMenu.BackRadius = 1;
            this.cmsMsgMenu.Base = System.Drawing.Color.White;
            this.cmsMsgMenu.DropDownImageSeparator = System.Drawing.Color.FromArgb(197, 197, 197);
            this.cmsMsgMenu.DropShadowEnabled = false;
            this.cmsMsgMenu.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cmsMsgMenu.Fore = System.Drawing.Color.Black;
            this.cmsMsgMenu.HoverFore = System.Drawing.Color.Black;
            this.cmsMsgMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cmsMsgMenu.ItemAnamorphosis = false;
            this.cmsMsgMenu.ItemBorder = System.Drawing.Color.FromArgb(224, 224, 224);
            this.cmsMsgMenu.ItemBorderShow = false;
            this.cmsMsgMenu.ItemHover = System.Drawing.Color.FromArgb(224, 224, 224);
            this.cmsMsgMenu.ItemPressed = System.Drawing.Color.FromArgb(224, 224, 224);
            this.cmsMsgMenu.ItemRadius = 1;
            this.cmsMsgMenu.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.cmsMsgMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Transcribe,
            this.separator_one,
            this.menuItem_Copy,
            this.separator_two,
            this.menuItem_Recall,
            this.menuItem_Relay,
            this.menuItem_Collect,
            this.menuItem_SaveCustomize,
            this.menuItem_MultiSelect,
            this.menuItem_Reply,
            this.menuItem_Translate,
            this.menuItem_AudioToText,
            this.menuItem_ImageOcr,
            this.separator_three,
            this.menuItem_Download,
            this.menuItem_SaveAs,
            this.menuItem_SavePan,
            this.menuItem_modifyMeeting,
            this.menuItem_OpenFileFolder,
            this.separator_four,
            this.menuItem_Delete,
            this.menuItem_CancelUpload,
            this.menuItem_Search});
            this.cmsMsgMenu.ItemSplitter = System.Drawing.Color.FromArgb(224, 224, 224);
            this.cmsMsgMenu.Name = "contentMenuStrip";
            this.cmsMsgMenu.RadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.cmsMsgMenu.Size = new System.Drawing.Size(181, 468);
            this.cmsMsgMenu.SkinAllColor = true;
            this.cmsMsgMenu.TitleAnamorphosis = false;
            this.cmsMsgMenu.TitleColor = System.Drawing.Color.White;
            this.cmsMsgMenu.TitleRadius = 4;
            this.cmsMsgMenu.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.cmsMsgMenu.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.cmsMsgMenu_Closed);
            this.cmsMsgMenu.Opening += new System.ComponentModel.CancelEventHandler(this.cmsMsgMenu_Opening);
            this.cmsMsgMenu.Opened += new System.EventHandler(this.cmsMsgMenu_Opened);
            // 
            // menuItem_Transcribe
            // 
            this.menuItem_Transcribe.Name = "menuItem_Transcribe";
            this.menuItem_Transcribe.Size = new System.Drawing.Size(180, 22);
            this.menuItem_Transcribe.Text = "开始录制";
            this.menuItem_Transcribe.Click += new System.EventHandler(this.MenuItem_Transcribe_Click);
            // 
            // separator_one
            // 
            this.separator_one.Name = "separator_one";
            this.separator_one.Size = new System.Drawing.Size(177, 6);
            // 
            // menuItem_Copy
            // 
            this.menuItem_Copy.Name = "menuItem_Copy";
            this.menuItem_Copy.Size = new System.Drawing.Size(180, 22);
            this.menuItem_Copy.Text = "复制";
            this.menuItem_Copy.Click += new System.EventHandler(this.MenuItem_Copy_Click);
            // 
            // separator_two
            // 
            this.separator_two.Name = "separator_two";
            this.separator_two.Size = new System.Drawing.Size(177, 6);
            // 
            // menuItem_Recall
            // 
            this.menuItem_Recall.Name = "menuItem_Recall";
            this.menuItem_Recall.Size = new System.Drawing.Size(180, 22);
            this.menuItem_Recall.Text = "撤回";
            this.menuItem_Recall.Click += new System.EventHandler(this.MenuItem_Recall_Click);
            // 
            // menuItem_Relay
            // 
            this.menuItem_Relay.Name = "menuItem_Relay";
            this.menuItem_Relay.Size = new System.Drawing.Size(180, 22);
            this.menuItem_Relay.Text = "转发";
            this.menuItem_Relay.Click += new System.EventHandler(this.MenuItem_Relay_Click);
            // 
            // menuItem_Collect
            // 
            this.menuItem_Collect.Name = "menuItem_Collect";
            this.menuItem_Collect.Size = new System.Drawing.Size(180, 22);
            this.menuItem_Collect.Text = "收藏";
            this.menuItem_Collect.Click += new System.EventHandler(this.MenuItem_Collect_Click);
            // 
            // menuItem_SaveCustomize
            // 
            this.menuItem_SaveCustomize.Name = "menuItem_SaveCustomize";
            this.menuItem_SaveCustomize.Size = new System.Drawing.Size(180, 22);
            this.menuItem_SaveCustomize.Text = "存表情";
            this.menuItem_SaveCustomize.Click += new System.EventHandler(this.MenuItem_SaveCustomize_Click);
            // 
            // menuItem_MultiSelect
            // 
            this.menuItem_MultiSelect.Name = "menuItem_MultiSelect";
            this.menuItem_MultiSelect.Size = new System.Drawing.Size(180, 22);
            this.menuItem_MultiSelect.Text = "多选";
            this.menuItem_MultiSelect.Click += new System.EventHandler(this.MenuItem_MultiSelect_Click);
            // 
            // menuItem_Reply
            // 
            this.menuItem_Reply.Name = "menuItem_Reply";
            this.menuItem_Reply.Size = new System.Drawing.Size(180, 22);
            this.menuItem_Reply.Text = "回复";
            this.menuItem_Reply.Click += new System.EventHandler(this.MenuItem_Reply_Click);
            // 
            // menuItem_Translate
            // 
            this.menuItem_Translate.Name = "menuItem_Translate";
            this.menuItem_Translate.Size = new System.Drawing.Size(180, 22);
            this.menuItem_Translate.Text = "翻译";
            this.menuItem_Translate.Click += new System.EventHandler(this.MenuItem_Translate_Click);
            // 
            // menuItem_AudioToText
            // 
            this.menuItem_AudioToText.Name = "menuItem_AudioToText";
            this.menuItem_AudioToText.Size = new System.Drawing.Size(180, 22);
            this.menuItem_AudioToText.Text = "语音转文字";
            this.menuItem_AudioToText.Click += new System.EventHandler(this.MenuItem_AudioToText_Click);
            // 
            // menuItem_ImageOcr
            // 
            this.menuItem_ImageOcr.Name = "menuItem_ImageOcr";
            this.menuItem_ImageOcr.Size = new System.Drawing.Size(180, 22);
            this.menuItem_ImageOcr.Text = "文字识别";
            this.menuItem_ImageOcr.Visible = false;
            this.menuItem_ImageOcr.Click += new System.EventHandler(this.menuItem_ImageOcr_Click);
            // 
            // separator_three
            // 
            this.separator_three.Name = "separator_three";
            this.separator_three.Size = new System.Drawing.Size(177, 6);
            // 
            // menuItem_Download
            // 
            this.menuItem_Download.Name = "menuItem_Download";
            this.menuItem_Download.Size = new System.Drawing.Size(180, 22);
            this.menuItem_Download.Text = "下载";
            this.menuItem_Download.Click += new System.EventHandler(this.MenuItem_Download_Click);
            // 
            // menuItem_SaveAs
            // 
            this.menuItem_SaveAs.Name = "menuItem_SaveAs";
            this.menuItem_SaveAs.Size = new System.Drawing.Size(180, 22);
            this.menuItem_SaveAs.Text = "另存为...";
            this.menuItem_SaveAs.Click += new System.EventHandler(this.MenuItem_SaveAs_Click);
            // 
            // menuItem_SavePan
            // 
            this.menuItem_SavePan.Name = "menuItem_SavePan";
            this.menuItem_SavePan.Size = new System.Drawing.Size(180, 22);
            this.menuItem_SavePan.Text = "保存至个人网盘";
            this.menuItem_SavePan.Click += new System.EventHandler(this.MenuItem_PanSave_Click);
            // 
            // menuItem_OpenFileFolder
            // 
            this.menuItem_OpenFileFolder.Name = "menuItem_OpenFileFolder";
            this.menuItem_OpenFileFolder.Size = new System.Drawing.Size(180, 22);
            this.menuItem_OpenFileFolder.Text = "在文件夹中显示";
            this.menuItem_OpenFileFolder.Click += new System.EventHandler(this.MenuItem_OpenFileFolder_Click);
            // 
            // separator_four
            // 
            this.separator_four.Name = "separator_four";
            this.separator_four.Size = new System.Drawing.Size(177, 6);
            // 
            // menuItem_Delete
            // 
            this.menuItem_Delete.Name = "menuItem_Delete";
            this.menuItem_Delete.Size = new System.Drawing.Size(180, 22);
            this.menuItem_Delete.Text = "删除";
            this.menuItem_Delete.Click += new System.EventHandler(this.MenuItem_Delete_Click);
            // 
            // menuItem_CancelUpload
            // 
            this.menuItem_CancelUpload.Name = "menuItem_CancelUpload";
            this.menuItem_CancelUpload.Size = new System.Drawing.Size(180, 22);
            this.menuItem_CancelUpload.Text = "取消上传";
            this.menuItem_CancelUpload.Visible = false;
            this.menuItem_CancelUpload.Click += new System.EventHandler(this.menuItem_CancelUpload_Click);
            // 
            // menuItem_Search
            // 
            this.menuItem_Search.Name = "menuItem_Search";
            this.menuItem_Search.Size = new System.Drawing.Size(180, 22);
            this.menuItem_Search.Text = "搜索";
            this.menuItem_Search.Click += new System.EventHandler(this.menuItem_Search_Click);
            // 
            // xListview
            // 
            this.xListview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xListview.BackColor = System.Drawing.SystemColors.Control;
            this.xListview.Location = new System.Drawing.Point(0, 0);
            this.xListview.Name = "xListview";
            this.xListview.NoMouseMove = false;
            this.xListview.ScrollBarWidth = 10;
            this.xListview.Size = new System.Drawing.Size(150, 150);
            this.xListview.TabIndex = 0;
            // 
            // menuItem_modifyMeeting
            // 
            this.menuItem_modifyMeeting.Name = "menuItem_modifyMeeting";
            this.menuItem_modifyMeeting.Size = new System.Drawing.Size(180, 22);
            this.menuItem_modifyMeeting.Text = "修改会议";
            this.menuItem_modifyMeeting.Click += new System.EventHandler(this.menuItem_modifyMeeting_Click);
            // 
            // MessageListPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xListview);
            this.Name = "MessageListPanel";
            this.SizeChanged += new System.EventHandler(this.MessageListPanel_SizeChanged);
            this.cmsMsgMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private TestListView.SuperListView xListview;
        private CCWin.SkinControl.SkinContextMenuStrip cmsMsgMenu;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Copy;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Reply;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Translate;
        private System.Windows.Forms.ToolStripMenuItem menuItem_AudioToText;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Download;
        private System.Windows.Forms.ToolStripMenuItem menuItem_SaveAs;
        private System.Windows.Forms.ToolStripMenuItem menuItem_OpenFileFolder;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Delete;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Transcribe;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Recall;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Relay;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Collect;
        private System.Windows.Forms.ToolStripMenuItem menuItem_SaveCustomize;
        private System.Windows.Forms.ToolStripMenuItem menuItem_MultiSelect;
        private System.Windows.Forms.ToolStripMenuItem menuItem_ImageOcr;
        private System.Windows.Forms.ToolStripMenuItem menuItem_CancelUpload;
        private System.Windows.Forms.ToolStripSeparator separator_one;
        private System.Windows.Forms.ToolStripSeparator separator_two;
        private System.Windows.Forms.ToolStripSeparator separator_three;
        private System.Windows.Forms.ToolStripSeparator separator_four;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Search;
        private System.Windows.Forms.ToolStripMenuItem menuItem_SavePan;
        private System.Windows.Forms.ToolStripMenuItem menuItem_modifyMeeting;
    }
}
