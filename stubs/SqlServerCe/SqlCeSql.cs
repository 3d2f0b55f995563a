// Part of the System.Data.SqlServerCe stand-in (SQL Server Compact over SQLite): not the vendor's
// code. Rewrites the SQL Server Compact forms the program's SQL uses into SQLite's:
//   N'text'                                  -> 'text'
//   INFORMATION_SCHEMA.TABLES/COLUMNS/INDEXES -> sub-queries over sqlite_master
//   SELECT [DISTINCT] TOP(n) ...             -> SELECT [DISTINCT] ... LIMIT n
// A DELETE with LIMIT, which SQL Server Compact does not parse, is refused as it refuses it.
// Text inside quotes is left alone. nvarchar(n), datetime, int and [bracketed] names SQLite takes as they are.
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeSql
    {
        const string TablesView =
            "(select name as TABLE_NAME, case type when 'view' then 'VIEW' else 'TABLE' end as TABLE_TYPE"
          + " from sqlite_master where type in ('table', 'view') and name not like 'sqlite\\_%' escape '\\')";

        const string ColumnsView =
            "(select m.name as TABLE_NAME, c.name as COLUMN_NAME, c.cid + 1 as ORDINAL_POSITION,"
          + " c.type as DATA_TYPE, case when c.\"notnull\" then 'NO' else 'YES' end as IS_NULLABLE"
          + " from sqlite_master m join pragma_table_info(m.name) c"
          + " where m.type = 'table' and m.name not like 'sqlite\\_%' escape '\\')";

        // One row per index column, as SQL Server Compact lists them.
        const string IndexesView =
            "(select m.tbl_name as TABLE_NAME, m.name as INDEX_NAME, i.name as COLUMN_NAME, i.seqno + 1 as ORDINAL_POSITION"
          + " from sqlite_master m join pragma_index_info(m.name) i where m.type = 'index')";

        static readonly Regex s_top = new Regex(
            @"^(\s*select\s+(?:distinct\s+)?)top\s*(?:\(\s*(\d+)\s*\)|(\d+))\s*(.*?)\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        static readonly Regex s_deleteLimit = new Regex(
            @"^\s*delete\s+from\s+(\S+)\s+where\s+(.*?)\s+limit\s+(\d+)\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        static readonly Regex s_infoSchema = new Regex(
            @"\bINFORMATION_SCHEMA\s*\.\s*(TABLES|COLUMNS|INDEXES)\b",
            RegexOptions.IgnoreCase);

        public static string Translate(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;

            sql = RewriteOutsideQuotes(sql);

            Match m = s_top.Match(sql);
            if (m.Success)
            {
                string n = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
                sql = m.Groups[1].Value + m.Groups[4].Value + " LIMIT " + n;
            }

            if (s_deleteLimit.IsMatch(sql))
                throw new NotSupportedException("There was an error parsing the query. [ Token in error = LIMIT ]");
            return sql;
        }

        /// <summary>Drops the N of N'...' literals and maps the INFORMATION_SCHEMA views, outside quoted text.</summary>
        private static string RewriteOutsideQuotes(string sql)
        {
            StringBuilder result = new StringBuilder(sql.Length);
            StringBuilder plain = new StringBuilder();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == '\'')
                {
                    // An N just before the quote (not part of a name) marks a Unicode literal.
                    if (plain.Length > 0 && (plain[plain.Length - 1] == 'N' || plain[plain.Length - 1] == 'n')
                        && (plain.Length == 1 || !IsNameChar(plain[plain.Length - 2])))
                    {
                        plain.Length -= 1;
                    }
                    result.Append(s_infoSchema.Replace(plain.ToString(), MapView));
                    plain.Clear();

                    int end = i + 1;
                    while (end < sql.Length)
                    {
                        if (sql[end] == '\'')
                        {
                            if (end + 1 < sql.Length && sql[end + 1] == '\'') { end += 2; continue; }
                            break;
                        }
                        end++;
                    }
                    end = Math.Min(end, sql.Length - 1);
                    result.Append(sql, i, end - i + 1);
                    i = end + 1;
                }
                else
                {
                    plain.Append(c);
                    i++;
                }
            }
            result.Append(s_infoSchema.Replace(plain.ToString(), MapView));
            return result.ToString();
        }

        private static bool IsNameChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$' || c == ']' || c == '"';
        }

        private static string MapView(Match m)
        {
            switch (m.Groups[1].Value.ToUpperInvariant())
            {
                case "TABLES": return TablesView;
                case "COLUMNS": return ColumnsView;
                default: return IndexesView;
            }
        }
    }
}
