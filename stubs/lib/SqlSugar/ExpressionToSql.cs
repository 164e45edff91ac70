// Replacement of the SqlSugar ORM: only the members WinFrmTalk calls, translated to parameterized SQL on Mono.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace SqlSugar
{
    /// <summary>
    /// Translates a lambda over an entity into a SQL condition. Every part that does not read the entity
    /// (captured locals, fields and properties of captured objects, method calls on them) is computed here
    /// and bound as a parameter @pN added to the shared list; values are never written into the SQL text.
    /// </summary>
    internal class ExpressionToSql
    {
        private readonly List<SugarParameter> parameters;

        public ExpressionToSql(List<SugarParameter> parameters)
        {
            this.parameters = parameters;
        }

        public static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// The quoted column that a lambda like it => it.Col (or it => (object)it.Col) selects.
        /// </summary>
        public static string ColumnOf(LambdaExpression lambda)
        {
            return ColumnSql(Unconvert(lambda.Body) as MemberExpression ?? throw new NotSupportedException("Not a column: " + lambda));
        }

        public string Condition(LambdaExpression lambda)
        {
            return Predicate(lambda.Body);
        }

        /// <summary>
        /// The SQL of any operand: a column, a condition, or a parameter holding a computed value.
        /// </summary>
        public string Sql(Expression e)
        {
            if (!ReadsEntity(e))
            {
                return Param(Evaluate(e));
            }
            switch (e)
            {
                case UnaryExpression u when u.NodeType == ExpressionType.Not:
                    return "(NOT " + Predicate(u.Operand) + ")";
                case UnaryExpression u when u.NodeType == ExpressionType.Convert || u.NodeType == ExpressionType.ConvertChecked:
                    return Sql(u.Operand);
                case MemberExpression m when m.Expression is ParameterExpression:
                    return ColumnSql(m);
                case BinaryExpression b:
                    return Binary(b);
                case MethodCallExpression c:
                    return Call(c);
            }
            throw new NotSupportedException("Expression not supported: " + e);
        }

        /// <summary>
        /// A condition; a bare bool column becomes col = 1.
        /// </summary>
        private string Predicate(Expression e)
        {
            return Unconvert(e) is MemberExpression m && m.Expression is ParameterExpression && e.Type == typeof(bool)
                ? "(" + ColumnSql(m) + " = 1)" : Sql(e);
        }

        private string Binary(BinaryExpression b)
        {
            if (b.NodeType == ExpressionType.AndAlso || b.NodeType == ExpressionType.OrElse)
            {
                return "(" + Predicate(b.Left) + (b.NodeType == ExpressionType.AndAlso ? " AND " : " OR ") + Predicate(b.Right) + ")";
            }
            string op;
            switch (b.NodeType)
            {
                case ExpressionType.Equal: op = "="; break;
                case ExpressionType.NotEqual: op = "<>"; break;
                case ExpressionType.LessThan: op = "<"; break;
                case ExpressionType.LessThanOrEqual: op = "<="; break;
                case ExpressionType.GreaterThan: op = ">"; break;
                case ExpressionType.GreaterThanOrEqual: op = ">="; break;
                default: throw new NotSupportedException("Operator not supported: " + b);
            }
            return Compare(Sql(b.Left), op, Sql(b.Right));
        }

        /// <summary>
        /// left op right; = and &lt;&gt; against a null value become IS NULL and IS NOT NULL.
        /// </summary>
        private static string Compare(string left, string op, string right)
        {
            if ((left == "NULL" || right == "NULL") && (op == "=" || op == "<>"))
            {
                return "(" + (left == "NULL" ? right : left) + (op == "=" ? " IS NULL)" : " IS NOT NULL)");
            }
            return "(" + left + " " + op + " " + right + ")";
        }

        private string Call(MethodCallExpression c)
        {
            MethodInfo method = c.Method;
            bool isSqlFunc = method.DeclaringType == typeof(SqlFunc);
            if (method.Name == "Contains" && (isSqlFunc || (method.DeclaringType == typeof(string) && c.Object != null)))
            {
                // text.Contains(part): LIKE when the text is a column, else instr (the column is a substring of a value).
                Expression text = isSqlFunc ? c.Arguments[0] : c.Object, part = isSqlFunc ? c.Arguments[1] : c.Arguments[0];
                return ReadsEntity(text)
                    ? "(" + Sql(text) + " LIKE '%' || " + Sql(part) + " || '%')"
                    : "(instr(" + Sql(text) + ", " + Sql(part) + ") > 0)";
            }
            if (method.Name == "IsNullOrEmpty" && (isSqlFunc || method.DeclaringType == typeof(string)))
            {
                string value = Sql(c.Arguments[0]);
                return "(" + value + " IS NULL OR " + value + " = '')";
            }
            if (method.Name == "Equals" && isSqlFunc)
            {
                return Compare(Sql(c.Arguments[0]), "=", Sql(c.Arguments[1]));
            }
            throw new NotSupportedException("Method not supported: " + c);
        }

        private string Param(object value)
        {
            if (value == null)
            {
                return "NULL";
            }
            string name = "@p" + parameters.Count;
            parameters.Add(new SugarParameter(name, value));
            return name;
        }

        private static string ColumnSql(MemberExpression m)
        {
            return Quote(EntityInfo.Get(m.Expression.Type).ColumnOf(m.Member.Name).Name);
        }

        public static Expression Unconvert(Expression e)
        {
            while (e.NodeType == ExpressionType.Convert || e.NodeType == ExpressionType.ConvertChecked)
            {
                e = ((UnaryExpression)e).Operand;
            }
            return e;
        }

        /// <summary>
        /// Computes a part that does not read the entity: constants and member chains directly, the rest compiled.
        /// </summary>
        private static object Evaluate(Expression e)
        {
            switch (e)
            {
                case ConstantExpression constant:
                    return constant.Value;
                case MemberExpression m when m.Member is FieldInfo field:
                    return field.GetValue(m.Expression == null ? null : Evaluate(m.Expression));
                case MemberExpression m when m.Member is PropertyInfo property:
                    return property.GetValue(m.Expression == null ? null : Evaluate(m.Expression));
                case UnaryExpression u when u.NodeType == ExpressionType.Convert && EntityInfo.IsSimple(u.Type):
                    return EntityInfo.FromDb(Evaluate(u.Operand), u.Type);
            }
            return Expression.Lambda(e).Compile().DynamicInvoke();
        }

        private static bool ReadsEntity(Expression e)
        {
            var finder = new ParameterFinder();
            finder.Visit(e);
            return finder.Found;
        }

        private class ParameterFinder : ExpressionVisitor
        {
            public bool Found;

            protected override Expression VisitParameter(ParameterExpression node)
            {
                Found = true;
                return node;
            }
        }
    }
}
