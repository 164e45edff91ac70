/*
 * Shows a list of complaint reasons for a friend and reports the chosen one to the server. Each of
 * the eleven UserRequestItem rows carries a fixed ReasonId, and all of them share one click
 * handler. That handler asks for confirmation, shows a loading animation over panel1, and sends a
 * GET to user/report with the friend's UserId and the row's ReasonId. Mfriend must be set before
 * any row is clicked, because the handler reads its UserId.
 */
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.View
{
    public partial class FrmRequestInfo : FrmBase
    {
        /// <summary>
        /// 投诉的好友Model
        /// </summary>
        public Friend Mfriend { get; set; }
        /// <summary>
        /// This one field is shared by ShowLodingDialog and both request callbacks; each confirmed
        /// click replaces it with a new instance.
        /// </summary>
        private LodingUtils loding;

        public FrmRequestInfo()
        {
            InitializeComponent();

            // Must run after InitializeComponent, since it reads the texts the designer set.
            this.LoadLanguageText();
            this.Icon = System.Drawing.Icon.FromHandle(Properties.Resources.Icon.Handle);
        }
        private void LoadLanguageText()
        {
            // With multi-language off, the designer's Chinese texts stay as they are.
            if (!Applicate.ENABLE_MULTI_LANGUAGE)
            {
                return;
            }
            // Each key is passed the control's current text as its second argument.
            this.label2.Text = LanguageXmlUtils.GetValue("reason_for_complaint", label2.Text);
            this.label1.Text = LanguageXmlUtils.GetValue("complaint", label1.Text);

            // Keys reason_for_complaint1 to 11 match userRequestItem1 to 11. Only the displayed
            // TipText changes; ReasonId is untouched, so a translated row still reports the same
            // reason.
            this.userRequestItem1.TipText= LanguageXmlUtils.GetValue("reason_for_complaint1", userRequestItem1.TipText);
            this.userRequestItem2.TipText= LanguageXmlUtils.GetValue("reason_for_complaint2", userRequestItem2.TipText);
            this.userRequestItem3.TipText= LanguageXmlUtils.GetValue("reason_for_complaint3", userRequestItem3.TipText);
            this.userRequestItem4.TipText= LanguageXmlUtils.GetValue("reason_for_complaint4", userRequestItem4.TipText);
            this.userRequestItem5.TipText= LanguageXmlUtils.GetValue("reason_for_complaint5", userRequestItem5.TipText);
            this.userRequestItem6.TipText= LanguageXmlUtils.GetValue("reason_for_complaint6", userRequestItem6.TipText);
            this.userRequestItem7.TipText= LanguageXmlUtils.GetValue("reason_for_complaint7", userRequestItem7.TipText);
            this.userRequestItem8.TipText= LanguageXmlUtils.GetValue("reason_for_complaint8", userRequestItem8.TipText);
            this.userRequestItem9.TipText= LanguageXmlUtils.GetValue("reason_for_complaint9", userRequestItem9.TipText);
            this.userRequestItem10.TipText= LanguageXmlUtils.GetValue("reason_for_complaint10", userRequestItem10.TipText);
            this.userRequestItem11.TipText= LanguageXmlUtils.GetValue("reason_for_complaint11", userRequestItem11.TipText);
        }
        /// <summary>
        /// 显示加载动画
        /// </summary>
        private void ShowLodingDialog(Control control)
        {
            this.loding = new LodingUtils();
            // The animation is attached to the given control; here panel1, which holds the reason
            // rows.
            this.loding.parent = control;
            this.loding.Title = LanguageXmlUtils.GetValue("loading", "加载中");

            this.loding.start();
        }

        private void userRequestItem_MouseClick(object sender, MouseEventArgs e)
        {
            // All eleven rows use this handler, so the sender's ReasonId is what tells the reasons
            // apart.
            Controls.CustomControls.UserRequestItem userRequestItem = (Controls.CustomControls.UserRequestItem)sender;
            string message =LanguageXmlUtils.GetValue ("confirm_submit_report", "确定提交举报信息?");
            // A request is made only when the prompt returns true.
            if (HttpUtils.Instance.ShowPromptBox(message))
            {
                this.ShowLodingDialog (panel1);
                // reportType is sent as "1", and reason is the row's ReasonId, for example "130"
                // for userRequestItem9.
                HttpUtils.Instance.Get()
                    .Url(Applicate.URLDATA.data.apiUrl + "user/report")
                    .AddParams("access_token", Applicate.Access_Token)
                    .AddParams("toUserId", Mfriend.UserId)
                    .AddParams("reason", userRequestItem.ReasonId)
                    .AddParams("reportType", "1")//1  举报用户
                    .Build()
                    .AddErrorListener(
                     (code, err) =>
                     {
                         // Stops the animation when the request fails.
                         this.loding.stop();
                     }
                )
                 .Execute(
                      (sccess, room) =>
                      {
                          // The stop and the success tip run only when sccess is true; the room
                          // argument is not read.
                          if (sccess)
                          {
                              this.loding.stop();
                              HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue ("reported_successfully", "举报成功"));
                          }
                      });
            }
        }
    }
}
