/*
 * Is the object that page script sees as skobj. Its methods run on the browser's threads rather
 * than the form's. shareMessage, showShareMenu, getUserInfo, getStorage and the dialog path of
 * skAuthorize find the FrmWeProgram through Applicate.GetWindow and run the work inside Invoke.
 * Invoke waits, so a script call returns only after the form's handler finishes. Results reach the
 * page later through script callbacks, not through return values.
 */
using CefSharp.WinForms;
using WinFrmTalk.WeGame.model;
using System;

using WinFrmTalk.Model;
using WinFrmTalk.WeGame;

namespace WinFrmTalk.WeGame
{
    public class ShareAppInterface
    {
        /// <summary>
        /// Set once by RegistBrowserListener from the form's OpenGameId. It prefixes the storage
        /// and authorization keys.
        /// </summary>
        public string GameId
        {
            get;set;
        }

        public void shareMessage(string gameId, string title, string imgUrl, string appName, string appIcon)
        {

            // appIcon from the page is not copied here. OnShareMessage sets it from the open
            // program in any case.
            WeGameShare share = new WeGameShare();
            share.gameId = gameId;
            share.title = title;
            //分享图片
            share.imageUrl = imgUrl;
            //落款
            share.appName = appName;
            FrmWeProgram frmProgram = Applicate.GetWindow<FrmWeProgram>();
            frmProgram.Invoke(new Action(() =>
            {
                frmProgram.OnShareMessage(share);
            }));
        }

        public void showShareMenu(string gameId, string title, string imgUrl, string appName, string appIcon)
        {
            // Follows the same path as shareMessage, and also logs the calling thread's id to the
            // console.
            WeGameShare share = new WeGameShare();
            share.gameId = gameId;
            share.title = title;
            //分享图片
            share.imageUrl = imgUrl;
            //落款
            share.appName = appName;
            share.appIcon = appIcon;
            Console.WriteLine("Thread.CurrentThread.ManagedThreadId" + System.Threading.Thread.CurrentThread.ManagedThreadId);
            FrmWeProgram frmProgram = Applicate.GetWindow<FrmWeProgram>();
            frmProgram.Invoke(new Action(() =>
            {
                frmProgram.OnShareMessage(share);
            }));
        }

        public void requestPayment(string gameId, string mode, string currencyType, string title, float money, int buyQuantity)
        {

        }

        /// <summary>
        /// 获取用户信息
        /// </summary>
        public void getUserInfo()
        {
            // The reply comes back through the page's onUserInfo function.
            FrmWeProgram frmProgram = Applicate.GetWindow<FrmWeProgram>();
            frmProgram.Invoke(new Action(() =>
            {
                frmProgram?.getUserInfo();
              
            }));
        }

        /// <summary>
        /// 请求用户授权
        /// </summary>
        /// <param name="gameId"></param>
        /// <param name="gameName"></param>
        /// <param name="scope"></param>
        public void skAuthorize(string gameId, string gameName, string scope)
        {
            // The page's gameId is replaced with the registered GameId. With GameId "g1" and scope
            // "userInfo", the stored flag key is "g1userInfo".
            gameId = GameId;
            bool auth = LocalDataUtils.GetBoolData(gameId+scope);
            // A stored true flag confirms straight away, with no dialog.
            if (auth)
            {
                Applicate.GetWindow<FrmWeProgram>()?.OnConfirmAuth(gameId,scope,1);
                return;
            }

            FrmWeProgram frmProgram = Applicate.GetWindow<FrmWeProgram>();
            frmProgram.Invoke(new Action(() =>
            {
                FrmWeGameAuth gameAuth = new FrmWeGameAuth();
                gameAuth.SetDaata(gameId, gameName, scope, "");
               
                // The dialog is modal inside Invoke, so the script call blocks until the user
                // answers. OK sends status 1 and anything else sends 0.
                gameAuth.ShowDialog();
                if (gameAuth.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    frmProgram?.OnConfirmAuth(gameId,scope, 1);
                }
                else
                {
                    frmProgram?.OnConfirmAuth(gameId,scope, 0);
                }
            }));
        }

        /// <summary>
        /// 设置本地数据
        /// </summary>
        /// <param name="dataKey"></param>
        /// <param name="dataValue"></param>
        public void setStorageSync(string dataKey, object dataValue)
        {
            // Runs without Invoke and writes directly. The value passes through Convert.ToString,
            // so the number 5 is stored as "5". FrmWeProgram.getStorage reads it back under the
            // same prefix.
            LocalDataUtils.SetStringData(GameId + dataKey, Convert.ToString(dataValue));
        }

        public ChromiumWebBrowser CWebBrowser
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取本地数据
        /// </summary>
        /// <param name="dataKey"></param>
        public void getStorage(string dataKey)
        {
            // The value is not returned. The form sends it to the page's onGetStorage function.
            FrmWeProgram frmProgram = Applicate.GetWindow<FrmWeProgram>();
            frmProgram.Invoke(new Action(() =>
            {
                frmProgram.getStorage(dataKey);
            }));
        }

        /// <summary>
        /// 设置游戏记录
        /// </summary>
        /// <param name="score"></param>
        public void setUserGameRank(string score)
        {
        }

        /// <summary>
        /// 获取游戏记录
        /// </summary>
        public void getUserGameRank()
        {

        }
    }
}
