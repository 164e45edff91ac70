/*
 * Holds one piece of text placed on a drawing: its string, the cursor point captured on mouse
 * press, a bounding rectangle and a flag, all set and read by callers.
 */
using System;
using System.Drawing;

namespace WinFrmTalk.Model.DrawModel
{
    public class DrawText
    {
        private string _content;
        /// <summary>
        /// 文本内容
        /// </summary>
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        private Point _location;
        /// <summary>
        /// 鼠标按下时的光标位置
        /// </summary>
        public Point Location
        {
            get { return _location; }
            set { _location = value; }
        }

        /// <summary>
        /// 矩形区
        /// </summary>
        public Rectangle Rect { get; set; }

        /// <summary>
        /// 保存之前的操作
        /// </summary>
        public Boolean BaseChecked { get; set; }

    }
}
