// Part of the stand-in SQL endpoint of the host stand-in (TDS subset over SQLite, see TdsServer.cs):
// turns the T-SQL a client sends into SQLite statements, just for the forms the station uses:
// [brackets], N'text', dbo./db.dbo. prefixes, table hints like WITH (NOLOCK), SELECT TOP n -> LIMIT n,
// GETDATE() and friends, ISNULL, LEN, @@VERSION/@@SPID/@@IDENTITY/SCOPE_IDENTITY(), DB_NAME(),
// BEGIN/COMMIT/ROLLBACK TRAN; SET options are accepted and ignored; USE switches the catalog name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace HostServer
{
    internal enum TdsStatementKind { Query, Dml, Ignored, Use }

    internal class TdsStatement
    {
        internal TdsStatementKind Kind;
        internal string Sql;
        /// <summary>Names (without @) of the parameters the statement uses, as spelled in the parameter list.</summary>
        internal List<string> Parameters = new List<string>();
        /// <summary>DONE token command code (SELECT 0xC1, INSERT 0xC3, DELETE 0xC4, UPDATE 0xC5).</summary>
        internal ushort Command;
        /// <summary>SET NOCOUNT ON/OFF seen.</summary>
        internal bool? NoCount;
    }

    internal static class TdsSql
    {
        private const RegexOptions Opt = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;
        private const string LocalNow = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
        private const string UtcNow = "strftime('%Y-%m-%d %H:%M:%f','now')";

        private static readonly Regex Hints = new Regex(@"(\bWITH\s*)?\(\s*(NOLOCK|READPAST|ROWLOCK|UPDLOCK|HOLDLOCK|READUNCOMMITTED|READCOMMITTED|REPEATABLEREAD|SERIALIZABLE|TABLOCKX?|XLOCK|PAGLOCK|NOWAIT)(\s*,\s*(NOLOCK|READPAST|ROWLOCK|UPDLOCK|HOLDLOCK|READUNCOMMITTED|READCOMMITTED|REPEATABLEREAD|SERIALIZABLE|TABLOCKX?|XLOCK|PAGLOCK|NOWAIT))*\s*\)", Opt);
        private static readonly Regex Top = new Regex(@"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s*(?:\(\s*(\d+|@\w+)\s*\)|(\d+))", Opt);
        private static readonly Regex DbPrefix = new Regex(@"\b\w+\.(dbo)?\.(?=\w|\u0001)|\bdbo\.", Opt);
        private static readonly Regex Param = new Regex(@"(?<![@\w])@(\w+)", Opt);
        private static readonly Regex Tran = new Regex(@"^\s*(BEGIN|COMMIT|ROLLBACK)(\s+(TRAN|TRANSACTION|WORK)\b)?(\s+\w+)?\s*$", Opt);

        /// <summary>Splits the batch at semicolons (outside literals) and translates each statement.</summary>
        internal static List<TdsStatement> Translate(string sql, int spid, string database)
        {
            List<string> literals = new List<string>();
            string masked = Mask(sql, literals);
            List<TdsStatement> result = new List<TdsStatement>();
            foreach (string part in masked.Split(';'))
            {
                if (part.Trim().Length == 0) continue;
                result.Add(TranslateOne(part.Trim(), literals, spid, database));
            }
            return result;
        }

        private static TdsStatement TranslateOne(string s, List<string> literals, int spid, string database)
        {
            TdsStatement st = new TdsStatement { Kind = TdsStatementKind.Query };
            string first = Regex.Match(s, @"^\w+").Value.ToUpperInvariant();

            if (first == "SET")
            {
                // Every SET option other than NOCOUNT is accepted and has no effect, where SQL
                // Server applies it to the session.
                st.Kind = TdsStatementKind.Ignored;
                Match m = Regex.Match(s, @"^SET\s+NOCOUNT\s+(ON|OFF)\s*$", Opt);
                if (m.Success) st.NoCount = m.Groups[1].Value.ToUpperInvariant() == "ON";
                return st;
            }
            if (first == "USE")
            {
                st.Kind = TdsStatementKind.Use;
                st.Sql = Unmask(s.Substring(3).Trim(), literals).Trim('"');
                return st;
            }

            Match tran = Tran.Match(s);
            if (tran.Success)
            {
                st.Kind = TdsStatementKind.Dml;
                st.Sql = tran.Groups[1].Value.ToUpperInvariant();
                return st;
            }

            if (first == "INSERT") { st.Kind = TdsStatementKind.Dml; st.Command = 0xC3; }
            else if (first == "DELETE") { st.Kind = TdsStatementKind.Dml; st.Command = 0xC4; }
            else if (first == "UPDATE") { st.Kind = TdsStatementKind.Dml; st.Command = 0xC5; }
            else if (first == "SELECT") st.Command = 0xC1;

            s = Hints.Replace(s, "");
            s = DbPrefix.Replace(s, "");
            // SYSDATETIME here gives milliseconds, like GETDATE; in SQL Server it returns
            // datetime2 with 100-nanosecond precision.
            s = Regex.Replace(s, @"\bGETDATE\s*\(\s*\)|\bSYSDATETIME\s*\(\s*\)|\bCURRENT_TIMESTAMP\b", LocalNow, Opt);
            s = Regex.Replace(s, @"\bGETUTCDATE\s*\(\s*\)|\bSYSUTCDATETIME\s*\(\s*\)", UtcNow, Opt);
            s = Regex.Replace(s, @"\bISNULL\s*\(", "IFNULL(", Opt);
            // SQLite's LENGTH counts trailing spaces and SQL Server's LEN does not, so 'ab  '
            // gives 4 here and 2 in SQL Server.
            s = Regex.Replace(s, @"\bLEN\s*\(", "LENGTH(", Opt);
            // NEWID here yields 32 lowercase hex digits with no hyphens, not the hyphenated
            // uniqueidentifier that SQL Server returns.
            s = Regex.Replace(s, @"\bNEWID\s*\(\s*\)", "lower(hex(randomblob(16)))", Opt);
            s = Regex.Replace(s, @"@@IDENTITY\b|\bSCOPE_IDENTITY\s*\(\s*\)", "last_insert_rowid()", Opt);
            s = Regex.Replace(s, @"@@ROWCOUNT\b", "changes()", Opt);
            // @@TRANCOUNT is always 0 here, even after BEGIN TRAN, where SQL Server reports how
            // many transactions are open.
            s = Regex.Replace(s, @"@@TRANCOUNT\b", "0", Opt);
            s = Regex.Replace(s, @"@@SPID\b", spid.ToString(CultureInfo.InvariantCulture), Opt);
            s = Regex.Replace(s, @"@@VERSION\b", "('TDS stand-in over SQLite ' || sqlite_version())", Opt);
            // Any SERVERPROPERTY argument gives the same fixed name, unlike SQL Server, which
            // returns the property that was asked for.
            s = Regex.Replace(s, @"@@SERVERNAME\b|\bSERVERPROPERTY\s*\([^)]*\)", "'TdsServer'", Opt);
            s = Regex.Replace(s, @"\bDB_NAME\s*\(\s*\)", Quote(database), Opt);

            Match top = Top.Match(s);
            if (top.Success)
            {
                string n = top.Groups[2].Success ? top.Groups[2].Value : top.Groups[3].Value;
                s = top.Groups[1].Value + s.Substring(top.Length) + " LIMIT " + n;
            }

            foreach (Match m in Param.Matches(s))
            {
                string name = m.Groups[1].Value;
                if (!st.Parameters.Exists(p => string.Equals(p, name, StringComparison.OrdinalIgnoreCase)))
                    st.Parameters.Add(name);
            }
            st.Sql = Unmask(s, literals);
            return st;
        }

        private static string Quote(string s)
        {
            return "'" + (s ?? "").Replace("'", "''") + "'";
        }

        /// <summary>
        /// Replaces string literals and quoted names by \u0001n\u0002 markers (kept in literals) and drops
        /// comments, so the rewrites below never touch text inside quotes. N'..' becomes '..', [name]
        /// becomes "name", and a [dbo]. prefix is dropped.
        /// </summary>
        private static string Mask(string sql, List<string> literals)
        {
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    while (i < sql.Length && sql[i] != '\n') i++;
                    sb.Append(' ');
                }
                else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? sql.Length : end + 2;
                    sb.Append(' ');
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < sql.Length && sql[i + 1] == '\'' && (i == 0 || !IsWordChar(sql[i - 1]))))
                {
                    if (c != '\'') i++;
                    int start = i;
                    i++;
                    while (i < sql.Length)
                    {
                        if (sql[i] == '\'')
                        {
                            if (i + 1 < sql.Length && sql[i + 1] == '\'') { i += 2; continue; }
                            break;
                        }
                        i++;
                    }
                    if (i >= sql.Length) throw new FormatException("Unclosed quotation mark after the character string '" + sql.Substring(start + 1) + "'.");
                    i++;
                    sb.Append(Marker(literals, sql.Substring(start, i - start)));
                }
                else if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    StringBuilder name = new StringBuilder();
                    i++;
                    while (i < sql.Length)
                    {
                        if (sql[i] == close)
                        {
                            if (i + 1 < sql.Length && sql[i + 1] == close) { name.Append(close); i += 2; continue; }
                            break;
                        }
                        name.Append(sql[i]);
                        i++;
                    }
                    i++;
                    string n = name.ToString();
                    if (string.Equals(n, "dbo", StringComparison.OrdinalIgnoreCase) && i < sql.Length && sql[i] == '.')
                    {
                        i++;
                        continue;
                    }
                    sb.Append(Marker(literals, "\"" + n.Replace("\"", "\"\"") + "\""));
                }
                else
                {
                    sb.Append(c);
                    i++;
                }
            }
            return sb.ToString();
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#';
        }

        private static string Marker(List<string> literals, string text)
        {
            literals.Add(text);
            return "\u0001" + (literals.Count - 1).ToString(CultureInfo.InvariantCulture) + "\u0002";
        }

        private static string Unmask(string s, List<string> literals)
        {
            return Regex.Replace(s, "\u0001(\\d+)\u0002", m => literals[int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)]);
        }
    }
}
