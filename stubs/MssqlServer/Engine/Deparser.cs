// Stand-in for SQL Server: the text of a parsed fragment as written, kept as the definition of a
// CHECK or DEFAULT constraint and quoted in the stand-in's messages.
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
    }
}
