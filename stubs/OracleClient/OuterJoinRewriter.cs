// Stand-in helper for System.Data.OracleClient: MariaDB has no Oracle (+) outer joins, so before a
// statement runs, each "AND x = T.COL(+)" predicate moves into "LEFT JOIN <table> T ON (...)".
//
// Rule, per parenthesised scope (the whole statement or one subquery):
//   - a predicate "AND|WHERE <name-or-number> = T.COL(+)" belongs to the nearest preceding
//     "FROM <table> <alias>" of the same scope;
//   - ", <table> T" is taken out of that FROM list (between the FROM and the scope's first WHERE);
//   - "LEFT JOIN <table> T ON (p1 AND p2 ...)" goes right after "FROM <table> <alias>", the joins in
//     FROM-list order, moved after any join whose alias their predicates name (C after B);
//   - the predicate leaves the WHERE ("WHERE p" becomes "WHERE 1=1").
// Predicates without (+), derived tables and existing joins stay as they are. Text inside quotes
// and comments is not looked at. A predicate whose shape does not fit is left as it is (and MariaDB
// then reports the (+) as a syntax error).
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.OracleClient
{
    internal static class OuterJoinRewriter
    {
        private const RegexOptions Opt = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;

        private static readonly Regex Predicate = new Regex(
            @"\b(?<kw>AND|WHERE)\s+(?<lhs>[\w.]+)\s*=\s*(?<alias>\w+)\s*\.\s*(?<col>\w+)\s*\(\+\)", Opt);

        private static readonly Regex From = new Regex(
            @"\bFROM\s+(?<table>\w+)\s+(?!(?:WHERE|GROUP|ORDER|HAVING|LEFT|RIGHT|INNER|JOIN|UNION|ON)\b)(?<alias>\w+)", Opt);

        private static readonly Regex Where = new Regex(@"\bWHERE\b", Opt);

        private sealed class Join
        {
            public Match From;
            public string Table;
            public string Alias;
            public int ItemIndex;
            public readonly List<string> Conditions = new List<string>();
            public readonly HashSet<string> Names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        public static string Rewrite(string sql)
        {
            if (string.IsNullOrEmpty(sql) || sql.IndexOf("(+)", StringComparison.Ordinal) < 0)
            {
                return sql;
            }
            string masked = Mask(sql);
            int[] scope = Scopes(masked);
            List<Match> froms = From.Matches(masked).Cast<Match>().ToList();
            var joins = new List<Join>();
            var edits = new List<KeyValuePair<int, Tuple<int, string>>>(); // start -> (length, text)

            foreach (Match p in Predicate.Matches(masked))
            {
                int s = scope[p.Index];
                Match from = froms.LastOrDefault(f => f.Index < p.Index && scope[f.Index] == s);
                if (from == null)
                {
                    continue;
                }
                string alias = p.Groups["alias"].Value;
                Join join = joins.FirstOrDefault(j => j.From == from && string.Equals(j.Alias, alias, StringComparison.OrdinalIgnoreCase));
                if (join == null)
                {
                    Match item = FindItem(masked, scope, s, from, p.Index, alias);
                    if (item == null)
                    {
                        continue;
                    }
                    join = new Join { From = from, Table = item.Groups["table"].Value, Alias = alias, ItemIndex = item.Index };
                    joins.Add(join);
                    edits.Add(Edit(item.Index, item.Length, ""));
                }
                string lhs = p.Groups["lhs"].Value;
                join.Conditions.Add(lhs + " = " + alias + "." + p.Groups["col"].Value);
                int dot = lhs.IndexOf('.');
                if (dot > 0)
                {
                    join.Names.Add(lhs.Substring(0, dot));
                }
                bool isWhere = p.Groups["kw"].Value.Equals("WHERE", StringComparison.OrdinalIgnoreCase);
                edits.Add(Edit(p.Index, p.Length, isWhere ? "WHERE 1=1" : ""));
            }

            foreach (var group in joins.GroupBy(j => j.From))
            {
                var text = new StringBuilder();
                var pending = group.OrderBy(j => j.ItemIndex).ToList();
                while (pending.Count > 0)
                {
                    Join next = pending.FirstOrDefault(j => !j.Names.Any(n => pending.Any(o => o != j && o.Alias.Equals(n, StringComparison.OrdinalIgnoreCase))))
                                ?? pending[0];
                    pending.Remove(next);
                    text.Append(" LEFT JOIN ").Append(next.Table).Append(' ').Append(next.Alias)
                        .Append(" ON (").Append(string.Join(" AND ", next.Conditions)).Append(')');
                }
                text.Append(' ');
                edits.Add(Edit(group.Key.Index + group.Key.Length, 0, text.ToString()));
            }

            var result = new StringBuilder(sql);
            // From the end backwards; at one position a removal goes before an insertion.
            foreach (var e in edits.OrderByDescending(e => e.Key).ThenByDescending(e => e.Value.Item1))
            {
                result.Remove(e.Key, e.Value.Item1).Insert(e.Key, e.Value.Item2);
            }
            return result.ToString();
        }

        // ", <table> <alias>" in the FROM list: after the FROM, before the scope's first WHERE.
        private static Match FindItem(string masked, int[] scope, int s, Match from, int predicateIndex, string alias)
        {
            int start = from.Index + from.Length;
            int end = predicateIndex;
            foreach (Match w in Where.Matches(masked, start))
            {
                if (w.Index >= predicateIndex)
                {
                    break;
                }
                if (scope[w.Index] == s)
                {
                    end = w.Index;
                    break;
                }
            }
            var item = new Regex(@",\s*(?<table>\w+)\s+" + Regex.Escape(alias) + @"\b", Opt);
            foreach (Match m in item.Matches(masked.Substring(0, end), start))
            {
                if (scope[m.Index] == s)
                {
                    return m;
                }
            }
            return null;
        }

        private static KeyValuePair<int, Tuple<int, string>> Edit(int start, int length, string text)
        {
            return new KeyValuePair<int, Tuple<int, string>>(start, Tuple.Create(length, text));
        }

        // The statement with the insides of '...' literals and comments blanked out (same length).
        private static string Mask(string sql)
        {
            var c = sql.ToCharArray();
            int i = 0;
            while (i < c.Length)
            {
                if (c[i] == '\'')
                {
                    i++;
                    while (i < c.Length)
                    {
                        if (c[i] == '\'' && i + 1 < c.Length && c[i + 1] == '\'')
                        {
                            c[i++] = ' '; // a doubled quote inside the literal
                        }
                        else if (c[i] == '\'')
                        {
                            break;
                        }
                        c[i++] = ' ';
                    }
                    i++;
                }
                else if (c[i] == '/' && i + 1 < c.Length && c[i + 1] == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    end = end < 0 ? c.Length : end + 2;
                    for (; i < end; i++)
                    {
                        c[i] = ' ';
                    }
                }
                else if (c[i] == '-' && i + 1 < c.Length && c[i + 1] == '-')
                {
                    for (; i < c.Length && c[i] != '\n'; i++)
                    {
                        c[i] = ' ';
                    }
                }
                else
                {
                    i++;
                }
            }
            return new string(c);
        }

        // For each character, the index of the '(' that encloses it (-1 at the top level).
        private static int[] Scopes(string masked)
        {
            var result = new int[masked.Length];
            var open = new Stack<int>();
            for (int i = 0; i < masked.Length; i++)
            {
                if (masked[i] == ')' && open.Count > 0)
                {
                    open.Pop();
                }
                result[i] = open.Count > 0 ? open.Peek() : -1;
                if (masked[i] == '(')
                {
                    open.Push(i);
                }
            }
            return result;
        }
    }
}
