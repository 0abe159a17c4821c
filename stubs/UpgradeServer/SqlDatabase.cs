// Part of the stand-in for SQL Server: runs the T-SQL that the upgrade programs send on SQLite, one database
// file per database name, translating only what this project sends and SQLite lacks. Prints each statement it runs.
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace UpgradeServer
{
    /// <summary>The columns and rows of one statement, or only the count of rows it changed.</summary>
    public class SqlResult
    {
        public List<string> Columns = new List<string>();
        public List<object[]> Rows = new List<object[]>();
        public int Count;
    }

    public class SqlDatabase
    {
        const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        readonly string folder;
        readonly string schemaFile;

        public SqlDatabase(string folder, string schemaFile)
        {
            this.folder = folder;
            this.schemaFile = schemaFile;
            Directory.CreateDirectory(folder);
        }

        /// <summary>Runs a batch on the database, adding a result for each statement; a failing statement throws.</summary>
        public void Run(string database, string batch, List<SqlResult> results)
        {
            lock (this)
            {
                using (SqliteConnection conn = Open(database))
                {
                    RunText(conn, batch, results);
                }
            }
        }

        /// <summary>Runs one statement of the stand-in's own with its values as parameters.</summary>
        public void Execute(string database, string sql, params (string Name, object Value)[] values)
        {
            lock (this)
            {
                using (SqliteConnection conn = Open(database))
                using (SqliteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    foreach (var value in values)
                    {
                        cmd.Parameters.AddWithValue(value.Name, value.Value);
                    }
                    cmd.ExecuteNonQuery();
                }
            }
        }

        SqliteConnection Open(string database)
        {
            string file = Path.Combine(folder, database + ".db");
            bool isNew = !File.Exists(file);
            SqliteConnection conn = new SqliteConnection("Data Source=" + file + ";Pooling=False");
            conn.Open();
            // A name that has no file yet gets a new database built from the schema file, where
            // SQL Server would refuse to open a database that does not exist.
            if (isNew)
            {
                // SQL Server's catalogue of objects; SQLite has no default constraints, so it stays empty
                RunText(conn, "CREATE TABLE sysobjects (name nvarchar(128), xtype char(2))", new List<SqlResult>());
                foreach (string schemaBatch in Regex.Split(File.ReadAllText(schemaFile), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    RunText(conn, schemaBatch, new List<SqlResult>());
                }
            }
            return conn;
        }

        void RunText(SqliteConnection conn, string text, List<SqlResult> results)
        {
            text = text.Trim();
            while (text != "")
            {
                Match ifExists = Regex.Match(text, @"^if\s+exists\s*\(", Options);
                if (ifExists.Success)
                {
                    // if exists(select …) begin … end: run the select, then the inner statements if it found a row
                    int close = ClosingParenthesis(text, ifExists.Length - 1);
                    Match block = Regex.Match(text.Substring(close + 1), @"^\s*begin\b(.*?)\bend\b", Options);
                    List<SqlResult> check = new List<SqlResult>();
                    RunStatement(conn, text.Substring(ifExists.Length, close - ifExists.Length), check);
                    if (check[0].Rows.Count > 0)
                    {
                        RunText(conn, block.Groups[1].Value, results);
                    }
                    text = text.Substring(close + 1 + block.Length).TrimStart(';', ' ', '\t', '\r', '\n');
                    continue;
                }
                int end = StatementEnd(text);
                RunStatement(conn, text.Substring(0, end), results);
                text = text.Substring(Math.Min(end + 1, text.Length)).Trim();
            }
        }

        /// <summary>Where the first statement ends: the first ";" outside quotes, or the end of the text.</summary>
        static int StatementEnd(string text)
        {
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\'')
                {
                    quoted = !quoted;
                }
                else if (text[i] == ';' && !quoted)
                {
                    return i;
                }
            }
            return text.Length;
        }

        static int ClosingParenthesis(string text, int open)
        {
            int depth = 0;
            bool quoted = false;
            for (int i = open; i < text.Length; i++)
            {
                if (text[i] == '\'')
                {
                    quoted = !quoted;
                }
                else if (!quoted && text[i] == '(')
                {
                    depth++;
                }
                else if (!quoted && text[i] == ')' && --depth == 0)
                {
                    return i;
                }
            }
            throw new Exception("Incorrect syntax: missing ')'.");
        }

        /// <summary>Drops the N of N'…' strings, outside quotes.</summary>
        static string DropUnicodePrefix(string sql)
        {
            StringBuilder sb = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (!quoted && (c == 'N' || c == 'n') && i + 1 < sql.Length && sql[i + 1] == '\''
                    && (i == 0 || !(char.IsLetterOrDigit(sql[i - 1]) || sql[i - 1] == '_')))
                {
                    continue;
                }
                if (c == '\'')
                {
                    quoted = !quoted;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        void RunStatement(SqliteConnection conn, string sql, List<SqlResult> results)
        {
            sql = DropUnicodePrefix(sql).Trim();
            if (sql == "")
            {
                return;
            }
            sql = Regex.Replace(sql, @"\bisnull\s*\(", "ifnull(", Options);
            sql = Regex.Replace(sql, @"\s+with\s+values\s*$", "", Options);
            // The identity's seed and increment are dropped, and the column becomes the primary
            // key even where it was not declared so, so identity(100,5) still numbers rows 1, 2, 3
            // as SQLite's AUTOINCREMENT does, unlike SQL Server.
            sql = Regex.Replace(sql, @"\bint\s+identity\s*\(\s*\d+\s*,\s*\d+\s*\)(\s+not\s+null)?(\s+primary\s+key)?", "INTEGER PRIMARY KEY AUTOINCREMENT", Options);
            // Only a TOP at the very start of the statement becomes LIMIT; SQL Server also takes
            // TOP in subqueries and in parentheses, and those reach SQLite unchanged here.
            Match top = Regex.Match(sql, @"^select\s+top\s+(\d+)\s+(.*)$", Options);
            if (top.Success)
            {
                sql = "select " + top.Groups[2].Value + " limit " + top.Groups[1].Value;
            }
            // Only column renames written as 'table.column' are translated; an sp_rename of a
            // table or other object, which SQL Server does, goes to SQLite as it stands.
            Match rename = Regex.Match(sql, @"^exec(ute)?\s+sp_rename\s+'(dbo\.)?(\w+)\.(\w+)'\s*,\s*'(\w+)'\s*,\s*'column'$", Options);
            if (rename.Success)
            {
                sql = "ALTER TABLE " + rename.Groups[3].Value + " RENAME COLUMN " + rename.Groups[4].Value + " TO " + rename.Groups[5].Value;
            }
            Console.WriteLine(sql);
            Match alterColumn = Regex.Match(sql, @"^alter\s+table\s+(\w+)\s+alter\s+column\s+(\w+)\s+(.*?)$", Options);
            if (alterColumn.Success)
            {
                // Unlike SQL Server, which converts the stored values to the new type, only the
                // declared type changes here and the rows keep their old values.
                AlterColumnType(conn, alterColumn.Groups[1].Value, alterColumn.Groups[2].Value, alterColumn.Groups[3].Value);
                results.Add(new SqlResult());
                return;
            }
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = sql;
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    SqlResult result = new SqlResult();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        result.Columns.Add(reader.GetName(i));
                    }
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        result.Rows.Add(row);
                    }
                    result.Count = reader.FieldCount > 0 ? result.Rows.Count : Math.Max(reader.RecordsAffected, 0);
                    results.Add(result);
                }
            }
        }

        /// <summary>SQLite can't change a column's type: the table's declared text is changed in place.</summary>
        static void AlterColumnType(SqliteConnection conn, string table, string column, string type)
        {
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "select sql from sqlite_master where type='table' and name=$table collate nocase";
                cmd.Parameters.AddWithValue("$table", table);
                string create = cmd.ExecuteScalar() as string ?? throw new Exception("Invalid object name '" + table + "'.");
                int open = create.IndexOf('('), close = create.LastIndexOf(')');
                List<string> columns = new List<string>();
                int depth = 0, start = open + 1;
                for (int i = open + 1; i <= close; i++)
                {
                    depth += create[i] == '(' ? 1 : create[i] == ')' ? -1 : 0;
                    if ((create[i] == ',' && depth == 0) || i == close)
                    {
                        string definition = create.Substring(start, i - start);
                        bool isColumn = Regex.IsMatch(definition, @"^\s*[\[""]?" + Regex.Escape(column) + @"[\]""]?\s", Options);
                        columns.Add(isColumn ? " " + column + " " + type : definition);
                        start = i + 1;
                    }
                }
                cmd.CommandText = "PRAGMA writable_schema=ON; update sqlite_master set sql=$sql where type='table' and name=$table collate nocase; PRAGMA writable_schema=OFF;";
                cmd.Parameters.AddWithValue("$sql", create.Substring(0, open + 1) + string.Join(",", columns) + create.Substring(close));
                cmd.ExecuteNonQuery();
                cmd.CommandText = "PRAGMA schema_version";
                long version = (long)cmd.ExecuteScalar();
                cmd.CommandText = "PRAGMA schema_version=" + (version + 1);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
