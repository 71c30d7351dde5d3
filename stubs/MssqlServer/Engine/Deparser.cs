// Stand-in for SQL Server: writes CHECK and DEFAULT expressions back as text the way SQL Server
// keeps them in its catalog (sys.check_constraints.definition, COLUMN_DEFAULT): column names in
// brackets, numbers in parentheses, function names in lower case, no spaces around operators.
using System.Linq;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace MssqlServer.Engine
{
    internal static class Deparser
    {
        /// <summary>The fragment's text as written.</summary>
        public static string Raw(TSqlFragment f)
        {
            if (f.ScriptTokenStream == null || f.FirstTokenIndex < 0)
                return f.GetType().Name;
            StringBuilder sb = new StringBuilder();
            for (int i = f.FirstTokenIndex; i <= f.LastTokenIndex; i++)
                sb.Append(f.ScriptTokenStream[i].Text);
            return sb.ToString();
        }

        /// <summary>A DEFAULT definition: (expression).</summary>
        public static string Default(ScalarExpression e)
        {
            while (e is ParenthesisExpression p)
                e = p.Expression;
            return "(" + Expr(e) + ")";
        }

        /// <summary>A CHECK definition: (condition).</summary>
        public static string Check(BooleanExpression b)
        {
            while (b is BooleanParenthesisExpression p)
                b = p.Expression;
            return "(" + Cond(b) + ")";
        }

        public static string Expr(ScalarExpression e)
        {
            switch (e)
            {
                case IntegerLiteral _:
                case NumericLiteral _:
                case RealLiteral _:
                case MoneyLiteral _:
                    return "(" + ((Literal)e).Value + ")";
                case StringLiteral s:
                    return (s.IsNational ? "N'" : "'") + s.Value.Replace("'", "''") + "'";
                case NullLiteral _:
                    return "NULL";
                case ColumnReferenceExpression c when c.MultiPartIdentifier != null:
                    return "[" + c.MultiPartIdentifier.Identifiers.Last().Value + "]";
                case ParenthesisExpression p:
                    string inner = Expr(p.Expression);
                    return inner.StartsWith("(") && inner.EndsWith(")") && p.Expression is Literal ? inner : "(" + inner + ")";
                case UnaryExpression u when u.UnaryExpressionType == UnaryExpressionType.Negative && u.Expression is Literal l:
                    return "(-" + l.Value + ")";
                case UnaryExpression u:
                    return (u.UnaryExpressionType == UnaryExpressionType.Negative ? "-" : u.UnaryExpressionType == UnaryExpressionType.Positive ? "+" : "~") + Expr(u.Expression);
                case BinaryExpression b:
                    return Expr(b.FirstExpression) + Operator(b.BinaryExpressionType) + Expr(b.SecondExpression);
                case FunctionCall f:
                    return f.FunctionName.Value.ToLowerInvariant() + "(" + string.Join(",", f.Parameters.Select(Expr)) + ")";
                case CastCall c:
                    return "CONVERT(" + TypeText(c.DataType) + "," + Expr(c.Parameter) + ")";
                case ConvertCall c:
                    return "CONVERT(" + TypeText(c.DataType) + "," + Expr(c.Parameter) + (c.Style == null ? "" : "," + Expr(c.Style)) + ")";
                default:
                    return Raw(e);
            }
        }

        public static string Cond(BooleanExpression b)
        {
            switch (b)
            {
                case BooleanComparisonExpression c:
                    return Expr(c.FirstExpression) + Comparison(c.ComparisonType) + Expr(c.SecondExpression);
                case BooleanBinaryExpression bb:
                    return Cond(bb.FirstExpression) + (bb.BinaryExpressionType == BooleanBinaryExpressionType.And ? " AND " : " OR ") + Cond(bb.SecondExpression);
                case BooleanNotExpression n:
                    return "NOT " + Cond(n.Expression);
                case BooleanParenthesisExpression p:
                    return "(" + Cond(p.Expression) + ")";
                case BooleanIsNullExpression i:
                    return Expr(i.Expression) + (i.IsNot ? " IS NOT NULL" : " IS NULL");
                case InPredicate i when i.Subquery == null:
                    string value = Expr(i.Expression);
                    string ors = string.Join(" OR ", i.Values.Reverse().Select(v => value + "=" + Expr(v)));
                    return i.NotDefined ? "NOT (" + ors + ")" : ors;
                default:
                    return Raw(b);
            }
        }

        private static string TypeText(DataTypeReference t)
        {
            SqlDataTypeReference s = t as SqlDataTypeReference;
            string name = "[" + t.Name.BaseIdentifier.Value.ToLowerInvariant() + "]";
            if (s == null || s.Parameters.Count == 0)
                return name;
            return name + "(" + string.Join(",", s.Parameters.Select(p => p.Value)) + ")";
        }

        private static string Operator(BinaryExpressionType t)
        {
            switch (t)
            {
                case BinaryExpressionType.Add: return "+";
                case BinaryExpressionType.Subtract: return "-";
                case BinaryExpressionType.Multiply: return "*";
                case BinaryExpressionType.Divide: return "/";
                case BinaryExpressionType.Modulo: return "%";
                case BinaryExpressionType.BitwiseAnd: return "&";
                case BinaryExpressionType.BitwiseOr: return "|";
                default: return "^";
            }
        }

        private static string Comparison(BooleanComparisonType t)
        {
            switch (t)
            {
                case BooleanComparisonType.Equals: return "=";
                case BooleanComparisonType.LessThan: return "<";
                case BooleanComparisonType.GreaterThan: return ">";
                case BooleanComparisonType.LessThanOrEqualTo: return "<=";
                case BooleanComparisonType.GreaterThanOrEqualTo: return ">=";
                case BooleanComparisonType.NotLessThan: return "!<";
                case BooleanComparisonType.NotGreaterThan: return "!>";
                default: return "<>";
            }
        }
    }
}
