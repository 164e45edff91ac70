// Replacement of ThoughtWorks.QRCode's encoder: only the members the app calls; the module matrix comes from the QRCoder package, the bitmap is drawn here.
using System.Drawing;
using System.Text;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE
        {
            BYTE
        }

        public enum ERROR_CORRECTION
        {
            L,
            M,
            Q,
            H
        }

        public ENCODE_MODE QRCodeEncodeMode { get; set; } = ENCODE_MODE.BYTE;

        /// <summary>
        /// Pixels per module.
        /// </summary>
        public int QRCodeScale { get; set; } = 4;

        /// <summary>
        /// Symbol version 1..40; 0 picks the smallest that holds the text.
        /// </summary>
        public int QRCodeVersion { get; set; }

        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; } = ERROR_CORRECTION.M;

        public Color QRCodeBackgroundColor { get; set; } = Color.White;

        public Color QRCodeForegroundColor { get; set; } = Color.Black;

        /// <summary>
        /// The symbol of the text (in byte mode, UTF-8 when that encoding is given), quiet zone included.
        /// </summary>
        public Bitmap Encode(string content, Encoding encoding)
        {
            var level = (QRCodeGenerator.ECCLevel)System.Enum.Parse(typeof(QRCodeGenerator.ECCLevel), QRCodeErrorCorrect.ToString());
            using (var generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(content, level, encoding is UTF8Encoding, false,
                QRCodeGenerator.EciMode.Default, QRCodeVersion > 0 ? QRCodeVersion : -1))
            {
                int modules = data.ModuleMatrix.Count, scale = QRCodeScale;
                var bitmap = new Bitmap(modules * scale, modules * scale);
                using (Graphics g = Graphics.FromImage(bitmap))
                using (var fore = new SolidBrush(QRCodeForegroundColor))
                {
                    g.Clear(QRCodeBackgroundColor);
                    for (int y = 0; y < modules; y++)
                    {
                        for (int x = 0; x < modules; x++)
                        {
                            if (data.ModuleMatrix[y][x])
                            {
                                g.FillRectangle(fore, x * scale, y * scale, scale, scale);
                            }
                        }
                    }
                }
                return bitmap;
            }
        }
    }
}
