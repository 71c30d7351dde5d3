// Stand-in for SQL Server: name resolution and typing of expressions. Turns ScriptDom scalar and
// boolean expressions into bound Expr/Cond nodes over a scope of FROM sources, following SQL
// Server's literal typing, data type precedence and decimal precision rules.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace MssqlServer.Engine
{
    /// <summary>A column visible to name resolution, at an index of the row.</summary>
    internal sealed class ScopeColumn
    {
        public string Name;
        public SqlType Type;
        public bool Nullable = true;
        public int Index;
        public int BaseSlot = -1;
        public int BaseColumn = -1;
    }

    /// <summary>A table, view or derived table of a FROM clause, under its exposed name.</summary>
    internal sealed class Source
    {
        public string ExposedName;
        public string SchemaName;
        public bool Aliased;
        public readonly List<ScopeColumn> Columns = new List<ScopeColumn>();
        public int Offset;
        public int BaseOffset;
        public int BaseCount;
        public TableObject Table;
        public SystemView View;
        public SelectPlan Derived;
    }

    internal sealed class AggSpec
    {
        public string Name;
        public Expr Arg;
        public bool Distinct;
    }

    internal sealed class WindowSpec
    {
        public readonly List<Expr> Order = new List<Expr>();
        public readonly List<bool> Descending = new List<bool>();
        public int Slot;
    }

    /// <summary>The sources of a query and the extra row slots its window functions use.</summary>
    internal sealed class Scope
    {
        public readonly List<Source> Sources = new List<Source>();
        public readonly List<TableObject> BaseTables = new List<TableObject>();
        public readonly List<AggSpec> Aggregates = new List<AggSpec>();
        public readonly List<WindowSpec> Windows = new List<WindowSpec>();
        public int Width;
    }

    internal sealed partial class Binder
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private readonly ExecContext x;
        private readonly Scope scope;
        private int aggDepth;

        public bool AllowAggregates;
        public bool AllowWindows;
        /// <summary>The first column named outside an aggregate (for error 8120).</summary>
        public string BareColumn;

        public Binder(ExecContext x, Scope scope)
        {
            this.x = x;
            this.scope = scope;
        }

        // ---- scalar expressions --------------------------------------------------------------

        public Expr Bind(ScalarExpression e)
        {
            switch (e)
            {
                case IntegerLiteral l:
                    int i;
                    if (int.TryParse(l.Value, NumberStyles.None, Inv, out i))
                        return new ConstExpr(i, TypeInfo.Int);
                    return NumericLiteral(l.Value);
                case NumericLiteral l:
                    return NumericLiteral(l.Value);
                case RealLiteral l:
                    return new ConstExpr(double.Parse(l.Value, NumberStyles.Float, Inv), TypeInfo.Float);
                case MoneyLiteral l:
                    string m = new string(l.Value.Where(ch => char.IsDigit(ch) || ch == '.' || ch == '-').ToArray());
                    return new ConstExpr(Conv.SetScale(decimal.Parse(m, NumberStyles.Number, Inv), 4), new SqlType(SqlKind.Money));
                case StringLiteral l:
                    if (l.IsNational)
                        return new ConstExpr(l.Value, new SqlType(SqlKind.NVarChar, Math.Max(1, Math.Min(l.Value.Length, 4000))));
                    return new ConstExpr(Conv.ToCodePage(l.Value), new SqlType(SqlKind.VarChar, Math.Max(1, Math.Min(l.Value.Length, 8000))));
                case NullLiteral _:
                    return new ConstExpr(null, TypeInfo.Int) { IsNullLiteral = true };
                case BinaryLiteral l:
                    string hex = l.Value.Substring(2);
                    if (hex.Length % 2 == 1)
                        hex = "0" + hex;
                    return new ConstExpr(Convert.FromHexString(hex), new SqlType(SqlKind.VarBinary, Math.Max(1, hex.Length / 2)));
                case ColumnReferenceExpression c:
                    return Column(c);
                case VariableReference v:
                    return new VarExpr { Var = FindVariable(v.Name), Type = FindVariable(v.Name).Type };
                case ParenthesisExpression p:
                    return Bind(p.Expression);
                case UnaryExpression u:
                    Expr inner = Bind(u.Expression);
                    if (u.UnaryExpressionType == UnaryExpressionType.Positive)
                        return inner;
                    if (u.UnaryExpressionType != UnaryExpressionType.Negative || !(TypeInfo.IsNumber(inner.Type.Kind) || inner.IsNullLiteral))
                        throw new SqlError(8117, "Operand data type " + TypeInfo.Name(inner.Type.Kind) + " is invalid for minus operator.");
                    return new NegateExpr { Inner = inner, Type = inner.Type };
                case BinaryExpression b:
                    return Arith(b);
                case SearchedCaseExpression sc:
                    return Case(sc.WhenClauses.Select(w => new KeyValuePair<Cond, Expr>(BindCond(w.WhenExpression), Bind(w.ThenExpression))).ToList(), sc.ElseExpression);
                case SimpleCaseExpression sc:
                    Expr input = Bind(sc.InputExpression);
                    return Case(sc.WhenClauses.Select(w => new KeyValuePair<Cond, Expr>(Compare(input, Bind(w.WhenExpression), BooleanComparisonType.Equals), Bind(w.ThenExpression))).ToList(), sc.ElseExpression);
                case CoalesceExpression co:
                    List<Expr> items = co.Expressions.Select(Bind).ToList();
                    CaseExpr ce = new CaseExpr { Type = Unify(items) };
                    foreach (Expr item in items)
                        ce.Whens.Add(new KeyValuePair<Cond, Expr>(new IsNullCond { Inner = item, Not = true }, item));
                    return ce;
                case CastCall cc:
                    return Cast(Bind(cc.Parameter), cc.DataType);
                case ConvertCall cv:
                    return Cast(Bind(cv.Parameter), cv.DataType);
                case LeftFunctionCall lf:
                    return Function("LEFT", lf.Parameters, null);
                case FunctionCall f:
                    return FunctionCall(f);
                default:
                    throw Unsupported(e);
            }
        }

        public static SqlError Unsupported(TSqlFragment f)
        {
            string text = Deparser.Raw(f);
            if (text.Length > 60)
                text = text.Substring(0, 60) + "...";
            return new SqlError(50000, "The SQL Server stand-in does not support this construct (" + f.GetType().Name + "): " + text);
        }

        private static Expr NumericLiteral(string text)
        {
            decimal d = decimal.Parse(text, NumberStyles.Float, Inv);
            string digits = text.TrimStart('+', '-');
            int dot = digits.IndexOf('.');
            int scale = dot < 0 ? 0 : digits.Length - dot - 1;
            int intDigits = (dot < 0 ? digits : digits.Substring(0, dot)).TrimStart('0').Length;
            int precision = Math.Max(1, Math.Max(intDigits + scale, scale));
            if (precision > 38)
                return new ConstExpr((double)d, TypeInfo.Float);
            return new ConstExpr(Conv.SetScale(d, scale), new SqlType(SqlKind.Decimal, 0, (byte)precision, (byte)scale));
        }

        private Variable FindVariable(string name)
        {
            Variable v;
            if (!x.Variables.TryGetValue(name, out v))
                throw new SqlError(137, "Must declare the scalar variable \"" + name + "\".", 15, 2);
            return v;
        }

        private Expr Column(ColumnReferenceExpression c)
        {
            if (c.ColumnType == ColumnType.Wildcard || c.MultiPartIdentifier == null)
                throw SqlError.Syntax("*");
            List<string> ids = c.MultiPartIdentifier.Identifiers.Select(i => i.Value).ToList();
            string name = ids[ids.Count - 1];
            List<string> qualifier = ids.Take(ids.Count - 1).ToList();
            if (scope == null)
                throw new SqlError(128, "The name \"" + name + "\" is not permitted in this context. Valid expressions are constants, constant expressions, and (in some contexts) variables. Column names are not permitted.", 15);
            ScopeColumn found = null;
            bool qualifierMatched = false;
            foreach (Source s in scope.Sources)
            {
                if (qualifier.Count > 0 && !Matches(s, qualifier))
                    continue;
                qualifierMatched = true;
                foreach (ScopeColumn col in s.Columns)
                {
                    if (col.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    {
                        if (found != null)
                            throw new SqlError(209, "Ambiguous column name '" + name + "'.");
                        found = col;
                    }
                }
            }
            if (found == null)
            {
                if (qualifier.Count > 0 && !qualifierMatched)
                    throw new SqlError(4104, "The multi-part identifier \"" + string.Join(".", ids) + "\" could not be bound.");
                throw SqlError.InvalidColumn(name);
            }
            if (aggDepth == 0 && BareColumn == null)
                BareColumn = string.Join(".", ids);
            return new ColumnExpr
            {
                Index = found.Index,
                Name = found.Name,
                Type = found.Type,
                Nullable = found.Nullable,
                BaseSlot = found.BaseSlot,
                BaseColumn = found.BaseColumn
            };
        }

        /// <summary>Whether a qualifier (alias, table, schema.table) names a source.</summary>
        public static bool Matches(Source s, IList<string> qualifier)
        {
            if (!qualifier[qualifier.Count - 1].Equals(s.ExposedName, StringComparison.OrdinalIgnoreCase))
                return false;
            if (qualifier.Count >= 2)
            {
                if (s.Aliased || s.SchemaName == null)
                    return false;
                string schema = qualifier[qualifier.Count - 2];
                if (schema.Length > 0 && !schema.Equals(s.SchemaName, StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            return true;
        }

        private Expr Cast(Expr inner, DataTypeReference dt)
        {
            string ignored;
            SqlType to = TypeInfo.FromReference(dt, 30, 1, out ignored);
            if (inner.IsNullLiteral)
                return new ConstExpr(null, to);
            Conv.CheckAllowed(inner.Type, to, true);
            return new ConvertExpr(inner, to, ConvMode.Explicit);
        }

        /// <summary>An expression converted implicitly to a type (for assignment use Assign).</summary>
        public static Expr Implicit(Expr e, SqlType to, ConvMode mode = ConvMode.Implicit)
        {
            if (e.IsNullLiteral)
                return new ConstExpr(null, to);
            if (!TypeInfo.IsString(to.Kind) || !TypeInfo.IsString(e.Type.Kind))
                Conv.CheckAllowed(e.Type, to, false);
            return new ConvertExpr(e, to, mode);
        }

        // ---- operators -----------------------------------------------------------------------

        private Expr Arith(BinaryExpression b)
        {
            ArithOp op;
            switch (b.BinaryExpressionType)
            {
                case BinaryExpressionType.Add: op = ArithOp.Add; break;
                case BinaryExpressionType.Subtract: op = ArithOp.Subtract; break;
                case BinaryExpressionType.Multiply: op = ArithOp.Multiply; break;
                case BinaryExpressionType.Divide: op = ArithOp.Divide; break;
                case BinaryExpressionType.Modulo: op = ArithOp.Modulo; break;
                default: throw Unsupported(b);
            }
            Expr l = Bind(b.FirstExpression);
            Expr r = Bind(b.SecondExpression);
            if (l.IsNullLiteral && !r.IsNullLiteral)
                l = new ConstExpr(null, r.Type);
            else if (r.IsNullLiteral && !l.IsNullLiteral)
                r = new ConstExpr(null, l.Type);
            return new ArithExpr { Op = op, Left = l, Right = r, Type = ArithType(op, l.Type, r.Type) };
        }

        private static string OpName(ArithOp op)
        {
            switch (op)
            {
                case ArithOp.Add: return "add";
                case ArithOp.Subtract: return "subtract";
                case ArithOp.Multiply: return "multiply";
                case ArithOp.Divide: return "divide";
                default: return "modulo";
            }
        }

        /// <summary>The result type of an arithmetic operator, or SQL Server's error.</summary>
        public static SqlType ArithType(ArithOp op, SqlType lt, SqlType rt)
        {
            SqlKind lk = lt.Kind;
            SqlKind rk = rt.Kind;
            SqlError incompatible = new SqlError(402, "The data types " + TypeInfo.Name(lk) + " and " + TypeInfo.Name(rk) + " are incompatible in the " + OpName(op) + " operator.");
            if (TypeInfo.IsLob(lk) || TypeInfo.IsLob(rk))
                throw incompatible;
            if (TypeInfo.IsString(lk) && TypeInfo.IsString(rk))
            {
                if (op != ArithOp.Add)
                    throw incompatible;
                bool unicode = TypeInfo.IsUnicode(lk) || TypeInfo.IsUnicode(rk);
                int limit = unicode ? 4000 : 8000;
                int length = lt.Length < 0 || rt.Length < 0 ? -1 : Math.Min(limit, lt.Length + rt.Length);
                return new SqlType(unicode ? SqlKind.NVarChar : SqlKind.VarChar, length);
            }
            if (TypeInfo.IsBinary(lk) && TypeInfo.IsBinary(rk) && op == ArithOp.Add)
            {
                int length = lt.Length < 0 || rt.Length < 0 ? -1 : Math.Min(8000, lt.Length + rt.Length);
                return new SqlType(SqlKind.VarBinary, length);
            }
            SqlKind k = TypeInfo.Precedence(lk) >= TypeInfo.Precedence(rk) ? lk : rk;
            SqlKind other = k == lk ? rk : lk;
            if (k == SqlKind.UniqueIdentifier || TypeInfo.IsBinary(k) || TypeInfo.IsString(k) || (k == SqlKind.Bit && other == SqlKind.Bit))
            {
                SqlKind bad = k == SqlKind.UniqueIdentifier || TypeInfo.IsBinary(k) || k == SqlKind.Bit ? k : other;
                if (TypeInfo.IsString(k) && TypeInfo.IsBinary(other))
                    throw incompatible;
                throw new SqlError(8117, "Operand data type " + TypeInfo.Name(bad) + " is invalid for " + OpName(op) + " operator.");
            }
            if (other == SqlKind.UniqueIdentifier || TypeInfo.IsBinary(other))
                throw new SqlError(8117, "Operand data type " + TypeInfo.Name(other) + " is invalid for " + OpName(op) + " operator.");
            if (TypeInfo.IsDate(k))
            {
                if (op != ArithOp.Add && op != ArithOp.Subtract)
                    throw new SqlError(8117, "Operand data type " + TypeInfo.Name(k) + " is invalid for " + OpName(op) + " operator.");
                if (k == SqlKind.Date || other == SqlKind.Date)
                {
                    SqlKind d = lk == SqlKind.Date ? lk : rk;
                    throw new SqlError(206, "Operand type clash: " + TypeInfo.Name(d) + " is incompatible with " + TypeInfo.Name(d == lk ? rk : lk));
                }
                return new SqlType(k);
            }
            if (TypeInfo.IsApprox(k))
            {
                if (op == ArithOp.Modulo)
                    throw incompatible;
                return new SqlType(k);
            }
            if (k == SqlKind.Decimal)
            {
                int p1, s1, p2, s2;
                TypeInfo.DecimalShape(TypeInfo.IsString(lk) ? new SqlType(SqlKind.Decimal, 0, 38, 10) : lt, out p1, out s1);
                TypeInfo.DecimalShape(TypeInfo.IsString(rk) ? new SqlType(SqlKind.Decimal, 0, 38, 10) : rt, out p2, out s2);
                int p, s;
                switch (op)
                {
                    case ArithOp.Add:
                    case ArithOp.Subtract:
                        s = Math.Max(s1, s2);
                        p = Math.Max(p1 - s1, p2 - s2) + s + 1;
                        break;
                    case ArithOp.Multiply:
                        p = p1 + p2 + 1;
                        s = s1 + s2;
                        break;
                    case ArithOp.Divide:
                        s = Math.Max(6, s1 + p2 + 1);
                        p = p1 - s1 + s2 + s;
                        break;
                    default:
                        s = Math.Max(s1, s2);
                        p = Math.Min(p1 - s1, p2 - s2) + s;
                        break;
                }
                return DecimalType(p, s);
            }
            return new SqlType(k);
        }

        /// <summary>A decimal type, reduced to precision 38 as SQL Server does.</summary>
        public static SqlType DecimalType(int p, int s)
        {
            if (p > 38)
            {
                int intDigits = p - s;
                s = Math.Max(0, Math.Max(38 - intDigits, Math.Min(s, 6)));
                p = 38;
            }
            return new SqlType(SqlKind.Decimal, 0, (byte)Math.Max(1, p), (byte)s);
        }

        /// <summary>The type several values share (CASE, COALESCE): highest precedence wins.</summary>
        public static SqlType Unify(IList<Expr> exprs)
        {
            List<SqlType> types = exprs.Where(e => !e.IsNullLiteral).Select(e => e.Type).ToList();
            if (types.Count == 0)
                return TypeInfo.Int;
            SqlType best = types[0];
            foreach (SqlType t in types)
            {
                if (TypeInfo.Precedence(t.Kind) > TypeInfo.Precedence(best.Kind))
                    best = t;
            }
            if (TypeInfo.IsString(best.Kind) && !TypeInfo.IsLob(best.Kind))
            {
                bool unicode = types.Any(t => TypeInfo.IsUnicode(t.Kind));
                int length = 1;
                foreach (SqlType t in types)
                {
                    int l = TypeInfo.IsString(t.Kind) ? t.Length : 30;
                    length = length < 0 || l < 0 ? -1 : Math.Max(length, l);
                }
                return new SqlType(unicode ? SqlKind.NVarChar : SqlKind.VarChar, length);
            }
            if (TypeInfo.IsBinary(best.Kind))
            {
                int length = types.Any(t => t.Length < 0) ? -1 : types.Max(t => t.Length);
                return new SqlType(SqlKind.VarBinary, length);
            }
            if (best.Kind == SqlKind.Decimal)
            {
                int intDigits = 0, scale = 0;
                foreach (SqlType t in types.Where(t => TypeInfo.IsInteger(t.Kind) || t.Kind == SqlKind.Decimal || TypeInfo.IsMoney(t.Kind) || t.Kind == SqlKind.Bit))
                {
                    int p, s;
                    TypeInfo.DecimalShape(t, out p, out s);
                    intDigits = Math.Max(intDigits, p - s);
                    scale = Math.Max(scale, s);
                }
                return DecimalType(intDigits + scale, scale);
            }
            foreach (SqlType t in types)
                Conv.CheckAllowed(t, best, false);
            return best;
        }

        private Expr Case(List<KeyValuePair<Cond, Expr>> whens, ScalarExpression elseExpression)
        {
            CaseExpr c = new CaseExpr();
            c.Whens.AddRange(whens);
            c.Else = elseExpression == null ? null : Bind(elseExpression);
            List<Expr> results = whens.Select(w => w.Value).ToList();
            if (c.Else != null)
                results.Add(c.Else);
            c.Type = Unify(results);
            return c;
        }

        // ---- conditions ----------------------------------------------------------------------

        public Cond BindCond(BooleanExpression b)
        {
            switch (b)
            {
                case BooleanComparisonExpression c:
                    return Compare(Bind(c.FirstExpression), Bind(c.SecondExpression), c.ComparisonType);
                case BooleanBinaryExpression bb:
                    Cond l = BindCond(bb.FirstExpression);
                    Cond r = BindCond(bb.SecondExpression);
                    return bb.BinaryExpressionType == BooleanBinaryExpressionType.And ? (Cond)new AndCond { Left = l, Right = r } : new OrCond { Left = l, Right = r };
                case BooleanNotExpression n:
                    return new NotCond { Inner = BindCond(n.Expression) };
                case BooleanParenthesisExpression p:
                    return BindCond(p.Expression);
                case BooleanIsNullExpression isNull:
                    return new IsNullCond { Inner = Bind(isNull.Expression), Not = isNull.IsNot };
                case InPredicate inPredicate when inPredicate.Subquery == null:
                    Expr value = Bind(inPredicate.Expression);
                    Cond any = null;
                    foreach (ScalarExpression item in inPredicate.Values)
                    {
                        Cond eq = Compare(value, Bind(item), BooleanComparisonType.Equals);
                        any = any == null ? eq : new OrCond { Left = any, Right = eq };
                    }
                    return inPredicate.NotDefined ? new NotCond { Inner = any } : any;
                // In this stub, an IN with a subquery and predicates such as LIKE, BETWEEN and
                // EXISTS all reach Unsupported and raise error 50000. SQL Server evaluates all of
                // these.
                default:
                    throw Unsupported(b);
            }
        }

        /// <summary>A comparison, with both sides brought to the higher-precedence type.</summary>
        public static Cond Compare(Expr l, Expr r, BooleanComparisonType type)
        {
            CompareCond c = new CompareCond { Left = l, Right = r };
            switch (type)
            {
                case BooleanComparisonType.Equals: c.Equal = true; break;
                case BooleanComparisonType.NotEqualToBrackets:
                case BooleanComparisonType.NotEqualToExclamation: c.Less = c.Greater = true; break;
                case BooleanComparisonType.LessThan: c.Less = true; break;
                case BooleanComparisonType.GreaterThan: c.Greater = true; break;
                case BooleanComparisonType.LessThanOrEqualTo:
                case BooleanComparisonType.NotGreaterThan: c.Less = c.Equal = true; break;
                case BooleanComparisonType.GreaterThanOrEqualTo:
                case BooleanComparisonType.NotLessThan: c.Greater = c.Equal = true; break;
                default: throw new SqlError(50000, "The SQL Server stand-in does not support the comparison " + type + ".");
            }
            c.Common = CompareType(l, r, type == BooleanComparisonType.Equals ? "equal to" : type == BooleanComparisonType.NotEqualToBrackets || type == BooleanComparisonType.NotEqualToExclamation ? "not equal to" : type.ToString().ToLowerInvariant());
            return c;
        }

        public static SqlType CompareType(Expr l, Expr r, string opName)
        {
            if (l.IsNullLiteral)
                return r.Type;
            if (r.IsNullLiteral)
                return l.Type;
            SqlKind lk = l.Type.Kind;
            SqlKind rk = r.Type.Kind;
            if (TypeInfo.IsLob(lk) || TypeInfo.IsLob(rk))
                throw new SqlError(402, "The data types " + TypeInfo.Name(lk) + " and " + TypeInfo.Name(rk) + " are incompatible in the " + opName + " operator.");
            if (TypeInfo.IsString(lk) && TypeInfo.IsString(rk))
                return TypeInfo.IsUnicode(lk) || TypeInfo.IsUnicode(rk) ? TypeInfo.NVarChar(-1) : TypeInfo.VarChar(-1);
            SqlType high = TypeInfo.Precedence(lk) >= TypeInfo.Precedence(rk) ? l.Type : r.Type;
            SqlType low = high == l.Type ? r.Type : l.Type;
            Conv.CheckAllowed(low, high, false);
            if (high.Kind == SqlKind.Decimal && low.Kind == SqlKind.Decimal && low.Scale > high.Scale)
                return new SqlType(SqlKind.Decimal, 0, 38, low.Scale);
            return high;
        }

        // ---- functions -----------------------------------------------------------------------

        private Expr FunctionCall(FunctionCall f)
        {
            string name = f.FunctionName.Value.ToUpperInvariant();
            if (f.CallTarget != null)
            {
                MultiPartIdentifierCallTarget target = f.CallTarget as MultiPartIdentifierCallTarget;
                string schema = target == null ? "" : target.MultiPartIdentifier.Identifiers.Last().Value;
                // In this stub, every schema-qualified function call other than
                // sys.fn_varbintohexstr raises error 4121. SQL Server instead resolves
                // schema-qualified user-defined scalar functions such as dbo.f().
                if (!schema.Equals("sys", StringComparison.OrdinalIgnoreCase) || name != "FN_VARBINTOHEXSTR")
                    throw new SqlError(4121, "Cannot find either column \"" + schema + "\" or the user-defined function or aggregate \"" + schema + "." + f.FunctionName.Value + "\", or the name is ambiguous.");
            }
            else if (name == "FN_VARBINTOHEXSTR")
                throw new SqlError(195, "'" + f.FunctionName.Value + "' is not a recognized built-in function name.", 15, 10);
            if (f.OverClause != null || name == "ROW_NUMBER")
                return Window(f, name);
            // COUNT is the only name routed to Aggregate in this stub. In SQL Server, SUM, MIN,
            // MAX and AVG are aggregates as well.
            if (name == "COUNT")
                return Aggregate(f, name);
            return Function(name, f.Parameters, f.FunctionName.Value);
        }

        private Expr Window(FunctionCall f, string name)
        {
            // Only ROW_NUMBER is accepted as a windowed function here. SQL Server also provides
            // RANK, DENSE_RANK, NTILE and aggregates with an OVER clause.
            if (name != "ROW_NUMBER")
                throw Unsupported(f);
            if (!AllowWindows)
                throw new SqlError(4108, "Windowed functions can only appear in the SELECT or ORDER BY clauses.", 15);
            if (f.OverClause == null || f.OverClause.OrderByClause == null)
                throw new SqlError(4112, "The function 'ROW_NUMBER' must have an OVER clause with ORDER BY.", 15);
            WindowSpec spec = new WindowSpec();
            Binder inner = new Binder(x, scope);
            // PARTITION BY inside OVER is rejected by this stub with error 50000, unlike SQL
            // Server, which numbers rows separately within each partition.
            if (f.OverClause.Partitions.Count > 0)
                throw Unsupported(f.OverClause);
            foreach (ExpressionWithSortOrder o in f.OverClause.OrderByClause.OrderByElements)
            {
                Expr key = inner.Bind(o.Expression);
                RequireComparable(key);
                spec.Order.Add(key);
                spec.Descending.Add(o.SortOrder == SortOrder.Descending);
            }
            spec.Slot = scope.Width++;
            scope.Windows.Add(spec);
            return new ColumnExpr { Index = spec.Slot, Name = "", Type = TypeInfo.BigInt, Nullable = false };
        }

        /// <summary>text and ntext cannot be compared or sorted (error 306).</summary>
        public static void RequireComparable(Expr e)
        {
            if (TypeInfo.IsLob(e.Type.Kind))
                throw new SqlError(306, "The text, ntext, and image data types cannot be compared or sorted, except when using IS NULL or LIKE operator.");
        }

        private Expr Aggregate(FunctionCall f, string name)
        {
            if (!AllowAggregates)
                throw new SqlError(147, "An aggregate may not appear in the WHERE clause unless it is in a subquery contained in a HAVING clause or a select list, and the column being aggregated is an outer reference.", 15);
            if (aggDepth > 0)
                throw new SqlError(130, "Cannot perform an aggregate function on an expression containing an aggregate or a subquery.");
            if (f.Parameters.Count != 1)
                throw new SqlError(174, "The " + name.ToLowerInvariant() + " function requires 1 argument(s).", 15);
            AggSpec spec = new AggSpec { Name = name, Distinct = f.UniqueRowFilter == UniqueRowFilter.Distinct };
            ColumnReferenceExpression star = f.Parameters[0] as ColumnReferenceExpression;
            if (star == null || star.ColumnType != ColumnType.Wildcard)
            {
                aggDepth++;
                spec.Arg = Bind(f.Parameters[0]);
                aggDepth--;
            }
            scope.Aggregates.Add(spec);
            return new AggExpr { Index = scope.Aggregates.Count - 1, Type = TypeInfo.Int, Nullable = false };
        }
    }
}
