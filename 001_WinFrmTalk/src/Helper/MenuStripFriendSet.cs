/*
 * Sets the text of fixed items in three context menus from the language file: encryption mode,
 * message expiry time and notification mode. Each item is found by name in the menu's Items
 * collection and given LanguageXmlUtils.GetValue for a key, with a Chinese default as the second
 * argument. The Items indexer returns null for a name it lacks, so each method needs a menu that
 * already holds every item it names.
 */
using CCWin.SkinControl;
using WinFrmTalk.Model.dao;

namespace WinFrmTalk.Helper
{
    class MenuStripFriendSet
    {
        internal  static void LoadLanguageEncrypt(SkinContextMenuStrip menuEncrypt)
        {
            menuEncrypt.Items["tspmText"].Text = LanguageXmlUtils.GetValue("plaintext_transmit", "消息明文传输");
            menuEncrypt.Items["tspm3des"].Text = LanguageXmlUtils.GetValue("3DES_encrypt_transmit", "消息3DES加密传输");
            menuEncrypt.Items["tspmAES"].Text = LanguageXmlUtils.GetValue("AES_encrypt_transmit", "消息AES加密传输");
            menuEncrypt.Items["tspmPTP"].Text = LanguageXmlUtils.GetValue("port_to_port", "端对端加密");
        }

        internal static void LoadLanguageOuttime(SkinContextMenuStrip menuOuttime)
        {
            menuOuttime.Items["tsmForever"].Text = LanguageXmlUtils.GetValue("permanent", "永不");
            menuOuttime.Items["tsmHour"].Text = LanguageXmlUtils.GetValue("one_hour", "1小时");
            menuOuttime.Items["tsmDay"].Text = LanguageXmlUtils.GetValue("one_day", "1天");
            menuOuttime.Items["tsmWeek"].Text = LanguageXmlUtils.GetValue("one_week", "1周");
            menuOuttime.Items["tsmMonth"].Text = LanguageXmlUtils.GetValue("one_month", "1月");
            menuOuttime.Items["tsmSeason"].Text = LanguageXmlUtils.GetValue("one_season", "1季");
            menuOuttime.Items["tsmYear"].Text = LanguageXmlUtils.GetValue("one_year", "1年");
        }

        /// <summary>
        /// Only these three items are set; any other item in the menu keeps its current text.
        /// </summary>
        internal static void LoadLanguageTipmode(SkinContextMenuStrip menuTipmode)
        {
            menuTipmode.Items["tmsAccepttoTips"].Text = LanguageXmlUtils.GetValue("receive_and_notification", "接收消息并提醒");
            menuTipmode.Items["tmsAccepttoNotTips"].Text = LanguageXmlUtils.GetValue("receive_not_notification", "接收消息但不提醒");
            menuTipmode.Items["tmsScreen"].Text = LanguageXmlUtils.GetValue("shiled_msg", "屏蔽群消息");
        }
    }
}
