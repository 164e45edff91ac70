/*
 * Closes a Stream, a StreamReader or a BinaryReader while tolerating a null argument. Any
 * exception thrown by the close is swallowed, so callers can use these methods in cleanup paths
 * without their own checks.
 */
using System;
using System.IO;

namespace WinFrmTalk.Helper
{
    public class CloseUtils
    {
        /// <summary>
        ///  关闭流
        /// </summary>
        /// <param name="stream"></param>
        public static void Close(System.IO.Stream stream)
        {
            try
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// This overload does the same null check and swallows exceptions like the Stream overload,
        /// but it is internal, so only callers in this assembly can reach it.
        /// </summary>
        internal static void Close(StreamReader reader)
        {
            try
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            catch (Exception)
            {

            }
        }

        internal static void Close(BinaryReader reader)
        {
            try
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
