/*
 * Holds one entry of a DailyRootData. It has a title, tip text, a field type string and a list of
 * string values as its content.
 */
using System.Collections.Generic;

namespace WinFrmTalk.WeGame.model
{
    public class DailyData
    {
        public string title
        {
            get;
            set;
        }

        public string tipText
        {
            get;
            set;
        }

        public string fieldType
        {
            get;
            set;
        }

        public List<string> content
        {
            get;
            set;
        }

    }
}
