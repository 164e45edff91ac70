using System.Text.RegularExpressions;

namespace WinFrmTalk.Helper
{
    /// <summary>
    /// Regular-expression tests on text.
    /// </summary>
    public static class REUtils
    {
        private static readonly Regex InternetUrl = new Regex(
            @"^\s*((https?|ftp)://|www\.)[\w\-]+(\.[\w\-]+)+(:\d+)?([/?#][^\s]*)?\s*$",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// The whole text is one web address (http, https or ftp, or starting with www.).
        /// </summary>
        public static bool isInternetURL(string text)
        {
            return !string.IsNullOrEmpty(text) && InternetUrl.IsMatch(text);
        }
    }
}
