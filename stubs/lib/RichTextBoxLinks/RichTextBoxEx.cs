// Replacement of RichTextBoxLinks: only the members the app calls (a RichTextBox with read mode and inserted links).
using System.Drawing;
using System.Windows.Forms;

namespace RichTextBoxLinks
{
    public class RichTextBoxEx : RichTextBox
    {
        /// <summary>
        /// Makes the box a display: read-only, not a tab stop, with the arrow cursor.
        /// </summary>
        public void SetReadMode()
        {
            ReadOnly = true;
            TabStop = false;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Inserts text at the caret (over the selection), shown as a link: blue and underlined.
        /// </summary>
        public void InsertLink(string text)
        {
            bool readOnly = ReadOnly;
            ReadOnly = false;
            int start = SelectionStart;
            SelectedText = text;
            Select(start, text.Length);
            SelectionColor = Color.Blue;
            SelectionFont = new Font(SelectionFont ?? Font, FontStyle.Underline);
            Select(start + text.Length, 0);
            ReadOnly = readOnly;
        }

        /// <summary>
        /// Drops the content and the undo buffer (called before Dispose).
        /// </summary>
        public void FreeCache()
        {
            Clear();
            ClearUndo();
        }
    }
}
