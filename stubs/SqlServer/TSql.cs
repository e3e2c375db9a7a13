// Part of the SQL Server stand-in: rewrites the T-SQL forms that the project's code writes and
// MariaDB lacks into MariaDB's, and nothing else.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    static class TSql
    {
        public class Statement
        {
            public string Sql;
            // T-SQL type that the statement's first column is converted to, or null.
            public string Convert;
        }

        const RegexOptions I = RegexOptions.IgnoreCase;

        public static List<Statement> Rewrite(string batch)
        {
            batch = MonthFirstDates(batch);
            List<Statement> statements = new List<Statement>();
            // "insert ... select convert(int, scope_identity())": two statements with no ';'
            // between them; the identity is the session's last one, typed as the convert says.
            Match ident = Regex.Match(batch, @"\)\s*select\s+convert\(\s*(\w+)\s*,\s*scope_identity\(\)\)\s*;?\s*$", I);
            if (ident.Success)
            {
                statements.Add(new Statement { Sql = Top(batch.Substring(0, ident.Index + 1)) });
                statements.Add(new Statement { Sql = "SELECT LAST_INSERT_ID()", Convert = ident.Groups[1].Value.ToLowerInvariant() });
                return statements;
            }
            statements.Add(new Statement { Sql = IfNotExists(Top(batch)) });
            return statements;
        }

        // 'MM/dd/yyyy' (ToShortDateString) and 'MM-dd-yyyy HH:mm:ss.fff' (Configuration.DateTimeFormat)
        // literals, read month first as SQL Server reads them, become 'yyyy-MM-dd HH:mm:ss.fff'.
        static string MonthFirstDates(string sql)
        {
            return Regex.Replace(sql, @"'(\d{1,2})([/-])(\d{1,2})\2(\d{4})(?: (\d{1,2}):(\d{2})(:\d{2}(?:\.\d{1,7})?)?(?: ?([AP]M))?)?'", delegate (Match m)
            {
                string date = m.Groups[4].Value + "-" + m.Groups[1].Value.PadLeft(2, '0') + "-" + m.Groups[3].Value.PadLeft(2, '0');
                if (!m.Groups[5].Success)
                    return "'" + date + "'";
                int hour = int.Parse(m.Groups[5].Value);
                if (m.Groups[8].Success)
                    hour = hour % 12 + (m.Groups[8].Value.ToUpperInvariant() == "PM" ? 12 : 0);
                return "'" + date + " " + hour.ToString("00") + ":" + m.Groups[6].Value + m.Groups[7].Value + "'";
            }, I);
        }

        // "select top n ..." becomes "select ... LIMIT n", the LIMIT closing that select's own scope.
        static string Top(string sql)
        {
            MatchCollection tops = Regex.Matches(sql, @"\bselect\s+top\s+(\d+)\s+", I);
            for (int k = tops.Count - 1; k >= 0; k--)
            {
                Match m = tops[k];
                int end = ScopeEnd(sql, m.Index + m.Length);
                sql = sql.Substring(0, end) + " LIMIT " + m.Groups[1].Value + sql.Substring(end);
                sql = sql.Substring(0, m.Index) + "select " + sql.Substring(m.Index + m.Length);
            }
            return sql;
        }

        // "if not exists (cond) statement else statement" becomes MariaDB's IF in an anonymous block.
        static string IfNotExists(string sql)
        {
            Match m = Regex.Match(sql, @"^\s*if\s+not\s+exists\s*\(", I);
            if (!m.Success)
                return sql;
            int condEnd = ScopeEnd(sql, m.Index + m.Length);
            string cond = sql.Substring(m.Index + m.Length, condEnd - m.Index - m.Length);
            string rest = sql.Substring(condEnd + 1);
            int elsePos = Scan(rest, 0, delegate (int i) { return Regex.IsMatch(rest.Substring(i), @"^else\b", I); });
            bool hasElse = Regex.IsMatch(rest.Substring(elsePos), @"^else\b", I);
            string then = rest.Substring(0, elsePos);
            string otherwise = hasElse ? " ELSE " + rest.Substring(elsePos + 4).Trim().TrimEnd(';') + ";" : "";
            return "BEGIN NOT ATOMIC IF NOT EXISTS (" + cond + ") THEN " + then.Trim().TrimEnd(';') + ";" + otherwise + " END IF; END";
        }

        // Where the scope that starts at 'from' closes: the ')' that leaves it, a ';' or the end.
        static int ScopeEnd(string sql, int from)
        {
            return Scan(sql, from, delegate (int i) { return sql[i] == ';'; });
        }

        // The first place from 'from', outside brackets and quotes and at the scope's own depth, where
        // 'stop' holds, or the ')' that leaves the scope, or the end.
        static int Scan(string sql, int from, Func<int, bool> stop)
        {
            int depth = 0;
            for (int i = from; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'' || c == '[')
                    i = SkipQuoted(sql, i);
                else if (c == '(')
                    depth++;
                else if (c == ')')
                {
                    if (depth == 0)
                        return i;
                    depth--;
                }
                else if (depth == 0 && stop(i))
                    return i;
            }
            return sql.Length;
        }

        static int SkipQuoted(string sql, int start)
        {
            char close = sql[start] == '[' ? ']' : '\'';
            int i = start + 1;
            while (i < sql.Length)
            {
                if (sql[i] == close)
                {
                    if (close == '\'' && i + 1 < sql.Length && sql[i + 1] == '\'')
                        i += 2;
                    else
                        return i;
                }
                else
                    i++;
            }
            return i;
        }

        // "@a=1,@b='x''y' OUTPUT ,@c=NULL" (ListOperation's T-SQL argument form) to names and values.
        public static List<KeyValuePair<string, object>> Arguments(string text)
        {
            List<KeyValuePair<string, object>> args = new List<KeyValuePair<string, object>>();
            foreach (Match m in Regex.Matches(text, @"(@\w+)\s*=\s*('(?:[^']|'')*'|[^,]*?)\s*(?:OUTPUT\s*)?(?:,|$)", I))
            {
                string v = m.Groups[2].Value;
                object value = v.StartsWith("'") ? (object)v.Substring(1, v.Length - 2).Replace("''", "'")
                    : v.Equals("NULL", StringComparison.OrdinalIgnoreCase) ? null : v;
                args.Add(new KeyValuePair<string, object>(m.Groups[1].Value, value));
            }
            return args;
        }
    }
}
