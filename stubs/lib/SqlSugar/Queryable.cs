// Replacement of the SqlSugar ORM: only the members WinFrmTalk calls, translated to parameterized SQL on Mono.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace SqlSugar
{
    /// <summary>
    /// A SELECT on one table. Where, WhereIF, OrderBy and AS change this query and return it.
    /// </summary>
    public interface ISugarQueryable<T>
    {
        ISugarQueryable<T> AS(string tableName);

        ISugarQueryable<T> Where(Expression<Func<T, bool>> expression);

        ISugarQueryable<T> WhereIF(bool isWhere, Expression<Func<T, bool>> expression);

        /// <summary>
        /// A second OrderBy sorts the rows that the first leaves tied.
        /// </summary>
        ISugarQueryable<T> OrderBy(Expression<Func<T, object>> expression, OrderByType type = OrderByType.Asc);

        List<T> ToList();

        /// <summary>
        /// The rows of page pageIndex (from 1; 0 or less gives the first page).
        /// </summary>
        List<T> ToPageList(int pageIndex, int pageSize);

        /// <summary>
        /// The first row, or null when there is none.
        /// </summary>
        T First();

        T First(Expression<Func<T, bool>> expression);

        /// <summary>
        /// The only row, or null when there is none; more than one row throws.
        /// </summary>
        T Single();

        T Single(Expression<Func<T, bool>> expression);

        int Count();

        bool Any();
    }

    /// <summary>
    /// A table name and the translated WHERE conditions with their parameters, shared by the builders below.
    /// </summary>
    internal class SqlConditions
    {
        public readonly List<SugarParameter> Parameters = new List<SugarParameter>();
        private readonly List<string> wheres = new List<string>();
        private readonly SqlSugarClient client;
        private readonly Type entityType;
        public string Table;

        public SqlConditions(SqlSugarClient client, Type entityType)
        {
            this.client = client;
            this.entityType = entityType;
        }

        public void Add(LambdaExpression expression)
        {
            wheres.Add(new ExpressionToSql(Parameters).Condition(expression));
        }

        /// <summary>
        /// The quoted table: the AS name, else the mapped one.
        /// </summary>
        public string TableSql
        {
            get { return ExpressionToSql.Quote(Table ?? client.TableName(entityType)); }
        }

        public string WhereSql
        {
            get { return wheres.Count == 0 ? "" : " WHERE " + string.Join(" AND ", wheres); }
        }

        public string FromSql
        {
            get { return " FROM " + TableSql + WhereSql; }
        }
    }

    internal class SugarQueryable<T> : ISugarQueryable<T>
    {
        private readonly SqlSugarClient client;
        private readonly SqlConditions conditions;
        private readonly List<string> orders = new List<string>();

        public SugarQueryable(SqlSugarClient client)
        {
            this.client = client;
            conditions = new SqlConditions(client, typeof(T));
        }

        public ISugarQueryable<T> AS(string tableName)
        {
            conditions.Table = tableName;
            return this;
        }

        public ISugarQueryable<T> Where(Expression<Func<T, bool>> expression)
        {
            conditions.Add(expression);
            return this;
        }

        public ISugarQueryable<T> WhereIF(bool isWhere, Expression<Func<T, bool>> expression)
        {
            return isWhere ? Where(expression) : this;
        }

        public ISugarQueryable<T> OrderBy(Expression<Func<T, object>> expression, OrderByType type = OrderByType.Asc)
        {
            orders.Add(ExpressionToSql.ColumnOf(expression) + (type == OrderByType.Desc ? " DESC" : " ASC"));
            return this;
        }

        public List<T> ToList()
        {
            return Select("");
        }

        public List<T> ToPageList(int pageIndex, int pageSize)
        {
            return Select(" LIMIT " + pageSize + " OFFSET " + (Math.Max(pageIndex, 1) - 1) * pageSize);
        }

        public T First()
        {
            return Select(" LIMIT 1").FirstOrDefault();
        }

        public T First(Expression<Func<T, bool>> expression)
        {
            return Where(expression).First();
        }

        public T Single()
        {
            var rows = Select(" LIMIT 2");
            if (rows.Count > 1)
            {
                throw new InvalidOperationException("Single() found more than one row");
            }
            return rows.FirstOrDefault();
        }

        public T Single(Expression<Func<T, bool>> expression)
        {
            return Where(expression).Single();
        }

        public int Count()
        {
            return client.Ado.SqlQuery<int>("SELECT COUNT(*)" + conditions.FromSql, conditions.Parameters.ToArray()).Single();
        }

        public bool Any()
        {
            return client.Ado.SqlQuery<int>("SELECT EXISTS(SELECT 1" + conditions.FromSql + ")", conditions.Parameters.ToArray()).Single() != 0;
        }

        private List<T> Select(string limit)
        {
            string orderBy = orders.Count == 0 ? "" : " ORDER BY " + string.Join(", ", orders);
            return client.Ado.SqlQuery<T>("SELECT *" + conditions.FromSql + orderBy + limit, conditions.Parameters.ToArray());
        }
    }

    /// <summary>
    /// UPDATE table SET (the UpdateColumns assignments) [WHERE ...]; AS and Where may come in any order.
    /// </summary>
    public class UpdateableProvider<T> where T : class, new()
    {
        private readonly SqlSugarClient client;
        private readonly SqlConditions conditions;
        private readonly List<string> sets = new List<string>();

        internal UpdateableProvider(SqlSugarClient client)
        {
            this.client = client;
            conditions = new SqlConditions(client, typeof(T));
        }

        public UpdateableProvider<T> AS(string tableName)
        {
            conditions.Table = tableName;
            return this;
        }

        /// <summary>
        /// it => new T { A = value, ... }: sets just those columns.
        /// </summary>
        public UpdateableProvider<T> UpdateColumns(Expression<Func<T, T>> columns)
        {
            var init = columns.Body as MemberInitExpression ?? throw new NotSupportedException("UpdateColumns needs it => new T { ... }");
            var sql = new ExpressionToSql(conditions.Parameters);
            foreach (MemberAssignment binding in init.Bindings.OfType<MemberAssignment>())
            {
                sets.Add(ExpressionToSql.Quote(EntityInfo.Get(typeof(T)).ColumnOf(binding.Member.Name).Name) + " = " + sql.Sql(binding.Expression));
            }
            return this;
        }

        public UpdateableProvider<T> Where(Expression<Func<T, bool>> expression)
        {
            conditions.Add(expression);
            return this;
        }

        public int ExecuteCommand()
        {
            return client.Ado.ExecuteCommand("UPDATE " + conditions.TableSql + " SET " + string.Join(", ", sets) + conditions.WhereSql,
                conditions.Parameters.ToArray());
        }
    }

    /// <summary>
    /// DELETE FROM table [WHERE ...]; with no Where every row goes.
    /// </summary>
    public class DeleteableProvider<T> where T : class, new()
    {
        private readonly SqlSugarClient client;
        private readonly SqlConditions conditions;

        internal DeleteableProvider(SqlSugarClient client)
        {
            this.client = client;
            conditions = new SqlConditions(client, typeof(T));
        }

        public DeleteableProvider<T> AS(string tableName)
        {
            conditions.Table = tableName;
            return this;
        }

        public DeleteableProvider<T> Where(Expression<Func<T, bool>> expression)
        {
            conditions.Add(expression);
            return this;
        }

        public int ExecuteCommand()
        {
            return client.Ado.ExecuteCommand("DELETE" + conditions.FromSql, conditions.Parameters.ToArray());
        }
    }

    public class InsertableProvider<T> where T : class, new()
    {
        private readonly SqlSugarClient client;
        private readonly T entity;

        internal InsertableProvider(SqlSugarClient client, T entity)
        {
            this.client = client;
            this.entity = entity;
        }

        /// <summary>
        /// Inserts every column except an identity key; returns the rows inserted.
        /// </summary>
        public int ExecuteCommand()
        {
            return client.Insert(client.TableName(typeof(T)), entity);
        }
    }

    /// <summary>
    /// Insert or update by primary key.
    /// </summary>
    public class SaveableProvider<T> where T : class, new()
    {
        private readonly SqlSugarClient client;
        private readonly List<T> entities;
        private List<string> updateMembers;

        internal SaveableProvider(SqlSugarClient client, List<T> entities)
        {
            this.client = client;
            this.entities = entities;
        }

        /// <summary>
        /// it => new { it.A, it.B }: an existing row gets only these columns updated (a new row is inserted whole).
        /// </summary>
        public SaveableProvider<T> UpdateColumns(Expression<Func<T, object>> columns)
        {
            Expression body = ExpressionToSql.Unconvert(columns.Body);
            var members = body is NewExpression anonymous ? anonymous.Arguments : (IEnumerable<Expression>)new[] { body };
            updateMembers = members.Select(m => ((MemberExpression)ExpressionToSql.Unconvert(m)).Member.Name).ToList();
            return this;
        }

        /// <summary>
        /// Returns the rows inserted or updated.
        /// </summary>
        public int ExecuteCommand()
        {
            string table = client.TableName(typeof(T));
            return entities.Sum(entity => client.Save(table, entity, updateMembers));
        }

        public T ExecuteReturnEntity()
        {
            ExecuteCommand();
            return entities.FirstOrDefault();
        }
    }
}
