/*
 * Keeps string settings in memory, loaded lazily from a JSON file under the root folder. The typed
 * getters and setters convert through strings and share one lock. Every change rewrites the whole
 * file before the lock is released.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace WinFrmTalk
{
    /// <summary>
    /// 本地数据: small settings kept between runs, as a JSON object in AppDirectory.RootPath/localdata.json.
    /// Each Set writes the file at once.
    /// </summary>
    public static class LocalDataUtils
    {
        /// <summary>
        /// Guards data and loadedPath. Every public method reaches Data only while holding it.
        /// </summary>
        private static readonly object locker = new object();
        private static Dictionary<string, string> data;
        private static string loadedPath;

        /// <summary>
        /// Worked out again on each access, so a change of RootPath is seen on the next call.
        /// </summary>
        private static string FilePath => Path.Combine(AppDirectory.RootPath, "localdata.json");

        private static Dictionary<string, string> Data
        {
            get
            {
                // Reloaded when RootPath changes.
                if (data == null || loadedPath != FilePath)
                {
                    loadedPath = FilePath;
                    // A file holding the JSON null gives an empty dictionary. A file that does not
                    // parse throws out of this getter.
                    data = File.Exists(loadedPath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(loadedPath)) ?? new Dictionary<string, string>()
                        : new Dictionary<string, string>();
                }
                return data;
            }
        }

        private static void Save()
        {
            Directory.CreateDirectory(AppDirectory.RootPath);
            // Writes to loadedPath, which Data has just set, since callers always go through Data
            // first.
            File.WriteAllText(loadedPath, JsonConvert.SerializeObject(data, Formatting.Indented));
        }

        public static string GetStringData(string key, string defaultValue = null)
        {
            lock (locker)
            {
                // A null key returns defaultValue without looking anything up.
                return key != null && Data.TryGetValue(key, out string value) ? value : defaultValue;
            }
        }

        public static void SetStringData(string key, string value)
        {
            lock (locker)
            {
                // A null key makes the dictionary throw before anything is written. A null value
                // is stored and saved as JSON null.
                Data[key] = value;
                Save();
            }
        }

        public static int GetIntData(string key, int defaultValue = 0)
        {
            // A missing or non-numeric value gives defaultValue; for example "abc" gives 0 when no
            // default is passed.
            return int.TryParse(GetStringData(key), out int value) ? value : defaultValue;
        }

        public static void SetIntData(string key, int value)
        {
            SetStringData(key, value.ToString());
        }

        public static bool GetBoolData(string key, bool defaultValue = false)
        {
            // bool.TryParse ignores case, so "true" and the "True" that SetBoolData writes both
            // read as true.
            return bool.TryParse(GetStringData(key), out bool value) ? value : defaultValue;
        }

        public static void SetBoolData(string key, bool value)
        {
            SetStringData(key, value.ToString());
        }

        public static void DeleteData(string key)
        {
            lock (locker)
            {
                // Only a key that was present causes a save, so deleting an absent key leaves the
                // file alone.
                if (Data.Remove(key))
                {
                    Save();
                }
            }
        }
    }
}
