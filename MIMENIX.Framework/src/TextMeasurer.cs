/*
 * Measures strings for a font and fits them to pixel widths through one Graphics over a 1x1
 * bitmap, which is created on the first measure and shared by every later call. A label is sized
 * to its measured text. Text that is too wide is shortened to front and back characters joined by
 * "...".
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MIMENIX.Framework {
    public static class TextMeasurer {
        // Methods
        public static SizeF MeasureString(string p_sStringToMeasure, Font p_oFont) {
            if (TextMeasurer.ms_oGraphics == null) {
                TextMeasurer.ms_oGraphics = Graphics.FromImage(TextMeasurer.msro_oFakeImage);
            }
            return TextMeasurer.ms_oGraphics.MeasureString(p_sStringToMeasure, p_oFont);
        }

        public static string ApplyStringToWidth(string p_sStringToApply, Font p_oFont, int p_iWidth) {
            return ApplyStringToWidthImpl(p_sStringToApply, p_oFont, p_iWidth, -1);
        }

        public static string ApplyStringToWidth(string p_sStringToApply, Font p_oFont, int p_iWidth, int p_iCharsInFront) {
            return ApplyStringToWidthImpl(p_sStringToApply, p_oFont, p_iWidth, p_iCharsInFront);
        }

        public static void MeasureTextAndApplyToLabel(string p_sStringToMeasure, ref Label p_oLabelX) {
            if (string.IsNullOrEmpty(p_sStringToMeasure)) {
                return;
            }
            if (p_oLabelX == null) {
                return;
            }
            SizeF ef = MeasureString(p_sStringToMeasure, p_oLabelX.Font);
            // Adding one before truncating keeps the label from cutting off the text: a width of
            // 52.6 becomes 53, not 52.
            p_oLabelX.Width = (int)(ef.Width + 1f);
            p_oLabelX.Height = (int)(ef.Height + 1f);
            p_oLabelX.Text = p_sStringToMeasure;
        }

        private static string ApplyStringToWidthImpl(string p_sStringToApply, Font p_oFont, int p_iWidth, int p_iCharsInFront) {
            string str = "...";
            string str2 = str;
            SizeF ef = MeasureString(p_sStringToApply, p_oFont);
            if (ef.Width <= p_iWidth) {
                return p_sStringToApply;
            }
            // When flag is true the next front character is taken, and when it is false the next
            // back character is inserted before the num back characters already placed. For
            // "abcdef" the candidates run "a...", "a...f", "ab...f", "ab...ef".
            bool flag = true;
            int num = 0;
            int num2 = 0;
            for (int i = 0; i < p_sStringToApply.Length; i++) {
                if (flag) {
                    str = str.Insert(num, p_sStringToApply[num].ToString());
                    flag = false;
                    num2++;
                } else {
                    str = str.Insert(str.Length - num, p_sStringToApply[(p_sStringToApply.Length - num) - 1].ToString());
                    // Once num2 reaches a nonnegative front limit, flag stays false and only back
                    // characters are added; -1 means no limit.
                    if ((p_iCharsInFront == -1) || (num2 < p_iCharsInFront)) {
                        flag = true;
                    }
                    num++;
                }
                ef = MeasureString(str, p_oFont);
                // The first candidate that is too wide returns the previous one, which is "..."
                // alone if even a single character already overflows.
                if (ef.Width > p_iWidth) {
                    return str2;
                }
                str2 = str;
            }
            return str;
        }

        // Fields
        private static Graphics ms_oGraphics;
        private static readonly Image msro_oFakeImage = new Bitmap(1, 1);
    }
}
