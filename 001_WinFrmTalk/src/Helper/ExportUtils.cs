/*
 * Exports stored chat history of one or several conversations to Excel workbooks or text files in
 * a chosen folder. Each export fetches messages through
 * MessageObjectDao.Instance.GetExportMessageList by the conversation's UserId. It builds the file
 * name from the account nickname and the conversation's nickname, both passed through
 * ToFileNamePart. It deletes any file already at that path and then writes rows or lines. The
 * Excel exports name sheets through SheetName. The list Excel export puts every conversation into
 * one workbook, while the list text export writes one file per conversation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using OfficeOpenXml;
using WinFrmTalk.Controls;

namespace WinFrmTalk.Helper
{
    public class ExportUtils
    {
        /// <summary>
        /// Replaces each character from Path.GetInvalidFileNameChars with '_', so a nickname like
        /// "a/b:c" becomes "a_b_c". Null comes back as null, which string.Format then writes as an
        /// empty part.
        /// </summary>
        private static string ToFileNamePart(string name)
        {
            if (name == null)
            {
                return name;
            }
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return name;
        }

        /// <summary>
        /// A sheet name EPPlus takes: the characters it refuses (: \ / ? * [ ]) become '_', no
        /// apostrophe at either end, at most 31 characters, and a "(2)", "(3)"... suffix where the
        /// workbook has the name already.
        /// </summary>
        private static string SheetName(ExcelWorkbook workbook, string name)
        {
            name = System.Text.RegularExpressions.Regex.Replace(name ?? "", @"[:\\/?*\[\]]", "_").Trim('\'');
            // Empty input, or a name made only of apostrophes, ends here as "Sheet", so
            // Worksheets.Add never gets an empty name.
            if (name.Length == 0)
            {
                name = "Sheet";
            }
            string unique = name.Length > 31 ? name.Substring(0, 31) : name;
            // Each retry cuts from the cleaned name, not from the last try, so suffixes never pile
            // up. A taken 40-character name becomes its first 28 characters plus "(2)", 31 in all;
            // if that is taken too, "(3)" is tried the same way.
            for (int n = 2; workbook.Worksheets[unique] != null; n++)
            {
                string suffix = "(" + n + ")";
                unique = (name.Length > 31 - suffix.Length ? name.Substring(0, 31 - suffix.Length) : name) + suffix;
            }
            return unique;
        }

        internal static void ExportToExcel(string selectPath, Friend friend)
        {
            //时间戳返回本地时间
            DateTime dt_1970 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            string path;
            // IsGroup 0 takes the one-to-one file name; any other value takes the group-chat name.
            if (friend.IsGroup == 0) {
                path = Path.Combine(selectPath, string.Format("{0}与{1}的聊天记录.xlsx",ToFileNamePart(Applicate.MyAccount.nickname), ToFileNamePart(friend.NickName)));
            }
            else {
                path = Path.Combine(selectPath, string.Format("{0}与群聊{1}的聊天记录.xlsx",ToFileNamePart(Applicate.MyAccount.nickname), ToFileNamePart(friend.NickName)));
            }
            // The old file is removed before messages are read, so if the list turns out empty no
            // file is left at this path.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            using (ExcelPackage package = new ExcelPackage(new FileInfo(path)))
            {
                List<MessageObject> msgs = MessageObjectDao.Instance.GetExportMessageList(friend.UserId);
                if (!UIUtils.IsNull(msgs))
                {
                    // The sheet is the first in a new workbook, so it gets the cleaned nickname
                    // with no suffix.
                    ExcelWorksheet sheet = package.Workbook.Worksheets.Add(SheetName(package.Workbook, friend.NickName));
                    sheet.Cells[1, 1].Value = "时间";
                    sheet.Cells[1, 2].Value = "发送者";
                    sheet.Cells[1, 3].Value = "内容";
                    sheet.Cells[1, 4].Value = "类型";
                    // Row 1 holds the headers, so messages start at row 2; after the loop, i is
                    // one past the last message row.
                    int i = 2;
                    foreach (var item  in msgs)
                    {
                        // dt_1970 is midnight UTC at the epoch shifted to the local zone, so
                        // adding timeSend seconds gives local time. In a UTC+8 zone it is 08:00,
                        // and a timeSend of 3600 gives 09:00.
                        sheet.Cells[i, 1].Value = dt_1970.AddSeconds(item.timeSend);
                        sheet.Cells[i, 2].Value = item.fromUserName;
                        sheet.Cells[i, 3].Value = item.content;
                        sheet.Cells[i, 4].Value = UIUtils.NewstypeTostring(item.type);
                        i++;
                    }
                    // The format makes the DateTime cells show date and time to the second;
                    // AutoFit then widens column 1 to that text.
                    sheet.Cells[2, 1, i, 1].Style.Numberformat.Format = "yyyy-MM-dd HH:mm:ss";
                    sheet.Column(1).AutoFit();
                    package.Save();
                }
            }
        }

        internal static void ExportToExcel(string selectPath, List<Friend> friends,bool isGroup)
        {
            //时间戳返回本地时间
            DateTime dt_1970 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            string path;
            if (!isGroup) {
                path = Path.Combine(selectPath, string.Format("{0}与好友的聊天记录.xlsx",ToFileNamePart(Applicate.MyAccount.nickname)));
            }
            else {
                path = Path.Combine(selectPath, string.Format("{0}与群聊的聊天记录.xlsx",ToFileNamePart(Applicate.MyAccount.nickname)));
            }
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            using (ExcelPackage package = new ExcelPackage(new FileInfo(path)))
            {
                // Every conversation goes into the same package. If no conversation has messages,
                // nothing is saved, and since the old file was deleted, no file remains.
                foreach (var item in friends)
                {
                    List<MessageObject> msgs = MessageObjectDao.Instance.GetExportMessageList(item.UserId);
                    if (!UIUtils.IsNull(msgs))
                    {
                        // Sheets here are named by user id, one per friend, made a name EPPlus
                        // takes (a group's jid is longer than 31 characters).
                        ExcelWorksheet sheet = package.Workbook.Worksheets.Add(SheetName(package.Workbook, item.UserId));
                        sheet.Cells[1, 1].Value = "时间";
                        sheet.Cells[1, 2].Value = "发送者";
                        sheet.Cells[1, 3].Value = "内容";
                        sheet.Cells[1, 4].Value = "类型";
                        int i = 2;
                        foreach (var msg in msgs)
                        {
                            sheet.Cells[i, 1].Value = dt_1970.AddSeconds(msg.timeSend);
                            sheet.Cells[i, 2].Value = msg.fromUserName;
                            sheet.Cells[i, 3].Value = msg.content;
                            sheet.Cells[i, 4].Value = UIUtils.NewstypeTostring(msg.type);
                            i++;
                        }
                        Console.WriteLine("写入 :" + i);
                        sheet.Cells[2, 1, i, 1].Style.Numberformat.Format = "yyyy-MM-dd HH:mm:ss";
                        sheet.Column(1).AutoFit();
                    }
                }
                // One Save for the whole workbook, once every sheet is in.
                if (package.Workbook.Worksheets.Count > 0)
                {
                    package.Save();
                }
            }
        }

        /// <summary>
        /// Each conversation gets its own file named from its nickname. Conversations without
        /// messages are skipped before any path is built, so their earlier files stay in place.
        /// </summary>
        internal static void ExportToTxt(string selectPath, List<Friend> friends)
        {
            foreach (var item in friends)
            {
                List<MessageObject> msgs = MessageObjectDao.Instance.GetExportMessageList(item.UserId);
                string path;
                
                if (!UIUtils.IsNull(msgs))
                {
                    if (item.IsGroup == 0) {
                        path = Path.Combine(selectPath, string.Format("{0}与{1}的聊天记录.txt",ToFileNamePart(Applicate.MyAccount.nickname), ToFileNamePart(item.NickName)));
                    }
                    else {
                        path = Path.Combine(selectPath, string.Format("{0}在(群聊){1}的聊天记录.txt",ToFileNamePart(Applicate.MyAccount.nickname), ToFileNamePart(item.NickName)));
                    }
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    using (FileStream fs = File.Open(path, FileMode.Create))
                    {
                        // Closing the writer also closes fs before the using block ends.
                        StreamWriter sw = new StreamWriter(fs);
                        string msg = string.Empty;
                        foreach (MessageObject message in msgs)
                        {
                            // Each line reads sender(time):content, with the time formatted by
                            // TimeUtils.FromatTime as yyyy-MM-dd HH:mm:ss.
                            msg = string.Format("{0}({1}):{2}", message.fromUserName, TimeUtils.FromatTime(Convert.ToInt64(message.timeSend), "yyyy-MM-dd HH:mm:ss"), message.content);
                            sw.WriteLine(msg);
                        }
                        sw.Flush();
                        sw.Close();
                    }
                }
            }
        }

        internal static void ExportToTxt(string selectPath, Friend friend)
        {
            List<MessageObject> msgs = MessageObjectDao.Instance.GetExportMessageList(friend.UserId);
            string path;
            if (!UIUtils.IsNull(msgs))
            {
                if (friend.IsGroup == 0) {
                    path = Path.Combine(selectPath, string.Format("{0}与{1}的聊天记录.txt",ToFileNamePart(Applicate.MyAccount.nickname), ToFileNamePart(friend.NickName)));
                }
                else {
                    path = Path.Combine(selectPath, string.Format("{0}在(群聊){1}的聊天记录.txt",ToFileNamePart(Applicate.MyAccount.nickname), ToFileNamePart(friend.NickName)));
                }
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                using (FileStream fs = File.Open(path, FileMode.Create))
                {
                    StreamWriter sw = new StreamWriter(fs);
                    string msg = string.Empty;
                    foreach (MessageObject message in msgs)
                    {
                        // This layout differs from the list export: time first, then a tab, then
                        // sender:content.
                        msg = string.Format("{0}\t{1}:{2}", TimeUtils.FromatTime(Convert.ToInt64(message.timeSend), "yyyy-MM-dd HH:mm:ss"), message.fromUserName, message.content);
                        sw.WriteLine(msg);
                    }
                    sw.Flush();
                    sw.Close();
                }
            }
        }
    }
}
