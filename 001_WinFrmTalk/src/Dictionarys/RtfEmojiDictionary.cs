using static WinFrmTalk.DBSetting;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;

namespace WinFrmTalk.Dictionarys
{
    public class RtfEmojiDictionary
    {
        private static readonly RtfEmojiDictionary instance;
        private Dictionary<Int32, String> rtf_file = new Dictionary<int, string>();
        private Dictionary<Int32, String> sort = new Dictionary<int, string>();
        private Dictionary<String, EmojiRtf> cache = new Dictionary<string, EmojiRtf>();

        static RtfEmojiDictionary()
        {
            instance = new RtfEmojiDictionary();
        }

        private RtfEmojiDictionary()
        { }

        public static RtfEmojiDictionary Instance
        {
            get { return instance; }
        }

        public void Text2RtfEmojiSmoke(RichTextBoxLinks.RichTextBoxEx richTextBox, string text)
        {
            string rtf_code = Text2EmojiRtf(richTextBox.Text, Color.WhiteSmoke);
            richTextBox.Rtf = rtf_code;
            //正则表达式搜索url
            foreach (Match m in Regex.Matches(richTextBox.Text, @"^http://([\w-]+\.)+[\w-]+(/[\w-./?%&=]*)?$", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                int start = m.Index;
                richTextBox.SelectionStart = start;
                richTextBox.SelectionLength = m.Value.Length;
                richTextBox.SelectedText = "";
                richTextBox.InsertLink(m.Value);
            }
        }

        public string Text2EmojiRtf(string content, Color backColor)
        {
            RtfCreatex createx = new RtfCreatex() { BackColor = backColor};
            return createx.Build(content);
        }

        public string EmojiRtf2Text(string rtf)
        {
            foreach (Match m in Regex.Matches(rtf, @"{\\pict[^}]+}"))
            {
                Match sm = Regex.Match(m.Value, @"c40e0{4}e0(\d\d)");
                if (sm.Success)
                {
                    string group1 = sm.Groups[1].ToString();
                    string decode = Instance.GetEmojiNameBySort(group1);
                    rtf = rtf.Replace(m.Value, string.Format("[{0}]", decode));
                }
            }
            using (RichTextBox richTextBox = new RichTextBox())
            {
                richTextBox.Rtf = rtf;
                rtf = richTextBox.Text.TrimEnd();//去尾部空白
            }
            return rtf;
        }

        public bool IsEmojiCode(String name)
        {
            return cache.ContainsKey(name);
        }

        public int GetEmojiSortByName(string name)
        {
            if (cache.ContainsKey(name))
            {
                return cache[name].Sort;
            }
            else
            {
                EmojiRtf emoji = this.GetEmojiRtf(name);
                if (emoji != null)
                {
                    this.CacheData(emoji);
                    return emoji.Sort;
                }
            }
            return 0;
        }

        public string GetEmojiNameBySort(string _sort)
        {
            int item_sort = Convert.ToInt32(_sort);
            if (sort.ContainsKey(item_sort))
            {
                return sort[item_sort];
            }
            return "";
        }

        public string GetEmojiRtfByName(string name)
        {
            if (cache.ContainsKey(name))
            {
                return cache[name].Rtf;
            }
            else
            {               
                EmojiRtf emoji = this.GetEmojiRtf(name);
                if (emoji != null)
                {
                    this.CacheData(emoji);
                    return emoji.Rtf;
                }
            }
            return "";
        }

        public string GetBubbEmojiRtf(string emoji_code)
        {
            if (cache.ContainsKey(emoji_code))
            {
                return cache[emoji_code].Rtf1;
            }
            else
            {
                EmojiRtf emoji = this.GetEmojiRtf(emoji_code);
                if (emoji != null)
                {
                    this.CacheData(emoji);
                    return emoji.Rtf1;
                }
            }
            return "";
        }

        public string GetSmokeEmojiRtf(string emoji_code)
        {
            if (cache.ContainsKey(emoji_code))
            {
                return cache[emoji_code].Rtf2;
            }
            else
            {
                EmojiRtf emoji = this.GetEmojiRtf(emoji_code);
                if (emoji != null)
                {
                    this.CacheData(emoji);
                    return emoji.Rtf2;
                }
            }
            return "";
        }

        private void CacheData(EmojiRtf data)
        {
            if (!cache.ContainsKey(data.Name))
            {
                this.cache.Add(data.Name, data);
            }
            if (!sort.ContainsKey(data.Sort))
            {
                this.sort.Add(data.Sort, data.Name);
            }
        }

        public string GetFilePahtByHex(int hex_code)
        {
            if (rtf_file.ContainsKey(hex_code))
            {
                return rtf_file[hex_code];
            }
            else
            {
                string path = string.Format(@"{0}Paste_{1}.png", AppDirectory.ImageFolderPath, hex_code);
                if (System.IO.File.Exists(path))
                {
                    return path;
                }
            }
            return "";
        }

        public string SetFilePahtByHex(int hex_code, string path)
        {
            if (!rtf_file.ContainsKey(hex_code))
            {
                this.rtf_file.Add(hex_code, path);
            }
            return "";
        }

        private bool TableExists = false;
        private bool CreateTable()
        {
            if (this.TableExists) return true;
            try
            {
                ISugarQueryable<sqlite_master> items = ConstantDBContext.Queryable<sqlite_master>().Where(s => s.Name == "EmojiRtf" && s.Type == "table");
                if (items != null && items.Count() > 0)
                {
                    this.TableExists = true;
                    return true;
                }
                ConstantDBContext.CodeFirst.SetStringDefaultLength(100).InitTables(typeof(EmojiRtf));//创建数据库管理相关表
                this.TableExists = true;
                return true;
            }
            catch (Exception e)
            {
                LogUtils.Log(e.Message);
            }
            return false;
        }

        private int InsertData(EmojiRtf emoji)
        {
            if (this.CreateTable())
            {
                return ConstantDBContext.Saveable<EmojiRtf>(emoji).ExecuteCommand();
            }
            return 0;
        }


        private int InsertData(List<EmojiRtf> emoji)
        {
            if (this.CreateTable())
            {
                return ConstantDBContext.Saveable<EmojiRtf>(emoji).ExecuteCommand();
            }
            return 0;
        }

        public EmojiRtf GetEmojiRtf(string name)
        {
            if (this.CreateTable())
            {
                return SystemDBContext.Queryable<EmojiRtf>().Where(emoji => emoji.Name == name).Single();
            }
            return null;
        }

        public void InitEmojiRtfList()
        {
            if (this.CreateTable())
            {
                List<EmojiRtf> emojis = SystemDBContext.Queryable<EmojiRtf>().OrderBy(it => it.Sort).ToList();
                foreach (var emoji in emojis)
                {
                    this.CacheData(emoji);
                }
            }
        }
    }


    public class EmojiRtf
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true, ColumnName = "id")]
        public int Id { get; set; }

        [SugarColumn]
        public String Name
        {
            set;
            get;
        }

        [SugarColumn]
        public Int32 Sort
        {
            set;
            get;
        }

        [SugarColumn]
        public String Rtf
        {
            set;
            get;
        }

        [SugarColumn]
        public String Rtf1
        {
            set;
            get;
        }

        [SugarColumn]
        public String Rtf2
        {
            set;
            get;
        }

        internal void UpdateRtf(String aa)
        {
            SystemDBContext.Updateable<EmojiRtf>()
              .UpdateColumns(it => new EmojiRtf(){ Rtf = aa })
              .Where(emo => emo.Name == this.Name)
              .ExecuteCommand();
        }

        internal void UpdateRtf1(String bb)
        {
            SystemDBContext.Updateable<EmojiRtf>()
                .UpdateColumns(it => new EmojiRtf() { Rtf1 = bb})
                .Where(emo => emo.Name == this.Name)
                .ExecuteCommand();     
        }

        internal void UpdateRtf2(String cc)
        {
            SystemDBContext.Updateable<EmojiRtf>()
              .UpdateColumns(it => new EmojiRtf() { Rtf2 = cc })
              .Where(emo => emo.Name == this.Name)
              .ExecuteCommand();       
        }
    }
}
