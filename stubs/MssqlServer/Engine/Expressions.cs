// Stand-in for SQL Server: bound expressions. The binder turns ScriptDom expressions into these
// nodes with a static SQL Server type; evaluation works on a row of values.
using System;
using System.Collections.Generic;

namespace MssqlServer.Engine
{
    /// <summary>A row being evaluated: values, base-table rows behind them, aggregate results.</summary>
    internal sealed class Row
    {
        public object[] V;
        /// <summary>The stored rows of the base tables the values came from (for UPDATE).</summary>
        public object[][] B;
        public object[] Agg;

        public static readonly Row Empty = new Row { V = new object[0] };
    }

    /// <summary>A T-SQL variable (batch scope).</summary>
    internal sealed class Variable
    {
        public string Name;
        public SqlType Type;
        public object Value;
        public object DeclaredBy;
    }

    /// <summary>A scalar expression with its SQL Server type.</summary>
    internal abstract class Expr
    {
        public SqlType Type;
        public bool Nullable = true;
        /// <summary>The NULL literal: it takes the type of what it meets.</summary>
        public bool IsNullLiteral;

        public abstract object Eval(Row r);
    }

    /// <summary>A boolean condition: true, false or unknown (null).</summary>
    internal abstract class Cond
    {
        public abstract bool? Test(Row r);
    }

    internal sealed class ConstExpr : Expr
    {
        public readonly object Value;

        public ConstExpr(object value, SqlType type)
        {
            Value = value;
            Type = type;
            Nullable = value == null;
        }

        public override object Eval(Row r)
        {
            return Value;
        }
    }

    /// <summary>A column of the row (or a window function's slot).</summary>
    internal sealed class ColumnExpr : Expr
    {
        public int Index;
        public string Name;
        /// <summary>Base table slot and column this value comes from (-1: computed).</summary>
        public int BaseSlot = -1;
        public int BaseColumn = -1;

        public override object Eval(Row r)
        {
            return r.V[Index];
        }
    }

    internal sealed class VarExpr : Expr
    {
        public Variable Var;

        public override object Eval(Row r)
        {
            return Var.Value;
        }
    }

    internal sealed class AggExpr : Expr
    {
        public int Index;

        public override object Eval(Row r)
        {
            return r.Agg[Index];
        }
    }

    internal sealed class ConvertExpr : Expr
    {
        public Expr Inner;
        public ConvMode Mode;

        public ConvertExpr(Expr inner, SqlType to, ConvMode mode)
        {
            Inner = inner;
            Type = to;
            Mode = mode;
            Nullable = inner.Nullable;
        }

        public override object Eval(Row r)
        {
            return Conv.Convert(Inner.Eval(r), Inner.Type, Type, Mode);
        }
    }

    /// <summary>A built-in function: Fn gets the argument values (nulls stop it unless allowed).</summary>
    internal sealed class FuncExpr : Expr
    {
        public Expr[] Args;
        public Func<object[], object> Fn;
        public bool NullsIn;

        public override object Eval(Row r)
        {
            object[] values = new object[Args.Length];
            for (int i = 0; i < Args.Length; i++)
            {
                values[i] = Args[i].Eval(r);
                if (values[i] == null && !NullsIn)
                    return null;
            }
            return Fn(values);
        }
    }

    internal sealed class CaseExpr : Expr
    {
        public List<KeyValuePair<Cond, Expr>> Whens = new List<KeyValuePair<Cond, Expr>>();
        public Expr Else;

        public override object Eval(Row r)
        {
            foreach (KeyValuePair<Cond, Expr> w in Whens)
            {
                if (w.Key.Test(r) == true)
                    return Conv.Convert(w.Value.Eval(r), w.Value.Type, Type);
            }
            return Else == null ? null : Conv.Convert(Else.Eval(r), Else.Type, Type);
        }
    }

    internal enum ArithOp
    {
        Add,
        Subtract,
        Multiply,
        Divide,
        Modulo
    }

    /// <summary>Arithmetic and concatenation with SQL Server's result types and errors.</summary>
    internal sealed class ArithExpr : Expr
    {
        public ArithOp Op;
        public Expr Left;
        public Expr Right;

        public override object Eval(Row r)
        {
            object a = Left.Eval(r);
            object b = Right.Eval(r);
            if (a == null || b == null)
                return null;
            SqlKind k = Type.Kind;
            if (TypeInfo.IsString(k))
            {
                string s = (string)Conv.Convert(a, Left.Type, Type) + (string)Conv.Convert(b, Right.Type, Type);
                return Type.Length > 0 && s.Length > Type.Length ? s.Substring(0, Type.Length) : s;
            }
            if (TypeInfo.IsBinary(k))
            {
                byte[] x = (byte[])a;
                byte[] y = (byte[])b;
                byte[] z = new byte[x.Length + y.Length];
                Array.Copy(x, z, x.Length);
                Array.Copy(y, 0, z, x.Length, y.Length);
                return z;
            }
            if (TypeInfo.IsDate(k))
            {
                double da = (double)Conv.Convert(a, Left.Type, TypeInfo.Float);
                double db = (double)Conv.Convert(b, Right.Type, TypeInfo.Float);
                return Conv.FromDays(Op == ArithOp.Add ? da + db : da - db, k);
            }
            if (TypeInfo.IsApprox(k))
            {
                double x = (double)Conv.Convert(a, Left.Type, TypeInfo.Float);
                double y = (double)Conv.Convert(b, Right.Type, TypeInfo.Float);
                double z = Apply(x, y);
                if (double.IsInfinity(z) || double.IsNaN(z) || (k == SqlKind.Real && float.IsInfinity((float)z)))
                    throw SqlError.Overflow(TypeInfo.Name(k));
                return k == SqlKind.Real ? (object)(float)z : z;
            }
            if (TypeInfo.IsInteger(k))
            {
                long x = Convert.ToInt64(Conv.Convert(a, Left.Type, TypeInfo.BigInt));
                long y = Convert.ToInt64(Conv.Convert(b, Right.Type, TypeInfo.BigInt));
                long z;
                try
                {
                    z = Apply(x, y);
                }
                catch (OverflowException)
                {
                    throw SqlError.Overflow(TypeInfo.Name(k));
                }
                // Same rules as converting a bigint to the result kind (8115 for int, 220 below).
                return Conv.Convert(z, TypeInfo.BigInt, Type);
            }
            decimal p = Conv.ToDecimalRaw(a, Left.Type);
            decimal q = Conv.ToDecimalRaw(b, Right.Type);
            decimal result;
            try
            {
                result = Apply(p, q);
            }
            catch (OverflowException)
            {
                throw SqlError.Overflow(TypeInfo.Name(k));
            }
            if (TypeInfo.IsMoney(k))
                return Conv.Convert(result, new SqlType(SqlKind.Decimal, 0, 38, 10), Type);
            return Conv.FitDecimal(result, Type.Precision, Type.Scale, null);
        }

        /// <summary>The operator on two numbers of one CLR type; integers overflow as OverflowException.</summary>
        private T Apply<T>(T x, T y) where T : System.Numerics.INumber<T>
        {
            if ((Op == ArithOp.Divide || Op == ArithOp.Modulo) && T.IsZero(y))
                throw SqlError.DivideByZero();
            switch (Op)
            {
                case ArithOp.Add: return checked(x + y);
                case ArithOp.Subtract: return checked(x - y);
                case ArithOp.Multiply: return checked(x * y);
                case ArithOp.Divide: return checked(x / y);
                // A modulo on float or real values that reaches this method is computed with the
                // CLR remainder. SQL Server refuses the % operator for float and real operands.
                default: return x % y;
            }
        }
    }

    internal sealed class NegateExpr : Expr
    {
        public Expr Inner;

        public override object Eval(Row r)
        {
            object v = Inner.Eval(r);
            switch (v)
            {
                case null: return null;
                case int i:
                    if (i == int.MinValue)
                        throw SqlError.Overflow("int");
                    return -i;
                case long l:
                    if (l == long.MinValue)
                        throw SqlError.Overflow("bigint");
                    return -l;
                case short s:
                    if (s == short.MinValue)
                        throw SqlError.Overflow("smallint");
                    return (short)-s;
                case byte b:
                    if (b != 0)
                        throw SqlError.Overflow("tinyint");
                    return b;
                case decimal d: return -d;
                case double f: return -f;
                case float f: return -f;
                default: throw new SqlError(8117, "Operand data type " + TypeInfo.Name(Inner.Type.Kind) + " is invalid for minus operator.");
            }
        }
    }

    // ---- conditions ----------------------------------------------------------------------------

    internal sealed class CompareCond : Cond
    {
        public Expr Left;
        public Expr Right;
        /// <summary>The kind both sides are brought to before comparing.</summary>
        public SqlType Common;
        /// <summary>Which outcomes of Compare count as true: &lt;0, 0, &gt;0.</summary>
        public bool Less, Equal, Greater;

        public override bool? Test(Row r)
        {
            object a = Left.Eval(r);
            if (a == null)
                return null;
            object b = Right.Eval(r);
            if (b == null)
                return null;
            int c = Conv.Compare(Comparable(a, Left.Type, Common), Comparable(b, Right.Type, Common));
            return c < 0 ? Less : c == 0 ? Equal : Greater;
        }

        /// <summary>A value in a form that compares with others of the common kind.</summary>
        public static object Comparable(object v, SqlType from, SqlType common)
        {
            SqlKind k = common.Kind;
            if (TypeInfo.IsString(k))
                return v is string ? v : Conv.Convert(v, from, TypeInfo.NVarChar(-1));
            if (TypeInfo.IsInteger(k) || k == SqlKind.Bit)
            {
                if (v is string)
                    v = Conv.Convert(v, from, common);
                return v is bool b ? (b ? 1L : 0L) : Convert.ToInt64(v);
            }
            if (k == SqlKind.Decimal || TypeInfo.IsMoney(k))
            {
                if (v is string)
                {
                    SqlType target = k == SqlKind.Decimal ? new SqlType(SqlKind.Decimal, 0, 38, Math.Min((byte)20, common.Scale)) : common;
                    v = Conv.Convert(v, from, target);
                    from = target;
                }
                return Conv.ToDecimalRaw(v, from);
            }
            if (TypeInfo.IsApprox(k))
                return (double)Conv.Convert(v, from, TypeInfo.Float);
            return Conv.Convert(v, from, common);
        }
    }

    internal sealed class AndCond : Cond
    {
        public Cond Left, Right;

        public override bool? Test(Row r)
        {
            bool? a = Left.Test(r);
            if (a == false)
                return false;
            bool? b = Right.Test(r);
            if (b == false)
                return false;
            return a == true && b == true ? true : (bool?)null;
        }
    }

    internal sealed class OrCond : Cond
    {
        public Cond Left, Right;

        public override bool? Test(Row r)
        {
            bool? a = Left.Test(r);
            if (a == true)
                return true;
            bool? b = Right.Test(r);
            if (b == true)
                return true;
            return a == false && b == false ? false : (bool?)null;
        }
    }

    internal sealed class NotCond : Cond
    {
        public Cond Inner;

        public override bool? Test(Row r)
        {
            bool? a = Inner.Test(r);
            return a == null ? null : !a;
        }
    }

    internal sealed class IsNullCond : Cond
    {
        public Expr Inner;
        public bool Not;

        public override bool? Test(Row r)
        {
            return (Inner.Eval(r) == null) != Not;
        }
    }
}
