using System.Collections.Generic;

namespace WinFrmTalk.Model
{
    /// <summary>A country or region with its telephone prefix, as the country picker lists them.</summary>
    public class Country
    {
        public string name { get; set; }
        public int prefix { get; set; }

        /// <summary>The picker's countries and regions.</summary>
        public static List<Country> GetAll()
        {
            var list = new List<Country>();
            foreach (var (name, prefix) in new[] { ("中国", 86), ("中国香港", 852), ("中国澳门", 853), ("中国台湾", 886), ("新加坡", 65), ("马来西亚", 60), ("日本", 81), ("韩国", 82), ("美国", 1), ("英国", 44), ("德国", 49), ("法国", 33), ("澳大利亚", 61) })
            {
                list.Add(new Country { name = name, prefix = prefix });
            }
            return list;
        }
    }
}
