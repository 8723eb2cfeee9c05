// SQL Server stand-in (written for this project): rewrites the T-SQL that EF6's SQL Server provider
// generates, and the raw "[exec] [dbo.]Name @p0, @p1" procedure calls the repositories send, into
// PostgreSQL. What a rewrite cannot express (LEN, string +, bit compared with 1/0, ...) lives in
// sql/standin-setup.sql as PostgreSQL functions and operators.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace CalvoVio.SqlServerStandIn
{
    internal enum TokenKind { Space, Comment, Word, Quoted, String, Number, Param, Punct }

    internal sealed class Token
    {
        public TokenKind Kind;
        public string Text;   // Word/Number/Param/Punct: as written; Quoted: the bare name; String: the value

        public Token(TokenKind kind, string text) { Kind = kind; Text = text; }

        public bool Is(string word)
        {
            return Kind == TokenKind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
        }

        public bool IsPunct(string p) { return Kind == TokenKind.Punct && Text == p; }

        public bool Significant { get { return Kind != TokenKind.Space && Kind != TokenKind.Comment; } }

        public override string ToString()
        {
            switch (Kind)
            {
                case TokenKind.Quoted: return "\"" + Text.Replace("\"", "\"\"") + "\"";
                case TokenKind.String: return "'" + Text.Replace("'", "''") + "'";
                default: return Text;
            }
        }
    }

    /// <summary>
    /// T-SQL to PostgreSQL text rewriting.
    /// </summary>
    public static class TSqlRewriter
    {
        private static readonly ConcurrentDictionary<string, string> Cache = new ConcurrentDictionary<string, string>();

        private static readonly HashSet<string> StatementWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "select", "insert", "update", "delete", "with", "create", "alter", "drop", "declare", "set", "if",
            "begin", "commit", "rollback", "truncate", "merge", "grant", "revoke", "values", "do", "call", "copy",
            "show", "explain", "analyze", "vacuum", "lock", "listen", "notify", "prepare", "execute", "exec", "table"
        };

        /// <summary>
        /// Rewrites one command text. A procedure call becomes a call of the PostgreSQL function of
        /// that name; any other text is rewritten statement by statement.
        /// </summary>
        public static string Rewrite(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            return Cache.GetOrAdd(sql, RewriteUncached);
        }

        private static string RewriteUncached(string sql)
        {
            var tokens = Tokenize(sql);
            string call = TryProcedureCall(tokens);
            if (call != null) return call;
            return RewriteStatements(tokens);
        }

        /// <summary>
        /// A stored-procedure command (CommandType.StoredProcedure): name plus its parameter names.
        /// </summary>
        public static string ProcedureCall(string name, IEnumerable<string> parameterNames)
        {
            var tokens = Tokenize(name);
            var sig = tokens.Where(t => t.Significant).ToList();
            string fn = FunctionName(sig, 0, out _);
            return "SELECT * FROM " + fn + "(" + string.Join(", ", parameterNames.Select(p => "@" + p.TrimStart('@'))) + ")";
        }

        // ---------------------------------------------------------------- tokenizer

        internal static List<Token> Tokenize(string s)
        {
            var list = new List<Token>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c))
                {
                    int j = i; while (j < n && char.IsWhiteSpace(s[j])) j++;
                    list.Add(new Token(TokenKind.Space, s.Substring(i, j - i))); i = j;
                }
                else if (c == '-' && i + 1 < n && s[i + 1] == '-')
                {
                    int j = s.IndexOf('\n', i); if (j < 0) j = n;
                    list.Add(new Token(TokenKind.Comment, s.Substring(i, j - i))); i = j;
                }
                else if (c == '/' && i + 1 < n && s[i + 1] == '*')
                {
                    int j = s.IndexOf("*/", i + 2, StringComparison.Ordinal); j = j < 0 ? n : j + 2;
                    list.Add(new Token(TokenKind.Comment, s.Substring(i, j - i))); i = j;
                }
                else if (c == '[')
                {
                    var sb = new StringBuilder(); int j = i + 1;
                    while (j < n)
                    {
                        if (s[j] == ']') { if (j + 1 < n && s[j + 1] == ']') { sb.Append(']'); j += 2; continue; } j++; break; }
                        sb.Append(s[j]); j++;
                    }
                    list.Add(new Token(TokenKind.Quoted, sb.ToString())); i = j;
                }
                else if (c == '"')
                {
                    var sb = new StringBuilder(); int j = i + 1;
                    while (j < n)
                    {
                        if (s[j] == '"') { if (j + 1 < n && s[j + 1] == '"') { sb.Append('"'); j += 2; continue; } j++; break; }
                        sb.Append(s[j]); j++;
                    }
                    list.Add(new Token(TokenKind.Quoted, sb.ToString())); i = j;
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\''))
                {
                    int j = c == '\'' ? i + 1 : i + 2; var sb = new StringBuilder();
                    while (j < n)
                    {
                        if (s[j] == '\'') { if (j + 1 < n && s[j + 1] == '\'') { sb.Append('\''); j += 2; continue; } j++; break; }
                        sb.Append(s[j]); j++;
                    }
                    list.Add(new Token(TokenKind.String, sb.ToString())); i = j;
                }
                else if (c == '@' && i + 1 < n && s[i + 1] == '@')
                {
                    int j = i + 2; while (j < n && (char.IsLetterOrDigit(s[j]) || s[j] == '_')) j++;
                    list.Add(new Token(TokenKind.Word, s.Substring(i, j - i))); i = j;
                }
                else if (c == '@' && i + 1 < n && (char.IsLetterOrDigit(s[i + 1]) || s[i + 1] == '_'))
                {
                    int j = i + 1; while (j < n && (char.IsLetterOrDigit(s[j]) || s[j] == '_')) j++;
                    list.Add(new Token(TokenKind.Param, s.Substring(i, j - i))); i = j;
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    int j = i; while (j < n && (char.IsDigit(s[j]) || s[j] == '.')) j++;
                    if (j < n && (s[j] == 'e' || s[j] == 'E') && j + 1 < n && (char.IsDigit(s[j + 1]) || ((s[j + 1] == '-' || s[j + 1] == '+') && j + 2 < n && char.IsDigit(s[j + 2]))))
                    {
                        j += 2; while (j < n && char.IsDigit(s[j])) j++;
                    }
                    list.Add(new Token(TokenKind.Number, s.Substring(i, j - i))); i = j;
                }
                else if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    int j = i; while (j < n && (char.IsLetterOrDigit(s[j]) || s[j] == '_' || s[j] == '$' || s[j] == '#')) j++;
                    list.Add(new Token(TokenKind.Word, s.Substring(i, j - i))); i = j;
                }
                else
                {
                    string two = i + 1 < n ? s.Substring(i, 2) : null;
                    if (two == "<>" || two == "<=" || two == ">=" || two == "!=" || two == "||" || two == "::" || two == "=>")
                    {
                        list.Add(new Token(TokenKind.Punct, two)); i += 2;
                    }
                    else
                    {
                        list.Add(new Token(TokenKind.Punct, c.ToString())); i++;
                    }
                }
            }
            return list;
        }

        private static string Render(IEnumerable<Token> tokens)
        {
            var sb = new StringBuilder();
            foreach (var t in tokens) sb.Append(t.ToString());
            return sb.ToString();
        }

        // ---------------------------------------------------------------- procedure calls

        /// <summary>
        /// "[exec[ute]] [dbo.]Name [@a, @b | @x = @a, ...]" becomes "SELECT * FROM dbo.name(@a, @b)".
        /// Names are left unquoted so that, as in SQL Server, their case does not matter.
        /// </summary>
        private static string TryProcedureCall(List<Token> tokens)
        {
            var sig = tokens.Where(t => t.Significant).ToList();
            while (sig.Count > 0 && sig[sig.Count - 1].IsPunct(";")) sig.RemoveAt(sig.Count - 1);
            if (sig.Count == 0) return null;
            int i = 0;
            bool exec = false;
            if (sig[0].Is("exec") || sig[0].Is("execute")) { exec = true; i = 1; }
            if (i >= sig.Count) return null;
            if (sig[i].Kind != TokenKind.Word && sig[i].Kind != TokenKind.Quoted) return null;
            if (!exec && (sig[i].Kind != TokenKind.Word || StatementWords.Contains(sig[i].Text))) return null;
            string fn = FunctionName(sig, i, out int next);
            if (fn == null) return null;
            // After the name: nothing, or an argument list (no parentheses around it in T-SQL).
            if (next < sig.Count)
            {
                var first = sig[next];
                if (!exec && first.Kind != TokenKind.Param && first.Kind != TokenKind.String && first.Kind != TokenKind.Number
                    && !first.Is("null") && !first.IsPunct("-"))
                    return null;
                if (first.IsPunct("(")) return null;
            }
            var args = new List<string>();
            var current = new List<Token>();
            int depth = 0;
            for (int k = next; k <= sig.Count; k++)
            {
                if (k == sig.Count || (depth == 0 && sig[k].IsPunct(",")))
                {
                    if (current.Count > 0) args.Add(RenderArgument(current));
                    current = new List<Token>();
                    continue;
                }
                if (sig[k].IsPunct("(")) depth++;
                if (sig[k].IsPunct(")")) depth--;
                current.Add(sig[k]);
            }
            return "SELECT * FROM " + fn + "(" + string.Join(", ", args) + ")";
        }

        /// <summary>
        /// An OUTPUT or OUT marker is simply dropped, so the rewritten function call passes that
        /// argument as an input only, unlike a SQL Server procedure call, which writes the output
        /// value back into the variable.
        /// </summary>
        private static string RenderArgument(List<Token> arg)
        {
            // OUTPUT / OUT markers have no meaning for a function argument.
            if (arg.Count > 1 && (arg[arg.Count - 1].Is("output") || arg[arg.Count - 1].Is("out")))
                arg = arg.Take(arg.Count - 1).ToList();
            // "@name = value" is T-SQL's named argument: PostgreSQL writes it "name => value".
            if (arg.Count > 2 && arg[0].Kind == TokenKind.Param && arg[1].IsPunct("="))
                return arg[0].Text.Substring(1) + " => " + string.Join(" ", arg.Skip(2).Select(t => t.ToString()));
            return string.Join(" ", arg.Select(t => t.ToString()));
        }

        private static string FunctionName(List<Token> sig, int i, out int next)
        {
            var parts = new List<string>();
            next = i;
            while (next < sig.Count && (sig[next].Kind == TokenKind.Word || sig[next].Kind == TokenKind.Quoted))
            {
                parts.Add(sig[next].Text);
                next++;
                if (next < sig.Count && sig[next].IsPunct(".")) next++;
                else break;
            }
            if (parts.Count == 0) return null;
            string name = parts[parts.Count - 1];
            string schema = parts.Count > 1 ? parts[parts.Count - 2] : "dbo";
            return Unquoted(schema) + "." + Unquoted(name);
        }

        private static string Unquoted(string name)
        {
            foreach (char c in name)
                if (!(char.IsLetterOrDigit(c) || c == '_')) return "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\"";
            return name;
        }

        // ---------------------------------------------------------------- statements

        private static string RewriteStatements(List<Token> tokens)
        {
            var t = new List<Token>(tokens);
            RewriteApply(t);
            RewriteTop(t);
            RewriteDmlHeads(t);
            RewriteReturning(t);
            RewriteFunctionsAndTypes(t);
            return Render(t);
        }

        private static int NextSig(List<Token> t, int i)
        {
            for (int k = i + 1; k < t.Count; k++) if (t[k].Significant) return k;
            return -1;
        }

        private static int PrevSig(List<Token> t, int i)
        {
            for (int k = i - 1; k >= 0; k--) if (t[k].Significant) return k;
            return -1;
        }

        private static int MatchParen(List<Token> t, int open)
        {
            int depth = 0;
            for (int k = open; k < t.Count; k++)
            {
                if (t[k].IsPunct("(")) depth++;
                else if (t[k].IsPunct(")")) { depth--; if (depth == 0) return k; }
            }
            return t.Count - 1;
        }

        /// <summary>
        /// OUTER APPLY (x) AS a → LEFT JOIN LATERAL (x) AS a ON TRUE; CROSS APPLY → CROSS JOIN LATERAL.
        /// </summary>
        private static void RewriteApply(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!(t[i].Is("outer") || t[i].Is("cross"))) continue;
                int a = NextSig(t, i);
                if (a < 0 || !t[a].Is("apply")) continue;
                bool outer = t[i].Is("outer");
                t[i] = new Token(TokenKind.Word, outer ? "LEFT JOIN LATERAL" : "CROSS JOIN LATERAL");
                t.RemoveRange(i + 1, a - i);
                if (!outer) continue;
                int open = NextSig(t, i);
                if (open < 0) continue;
                int end = t[open].IsPunct("(") ? MatchParen(t, open) : open;
                int k = NextSig(t, end);
                if (k >= 0 && t[k].Is("as")) k = NextSig(t, k);
                if (k >= 0 && (t[k].Kind == TokenKind.Quoted || t[k].Kind == TokenKind.Word)) end = k;
                t.Insert(end + 1, new Token(TokenKind.Word, " ON TRUE"));
            }
        }

        /// <summary>
        /// SELECT [DISTINCT] TOP (n) ... → SELECT [DISTINCT] ... LIMIT (n), the LIMIT placed at the end of
        /// that SELECT (before the parenthesis that closes it, a ';' or the end of the text).
        /// </summary>
        private static void RewriteTop(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("top")) continue;
                int p = PrevSig(t, i);
                if (p < 0 || !(t[p].Is("select") || t[p].Is("distinct") || t[p].Is("all"))) continue;
                int v = NextSig(t, i);
                if (v < 0) continue;
                int vEnd = t[v].IsPunct("(") ? MatchParen(t, v) : v;
                var limit = t.GetRange(v, vEnd - v + 1);
                int remEnd = vEnd;
                int pc = NextSig(t, vEnd);
                // SELECT TOP (n) PERCENT is left exactly as written, with TOP still in the text.
                // PostgreSQL has no TOP, and its LIMIT takes a row count rather than a percentage.
                if (pc >= 0 && t[pc].Is("percent")) continue;
                t.RemoveRange(i, remEnd - i + 1);
                // find end of this select
                int depth = 0, k = i;
                for (; k < t.Count; k++)
                {
                    if (t[k].IsPunct("(")) depth++;
                    else if (t[k].IsPunct(")")) { if (depth == 0) break; depth--; }
                    else if (depth == 0 && t[k].IsPunct(";")) break;
                }
                var ins = new List<Token> { new Token(TokenKind.Space, " "), new Token(TokenKind.Word, "LIMIT"), new Token(TokenKind.Space, " ") };
                ins.AddRange(limit);
                ins.Add(new Token(TokenKind.Space, " "));
                t.InsertRange(k, ins);
            }
        }

        /// <summary>
        /// INSERT [t] → INSERT INTO [t]; DELETE [t] → DELETE FROM [t].
        /// </summary>
        private static void RewriteDmlHeads(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].Is("insert"))
                {
                    int n = NextSig(t, i);
                    if (n >= 0 && !t[n].Is("into")) t.Insert(n, new Token(TokenKind.Word, "INTO "));
                }
                else if (t[i].Is("delete"))
                {
                    int n = NextSig(t, i);
                    if (n >= 0 && !t[n].Is("from") && (t[n].Kind == TokenKind.Quoted || t[n].Kind == TokenKind.Word))
                        t.Insert(n, new Token(TokenKind.Word, "FROM "));
                }
            }
        }

        /// <summary>
        /// The statement EF adds after an INSERT/UPDATE to read server-generated values,
        /// "SELECT cols FROM t WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()", becomes a
        /// RETURNING clause of that INSERT/UPDATE.
        /// </summary>
        private static void RewriteReturning(List<Token> t)
        {
            int rc = t.FindIndex(x => x.Is("@@rowcount"));
            if (rc < 0) return;
            // the SELECT at depth 0 that holds @@ROWCOUNT
            int sel = -1, depth = 0;
            for (int k = 0; k < rc; k++)
            {
                if (t[k].IsPunct("(")) depth++;
                else if (t[k].IsPunct(")")) depth--;
                else if (depth == 0 && t[k].Is("select")) sel = k;
            }
            if (sel < 0) return;
            int dml = -1;
            for (int k = 0; k < sel; k++) if (t[k].Is("insert") || t[k].Is("update")) { dml = k; break; }
            if (dml < 0) return;
            int from = -1;
            for (int k = sel + 1; k < t.Count; k++) if (t[k].Is("from")) { from = k; break; }
            if (from < 0) return;
            var cols = new List<Token>();
            for (int k = sel + 1; k < from; k++)
            {
                // drop "alias." prefixes
                if ((t[k].Kind == TokenKind.Word || t[k].Kind == TokenKind.Quoted))
                {
                    int d = NextSig(t, k);
                    if (d >= 0 && d < from && t[d].IsPunct(".")) { k = d; continue; }
                }
                cols.Add(t[k]);
            }
            int end = t.Count;
            for (int k = rc; k < t.Count; k++) if (t[k].IsPunct(";")) { end = k; break; }
            // remove a ';' right before the SELECT
            int before = PrevSig(t, sel);
            int cut = sel;
            if (before >= 0 && t[before].IsPunct(";")) cut = before;
            t.RemoveRange(cut, end - cut);
            var ins = new List<Token> { new Token(TokenKind.Space, "\n"), new Token(TokenKind.Word, "RETURNING"), new Token(TokenKind.Space, " ") };
            ins.AddRange(cols.SkipWhile(x => !x.Significant));
            t.InsertRange(cut, ins);
        }

        /// <summary>
        /// rowversion becomes plain bytea, which PostgreSQL does not change when the row is
        /// updated, unlike SQL Server's automatically set rowversion. tinyint widens to smallint,
        /// so values outside 0 to 255 are accepted. datetimeoffset becomes timestamptz, which keeps
        /// the instant but not the offset it was written with.
        /// </summary>
        private static readonly Dictionary<string, string> SimpleTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "bit", "boolean" }, { "tinyint", "smallint" }, { "datetime", "timestamp" }, { "datetime2", "timestamp" },
            { "smalldatetime", "timestamp" }, { "datetimeoffset", "timestamptz" }, { "uniqueidentifier", "uuid" },
            { "float", "double precision" }, { "money", "numeric(19,4)" }, { "smallmoney", "numeric(10,4)" },
            { "image", "bytea" }, { "ntext", "text" }, { "xml", "text" }, { "rowversion", "bytea" },
            { "sql_variant", "text" }, { "hierarchyid", "text" }, { "int", "integer" }
        };

        /// <summary>
        /// SQL Server type name (as written after AS in CAST, or as a column type) to PostgreSQL.
        /// len is "max", a number, "p, s" or null.
        /// </summary>
        internal static string MapType(string name, string len)
        {
            string n = name.ToLowerInvariant();
            switch (n)
            {
                case "nvarchar":
                case "varchar":
                    // A varchar or nvarchar with no length becomes unbounded text. SQL Server
                    // instead gives such a type length 1 in a declaration and 30 in CAST or
                    // CONVERT. For example, MapType("nvarchar", null) gives "text", not a
                    // one-character column.
                    return len == null || len.Equals("max", StringComparison.OrdinalIgnoreCase) ? "text" : "varchar(" + len + ")";
                case "nchar":
                case "char":
                    return len == null ? "char(1)" : len.Equals("max", StringComparison.OrdinalIgnoreCase) ? "text" : "char(" + len + ")";
                case "varbinary":
                case "binary":
                    return "bytea";
                case "decimal":
                case "numeric":
                    return len == null ? "numeric(18,0)" : "numeric(" + len + ")";
                case "time":
                    return "time";
                case "datetime2":
                case "datetimeoffset":
                    return n == "datetime2" ? "timestamp" : "timestamptz";
            }
            string mapped;
            if (SimpleTypes.TryGetValue(n, out mapped)) return mapped;
            return len == null ? name : name + "(" + len + ")";
        }

        /// <summary>
        /// Type names after AS inside CAST(...); CONVERT; DATEPART/DATEADD/DATEDIFF first argument;
        /// COUNT_BIG, ISNULL.
        /// </summary>
        private static void RewriteFunctionsAndTypes(List<Token> t)
        {
            var castStack = new Stack<bool>();
            for (int i = 0; i < t.Count; i++)
            {
                var tk = t[i];
                if (tk.IsPunct("("))
                {
                    int p = PrevSig(t, i);
                    // TRY_CAST is treated like CAST here and is later renamed to CAST. A failed
                    // conversion therefore raises a PostgreSQL error instead of giving null, as
                    // TRY_CAST does in SQL Server.
                    castStack.Push(p >= 0 && (t[p].Is("cast") || t[p].Is("try_cast")));
                    continue;
                }
                if (tk.IsPunct(")")) { if (castStack.Count > 0) castStack.Pop(); continue; }
                if (tk.Kind != TokenKind.Word) continue;

                if (tk.Is("as") && castStack.Count > 0 && castStack.Peek())
                {
                    int ty = NextSig(t, i);
                    if (ty >= 0) ReplaceTypeAt(t, ty);
                }
                else if (tk.Is("count_big")) t[i] = new Token(TokenKind.Word, "COUNT");
                else if (tk.Is("isnull") && NextSigIsParen(t, i)) t[i] = new Token(TokenKind.Word, "COALESCE");
                else if ((tk.Is("datepart") || tk.Is("dateadd") || tk.Is("datediff") || tk.Is("datename")) && NextSigIsParen(t, i))
                {
                    int open = NextSig(t, i);
                    int unit = NextSig(t, open);
                    if (unit >= 0 && t[unit].Kind == TokenKind.Word) t[unit] = new Token(TokenKind.String, t[unit].Text.ToLowerInvariant());
                    t.RemoveRange(i + 1, open - i - 1);   // "DATEPART (" → "DATEPART("
                }
                else if (tk.Is("convert") && NextSigIsParen(t, i))
                {
                    RewriteConvert(t, i);
                }
                else if (tk.Is("try_cast")) t[i] = new Token(TokenKind.Word, "CAST");
            }
        }

        private static bool NextSigIsParen(List<Token> t, int i)
        {
            int n = NextSig(t, i);
            return n >= 0 && t[n].IsPunct("(");
        }

        /// <summary>
        /// Replaces the SQL Server type starting at index ty (a word, or a bracketed word, optionally
        /// followed by "(n)", "(max)" or "(p, s)") with its PostgreSQL name. Returns the index after it.
        /// </summary>
        internal static int ReplaceTypeAt(List<Token> t, int ty)
        {
            if (t[ty].Kind != TokenKind.Word && t[ty].Kind != TokenKind.Quoted) return ty + 1;
            string name = t[ty].Text;
            int last = ty;
            string len = null;
            int open = NextSig(t, ty);
            if (open >= 0 && t[open].IsPunct("("))
            {
                int close = MatchParen(t, open);
                len = string.Concat(t.GetRange(open + 1, close - open - 1).Where(x => x.Significant).Select(x => x.Text + (x.IsPunct(",") ? " " : "")));
                last = close;
            }
            else if (name.Equals("double", StringComparison.OrdinalIgnoreCase) && open >= 0 && t[open].Is("precision"))
            {
                return open + 1;
            }
            string mapped = MapType(name, len);
            t.RemoveRange(ty, last - ty + 1);
            t.Insert(ty, new Token(TokenKind.Word, mapped));
            return ty + 1;
        }

        /// <summary>
        /// CONVERT(type, expr[, style]) → CAST(expr AS type); EF's date truncation,
        /// convert(datetime2, convert(varchar(255), x, 102), 102), becomes date_trunc('day', x).
        /// </summary>
        private static void RewriteConvert(List<Token> t, int i)
        {
            int open = NextSig(t, i);
            int close = MatchParen(t, open);
            var args = SplitArgs(t, open, close);
            if (args.Count < 2) return;
            var typeTokens = args[0].Where(x => x.Significant).ToList();
            string typeName = typeTokens.Count > 0 ? typeTokens[0].Text : "";
            // Only style 102 is acted on below. Any other style, such as 120 or 103, is dropped
            // and the conversion becomes a plain CAST, so dates come out in PostgreSQL's own text
            // form rather than in the format that SQL Server's style would give.
            string style = args.Count > 2 ? string.Concat(args[2].Where(x => x.Significant).Select(x => x.Text)) : null;
            var repl = new List<Token>();
            Func<string, Token> w = x => new Token(TokenKind.Word, x);
            Func<string, Token> p = x => new Token(TokenKind.Punct, x);
            if (style == "102" && (typeName.Equals("varchar", StringComparison.OrdinalIgnoreCase) || typeName.Equals("nvarchar", StringComparison.OrdinalIgnoreCase)))
            {
                // "yyyy.mm.dd" text of a date
                repl.Add(w("to_char")); repl.Add(p("("));
                repl.AddRange(args[1]);
                repl.Add(p(",")); repl.Add(new Token(TokenKind.String, "YYYY.MM.DD")); repl.Add(p(")"));
            }
            else
            {
                repl.Add(w("CAST")); repl.Add(p("("));
                if (style == "102")
                {
                    repl.Add(w("to_timestamp")); repl.Add(p("("));
                    repl.AddRange(args[1]);
                    repl.Add(p(",")); repl.Add(new Token(TokenKind.String, "YYYY.MM.DD")); repl.Add(p(")"));
                }
                else repl.AddRange(args[1]);
                repl.Add(new Token(TokenKind.Space, " ")); repl.Add(w("AS")); repl.Add(new Token(TokenKind.Space, " "));
                repl.AddRange(args[0].Where(x => x.Significant));
                repl.Add(p(")"));
            }
            t.RemoveRange(i, close - i + 1);
            t.InsertRange(i, repl);
        }

        private static List<List<Token>> SplitArgs(List<Token> t, int open, int close)
        {
            var args = new List<List<Token>>();
            var cur = new List<Token>();
            int depth = 0;
            for (int k = open + 1; k < close; k++)
            {
                if (t[k].IsPunct("(")) depth++;
                if (t[k].IsPunct(")")) depth--;
                if (depth == 0 && t[k].IsPunct(",")) { args.Add(cur); cur = new List<Token>(); continue; }
                cur.Add(t[k]);
            }
            args.Add(cur);
            return args;
        }

        // ---------------------------------------------------------------- DDL

        /// <summary>
        /// Rewrites the SQL Server DDL script EF's SqlProviderServices writes for a model
        /// (CreateDatabaseScript) into PostgreSQL DDL: "create schema", column types, identity,
        /// quoted names. Each statement is made safe to run again (IF NOT EXISTS / guarded).
        /// </summary>
        public static string RewriteDdl(string script)
        {
            var tokens = Tokenize(script);
            var t = new List<Token>(tokens);
            var added = new List<string>();
            // column types: a quoted name followed by a type word/quoted type inside "create table (...)"
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].Is("create") && NextSig(t, i) is int tb && tb >= 0 && t[tb].Is("table"))
                {
                    int name = NextSig(t, tb);
                    t.Insert(name, new Token(TokenKind.Word, "IF NOT EXISTS "));
                    name++;
                    var tableName = new List<Token>();
                    for (int k = name; k < t.Count && !t[k].IsPunct("("); k++) if (t[k].Significant) tableName.Add(t[k]);
                    string table = Render(tableName);
                    int open = -1;
                    for (int k = name + 1; k < t.Count; k++) if (t[k].IsPunct("(")) { open = k; break; }
                    if (open < 0) continue;
                    int close = MatchParen(t, open);
                    // each column definition starts after "(" or "," at depth 1
                    int depth = 0;
                    for (int k = open; k <= close && k < t.Count; k++)
                    {
                        if (t[k].IsPunct("(")) { depth++; if (depth == 1) DdlColumn(t, k, ref close, table, added); continue; }
                        if (t[k].IsPunct(")")) { depth--; continue; }
                        if (depth == 1 && t[k].IsPunct(",")) DdlColumn(t, k, ref close, table, added);
                    }
                    i = close;
                }
            }
            // A table made by an earlier run of an older model gets the columns added since then (only
            // those: a table that has them all is not touched).
            return Render(t) + (added.Count > 0 ? "\n" + string.Join("\n", added) + "\n" : "");
        }

        private static void DdlColumn(List<Token> t, int sep, ref int close, string table, List<string> added)
        {
            int col = NextSig(t, sep);
            if (col < 0 || t[col].Kind != TokenKind.Quoted) return;   // "primary key (...)" etc.
            int ty = NextSig(t, col);
            if (ty < 0) return;
            int before = t.Count;
            ReplaceTypeAt(t, ty);
            close -= before - t.Count;
            // Guarded by a catalog look-up: ALTER TABLE takes an ACCESS EXCLUSIVE lock even when the
            // column exists, so it runs only when the column is really missing.
            added.Add("DO $standin$ BEGIN IF NOT EXISTS (SELECT 1 FROM pg_attribute WHERE attrelid = to_regclass("
                + new Token(TokenKind.String, table) + ") AND attname = " + new Token(TokenKind.String, t[col].Text)
                + " AND NOT attisdropped) THEN ALTER TABLE " + table + " ADD COLUMN IF NOT EXISTS " + t[col] + " " + t[ty].Text
                + "; END IF; END $standin$;");
            // "identity" → "generated by default as identity"
            for (int k = ty + 1; k < t.Count; k++)
            {
                if (t[k].IsPunct(",") || t[k].IsPunct(")")) break;
                if (t[k].Is("identity"))
                {
                    t[k] = new Token(TokenKind.Word, "GENERATED BY DEFAULT AS IDENTITY");
                    int nx = NextSig(t, k);
                    if (nx >= 0 && t[nx].IsPunct("("))
                    {
                        // IDENTITY(seed, increment) loses its arguments here, so a seed or
                        // increment other than 1 is not carried over. The PostgreSQL identity
                        // column then starts at 1 and steps by 1.
                        int m = MatchParen(t, nx);
                        int removed = m - k;
                        t.RemoveRange(k + 1, removed);
                        close -= removed;
                    }
                    break;
                }
            }
        }
    }
}
