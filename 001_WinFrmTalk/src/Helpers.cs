using System;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace WinFrmTalk
{
    /// <summary>
    /// Small shared helpers of the list controls and forms.
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// Returns a copy of the array without the element at index (the array itself when the
        /// index is out of range).
        /// </summary>
        public static T[] RemoveItem<T>(T[] array, int index)
        {
            if (array == null || index < 0 || index >= array.Length)
            {
                return array;
            }
            T[] result = new T[array.Length - 1];
            Array.Copy(array, 0, result, 0, index);
            Array.Copy(array, index + 1, result, index, array.Length - index - 1);
            return result;
        }

        /// <summary>
        /// Frees what the removed list rows held: a full collection, then their finalizers.
        /// </summary>
        public static void ClearMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Removes and disposes every child control of the container.
        /// </summary>
        public static void DisposeCrl(Control container)
        {
            if (container == null)
            {
                return;
            }
            container.SuspendLayout();
            while (container.Controls.Count > 0)
            {
                Control child = container.Controls[container.Controls.Count - 1];
                container.Controls.Remove(child);
                child.Dispose();
            }
            container.ResumeLayout();
        }

        /// <summary>
        /// A Unix time stamp in seconds as local time.
        /// </summary>
        public static DateTime StampToDatetime(double stamp)
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(stamp).ToLocalTime();
        }

        /// <summary>
        /// A deep copy made through JSON, so changes to the copy never reach the original.
        /// </summary>
        public static T Clone<T>(T source)
        {
            if (source == null)
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source));
        }
    }
}
