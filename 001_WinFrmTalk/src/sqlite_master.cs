/*
 * Holds one row of SQLite's sqlite_master catalog, with the entry type, its name, the table it
 * belongs to, its root page number and the SQL that created it, as plain get/set properties.
 */
namespace WinFrmTalk
{
    public class sqlite_master
    {
        /// <summary>
        /// table
        /// </summary>
        private string  _type;
        private string _name;
        /// <summary>
        /// Unlike the other backing fields, this one has no leading underscore; Tbl_name reads and
        /// writes it.
        /// </summary>
        private string  tbl_name;
        private int  _rootpage;
        private string _sql;
        
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string Tbl_name
        {
            get { return tbl_name; }
            set { tbl_name = value; }
        }
        public int Rootpage
        {
            get { return _rootpage; }
            set { _rootpage = value; }
        }
        public string Sql
        {
            get { return _sql; }
            set { _sql = value; }
        }

    }
}
