/*
 * Maps file names to numeric type codes by extension, picks a drive icon for a code, and formats
 * byte counts as readable sizes. SetIcon chains the first two steps: name to code, then code to
 * image on the given PictureBox.
 */
using System;
using System.IO;
using WinFrmTalk.Properties;

namespace WinFrmTalk.Deskpan
{
    public class PanUtils
    {
        public static void SetIcon(string name, System.Windows.Forms.PictureBox picture)
        {
            SetImageByFileType(GetFileTypeByNanme(name), picture, name);
        }

        internal static int GetFileTypeByNanme(string url)
        {
            // Path.GetExtension keeps the leading dot, so "report.pdf" gives ".pdf", while a name
            // without a dot gives an empty string, which maps to 9.
            string hz = Path.GetExtension(url);

            if (hz == null || hz == "") return 9;
            int mimiType = 9;
            // Comparisons are case-sensitive except for .mov and .3gp, so "photo.JPG" falls
            // through to 9 while "clip.MOV" gives 3; .MP4 is listed separately for the same
            // reason.
            if (hz == ".jpg")
            {
                mimiType = 1;
            }
            else if (hz == (".mp3"))
            {
                mimiType = 2;
            }
            else if (".mov".Equals(hz, StringComparison.CurrentCultureIgnoreCase) || ".3gp".Equals(hz, StringComparison.CurrentCultureIgnoreCase))
            {
                mimiType = 3;
            }
            else if (".mp4" == (hz) || ".avi" == (hz) || ".MP4" == (hz) || ".flv" == (hz) || ".rmvb" == (hz))
            {
                mimiType = 3;
            }
            else if (".xls" == (hz) || ".xlsx" == (hz))
            {
                mimiType = 5;
            }
            else if (".doc" == (hz) || ".docx" == (hz))
            {
                mimiType = 6;
            }
            else if (".ppt" == (hz))
            {
                mimiType = 4;
            }
            else if (".pdf" == (hz))
            {
                mimiType = 10;
            }
            else if (".apk" == (hz))
            {
                mimiType = 11;
            }
            else if (".txt" == (hz))
            {
                mimiType = 8;
            }
            else if (".rar" == (hz) || ".zip" == (hz))
            {
                mimiType = 7;
            }
            else if (".wav" == (hz))
            {
                // Of the codes 11 and 55 to 58, only 57 and 58 have their own icon in
                // SetImageByFileType, so .apk, .wav and .amr get its default icon.
                mimiType = 55;
            }
            else if (".amr" == (hz))
            {
                mimiType = 56;
            }
            else if (".png" == (hz))
            {
                mimiType = 57;
            }
            else if (".gif" == (hz))
            {
                mimiType = 58;
            }
            else
            {
                mimiType = 9;
            }
            return mimiType;
        }

        public static void SetImageByFileType(int type, System.Windows.Forms.PictureBox incoImage, string url)
        {
            // Codes 4 and 10 share the same icon, and 9, like any code not listed here, uses the
            // default cloud icon.
            switch (type)
            {
                case 1: incoImage.Image = Resources.ic_pan_j; break;
                case 57: incoImage.Image = Resources.ic_pan_png; break;
                case 58: incoImage.Image = Resources.ic_pan_gif; break;
                case 2: incoImage.Image = Resources.ic_pan_y; break;
                case 3: incoImage.Image = Resources.ic_pan_v; break;
                case 4: incoImage.Image = Resources.ic_pan_p; break;
                case 5: incoImage.Image = Resources.ic_pan_x; break;
                case 6: incoImage.Image = Resources.ic_pan_w; break;
                case 7: incoImage.Image = Resources.ic_pan_z; break;
                case 8: incoImage.Image = Resources.ic_pan_t; break;
                case 10: incoImage.Image = Resources.ic_pan_p; break;
                default: incoImage.Image = Resources.ic_pan_cloud; break;
            }
        }

        internal static string Fromat(float size)
        {
            // Each branch divides by 1024 per unit step and formats one decimal in the current
            // culture: 1536 gives "1.5KB" and 3145728 gives "3.0MB". Below 1024 the raw value is
            // printed, so 512 gives "512B".
            if (size == 0)
            {
                return "0B";
            }
            else if (size < 1024)
            {
                return size + "B";
            }
            else if (size < 1024 * 1024)
            {
                float result = size / 1024f;
                return result.ToString("f1") + "KB";
            }
            else if (size < 1024 * 1024 * 1024)
            {
                float result = size / 1024f / 1024;
                return result.ToString("f1") + "MB";
            }
            else if (size < 1024L * 1024 * 1024 * 1024)
            {
                float result = size / 1024f / 1024f / 1024f;
                return result.ToString("f1") + "GB";
            }
            else
            {
                return "0B";
            }
        }
    }
}
