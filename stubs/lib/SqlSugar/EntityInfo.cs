// Replacement of the SqlSugar ORM: only the members WinFrmTalk calls, translated to parameterized SQL on Mono.Data.Sqlite.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace SqlSugar
{
    /// <summary>
    /// One mapped member of an entity: a public instance property (with getter and setter) or field of a
    /// simple type, not marked IsIgnore.
    /// </summary>
    internal class EntityColumn
    {
        public string Name;
        public MemberInfo Member;
        public Type Type;
        public bool IsPrimaryKey;
        public bool IsIdentity;

        public object GetValue(object entity)
        {
            return Member is PropertyInfo p ? p.GetValue(entity) : ((FieldInfo)Member).GetValue(entity);
        }

        public void SetValue(object entity, object dbValue)
        {
            object value = EntityInfo.FromDb(dbValue, Type);
            if (Member is PropertyInfo p)
            {
                p.SetValue(entity, value);
            }
            else
            {
                ((FieldInfo)Member).SetValue(entity, value);
            }
        }

        /// <summary>
        /// The SQLite column type: INTEGER (integers, bool, enum), REAL, VARCHAR(n), DATETIME or BLOB.
        /// </summary>
        public string SqlType(int stringLength)
        {
            Type t = Nullable.GetUnderlyingType(Type) ?? Type;
            if (t == typeof(string)) return "VARCHAR(" + stringLength + ")";
            if (t == typeof(double) || t == typeof(float) || t == typeof(decimal)) return "REAL";
            if (t == typeof(DateTime)) return "DATETIME";
            if (t == typeof(byte[])) return "BLOB";
            return "INTEGER";
        }
    }

    /// <summary>
    /// The mapped columns of an entity type, and the conversions between member values and SQLite values.
    /// </summary>
    internal class EntityInfo
    {
        private static readonly ConcurrentDictionary<Type, EntityInfo> cache = new ConcurrentDictionary<Type, EntityInfo>();

        public readonly List<EntityColumn> Columns = new List<EntityColumn>();
        private readonly Dictionary<string, EntityColumn> byMember = new Dictionary<string, EntityColumn>();
        private readonly Dictionary<string, EntityColumn> byColumn = new Dictionary<string, EntityColumn>(StringComparer.OrdinalIgnoreCase);

        private EntityInfo(Type type)
        {
            var members = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.GetSetMethod() != null)
                .Select(p => (MemberInfo)p)
                .Concat(type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !f.IsInitOnly));
            foreach (MemberInfo member in members)
            {
                Type memberType = member is PropertyInfo p ? p.PropertyType : ((FieldInfo)member).FieldType;
                var attr = member.GetCustomAttribute<SugarColumn>();
                if (!IsSimple(memberType) || (attr != null && attr.IsIgnore) || byMember.ContainsKey(member.Name))
                {
                    continue;
                }
                var column = new EntityColumn
                {
                    Name = string.IsNullOrEmpty(attr?.ColumnName) ? member.Name : attr.ColumnName,
                    Member = member,
                    Type = memberType,
                    IsPrimaryKey = attr != null && attr.IsPrimaryKey,
                    IsIdentity = attr != null && attr.IsIdentity,
                };
                Columns.Add(column);
                byMember[member.Name] = column;
                byColumn[column.Name] = column;
            }
        }

        public static EntityInfo Get(Type type)
        {
            return cache.GetOrAdd(type, t => new EntityInfo(t));
        }

        public IEnumerable<EntityColumn> PrimaryKeys
        {
            get { return Columns.Where(c => c.IsPrimaryKey); }
        }

        public EntityColumn ColumnOf(string memberName)
        {
            if (byMember.TryGetValue(memberName, out EntityColumn column))
            {
                return column;
            }
            throw new NotSupportedException(memberName + " is not a mapped column");
        }

        /// <summary>
        /// Types stored in one column: numbers, bool, enum, string, DateTime, byte[] (and their nullables).
        /// </summary>
        public static bool IsSimple(Type type)
        {
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(byte[]);
        }

        /// <summary>
        /// Reads every row: a simple T from the first column, an entity by matching column names to members.
        /// </summary>
        public static List<T> ReadAll<T>(IDataReader reader)
        {
            var list = new List<T>();
            if (IsSimple(typeof(T)))
            {
                while (reader.Read())
                {
                    list.Add((T)FromDb(Read(reader, 0, typeof(T)), typeof(T)));
                }
                return list;
            }
            EntityInfo info = Get(typeof(T));
            var columns = new EntityColumn[reader.FieldCount];
            for (int i = 0; i < columns.Length; i++)
            {
                info.byColumn.TryGetValue(reader.GetName(i), out columns[i]);
            }
            while (reader.Read())
            {
                T entity = Activator.CreateInstance<T>();
                for (int i = 0; i < columns.Length; i++)
                {
                    if (columns[i] != null) columns[i].SetValue(entity, Read(reader, i, columns[i].Type));
                }
                list.Add(entity);
            }
            return list;
        }

        /// <summary>
        /// A column's value; Mono.Data.Sqlite hands a REAL column back as a single-precision float
        /// through GetValue, so a floating-point member reads it with GetDouble.
        /// </summary>
        private static object Read(IDataReader reader, int i, Type memberType)
        {
            Type t = Nullable.GetUnderlyingType(memberType) ?? memberType;
            if ((t == typeof(double) || t == typeof(float) || t == typeof(decimal)) && !reader.IsDBNull(i))
            {
                return reader.GetDouble(i);
            }
            return reader.GetValue(i);
        }

        /// <summary>
        /// A member value as SQLite stores it: null as DBNull, enums as their number, bool as 1/0.
        /// </summary>
        public static object ToDb(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is Enum) return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            if (value is bool b) return b ? 1L : 0L;
            return value;
        }

        /// <summary>
        /// A value read from SQLite (long, double, string, byte[], DateTime or DBNull) as the given member type.
        /// </summary>
        public static object FromDb(object value, Type type)
        {
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is DBNull)
            {
                return type.IsValueType && t == type ? Activator.CreateInstance(type) : null;
            }
            if (t.IsInstanceOfType(value)) return value;
            if (t == typeof(string)) return Convert.ToString(value, CultureInfo.InvariantCulture);
            if (value is string s && s.Length == 0 && t.IsValueType) return Activator.CreateInstance(t);
            if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            if (t == typeof(bool))
            {
                return value is string text ? text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase)
                    : Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
            }
            return Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
        }
    }
}
