// Replacement of the SqlSugar ORM: only the members WinFrmTalk calls, translated to parameterized SQL on Mono.Data.Sqlite.
using System;
using System.Globalization;

namespace SqlSugar
{
    public enum DbType
    {
        Sqlite
    }

    public enum OrderByType
    {
        Asc,
        Desc
    }

    public class ConnectionConfig
    {
        /// <summary>
        /// "Data Source=&lt;file&gt;"; the file is created on first use.
        /// </summary>
        public string ConnectionString { get; set; }

        public DbType DbType { get; set; }

        /// <summary>
        /// True: the connection is opened for each command and closed after it, except inside a transaction.
        /// </summary>
        public bool IsAutoCloseConnection { get; set; }
    }

    /// <summary>
    /// A named value bound to a command; with a type given, the value is converted to it.
    /// </summary>
    public class SugarParameter
    {
        public SugarParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public SugarParameter(string name, object value, Type type)
            : this(name, value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture))
        {
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }

    /// <summary>
    /// Marks a mapped member: primary key, identity (AUTOINCREMENT), column name, or not a column at all.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class SugarColumn : Attribute
    {
        public bool IsPrimaryKey { get; set; }

        public bool IsIdentity { get; set; }

        public string ColumnName { get; set; }

        public bool IsIgnore { get; set; }
    }

    /// <summary>
    /// Functions for Where lambdas; they are translated to SQL there, and compute the same result on plain values.
    /// </summary>
    public static class SqlFunc
    {
        public static bool Contains(string thisValue, string parameterValue)
        {
            return thisValue != null && parameterValue != null && thisValue.Contains(parameterValue);
        }

        public static new bool Equals(object thisValue, object parameterValue)
        {
            return object.Equals(thisValue, parameterValue);
        }

        public static bool IsNullOrEmpty(object thisValue)
        {
            return thisValue == null || thisValue is DBNull || thisValue.ToString().Length == 0;
        }
    }
}
