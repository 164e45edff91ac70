// Replacement of the SqlSugar ORM: only the members WinFrmTalk calls, translated to parameterized SQL on Mono.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Mono.Data.Sqlite;

namespace SqlSugar
{
    /// <summary>
    /// One connection to a SQLite file, with its own table mappings and transaction. Not thread-safe: use one
    /// client per thread.
    /// </summary>
    public class SqlSugarClient : IDisposable
    {
        public SqlSugarClient(ConnectionConfig config)
        {
            Ado = new AdoProvider(config);
            CodeFirst = new CodeFirstProvider(this);
        }

        public AdoProvider Ado { get; }

        public CodeFirstProvider CodeFirst { get; }

        public MappingTableList MappingTables { get; } = new MappingTableList();

        public ISugarQueryable<T> Queryable<T>() where T : class, new()
        {
            return new SugarQueryable<T>(this);
        }

        public UpdateableProvider<T> Updateable<T>() where T : class, new()
        {
            return new UpdateableProvider<T>(this);
        }

        public DeleteableProvider<T> Deleteable<T>() where T : class, new()
        {
            return new DeleteableProvider<T>(this);
        }

        public InsertableProvider<T> Insertable<T>(T insertObj) where T : class, new()
        {
            return new InsertableProvider<T>(this, insertObj);
        }

        public SaveableProvider<T> Saveable<T>(T saveObject) where T : class, new()
        {
            return new SaveableProvider<T>(this, new List<T> { saveObject });
        }

        public SaveableProvider<T> Saveable<T>(List<T> saveObjects) where T : class, new()
        {
            return new SaveableProvider<T>(this, saveObjects);
        }

        public void Dispose()
        {
            Ado.Dispose();
        }

        /// <summary>
        /// The table of an entity type: its MappingTables entry, else the class name.
        /// </summary>
        internal string TableName(Type entityType)
        {
            // This stub takes the table name only from a MappingTables entry or else the class
            // name, and ignores any SugarTable attribute on the entity, unlike SqlSugar, which
            // uses the name that attribute gives when no mapping overrides it.
            return MappingTables.TableOf(entityType.Name);
        }

        internal int Insert(string table, object entity)
        {
            var columns = EntityInfo.Get(entity.GetType()).Columns.Where(c => !c.IsIdentity).ToList();
            var parameters = columns.Select((c, i) => new SugarParameter("@p" + i, c.GetValue(entity))).ToArray();
            string sql = "INSERT INTO " + ExpressionToSql.Quote(table)
                + " (" + string.Join(", ", columns.Select(c => ExpressionToSql.Quote(c.Name))) + ")"
                + " VALUES (" + string.Join(", ", parameters.Select(p => p.ParameterName)) + ")";
            return Ado.ExecuteCommand(sql, parameters);
        }

        /// <summary>
        /// Inserts the entity, or, when a row with its primary key exists, updates the given columns (all
        /// columns when null). An identity key still at 0 always means insert.
        /// </summary>
        internal int Save(string table, object entity, ICollection<string> updateMembers)
        {
            EntityInfo info = EntityInfo.Get(entity.GetType());
            var keys = info.PrimaryKeys.ToList();
            if (keys.Count == 0)
            {
                throw new InvalidOperationException(entity.GetType().Name + " has no primary key to save by");
            }
            if (keys.Any(k => k.IsIdentity && Convert.ToInt64(k.GetValue(entity)) == 0))
            {
                return Insert(table, entity);
            }
            var parameters = keys.Select((k, i) => new SugarParameter("@k" + i, k.GetValue(entity))).ToList();
            string where = " WHERE " + string.Join(" AND ", keys.Select((k, i) => ExpressionToSql.Quote(k.Name) + " = @k" + i));
            if (Ado.SqlQuery<long>("SELECT COUNT(*) FROM " + ExpressionToSql.Quote(table) + where, parameters.ToArray()).Single() == 0)
            {
                return Insert(table, entity);
            }
            var sets = new List<string>();
            foreach (EntityColumn column in info.Columns.Where(c => !c.IsPrimaryKey && (updateMembers == null || updateMembers.Contains(c.Member.Name))))
            {
                parameters.Add(new SugarParameter("@p" + sets.Count, column.GetValue(entity)));
                sets.Add(ExpressionToSql.Quote(column.Name) + " = @p" + sets.Count);
            }
            return sets.Count == 0 ? 0
                : Ado.ExecuteCommand("UPDATE " + ExpressionToSql.Quote(table) + " SET " + string.Join(", ", sets) + where, parameters.ToArray());
        }
    }

    /// <summary>
    /// Entity class name to table name, per client.
    /// </summary>
    public class MappingTableList
    {
        private readonly Dictionary<string, string> tables = new Dictionary<string, string>();

        public void Add(string entityName, string dbTableName)
        {
            tables[entityName] = dbTableName;
        }

        public void Clear()
        {
            tables.Clear();
        }

        internal string TableOf(string entityName)
        {
            return tables.TryGetValue(entityName, out string table) ? table : entityName;
        }
    }

    /// <summary>
    /// Runs SQL on the client's connection, inside the client's transaction when one is open.
    /// </summary>
    public class AdoProvider : IDisposable
    {
        private readonly ConnectionConfig config;
        private SqliteConnection connection;
        private SqliteTransaction transaction;

        internal AdoProvider(ConnectionConfig config)
        {
            this.config = config;
        }

        /// <summary>
        /// BEGIN IMMEDIATE (the write lock is taken at once).
        /// </summary>
        public void BeginTran()
        {
            BeginTran(IsolationLevel.Serializable);
        }

        /// <summary>
        /// Serializable gives BEGIN IMMEDIATE; any other level a deferred BEGIN.
        /// </summary>
        public void BeginTran(IsolationLevel level)
        {
            Open();
            transaction = connection.BeginTransaction(level == IsolationLevel.Serializable ? level : IsolationLevel.ReadCommitted);
        }

        public void CommitTran()
        {
            EndTran(true);
        }

        public void RollbackTran()
        {
            EndTran(false);
        }

        /// <summary>
        /// Rows of a query: T is either a simple type (read from the first column) or an entity.
        /// </summary>
        public List<T> SqlQuery<T>(string sql, object parameters = null)
        {
            var list = parameters as IEnumerable<SugarParameter>
                ?? parameters?.GetType().GetProperties().Select(p => new SugarParameter("@" + p.Name, p.GetValue(parameters)));
            return SqlQuery<T>(sql, list?.ToArray());
        }

        public List<T> SqlQuery<T>(string sql, params SugarParameter[] parameters)
        {
            return Run(sql, parameters, command =>
            {
                using (IDataReader reader = command.ExecuteReader())
                {
                    return EntityInfo.ReadAll<T>(reader);
                }
            });
        }

        /// <summary>
        /// Runs a statement and returns the number of rows it changed.
        /// </summary>
        public int ExecuteCommand(string sql, params SugarParameter[] parameters)
        {
            return Run(sql, parameters, command => command.ExecuteNonQuery());
        }

        public void Dispose()
        {
            transaction?.Dispose();
            transaction = null;
            connection?.Dispose();
            connection = null;
        }

        internal TResult Run<TResult>(string sql, IEnumerable<SugarParameter> parameters, Func<SqliteCommand, TResult> action)
        {
            Open();
            try
            {
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.Transaction = transaction;
                    foreach (SugarParameter parameter in parameters ?? Enumerable.Empty<SugarParameter>())
                    {
                        command.Parameters.Add(new SqliteParameter(parameter.ParameterName, EntityInfo.ToDb(parameter.Value)));
                    }
                    return action(command);
                }
            }
            finally
            {
                CloseIfIdle();
            }
        }

        private void Open()
        {
            if (connection == null)
            {
                connection = new SqliteConnection(config.ConnectionString);
            }
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
        }

        private void EndTran(bool commit)
        {
            if (transaction == null)
            {
                return;
            }
            try
            {
                if (commit)
                {
                    transaction.Commit();
                }
                else
                {
                    transaction.Rollback();
                }
            }
            finally
            {
                transaction.Dispose();
                transaction = null;
                CloseIfIdle();
            }
        }

        private void CloseIfIdle()
        {
            if (transaction == null && config.IsAutoCloseConnection)
            {
                connection.Close();
            }
        }
    }

    /// <summary>
    /// Creates an entity's table from its mapped members, or adds the columns an existing table lacks.
    /// </summary>
    public class CodeFirstProvider
    {
        private readonly SqlSugarClient client;
        private int stringLength = 255;

        internal CodeFirstProvider(SqlSugarClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// The declared length of string columns (VARCHAR(n); SQLite does not enforce it).
        /// </summary>
        public CodeFirstProvider SetStringDefaultLength(int length)
        {
            stringLength = length;
            return this;
        }

        public void InitTables(params Type[] entityTypes)
        {
            foreach (Type type in entityTypes)
            {
                string table = ExpressionToSql.Quote(client.TableName(type));
                var columns = EntityInfo.Get(type).Columns;
                client.Ado.ExecuteCommand("CREATE TABLE IF NOT EXISTS " + table + " ("
                    + string.Join(", ", columns.Select(c => ExpressionToSql.Quote(c.Name) + " " + c.SqlType(stringLength)
                        + (c.IsPrimaryKey ? " PRIMARY KEY" + (c.IsIdentity ? " AUTOINCREMENT" : "") : ""))) + ")");
                // PRAGMA table_info gives one row per existing column, its name in the second field.
                var existing = client.Ado.Run("PRAGMA table_info(" + table + ")", null, command =>
                {
                    var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            names.Add(reader.GetString(1));
                        }
                    }
                    return names;
                });
                foreach (EntityColumn column in columns.Where(c => !existing.Contains(c.Name)))
                {
                    client.Ado.ExecuteCommand("ALTER TABLE " + table + " ADD COLUMN " + ExpressionToSql.Quote(column.Name) + " " + column.SqlType(stringLength));
                }
            }
        }
    }
}
