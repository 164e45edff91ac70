/*
 * Tests a SqlSugarClient against a new temporary SQLite file for each test instance. The
 * constructor creates the Item table and inserts four rows, a to d. Each test then opens clients
 * through Db() and checks the results against those rows, and Dispose deletes the file. Ids()
 * turns a query into a string of ids sorted by Id, so one expected string checks both which rows
 * match and how many.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SqlSugar;
using Xunit;

namespace WinFrmTalk.Tests
{
    /// <summary>
    /// The SqlSugar replacement (stubs/lib/SqlSugar) against a real temporary SQLite file.
    /// </summary>
    public class SqlSugarTests : IDisposable
    {
        public enum Kind { None = 0, Text = 1, Image = 2 }

        public class Item
        {
            /// <summary>
            /// Saveable checks this key to choose between insert and update.
            /// </summary>
            [SugarColumn(IsPrimaryKey = true)]
            public string Id { get; set; }
            public string Name { get; set; }
            public int Num { get; set; }
            public long Time { get; set; }
            public double Score { get; set; }
            public bool Flag { get; set; }
            public Kind Kind { get; set; }
            /// <summary>
            /// Ignored columns are not stored: row a is inserted with Temp "x" but is read back
            /// with Temp null.
            /// </summary>
            [SugarColumn(IsIgnore = true)]
            public string Temp { get; set; }
        }

        public class Note
        {
            /// <summary>
            /// The identity column named "id" lets rows inserted with Id 0 get their own ids, which
            /// a later Saveable with Id 2 then updates.
            /// </summary>
            [SugarColumn(IsPrimaryKey = true, IsIdentity = true, ColumnName = "id")]
            public int Id { get; set; }
            public string Text { get; set; }
        }

        /// <summary>
        /// This class is mapped onto sqlite_master with AS, so Type and Name read that table's type
        /// and name columns.
        /// </summary>
        public class SchemaRow
        {
            public string Type { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// The lambdas capture a field and a property here, so both must be read as values; start
        /// 150 keeps rows b, c and d for Time &gt; start.
        /// </summary>
        private class Filter
        {
            public long start = 150;
            public string Name { get; set; } = "b";
        }

        /// <summary>
        /// A new file name per instance means no test sees rows another test changed.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), "sugar-" + Guid.NewGuid().ToString("N") + ".db");

        private SqlSugarClient Db()
        {
            return new SqlSugarClient(new ConnectionConfig { ConnectionString = "Data Source=" + file, DbType = DbType.Sqlite, IsAutoCloseConnection = true });
        }

        public SqlSugarTests()
        {
            using (var db = Db())
            {
                // InitTables creates the Item table from the class, and
                // SetStringDefaultLength(100) is chained before it.
                db.CodeFirst.SetStringDefaultLength(100).InitTables(typeof(Item));
                db.Insertable(new Item { Id = "a", Name = "Alpha", Num = 1, Time = 100, Score = 1.5, Flag = true, Kind = Kind.Text, Temp = "x" }).ExecuteCommand();
                db.Insertable(new Item { Id = "b", Name = "beta", Num = 2, Time = 200, Score = 2.5, Flag = false, Kind = Kind.Image }).ExecuteCommand();
                // Row c has a null Name and row d an empty one, so the null and empty checks below
                // match different rows.
                db.Insertable(new Item { Id = "c", Name = null, Num = 3, Time = 300, Score = 3.5, Flag = true, Kind = Kind.Text }).ExecuteCommand();
                db.Insertable(new Item { Id = "d", Name = "", Num = 3, Time = 400, Score = 0, Flag = false, Kind = Kind.None }).ExecuteCommand();
            }
        }

        public void Dispose()
        {
            File.Delete(file);
        }

        private string Ids(ISugarQueryable<Item> query)
        {
            // Sorting by Id fixes the order, so rows d and b give "bd".
            return string.Concat(query.OrderBy(i => i.Id).ToList().Select(i => i.Id));
        }

        [Fact]
        public void WhereTranslatesComparisonsLogicAndCapturedValues()
        {
            var db = Db();
            int two = 2;
            var filter = new Filter();
            Assert.Equal("b", Ids(db.Queryable<Item>().Where(i => i.Num == two)));
            Assert.Equal("acd", Ids(db.Queryable<Item>().Where(i => i.Num != 2)));
            Assert.Equal("ab", Ids(db.Queryable<Item>().Where(i => i.Num < 3 && i.Score <= 2.5)));
            Assert.Equal("cd", Ids(db.Queryable<Item>().Where(i => i.Time > filter.start && i.Time >= 300)));
            Assert.Equal("ad", Ids(db.Queryable<Item>().Where(i => i.Num == 1 || i.Time == 400)));
            // !(Num == 1 || Num == 3) holds only for b, which has Num 2, and !Flag adds b and d,
            // giving "bd".
            Assert.Equal("bd", Ids(db.Queryable<Item>().Where(i => !(i.Num == 1 || i.Num == 3) || !i.Flag)));
            Assert.Equal("ac", Ids(db.Queryable<Item>().Where(i => i.Flag && i.Kind == Kind.Text)));
            Assert.Equal("b", Ids(db.Queryable<Item>().Where(i => (int)i.Kind == (int)Kind.Image)));
            // The method call on the captured value is worked out before the query: "b".ToLower()
            // is "b".
            Assert.Equal("b", Ids(db.Queryable<Item>().Where(i => i.Id == filter.Name.ToLower())));
            Assert.Equal("abd", Ids(db.Queryable<Item>().Where(i => i.Name != null)));
            Assert.Equal("c", Ids(db.Queryable<Item>().Where(i => i.Name == null)));
            // IsNullOrEmpty matches both c (null) and d (empty).
            Assert.Equal("cd", Ids(db.Queryable<Item>().Where(i => string.IsNullOrEmpty(i.Name))));
            // SqlFunc.Equals(i.Num, i.Num) is true for every row, so only the Name test decides: a
            // and b.
            Assert.Equal("ab", Ids(db.Queryable<Item>().Where(i => !SqlFunc.IsNullOrEmpty(i.Name) && SqlFunc.Equals(i.Num, i.Num))));

            // Where changes the query in place; WhereIF(false) adds nothing.
            var query = db.Queryable<Item>().Where(i => i.Num >= 2);
            // The return value is dropped on purpose, so the result depends on Where changing
            // query itself. Num >= 2 and Num <= 2 leave b, and Flag == false keeps b.
            query.Where(i => i.Num <= 2);
            query.WhereIF(false, i => i.Num == 99).WhereIF(true, i => i.Flag == false);
            Assert.Equal("b", Ids(query));
        }

        [Fact]
        public void ContainsWorksBothWaysWithParameters()
        {
            var db = Db();
            string part = "ET";
            string list = "a,c,zz,";
            // "ET" finds "beta", so this match ignores case.
            Assert.Equal("b", Ids(db.Queryable<Item>().Where(i => i.Name.Contains(part))));
            Assert.Equal("ab", Ids(db.Queryable<Item>().Where(i => SqlFunc.Contains(i.Name, "a"))));
            // Here the column is searched for inside the string: "a" and "c" occur in "a,c,zz,",
            // but "b" and "d" do not.
            Assert.Equal("ac", Ids(db.Queryable<Item>().Where(i => list.Contains(i.Id))));
            string hostile = "' OR 1=1 --";
            // The quoted text is compared only as a value, so no row matches.
            Assert.Empty(db.Queryable<Item>().Where(i => i.Name.Contains(hostile) || i.Id == hostile).ToList());
        }

        [Fact]
        public void QueryReadsOrdersPagesAndCounts()
        {
            var db = Db();
            Item a = db.Queryable<Item>().Single(i => i.Id == "a");
            Assert.Equal(("Alpha", 1, 100L, 1.5, true, Kind.Text, (string)null), (a.Name, a.Num, a.Time, a.Score, a.Flag, a.Kind, a.Temp));
            // Single on no rows returns null, while Single on several rows throws, as the check
            // two lines below shows.
            Assert.Null(db.Queryable<Item>().Where(i => i.Id == "zz").Single());
            Assert.Null(db.Queryable<Item>().First(i => i.Num > 10));
            Assert.Throws<InvalidOperationException>(() => db.Queryable<Item>().Single());

            // The order is Num descending, then Time ascending: c (3, 300), d (3, 400), b (2), a
            // (1).
            var sorted = db.Queryable<Item>().OrderBy(i => i.Num, OrderByType.Desc).OrderBy(i => i.Time).ToList();
            Assert.Equal("cdba", string.Concat(sorted.Select(i => i.Id)));
            Assert.Equal("d", db.Queryable<Item>().OrderBy(i => i.Time, OrderByType.Desc).First().Id);
            Func<int, string> page = n => string.Concat(db.Queryable<Item>().OrderBy(i => i.Id).ToPageList(n, 3).Select(i => i.Id));
            // Page 0 gives the same rows as page 1, and page 2 with size 3 holds only d.
            Assert.Equal(("abc", "abc", "d"), (page(0), page(1), page(2)));

            Assert.Equal(2, db.Queryable<Item>().Where(i => i.Flag).Count());
            Assert.True(db.Queryable<Item>().Any());
            Assert.False(db.Queryable<Item>().Where(i => i.Num > 10).Any());

            // sqlite_master lists the table; MappingTables and AS point the entity at another table.
            Assert.Equal(1, db.Queryable<SchemaRow>().AS("sqlite_master").Where(s => s.Name == "Item" && s.Type == "table").Count());
            // After this mapping, Item goes to the new table Item_2. InitTables creates it empty,
            // so Single finds only x, and AS("Item") still reaches the four original rows.
            db.MappingTables.Clear();
            db.MappingTables.Add("Item", "Item_2");
            db.CodeFirst.InitTables(typeof(Item));
            db.Insertable(new Item { Id = "x" }).ExecuteCommand();
            Assert.Equal("x", db.Queryable<Item>().Single().Id);
            Assert.Equal(4, db.Queryable<Item>().AS("Item").Count());
        }

        [Fact]
        public void UpdateableAndDeleteableChangeOnlyMatchingRows()
        {
            var db = Db();
            string id = "b";
            // Only the listed columns change, so b keeps Time 200. Both Where calls must hold.
            int changed = db.Updateable<Item>().UpdateColumns(i => new Item { Name = "new", Kind = Kind.Text, Score = 1797202011.275 })
                .Where(i => i.Id == id).Where(i => i.Num == 2).ExecuteCommand();
            Assert.Equal(1, changed);
            Item b = db.Queryable<Item>().Single(i => i.Id == "b");
            Assert.Equal(("new", Kind.Text, 1797202011.275, 200L), (b.Name, b.Kind, b.Score, b.Time));

            // Flag is true for a and c, so 2 rows change. AS works before UpdateColumns and also
            // after Where, as the next line shows.
            Assert.Equal(2, db.Updateable<Item>().AS("Item").UpdateColumns(i => new Item { Name = null }).Where(i => i.Flag).ExecuteCommand());
            Assert.Equal(1, db.Updateable<Item>().UpdateColumns(i => new Item { Num = 7 }).Where(i => i.Id == "d").AS("Item").ExecuteCommand());
            // a and c now have a null Name and d has Num 7, which gives 3. Row b is not counted
            // because its Name is "new".
            Assert.Equal(3, db.Queryable<Item>().Where(i => i.Name == null || i.Num == 7).Count());

            // c and d have Num 3, so they go; with no Where, the next delete clears the remaining
            // 2 rows.
            Assert.Equal(2, db.Deleteable<Item>().Where(i => i.Num >= 3).AS("Item").ExecuteCommand());
            Assert.Equal("ab", Ids(db.Queryable<Item>()));
            Assert.Equal(2, db.Deleteable<Item>().ExecuteCommand());
            Assert.False(db.Queryable<Item>().Any());
        }

        [Fact]
        public void SaveableInsertsOrUpdatesByPrimaryKey()
        {
            var db = Db();
            // An existing key replaces the whole row, so a gets the new object's default Time of
            // 0.
            Assert.Equal(1, db.Saveable(new Item { Id = "a", Name = "A2", Num = 10 }).ExecuteCommand());
            Assert.Equal(1, db.Saveable<Item>(new Item { Id = "e", Name = "E" }).ExecuteCommand());
            Assert.Equal(("A2", 10, 0L), db.Queryable<Item>().Where(i => i.Id == "a").ToList().Select(i => (i.Name, i.Num, i.Time)).Single());
            Assert.Equal(5, db.Queryable<Item>().Count());

            // With UpdateColumns an existing row gets only those columns; a new row is inserted whole.
            db.Saveable<Item>(new Item { Id = "b", Name = "ignored", Num = 20 }).UpdateColumns(i => new { i.Num }).ExecuteReturnEntity();
            // A key that is not there yet is inserted with all its columns, so f keeps Name "F",
            // and the new entity is returned.
            Item f = db.Saveable<Item>(new Item { Id = "f", Name = "F", Num = 30 }).UpdateColumns(i => new { i.Num }).ExecuteReturnEntity();
            Assert.Equal("f", f.Id);
            // The existing row b took only Num 20 from the Saveable above and kept its Name
            // "beta".
            Assert.Equal(("beta", 20), db.Queryable<Item>().Where(i => i.Id == "b").ToList().Select(i => (i.Name, i.Num)).Single());
            Assert.Equal("F", db.Queryable<Item>().Single(i => i.Id == "f").Name);

            db.CodeFirst.InitTables(typeof(Note));
            // Both notes have Id 0 and are inserted as rows 1 and 2, so the Saveable with Id 2
            // below updates "two".
            Assert.Equal(2, db.Saveable<Note>(new List<Note> { new Note { Text = "one" }, new Note { Text = "two" } }).ExecuteCommand());
            db.Saveable(new Note { Id = 2, Text = "TWO" }).ExecuteCommand();
            Assert.Equal("one,TWO", string.Join(",", db.Queryable<Note>().OrderBy(n => n.Id).ToList().Select(n => n.Text)));
        }

        [Fact]
        public void AdoRunsSqlInTransactionsAndCodeFirstAddsMissingColumns()
        {
            using (var db = Db())
            {
                // This table has only id, so InitTables must add the Text column before the insert
                // below works.
                db.Ado.ExecuteCommand("CREATE TABLE \"Note\" (id INTEGER PRIMARY KEY)");
                db.CodeFirst.SetStringDefaultLength(100).InitTables(typeof(Note));
                db.Ado.ExecuteCommand("INSERT INTO Note (Text) VALUES (@t)", new SugarParameter("@t", "hi"));
                Assert.Equal("hi", db.Queryable<Note>().Single().Text);

                // The UPDATE runs even though it goes through SqlQuery; the result is ignored.
                db.Ado.SqlQuery<int>("UPDATE Note SET Text = 'ho'", null);
                Assert.Equal(1, db.Ado.SqlQuery<int>("SELECT COUNT(*) FROM Note WHERE Text = @t", new SugarParameter("@t", "ho")).Single());

                db.Ado.BeginTran();
                db.Insertable(new Note { Text = "lost" }).ExecuteCommand();
                // The rollback drops "lost", while the commit below keeps "kept", which leaves ho
                // and kept.
                db.Ado.RollbackTran();
                db.Ado.BeginTran(System.Data.IsolationLevel.ReadCommitted);
                db.Ado.SqlQuery<int>("INSERT INTO Note (Text) VALUES ('kept')", (object)null);
                db.Ado.CommitTran();
                Assert.Equal(new[] { "ho", "kept" }, db.Ado.SqlQuery<string>("SELECT Text FROM Note ORDER BY id").ToArray());
            }
        }
    }
}
