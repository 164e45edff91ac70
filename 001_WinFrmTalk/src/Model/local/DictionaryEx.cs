/*
 * Wraps a Dictionary so that lookups, writes and checks tolerate a missing store: the inner
 * dictionary may be null until the first Add, and it becomes null again after Clear.
 */
using System.Collections.Generic;
namespace WinFrmTalk.Model.local
{
    public class DictionaryEx<TKey,TValue>
    {
        Dictionary<TKey, TValue> mdata;

        public DictionaryEx(Dictionary<TKey, TValue> data)
        {
            mdata = data;
        }

        public DictionaryEx()
        {
        }

        public TValue Get(TKey key)
        {
            // A null store, a null key or an absent key yields default(TValue) instead of
            // throwing.
            if (mdata == null) return default(TValue);

            if (key == null) return default(TValue);

            if (mdata.ContainsKey(key))
            {
                return mdata[key];
            }

            return default(TValue);
        }

        public void Add(TKey key, TValue data)
        {
            if (mdata == null)
            {
                mdata = new Dictionary<TKey, TValue>();
            }

            // A duplicate key replaces the stored value instead of throwing.
            if (mdata.ContainsKey(key))
            {
                mdata[key] = data;
            }
            else
            {
                mdata.Add(key, data);
            }
        }

        public bool ContainsKey(TKey key)
        {
            if (mdata == null) return false;
            return mdata.ContainsKey(key);
        }

        /// <summary>
        /// A dictionary passed to the constructor is the same object, so this also empties the
        /// caller's dictionary.
        /// </summary>
        internal void Clear()
        {
            if (mdata != null)
            {
                mdata.Clear();
                mdata = null;
            }
        }
    }
}
