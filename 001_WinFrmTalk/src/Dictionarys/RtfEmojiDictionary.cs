/*
 * Keeps the emoji catalogue for chat RTF, backed by an EmojiRtf table in the SQLite database
 * reached through ConstantDBContext, and converts between [name] text and emoji RTF. Lookups check
 * the in-memory name and sort caches first; otherwise they query the table by name and cache what
 * they find. The table is created on first use and seeded from EmojiNames when empty.
 * Text2EmojiRtf hands text to RtfCreatex.Build, while EmojiRtf2Text finds pictures that carry a
 * sort number and maps them back to names. A separate map links integer codes to pasted image
 * files.
 */
using static WinFrmTalk.DBSetting;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;
using System.Linq;

namespace WinFrmTalk.Dictionarys
{
    /// <summary>
    /// A single shared instance is made by the static constructor and reached through Instance; the
    /// private constructor keeps other code from making more.
    /// </summary>
    public class RtfEmojiDictionary
    {
        private static readonly RtfEmojiDictionary instance;
        /// <summary>
        /// Codes registered by SetFilePahtByHex, mapped to their file paths.
        /// </summary>
        private Dictionary<Int32, String> rtf_file = new Dictionary<int, string>();
        /// <summary>
        /// Sort number to emoji name, the reverse lookup that EmojiRtf2Text uses.
        /// </summary>
        private Dictionary<Int32, String> sort = new Dictionary<int, string>();
        /// <summary>
        /// Emoji records by name, filled all at once by LoadList or one at a time by lookups.
        /// </summary>
        private Dictionary<String, EmojiRtf> cache = new Dictionary<string, EmojiRtf>();
        private bool listLoaded;

        /// <summary>
        /// The emoji set, in the panel's order (Sort 1, 2, ...): the rows the EmojiRtf table starts
        /// with. Their art is Res/Emoji/&lt;name&gt;.png beside the program (blank where missing).
        /// </summary>
        private static readonly string[] EmojiNames =
        {
            "微笑", "撇嘴", "色", "发呆", "得意", "流泪", "害羞", "闭嘴", "睡", "大哭",
            "尴尬", "发怒", "调皮", "呲牙", "惊讶", "难过", "酷", "冷汗", "抓狂", "吐",
            "偷笑", "愉快", "白眼", "傲慢", "困", "惊恐", "流汗", "憨笑", "奋斗", "疑问",
            "嘘", "晕", "再见", "擦汗", "鼓掌", "坏笑", "委屈", "亲亲", "可怜", "玫瑰",
            "爱心", "心碎", "蛋糕", "强", "弱", "握手", "胜利", "抱拳", "拥抱", "OK"
        };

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
            string rtf_code = Text2EmojiRtf(text, Color.WhiteSmoke);
            richTextBox.Rtf = rtf_code;
            //正则表达式搜索url
            foreach (Match m in Regex.Matches(richTextBox.Text, @"^http://([\w-]+\.)+[\w-]+(/[\w-./?%&=]*)?$", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                int start = m.Index;
                richTextBox.SelectionStart = start;
                richTextBox.SelectionLength = m.Value.Length;
                // The plain address is deleted, and InsertLink puts the link at the same caret
                // position.
                richTextBox.SelectedText = "";
                richTextBox.InsertLink(m.Value);
            }
        }

        public string Text2EmojiRtf(string content, Color backColor)
        {
            // The object initializer runs after the constructor's ResetData, so this background
            // replaces the default white while the font and fore colour stay at their defaults.
            RtfCreatex createx = new RtfCreatex() { BackColor = backColor};
            return createx.Build(content);
        }

        public string EmojiRtf2Text(string rtf)
        {
            // Matches a {\pict ...} group with no inner braces, the shape that GetSingleImageRtf
            // produces.
            foreach (Match m in Regex.Matches(rtf, @"{\\pict[^}]+}"))
            {
                // Finds the mark that RtfCreatex.GetEmojiRtf writes before the pixels, c40e0000e0
                // followed by the two-digit sort: ...e007... yields "07", which is looked up as
                // sort 7. Pictures without the mark are left in the RTF.
                Match sm = Regex.Match(m.Value, @"c40e0{4}e0(\d\d)");
                if (sm.Success)
                {
                    string group1 = sm.Groups[1].ToString();
                    string decode = Instance.GetEmojiNameBySort(group1);
                    // Replaces every identical copy of this picture at once, so later matches of
                    // the same text find nothing left to replace.
                    rtf = rtf.Replace(m.Value, string.Format("[{0}]", decode));
                }
            }
            // A throwaway RichTextBox parses the RTF into plain text.
            using (RichTextBox richTextBox = new RichTextBox())
            {
                richTextBox.Rtf = rtf;
                rtf = richTextBox.Text.TrimEnd();//去尾部空白
            }
            return rtf;
        }

        /// <summary>
        /// Loads the whole table into the cache first, so the answer covers every row and not only
        /// the names looked up so far.
        /// </summary>
        public bool IsEmojiCode(String name)
        {
            LoadList();
            return cache.ContainsKey(name);
        }

        /// <summary>
        /// Checks the cache first, then the table; returns 0 when the name is in neither.
        /// </summary>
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
            LoadList();
            // A non-numeric string throws a FormatException; the regex in EmojiRtf2Text always
            // supplies two digits.
            int item_sort = Convert.ToInt32(_sort);
            if (sort.ContainsKey(item_sort))
            {
                return sort[item_sort];
            }
            return "";
        }

        /// <summary>
        /// Same cache-then-table lookup as GetEmojiSortByName, returning the white-background
        /// picture or an empty string.
        /// </summary>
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

        /// <summary>
        /// Same lookup, returning Rtf1, the bubble-colour picture.
        /// </summary>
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

        /// <summary>
        /// Same lookup, returning Rtf2, the WhiteSmoke picture.
        /// </summary>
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
            // The first record for a name or a sort wins; later ones with the same key are ignored
            // rather than replacing it.
            if (!cache.ContainsKey(data.Name))
            {
                this.cache.Add(data.Name, data);
            }
            if (!sort.ContainsKey(data.Sort))
            {
                this.sort.Add(data.Sort, data.Name);
            }
        }

        /// <summary>
        /// A registered path is returned without checking that the file exists. Otherwise
        /// Paste_&lt;code&gt;.png in the image folder is returned if it exists, joined with no
        /// separator added: code 42 gives &lt;ImageFolderPath&gt;Paste_42.png.
        /// </summary>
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

        /// <summary>
        /// Keeps the first path registered for a code; the return value is always an empty string.
        /// </summary>
        public string SetFilePahtByHex(int hex_code, string path)
        {
            if (!rtf_file.ContainsKey(hex_code))
            {
                this.rtf_file.Add(hex_code, path);
            }
            return "";
        }

        /// <summary>
        /// Set once the table is known to exist, so later calls skip the sqlite_master query; a
        /// failure leaves it false and the next call tries again.
        /// </summary>
        private bool TableExists = false;
        private bool CreateTable()
        {
            if (this.TableExists) return true;
            try
            {
                // sqlite_master lists the database's schema objects; a row of type table named
                // EmojiRtf means the table already exists.
                ISugarQueryable<sqlite_master> items = ConstantDBContext.Queryable<sqlite_master>().Where(s => s.Name == "EmojiRtf" && s.Type == "table");
                if (items != null && items.Count() > 0)
                {
                    this.TableExists = true;
                    return true;
                }
                // Creates the table from the EmojiRtf class, with 100 as the default length for
                // string columns.
                ConstantDBContext.CodeFirst.SetStringDefaultLength(100).InitTables(typeof(EmojiRtf));//创建数据库管理相关表
                this.TableExists = true;
                return true;
            }
            catch (Exception e)
            {
                // The error is only logged; callers get false and skip their query or insert.
                LogUtils.Log(e.Message);
            }
            return false;
        }

        private int InsertData(EmojiRtf emoji)
        {
            if (this.CreateTable())
            {
                // Returns the count of affected rows, or 0 when the table could not be made.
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
                // Callers treat a null result as an unknown name; the result is also null when the
                // table cannot be made.
                return ConstantDBContext.Queryable<EmojiRtf>().Where(emoji => emoji.Name == name).Single();
            }
            return null;
        }

        /// <summary>The name and sort caches are filled from the table the first time a lookup needs them.</summary>
        private void LoadList()
        {
            if (!listLoaded)
            {
                // The flag is set before loading, so the load runs only once, even if it fails or
                // finds nothing.
                listLoaded = true;
                InitEmojiRtfList();
            }
        }

        /// <summary>
        /// Orders rows by Sort so the caches fill in panel order; calling it again adds only
        /// records not yet cached.
        /// </summary>
        public void InitEmojiRtfList()
        {
            if (this.CreateTable())
            {
                List<EmojiRtf> emojis = ConstantDBContext.Queryable<EmojiRtf>().OrderBy(it => it.Sort).ToList();
                if (emojis.Count == 0)
                {
                    // A new table gets the emoji set; the pictures' RTF is made from the art when first shown.
                    emojis = EmojiNames.Select((name, i) => new EmojiRtf { Name = name, Sort = i + 1 }).ToList();
                    // The seeded rows carry only a name and a sort, so their Rtf columns stay
                    // empty and RtfCreatex renders each emoji from its PNG.
                    InsertData(emojis);
                }
                foreach (var emoji in emojis)
                {
                    this.CacheData(emoji);
                }
            }
        }
    }


    /// <summary>
    /// One row per emoji. Sort is its panel position and the number written into its picture data,
    /// and Rtf, Rtf1 and Rtf2 hold ready-made picture RTF for the white, bubble-colour and
    /// WhiteSmoke backgrounds, read by RtfCreatex.GetEmojiImageRtf.
    /// </summary>
    public class EmojiRtf
    {
        /// <summary>
        /// Identity primary key stored in column id; lookups elsewhere use Name instead.
        /// </summary>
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

        /// <summary>
        /// Writes only the Rtf column of rows whose Name equals this record's, leaving this
        /// object's Rtf property and the in-memory cache unchanged.
        /// </summary>
        internal void UpdateRtf(String aa)
        {
            ConstantDBContext.Updateable<EmojiRtf>()
              .UpdateColumns(it => new EmojiRtf(){ Rtf = aa })
              .Where(emo => emo.Name == this.Name)
              .ExecuteCommand();
        }

        /// <summary>
        /// Same as UpdateRtf, for Rtf1, the bubble-colour picture.
        /// </summary>
        internal void UpdateRtf1(String bb)
        {
            ConstantDBContext.Updateable<EmojiRtf>()
                .UpdateColumns(it => new EmojiRtf() { Rtf1 = bb})
                .Where(emo => emo.Name == this.Name)
                .ExecuteCommand();     
        }

        /// <summary>
        /// Same as UpdateRtf, for Rtf2, the WhiteSmoke picture.
        /// </summary>
        internal void UpdateRtf2(String cc)
        {
            ConstantDBContext.Updateable<EmojiRtf>()
              .UpdateColumns(it => new EmojiRtf() { Rtf2 = cc })
              .Where(emo => emo.Name == this.Name)
              .ExecuteCommand();       
        }
    }
}
