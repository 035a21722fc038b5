// Part of the SQL Server stand-in: T-SQL as this project writes it, run on SQLite.
// Statements are translated token by token (N'..', dbo. prefixes, getdate(), convert(), + between strings,
// SCOPE_IDENTITY(), IDENTITY columns); procedures are kept in sys_procedures and run here statement by
// statement (parameters with defaults, IF .. ELSE, BEGIN .. END, SET, DECLARE, RETURN).
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

class Result
{
    public string[] Columns;
    public List<object[]> Rows;
    public long Count;
    public string Error;
}

class TSqlException : Exception
{
    public TSqlException(string message) : base(message) { }
}

class ReturnSignal : Exception { }

enum Kind { Word, Str, Var, Num, Op }

class Token
{
    public Kind Kind;
    public string Text;
    public bool Space;
    public bool Bracketed;

    public bool Is(string word) { return Kind == Kind.Word && !Bracketed && Text.Equals(word, StringComparison.OrdinalIgnoreCase); }
    public bool IsOp(string op) { return Kind == Kind.Op && Text == op; }
    public bool Named(string name) { return Kind == Kind.Word && Text.Equals(name, StringComparison.OrdinalIgnoreCase); }
}

abstract class Node { }
class Block : Node { public List<Node> Items = new List<Node>(); }
class IfNode : Node { public List<Token> Cond; public Node Then, Else; }
class Simple : Node { public List<Token> Tokens; }

class Param
{
    public string Name, Type;
    public bool HasDefault;
    public object Default;
}

class Procedure
{
    public string Name;
    public List<Param> Params = new List<Param>();
    public Node Body;

    public static Procedure Parse(List<Token> t)
    {
        Procedure p = new Procedure();
        int i = 2;
        while (i + 1 < t.Count && t[i + 1].IsOp(".")) i += 2;
        p.Name = t[i++].Text;
        if (i < t.Count && t[i].IsOp("(")) i++;
        while (i < t.Count && !t[i].Is("AS"))
        {
            if (t[i].Kind != Kind.Var) { i++; continue; }
            Param a = new Param { Name = t[i++].Text, Type = t[i].Text.ToLowerInvariant() };
            for (int depth = 0; i < t.Count && !(depth == 0 && (t[i].IsOp("=") || t[i].IsOp(",") || t[i].Is("AS"))) && t[i].Kind != Kind.Var; i++)
            {
                depth += t[i].IsOp("(") ? 1 : t[i].IsOp(")") ? -1 : 0;
            }
            if (i < t.Count && t[i].IsOp("="))
            {
                i++;
                bool negative = t[i].IsOp("-");
                if (negative) i++;
                a.HasDefault = true;
                a.Default = t[i].Is("NULL") ? null : t[i].Kind == Kind.Str ? t[i].Text : (object)Engine.Number((negative ? "-" : "") + t[i].Text);
                i++;
            }
            p.Params.Add(a);
        }
        i++;
        Block body = new Block();
        while (i < t.Count) body.Items.Add(Parser.One(t, ref i));
        p.Body = body;
        return p;
    }
}

static class Lexer
{
    public static List<Token> Tokens(string s)
    {
        List<Token> list = new List<Token>();
        int i = 0;
        bool space = false;
        while (i < s.Length)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c)) { space = true; i++; continue; }
            if (c == '-' && i + 1 < s.Length && s[i + 1] == '-')
            {
                while (i < s.Length && s[i] != '\n') i++;
                space = true;
                continue;
            }
            if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
            {
                int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = e < 0 ? s.Length : e + 2;
                space = true;
                continue;
            }
            Token t = new Token { Space = space };
            space = false;
            int start = i;
            if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\''))
            {
                if (c != '\'') i++;
                StringBuilder sb = new StringBuilder();
                i++;
                while (i < s.Length)
                {
                    if (s[i] == '\'')
                    {
                        if (i + 1 < s.Length && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; }
                        i++;
                        break;
                    }
                    sb.Append(s[i++]);
                }
                t.Kind = Kind.Str;
                t.Text = sb.ToString();
            }
            else if (c == '[' || c == '"')
            {
                int e = s.IndexOf(c == '[' ? ']' : '"', i + 1);
                if (e < 0) e = s.Length;
                t.Kind = Kind.Word;
                t.Bracketed = true;
                t.Text = s.Substring(i + 1, e - i - 1);
                i = e + 1;
            }
            else if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
            {
                while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                t.Kind = Kind.Num;
                t.Text = s.Substring(start, i - start);
            }
            else if (c == '@' || c == '#' || c == '_' || char.IsLetter(c))
            {
                i++;
                while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
                t.Kind = c == '@' ? Kind.Var : Kind.Word;
                t.Text = s.Substring(start, i - start);
            }
            else
            {
                string two = i + 1 < s.Length ? s.Substring(i, 2) : "";
                t.Kind = Kind.Op;
                t.Text = two == "<>" || two == "<=" || two == ">=" || two == "!=" || two == "||" ? two : c.ToString();
                i += t.Text.Length;
            }
            list.Add(t);
        }
        return list;
    }
}

static class Parser
{
    static readonly string[] Starts = { "BEGIN", "INSERT", "UPDATE", "DELETE", "SELECT", "SET", "RETURN", "IF", "DECLARE" };

    public static Node One(List<Token> t, ref int i)
    {
        while (i < t.Count && t[i].IsOp(";")) i++;
        if (i >= t.Count) return new Block();
        if (t[i].Is("BEGIN"))
        {
            i++;
            Block b = new Block();
            while (i < t.Count && !t[i].Is("END"))
            {
                if (t[i].IsOp(";")) { i++; continue; }
                b.Items.Add(One(t, ref i));
            }
            i++;
            return b;
        }
        if (t[i].Is("IF"))
        {
            int start = ++i, depth = 0;
            while (i < t.Count && !(depth == 0 && i > start && Starts.Any(t[i].Is)))
            {
                if (t[i].IsOp("(")) depth++;
                if (t[i].IsOp(")")) depth--;
                i++;
            }
            IfNode n = new IfNode { Cond = t.GetRange(start, i - start) };
            n.Then = One(t, ref i);
            while (i < t.Count && t[i].IsOp(";")) i++;
            if (i < t.Count && t[i].Is("ELSE"))
            {
                i++;
                n.Else = One(t, ref i);
            }
            return n;
        }
        int s = i, d = 0, cases = 0;
        while (i < t.Count)
        {
            Token k = t[i];
            if (k.IsOp("(")) d++;
            else if (k.IsOp(")")) d--;
            else if (k.Is("CASE")) cases++;
            else if (k.Is("END") && cases > 0) cases--;
            else if (d == 0 && (k.IsOp(";") || k.Is("END") || (k.Is("ELSE") && cases == 0))) break;
            i++;
        }
        Simple simple = new Simple { Tokens = t.GetRange(s, i - s) };
        if (i < t.Count && t[i].IsOp(";")) i++;
        return simple;
    }
}

static class Translator
{
    public static string Sql(List<Token> t, int from, int to)
    {
        StringBuilder sb = new StringBuilder();
        bool space = false;
        for (int i = from; i < to; i++)
        {
            Token k = t[i];
            space |= k.Space;
            if (k.Kind == Kind.Word && i + 3 < to && t[i + 1].IsOp(".") && t[i + 2].Named("dbo") && t[i + 3].IsOp(".")) { i += 3; continue; }
            if (k.Named("dbo") && i + 1 < to && t[i + 1].IsOp(".")) { i++; continue; }
            string text;
            bool call = i + 1 < to && t[i + 1].IsOp("(");
            // Several translations here differ from SQL Server. length counts trailing spaces,
            // which LEN in SQL Server does not. + becomes || only beside a string literal, so
            // SQLite adds two string variables joined by + as numbers, where SQL Server would join
            // them. getdate() becomes local time as text.
            if (k.Kind == Kind.Str) text = "'" + k.Text.Replace("'", "''") + "'";
            else if (k.Kind == Kind.Var) text = k.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase) ? "last_insert_rowid()" : k.Text.ToLowerInvariant();
            else if (k.Bracketed) text = "[" + k.Text + "]";
            else if (call && k.Is("getdate")) { text = "datetime('now','localtime')"; i += 2; }
            else if (call && k.Is("SCOPE_IDENTITY")) { text = "last_insert_rowid()"; i += 2; }
            else if (call && k.Is("ISNULL")) text = "ifnull";
            else if (call && k.Is("LEN")) text = "length";
            else if (call && k.Is("CONVERT")) text = Convert(t, ref i);
            else if (k.IsOp("+") && ((i > from && t[i - 1].Kind == Kind.Str) || (i + 1 < to && t[i + 1].Kind == Kind.Str))) text = "||";
            else text = k.Text;
            if (space && sb.Length > 0) sb.Append(' ');
            sb.Append(text);
            space = false;
        }
        return sb.ToString();
    }

    // convert(type, value [, style]) at t[i]; leaves i on its closing parenthesis
    static string Convert(List<Token> t, ref int i)
    {
        List<int> commas = new List<int>();
        int open = i + 1, depth = 0, close = open;
        for (int j = open; j < t.Count; j++)
        {
            if (t[j].IsOp("(")) depth++;
            if (t[j].IsOp(")") && --depth == 0) { close = j; break; }
            if (depth == 1 && t[j].IsOp(",")) commas.Add(j);
        }
        i = close;
        string type = t[open + 1].Text.ToLowerInvariant();
        int valueEnd = commas.Count > 1 ? commas[1] : close;
        string value = Sql(t, commas[0] + 1, valueEnd);
        string style = commas.Count > 1 ? t[commas[1] + 1].Text : "";
        if (type.Contains("char"))
        {
            if (style == "103") return "coalesce(strftime('%d/%m/%Y', " + value + "), " + value + ")";
            if (style == "126") return "coalesce(strftime('%Y-%m-%dT%H:%M:%S', " + value + "), " + value + ")";
            return "CAST(" + value + " AS TEXT)";
        }
        if (type.Contains("int")) return "CAST(" + value + " AS INTEGER)";
        // Conversion to a date type returns the value unchanged, where SQL Server would parse it
        // into a date.
        if (type.Contains("date")) return value;
        return "CAST(" + value + " AS REAL)";
    }
}

class Engine
{
    readonly SqliteConnection db;
    readonly Dictionary<string, Procedure> procedures = new Dictionary<string, Procedure>();

    public Engine(string file, string scripts)
    {
        bool fresh = !File.Exists(file);
        db = new SqliteConnection("Data Source=" + file);
        db.Open();
        if (!fresh) return;
        Query("CREATE TABLE sys_procedures (name TEXT PRIMARY KEY COLLATE NOCASE, source TEXT)", new Dictionary<string, object>());
        foreach (string path in Directory.GetFiles(scripts, "*.sql").OrderBy(f => f, StringComparer.Ordinal))
        {
            foreach (string batch in Regex.Split(File.ReadAllText(path), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                foreach (Result r in Batch(batch))
                {
                    if (r.Error != null) throw new Exception(path + ": " + r.Error);
                }
            }
        }
    }

    public List<Result> Batch(string text, Dictionary<string, object> vars = null)
    {
        List<Result> results = new List<Result>();
        // Both Batch and Call lock the one SQLite connection, so statements from all sessions run
        // one at a time. SQL Server runs sessions in parallel.
        lock (db)
        {
            try
            {
                List<Token> t = Lexer.Tokens(text);
                if (t.Count > 2 && t[0].Is("CREATE") && (t[1].Is("PROCEDURE") || t[1].Is("PROC")))
                {
                    // A CREATE PROCEDURE for a name already stored replaces it without error. SQL
                    // Server refuses it and needs ALTER or DROP first.
                    Query("INSERT OR REPLACE INTO sys_procedures (name, source) VALUES (@name, @source)",
                        new Dictionary<string, object> { { "@name", Procedure.Parse(t).Name }, { "@source", text } });
                    return results;
                }
                Block all = new Block();
                int i = 0;
                while (i < t.Count) all.Items.Add(Parser.One(t, ref i));
                Run(all, vars ?? new Dictionary<string, object>(), results);
            }
            catch (ReturnSignal) { }
            catch (Exception e) when (e is SqliteException || e is TSqlException)
            {
                results.Add(Failure(e));
            }
        }
        return results;
    }

    public List<Result> Call(string name, List<Arg> args)
    {
        List<Result> results = new List<Result>();
        lock (db)
        {
            try
            {
                object source = Scalar("SELECT source FROM sys_procedures WHERE name = @name", new Dictionary<string, object> { { "@name", name.Split('.').Last().Trim('[', ']') } });
                if (source == null) throw new TSqlException("Could not find stored procedure '" + name + "'.");
                Procedure proc;
                if (!procedures.TryGetValue((string)source, out proc)) procedures[(string)source] = proc = Procedure.Parse(Lexer.Tokens((string)source));
                foreach (Arg a in args)
                {
                    if (!proc.Params.Any(p => p.Name.Equals(a.Name, StringComparison.OrdinalIgnoreCase)))
                        throw new TSqlException(a.Name + " is not a parameter for procedure " + proc.Name + ".");
                }
                Dictionary<string, object> vars = new Dictionary<string, object>();
                foreach (Param p in proc.Params)
                {
                    Arg a = args.FirstOrDefault(x => x.Name.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
                    if ((a == null || a.Default) && !p.HasDefault)
                        throw new TSqlException("Procedure or function '" + proc.Name + "' expects parameter '" + p.Name + "', which was not supplied.");
                    vars[p.Name.ToLowerInvariant()] = a == null || a.Default ? p.Default : Coerce(a.Value, p.Type);
                }
                Run(proc.Body, vars, results);
            }
            catch (ReturnSignal) { }
            catch (Exception e) when (e is SqliteException || e is TSqlException)
            {
                results.Add(Failure(e));
            }
        }
        return results;
    }

    static Result Failure(Exception e)
    {
        // The message is SQLite's own text, not the wording SQL Server would give for the same
        // fault.
        return new Result { Error = e is SqliteException s ? s.Message.Replace("SQLite Error " + s.SqliteErrorCode + ": ", "") : e.Message };
    }

    void Run(Node n, Dictionary<string, object> vars, List<Result> results)
    {
        if (n is Block b)
        {
            foreach (Node item in b.Items) Run(item, vars, results);
        }
        else if (n is IfNode f)
        {
            if (Equals(Scalar("SELECT CASE WHEN " + Translator.Sql(f.Cond, 0, f.Cond.Count) + " THEN 1 ELSE 0 END", vars), 1L)) Run(f.Then, vars, results);
            else if (f.Else != null) Run(f.Else, vars, results);
        }
        else
        {
            List<Token> t = ((Simple)n).Tokens;
            if (t.Count == 0) return;
            if (t[0].Is("RETURN")) throw new ReturnSignal();
            if (t[0].Is("SET") || t[0].Is("DECLARE"))
            {
                // The declared type is ignored, so a variable holds whatever SQLite returns for
                // its expression. SQL Server converts the value to the declared type.
                if (t.Count < 2 || t[1].Kind != Kind.Var) return;
                int eq = t.FindIndex(k => k.IsOp("="));
                vars[t[1].Text.ToLowerInvariant()] = eq < 0 ? null : Scalar("SELECT " + Translator.Sql(t, eq + 1, t.Count), vars);
                return;
            }
            string sql = Translator.Sql(t, 0, t.Count);
            if (t.Count > 1 && t[0].Is("CREATE") && t[1].Is("TABLE"))
            {
                // Seed and increment are dropped, so IDENTITY(100,5) starts at 1 and steps by 1
                // here. Only an IDENTITY that is followed by PRIMARY KEY is rewritten.
                sql = Regex.Replace(sql, @"\b(?:big)?int\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)\s*(?:NOT\s+NULL\s+)?PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
                sql = Regex.Replace(sql, @"\(\s*max\s*\)", "", RegexOptions.IgnoreCase);
            }
            results.Add(Query(sql, vars));
        }
    }

    object Scalar(string sql, Dictionary<string, object> vars)
    {
        Result r = Query(sql, vars);
        return r.Rows != null && r.Rows.Count > 0 ? r.Rows[0][0] : null;
    }

    Result Query(string sql, Dictionary<string, object> vars)
    {
        using (SqliteCommand cmd = db.CreateCommand())
        {
            cmd.CommandText = sql;
            foreach (KeyValuePair<string, object> v in vars) cmd.Parameters.AddWithValue(v.Key, Value(v.Value) ?? DBNull.Value);
            using (SqliteDataReader r = cmd.ExecuteReader())
            {
                if (r.FieldCount == 0) return new Result { Count = r.RecordsAffected };
                Result res = new Result { Columns = new string[r.FieldCount], Rows = new List<object[]>() };
                for (int c = 0; c < r.FieldCount; c++) res.Columns[c] = r.GetName(c);
                while (r.Read())
                {
                    object[] row = new object[r.FieldCount];
                    for (int c = 0; c < r.FieldCount; c++) row[c] = r.IsDBNull(c) ? null : r.GetValue(c);
                    res.Rows.Add(row);
                }
                res.Count = res.Rows.Count;
                return res;
            }
        }
    }

    // what SqlClient sent, as SQLite stores it: whole numbers as long, dates as yyyy-MM-dd text
    static object Value(object v)
    {
        if (v is DateTime d) return d.TimeOfDay == TimeSpan.Zero ? d.ToString("yyyy-MM-dd") : d.ToString("yyyy-MM-dd HH:mm:ss");
        if (v is byte || v is short || v is int) return System.Convert.ToInt64(v);
        if (v is float) return System.Convert.ToDouble(v);
        return v;
    }

    public static object Number(string text)
    {
        long l;
        return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out l) ? l : (object)double.Parse(text, CultureInfo.InvariantCulture);
    }

    // dates are read day first, as SET DATEFORMAT dmy does
    static readonly CultureInfo DayMonthYear = new CultureInfo("en-GB");

    // the implicit conversion SQL Server makes from a sent value to the procedure parameter's type
    static object Coerce(object v, string type)
    {
        if (v == null) return null;
        string s = System.Convert.ToString(Value(v), CultureInfo.InvariantCulture).Trim();
        try
        {
            // A fractional value sent to an int parameter is rounded to nearest even here, so 3.7
            // gives 4 and 2.5 gives 2. SQL Server truncates a decimal 3.7 to 3 and rejects the
            // text '3.7'.
            if (type.EndsWith("int") || type == "bit") return s == "" ? 0L : System.Convert.ToInt64(Number(s));
            if (type == "decimal" || type == "numeric" || type == "float" || type == "real" || type == "money") return System.Convert.ToDouble(Number(s));
            if (type.Contains("date"))
            {
                return s == "" ? "1900-01-01" : Value(v is DateTime ? v : DateTime.Parse(s, DayMonthYear));
            }
        }
        catch (FormatException)
        {
            throw new TSqlException("Conversion failed when converting the value '" + s + "' to data type " + type + ".");
        }
        return v is string ? v : s;
    }
}
