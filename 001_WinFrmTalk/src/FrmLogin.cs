using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WinFrmTalk.Controls;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.View.list;

namespace WinFrmTalk
{
    /// <summary>
    /// 登录窗口: the QR-code sign-in panel and, beside it, the accounts signed in on this computer
    /// (a row's × forgets one). Once the panel signs in, the account is recorded, its contacts and
    /// rooms are loaded from the server into its local database, the chat socket starts and
    /// FrmMain opens in place of this window. Closing it before that ends the program.
    /// </summary>
    public class FrmLogin : FrmBase
    {
        private readonly SuperListView accountList = new SuperListView();
        private readonly HistoryAccountAdapter accountAdapter = new HistoryAccountAdapter();
        private readonly Label lblState = new Label();
        private USEEqCodeLogin qrLogin;
        // Set once the panel has signed in: the panel is not shown again.
        private bool signedIn;

        public FrmLogin()
        {
            Text = LanguageXmlUtils.GetValue("login", "登录");
            ClientSize = new Size(600, 440);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            lblState.SetBounds(20, 200, 296, 30);
            lblState.TextAlign = ContentAlignment.MiddleCenter;
            lblState.Visible = false;
            var lblAccounts = new Label { Text = LanguageXmlUtils.GetValue("history_account", "本机登录过的账号"), ForeColor = Color.Gray };
            lblAccounts.SetBounds(336, 20, 250, 24);
            accountList.SetBounds(336, 48, 250, 372);
            accountAdapter.fullWidth = true;
            accountAdapter.OnRemove = (sender, e) => BeginInvoke(new Action(() => RemoveAccount((HistoryAccount)sender)));
            Controls.AddRange(new Control[] { lblState, lblAccounts, accountList });
            // The panel sends this when it closes itself ("账号登陆", "账号注册", or after signing
            // in); there is no other way to sign in, so a new QR panel takes its place.
            Messenger.Default.Register<string>(this, "show_login_form", from => ShowQrLogin());
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            List<HistoryAccount> accounts = AccountDao.Instance.GetHistoryAccount() ?? new List<HistoryAccount>();
            accountAdapter.BindDatas(accounts.OrderByDescending(a => a.LastTime).ToList());
            accountList.SetAdapter(accountAdapter);
            // The QR panel sends this position with the sign-in; an empty ip asks for the caller's own.
            LocationHelper.Instance.Init("");
            ShowQrLogin();
        }

        private void ShowQrLogin()
        {
            if (signedIn || IsDisposed)
            {
                return;
            }
            qrLogin = new USEEqCodeLogin { Location = new Point(20, 20), SuccessAction = OnSignedIn };
            Controls.Add(qrLogin);
        }

        private void RemoveAccount(HistoryAccount account)
        {
            AccountDao.Instance.DeleteData(account.UserId);
            int index = accountAdapter.GetIndexByFriendId(account.UserId);
            if (index >= 0)
            {
                accountList.DeleteItemData(index);
            }
        }

        private void OnSignedIn(UserInfo user)
        {
            signedIn = true;
            // A copy of the program already signed in as this account is brought forward instead.
            if (CreateBytes.Instance.LogIned(user.userId))
            {
                LogUtils.Log("account " + user.userId + " is signed in in another copy of the program");
                Application.ExitThread();
                return;
            }
            Applicate.MyAccount = user;
            Applicate.Access_Token = user.access_token;
            AccountDao.Instance.InsertData(new HistoryAccount { UserId = user.userId, LastTime = TimeUtils.CurrentTime() });
            lblState.Text = LanguageXmlUtils.GetValue("loading_data", "正在加载联系人…");
            lblState.Visible = true;
            // The chat database lies in the account's own folder (AppDirectory.AppCurrentPerson).
            if (!FriendDao.Instance.CreateTable())
            {
                LogUtils.Error("the local database of " + user.userId + " could not be opened");
            }
            LoadContacts(OpenMain);
        }

        /// <summary>
        /// Stores the server's friends and rooms as contacts; a stored contact keeps its last
        /// message and unread count (InsertAuto). Goes on with what is stored when a call fails.
        /// </summary>
        private void LoadContacts(Action done)
        {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "friends/list").Build()
                .ExecuteJson<List<Friend>>((success, friends) =>
                {
                    foreach (Friend friend in friends ?? new List<Friend>())
                    {
                        friend.IsGroup = 0;
                        friend.InsertAuto();
                    }
                    HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "room/list").Build()
                        .ExecuteJson<List<DownRoom>>((ok, rooms) =>
                        {
                            new DownRoomBean { data = rooms }.ToRoomFriends()?.ForEach(room => room.InsertAuto());
                            done();
                        });
                });
        }

        private void OpenMain()
        {
            ChatMessageManager.Start();
            new FrmMain().Show();
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Messenger.Default.Unregister(this);
            qrLogin?.StopTimerTirk();
            base.OnFormClosed(e);
            if (!signedIn)
            {
                Application.ExitThread();
            }
        }
    }
}
