// Stand-in for System.Data.SqlServerCe (SQL Server Compact) handing on to SQLite: turns the SQL
// Server Compact SQL that callers send into SQL that SQLite runs.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Rewrites, token by token (string literals, [names] and comments are left alone):
    /// SELECT [DISTINCT] TOP n / TOP (n) -> LIMIT n at the end of that SELECT; @@IDENTITY ->
    /// last_insert_rowid(); DELETE t -> DELETE FROM t; INFORMATION_SCHEMA.TABLES -> the tables in
    /// sqlite_master; @Parameter names
    /// to lower case (bound without regard to case, as in SQL Server Compact). In CREATE TABLE and
    /// ALTER TABLE ... ADD: a column with IDENTITY becomes INTEGER PRIMARY KEY AUTOINCREMENT (a
    /// separate PRIMARY KEY on it is dropped); text and uniqueidentifier columns compare without
    /// regard to case (COLLATE NOCASE, as SQL Server Compact's default collation);
    /// DEFAULT f() -> DEFAULT (f()); ALTER
    /// TABLE t ADD a ..., b ... adds each column; a column added with a DEFAULT that is not
    /// constant (NEWID()) rebuilds the table, since SQLite only
    /// adds columns with constant defaults.
    /// </summary>
    internal static class SqlCeDialect
    {
        /// <summary>
        /// Translate lexes the SQL into tokens, cuts it at each semicolon outside string literals,
        /// quoted names and comments, and hands each statement to TranslateStatement, which edits
        /// the token list in place and joins the token values back into text. A CREATE TABLE is
        /// rebuilt from its comma-separated items through RewriteColumn and becomes one text, while
        /// an ALTER TABLE ... ADD returns its own text. Only the rebuild for a non-constant default
        /// reads the connection, to fetch the table's CREATE and index SQL and its columns. For
        /// example, SELECT TOP 5 x FROM t comes out as SELECT  x FROM t LIMIT 5, with TOP and its
        /// count removed.
        /// </summary>
        private enum Kind
        {
            Space,
            Word,
            Number,
            Text,
            Name,
            Parameter,
            Variable,
            Symbol
        }

        private sealed class Token
        {
            public Kind Kind;
            public string Value;

            public Token(Kind kind, string value)
            {
                Kind = kind;
                Value = value;
            }

            public override string ToString()
            {
                return Value;
            }
        }

        /// <summary>
        /// Gives only TABLE_NAME and TABLE_TYPE (always 'TABLE') for the tables in sqlite_master
        /// whose names do not start with sqlite, whereas SQL Server Compact's
        /// INFORMATION_SCHEMA.TABLES view also has columns such as TABLE_CATALOG and TABLE_SCHEMA.
        /// </summary>
        private const string InformationSchemaTables =
            "(SELECT name AS TABLE_NAME, 'TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%')";

        private static readonly string[] TextTypes = { "nvarchar", "ntext", "uniqueidentifier" };

        /// <summary>
        /// The parameter name as bound to SQLite: '@' and the name in lower case.
        /// </summary>
        internal static string ParameterName(string name)
        {
            return "@" + name.TrimStart('@', ':', '$').ToLowerInvariant();
        }

        internal static string Translate(string sql, SqliteConnection connection)
        {
            List<Token> tokens = Lex(sql ?? string.Empty);
            var output = new StringBuilder();
            var statement = new List<Token>();
            // Statements separated by semicolons are translated one by one and kept together as
            // one text, whereas SQL Server Compact accepts only one statement per command.
            for (int i = 0; i <= tokens.Count; i++)
            {
                if (i == tokens.Count || IsSymbol(tokens[i], ";"))
                {
                    output.Append(TranslateStatement(statement, connection));
                    if (i < tokens.Count)
                    {
                        output.Append(';');
                    }
                    statement.Clear();
                }
                else
                {
                    statement.Add(tokens[i]);
                }
            }
            return output.ToString();
        }

        private static string TranslateStatement(List<Token> t, SqliteConnection connection)
        {
            for (int i = 0; i < t.Count; i++)
            {
                Token token = t[i];
                if (token.Kind == Kind.Variable && string.Equals(token.Value, "@@IDENTITY", StringComparison.OrdinalIgnoreCase))
                {
                    t[i] = new Token(Kind.Word, "last_insert_rowid()");
                }
                else if (token.Kind == Kind.Parameter)
                {
                    t[i] = new Token(Kind.Parameter, ParameterName(token.Value));
                }
                else if (IsWord(token, "INFORMATION_SCHEMA") && i + 2 < t.Count && IsSymbol(t[i + 1], ".") && IsWord(t[i + 2], "TABLES"))
                {
                    t.RemoveRange(i, 3);
                    t.Insert(i, new Token(Kind.Word, InformationSchemaTables));
                }
            }
            RewriteTop(t);
            int first = Next(t, -1);
            if (IsWord(At(t, first), "DELETE"))
            {
                int next = Next(t, first);
                if (next < t.Count && !IsWord(t[next], "FROM"))
                {
                    t.Insert(next, new Token(Kind.Word, "FROM "));
                }
            }
            else if (IsWord(At(t, first), "CREATE") && IsWord(At(t, Next(t, first)), "TABLE"))
            {
                RewriteCreateTable(t);
            }
            else if (IsWord(At(t, first), "ALTER") && IsWord(At(t, Next(t, first)), "TABLE"))
            {
                int name = Next(t, Next(t, first));
                int add = Next(t, name);
                if (IsWord(At(t, add), "ADD"))
                {
                    return AlterTableAdd(t, name, add, connection);
                }
            }
            return Join(t, 0, t.Count);
        }

        /// <summary>
        /// SELECT [DISTINCT|ALL] TOP n or TOP (n): the TOP goes, and LIMIT n ends that SELECT (at
        /// the closing bracket of a sub-query, or the end of the statement).
        /// </summary>
        private static void RewriteTop(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!IsWord(t[i], "SELECT"))
                {
                    continue;
                }
                int top = Next(t, i);
                if (IsWord(At(t, top), "DISTINCT") || IsWord(At(t, top), "ALL"))
                {
                    top = Next(t, top);
                }
                if (!IsWord(At(t, top), "TOP"))
                {
                    continue;
                }
                int count = Next(t, top);
                int last = count;
                if (IsSymbol(At(t, count), "("))
                {
                    last = Close(t, count);
                    count = Next(t, count);
                }
                string limit = Join(t, count, last == count ? count + 1 : last).Trim();
                t.RemoveRange(top, last - top + 1);
                int depth = 0;
                int end = t.Count;
                for (int j = i + 1; j < t.Count; j++)
                {
                    if (IsSymbol(t[j], "("))
                    {
                        depth++;
                    }
                    else if (IsSymbol(t[j], ")"))
                    {
                        if (depth == 0)
                        {
                            end = j;
                            break;
                        }
                        depth--;
                    }
                }
                t.Insert(end, new Token(Kind.Word, " LIMIT " + limit + " "));
            }
        }

        private static void RewriteCreateTable(List<Token> t)
        {
            int open = 0;
            while (open < t.Count && !IsSymbol(t[open], "("))
            {
                open++;
            }
            if (open == t.Count)
            {
                return;
            }
            int close = Close(t, open);
            List<List<Token>> items = SplitOnCommas(t, open + 1, close);
            string identity = null;
            var columns = new List<string>();
            foreach (List<Token> item in items)
            {
                int head = Next(item, -1);
                if (IsWord(At(item, head), "PRIMARY") || IsWord(At(item, head), "CONSTRAINT") || IsWord(At(item, head), "UNIQUE")
                    || IsWord(At(item, head), "FOREIGN") || IsWord(At(item, head), "CHECK"))
                {
                    columns.Add(null);
                    continue;
                }
                string column = RewriteColumn(item);
                columns.Add(column);
                if (item.Any(x => IsWord(x, "IDENTITY")))
                {
                    identity = Unquote(item[head].Value);
                }
            }
            var text = new StringBuilder(Join(t, 0, open + 1));
            bool firstItem = true;
            for (int k = 0; k < items.Count; k++)
            {
                string item = columns[k];
                if (item == null)
                {
                    // A table constraint; a PRIMARY KEY on the identity column alone is already
                    // said by INTEGER PRIMARY KEY.
                    List<Token> constraint = items[k];
                    int key = constraint.FindIndex(x => IsWord(x, "PRIMARY"));
                    if (key >= 0 && identity != null)
                    {
                        int keyOpen = constraint.FindIndex(key, x => IsSymbol(x, "("));
                        List<List<Token>> keyColumns = keyOpen < 0 ? null : SplitOnCommas(constraint, keyOpen + 1, Close(constraint, keyOpen));
                        if (keyColumns != null && keyColumns.Count == 1
                            && string.Equals(Unquote(Join(keyColumns[0], 0, keyColumns[0].Count).Trim()), identity, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                    }
                    item = Join(constraint, 0, constraint.Count);
                }
                if (!firstItem)
                {
                    text.Append(',');
                }
                text.Append(item);
                firstItem = false;
            }
            text.Append(Join(t, close, t.Count));
            t.Clear();
            t.Add(new Token(Kind.Word, text.ToString()));
        }

        /// <summary>
        /// One column definition in SQLite's words (see the class summary).
        /// </summary>
        private static string RewriteColumn(List<Token> item)
        {
            int name = Next(item, -1);
            if (name >= item.Count)
            {
                return Join(item, 0, item.Count);
            }
            int identity = item.FindIndex(x => IsWord(x, "IDENTITY"));
            var rest = new List<Token>();
            int from = name + 1;
            if (identity >= 0)
            {
                from = identity + 1;
                // Any IDENTITY(seed, increment) arguments are skipped, so under SQLite's
                // AUTOINCREMENT the column starts at 1 and steps by 1, while SQL Server Compact
                // would use the given seed and increment.
                int open = Next(item, identity);
                if (IsSymbol(At(item, open), "("))
                {
                    from = Close(item, open) + 1;
                }
            }
            for (int i = from; i < item.Count; i++)
            {
                Token token = item[i];
                if (identity >= 0 && IsWord(token, "CONSTRAINT") && IsWord(At(item, Next(item, Next(item, i))), "PRIMARY"))
                {
                    i = Next(item, i);
                    continue;
                }
                if (identity >= 0 && IsWord(token, "PRIMARY") && IsWord(At(item, Next(item, i)), "KEY"))
                {
                    i = Next(item, i);
                    continue;
                }
                if (IsWord(token, "DEFAULT"))
                {
                    rest.Add(token);
                    int value = Next(item, i);
                    if (At(item, value) != null && item[value].Kind == Kind.Word && IsSymbol(At(item, Next(item, value)), "("))
                    {
                        int end = Close(item, Next(item, value));
                        for (int k = i + 1; k < value; k++)
                        {
                            rest.Add(item[k]);
                        }
                        rest.Add(new Token(Kind.Word, "(" + Join(item, value, end + 1) + ")"));
                        i = end;
                    }
                    continue;
                }
                rest.Add(token);
            }
            var text = new StringBuilder(Join(item, 0, name + 1));
            if (identity >= 0)
            {
                // The column's declared type and anything else before IDENTITY are dropped.
                // INTEGER PRIMARY KEY makes the column SQLite's 64-bit rowid, whatever integer
                // width SQL Server Compact declared.
                text.Append(" INTEGER PRIMARY KEY AUTOINCREMENT");
            }
            string restText = Join(rest, 0, rest.Count);
            text.Append(restText.TrimEnd());
            int type = Next(item, name);
            if (identity < 0 && At(item, type) != null && TextTypes.Any(x => IsWord(item[type], x)) && !item.Any(x => IsWord(x, "COLLATE")))
            {
                // SQLite's NOCASE folds only the ASCII letters A to Z, so letters outside ASCII
                // still compare with regard to case, unlike SQL Server Compact's default
                // case-insensitive collation.
                text.Append(" COLLATE NOCASE");
            }
            text.Append(restText.Substring(restText.TrimEnd().Length));
            return text.ToString();
        }

        private static string AlterTableAdd(List<Token> t, int name, int add, SqliteConnection connection)
        {
            int first = Next(t, add);
            if (IsWord(At(t, first), "COLUMN"))
            {
                first = Next(t, first);
            }
            if (IsWord(At(t, first), "CONSTRAINT") || IsWord(At(t, first), "PRIMARY") || IsWord(At(t, first), "UNIQUE")
                || IsWord(At(t, first), "FOREIGN") || IsWord(At(t, first), "CHECK"))
            {
                return Join(t, 0, t.Count);
            }
            string table = t[name].Value;
            List<List<Token>> items = SplitOnCommas(t, first, t.Count);
            var columns = items.Select(RewriteColumn).ToList();
            bool rebuild = items.Any(item =>
            {
                int value = Next(item, item.FindIndex(x => IsWord(x, "DEFAULT")));
                return item.Any(x => IsWord(x, "DEFAULT")) && At(item, value) != null && item[value].Kind == Kind.Word
                    && !IsWord(item[value], "NULL");
            });
            if (!rebuild)
            {
                return string.Join(";", columns.Select(column => "ALTER TABLE " + table + " ADD " + column));
            }
            return RebuildWithColumns(Unquote(table), columns, connection);
        }

        /// <summary>
        /// Adds columns whose default is not constant the way SQLite allows: a new table with the
        /// columns added, the rows copied (each getting the default), the old one dropped and the
        /// new one renamed, its indexes made again.
        /// </summary>
        private static string RebuildWithColumns(string table, List<string> columns, SqliteConnection connection)
        {
            string create = null;
            var existing = new List<string>();
            var indexes = new List<string>();
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT type, sql, name FROM sqlite_master WHERE tbl_name = @table COLLATE NOCASE AND sql IS NOT NULL";
                command.Parameters.AddWithValue("@table", table);
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (reader.GetString(0) == "table")
                        {
                            create = reader.GetString(1);
                            table = reader.GetString(2);
                        }
                        else if (reader.GetString(0) == "index")
                        {
                            indexes.Add(reader.GetString(1));
                        }
                    }
                }
                if (create == null)
                {
                    throw new InvalidOperationException("The specified table does not exist. [ " + table + " ]");
                }
                command.CommandText = "SELECT name FROM pragma_table_info(@table)";
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        existing.Add("[" + reader.GetString(0) + "]");
                    }
                }
            }
            string copy = "[" + table + "_sqlce_rebuild]";
            string body = create.Substring(create.IndexOf('('));
            int end = body.LastIndexOf(')');
            string list = string.Join(",", existing);
            var sql = new StringBuilder();
            sql.Append("CREATE TABLE ").Append(copy).Append(' ').Append(body.Substring(0, end));
            foreach (string column in columns)
            {
                sql.Append(',').Append(column);
            }
            sql.Append(body.Substring(end)).Append(';');
            sql.Append("INSERT INTO ").Append(copy).Append(" (").Append(list).Append(") SELECT ").Append(list).Append(" FROM [").Append(table).Append("];");
            sql.Append("DROP TABLE [").Append(table).Append("];");
            sql.Append("ALTER TABLE ").Append(copy).Append(" RENAME TO [").Append(table).Append("]");
            foreach (string index in indexes)
            {
                sql.Append(';').Append(index);
            }
            return sql.ToString();
        }

        private static List<Token> Lex(string s)
        {
            var tokens = new List<Token>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                char next = i + 1 < s.Length ? s[i + 1] : '\0';
                int start = i;
                Kind kind;
                if (char.IsWhiteSpace(c))
                {
                    while (i < s.Length && char.IsWhiteSpace(s[i]))
                    {
                        i++;
                    }
                    kind = Kind.Space;
                }
                else if (c == '-' && next == '-')
                {
                    while (i < s.Length && s[i] != '\n')
                    {
                        i++;
                    }
                    tokens.Add(new Token(Kind.Space, " "));
                    continue;
                }
                else if (c == '/' && next == '*')
                {
                    int endComment = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = endComment < 0 ? s.Length : endComment + 2;
                    tokens.Add(new Token(Kind.Space, " "));
                    continue;
                }
                else if (c == '\'' || c == '"')
                {
                    i++;
                    while (i < s.Length)
                    {
                        if (s[i] == c)
                        {
                            i++;
                            if (i < s.Length && s[i] == c)
                            {
                                i++;
                                continue;
                            }
                            break;
                        }
                        i++;
                    }
                    kind = c == '\'' ? Kind.Text : Kind.Name;
                }
                else if (c == '[')
                {
                    int endName = s.IndexOf(']', i);
                    i = endName < 0 ? s.Length : endName + 1;
                    kind = Kind.Name;
                }
                else if (c == '@')
                {
                    i += next == '@' ? 2 : 1;
                    while (i < s.Length && IsWordChar(s[i]))
                    {
                        i++;
                    }
                    kind = next == '@' ? Kind.Variable : Kind.Parameter;
                }
                else if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    while (i < s.Length && IsWordChar(s[i]))
                    {
                        i++;
                    }
                    kind = Kind.Word;
                }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(next)))
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '.'))
                    {
                        i++;
                    }
                    kind = Kind.Number;
                }
                else
                {
                    i++;
                    kind = Kind.Symbol;
                }
                tokens.Add(new Token(kind, s.Substring(start, i - start)));
            }
            return tokens;
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#';
        }

        private static bool IsWord(Token token, string word)
        {
            return token != null && token.Kind == Kind.Word && string.Equals(token.Value, word, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsSymbol(Token token, string symbol)
        {
            return token != null && token.Kind == Kind.Symbol && token.Value == symbol;
        }

        private static Token At(List<Token> t, int i)
        {
            return i >= 0 && i < t.Count ? t[i] : null;
        }

        /// <summary>
        /// The index of the next token after i that is not white space (t.Count if none).
        /// </summary>
        private static int Next(List<Token> t, int i)
        {
            i++;
            while (i < t.Count && t[i].Kind == Kind.Space)
            {
                i++;
            }
            return i;
        }

        /// <summary>
        /// The index of the bracket closing the one at open (the last token if unclosed).
        /// </summary>
        private static int Close(List<Token> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (IsSymbol(t[i], "("))
                {
                    depth++;
                }
                else if (IsSymbol(t[i], ")") && --depth == 0)
                {
                    return i;
                }
            }
            return t.Count - 1;
        }

        private static List<List<Token>> SplitOnCommas(List<Token> t, int from, int to)
        {
            var items = new List<List<Token>> { new List<Token>() };
            int depth = 0;
            for (int i = from; i < to; i++)
            {
                if (IsSymbol(t[i], "("))
                {
                    depth++;
                }
                else if (IsSymbol(t[i], ")"))
                {
                    depth--;
                }
                else if (depth == 0 && IsSymbol(t[i], ","))
                {
                    items.Add(new List<Token>());
                    continue;
                }
                items[items.Count - 1].Add(t[i]);
            }
            return items;
        }

        private static string Join(List<Token> t, int from, int to)
        {
            var text = new StringBuilder();
            for (int i = Math.Max(from, 0); i < Math.Min(to, t.Count); i++)
            {
                text.Append(t[i].Value);
            }
            return text.ToString();
        }

        private static string Unquote(string name)
        {
            if (name.Length >= 2 && ((name[0] == '[' && name[name.Length - 1] == ']') || (name[0] == '"' && name[name.Length - 1] == '"')))
            {
                return name.Substring(1, name.Length - 2);
            }
            return name;
        }
    }
}
