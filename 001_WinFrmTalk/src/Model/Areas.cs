using SqlSugar;

namespace WinFrmTalk.Model
{
    /// <summary>
    /// A region (country, province, city, district) of the Areas table in the constant database:
    /// its id is the cityId/provinceId/areaId the server uses, parent_id the region it lies in.
    /// </summary>
    public class Areas
    {
        private static bool tableReady;

        [SugarColumn(IsPrimaryKey = true)]
        public int id { get; set; }
        public int parent_id { get; set; }
        public string name { get; set; }

        /// <summary>The stored region with this id, or a copy of this one with no name when there is none.</summary>
        public Areas GetModel()
        {
            int key = id;
            using (var db = DBSetting.ConstantDBContext)
            {
                if (!tableReady)
                {
                    db.CodeFirst.InitTables(typeof(Areas));
                    tableReady = true;
                }
                return db.Queryable<Areas>().First(a => a.id == key) ?? new Areas { id = key, name = "" };
            }
        }
    }
}
