/*
 * Opens mini-program windows, at most one per program id. openId records the ids that have an open
 * FrmWeProgram. A repeat request shows a tip and brings the matching window forward instead of
 * making a new one. The share overload turns a WeGameShare into program info first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WinFrmTalk.WeGame.model;

namespace WinFrmTalk.WeGame
{
    public class WeProgramManager
    {
        private static readonly WeProgramManager instance;

        /// <summary>
        /// An id is added after OpenWeGame and removed when that form closes.
        /// </summary>
        private HashSet<string> openId = new HashSet<string>();
        /// <summary>
        /// Initializes a new instance of the <see cref="WeProgramManager"/> class.
        /// </summary>
        private WeProgramManager()
        {
        }
        public static WeProgramManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Creates the single instance when the type is first used.
        /// </summary>
        static WeProgramManager()
        {
            WeProgramManager.instance = new WeProgramManager();
        }

        public void OpenWeProgram(WeProgramInfo game)
        {
            if (openId.Contains(game.id))
            {
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("applet_opened", "小程序已打开", false));
                // 检查这个游戏是否已经运行: its window comes to the front, no second one opens
                foreach (Form item in Application.OpenForms)
                {
                    FrmWeProgram gameForm = item as FrmWeProgram;
                    // Windows are matched by OpenGameInfo.id, which OpenWeGame sets before the id
                    // is recorded.
                    if (gameForm != null && gameForm.OpenGameInfo?.id == game.id)
                    {
                        gameForm.Activate();
                        gameForm.WindowState = FormWindowState.Normal;
                        gameForm.Show();
                        gameForm.Focus();
                        gameForm.BringToFront();
                        break;
                    }
                }
                return;
            }
            FrmWeProgram frm = new FrmWeProgram();
            // Freeing the id on close lets the same program be opened again later.
            frm.FormClosed += (sender, e) => openId.Remove(game.id);
            frm.OpenWeGame(game);
            openId.Add(game.id);
        }


        /// <summary>
        /// ToGameInfo maps gameId, appName, appIcon and appUrl onto the program info. Title and
        /// imageUrl are left out.
        /// </summary>
        public void OpenWeProgram(WeGameShare game)
        {
            OpenWeProgram(game.ToGameInfo());
        }
    }
}
