// SQL Server stand-in: not SQL Server. SQL Server does not run on these machines, so this small
// server listens on 127.0.0.1 (port 1433 unless a second argument names another), speaks the part
// of TDS that Mono's System.Data.SqlClient uses (pre-login without encryption, SQL logins, SQL
// batches, sp_executesql RPCs, transactions) and runs each statement on SQLite, one file per
// database in the data folder named by its first argument, after rewriting the T-SQL that LINQ
// to SQL sends into SQLite's dialect. It also answers the server commands of MIDANIX's DB class:
// CREATE DATABASE, USE, BACKUP and RESTORE DATABASE (copies of the database file), ALTER DATABASE
// SET SINGLE_USER / MULTI_USER, the sessions on a database from master.sys.sysprocesses, KILL.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    static class Program
    {
        static void Main(string[] args)
        {
            var server = new Server(Path.GetFullPath(args[0]));
            int port = args.Length > 1 ? int.Parse(args[1]) : 1433;
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + port + ", data in " + server.DataFolder);
            while (true)
            {
                var session = server.Open(listener.AcceptTcpClient());
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>A SQL Server error: its number, severity and message.</summary>
    class SqlError : Exception
    {
        public readonly int Number, Severity;
        public readonly SqlError Next;

        public SqlError(int number, string message, SqlError next = null, int severity = 16) : base(message)
        {
            Number = number; Severity = severity; Next = next;
        }
    }

    class Server
    {
        public readonly string DataFolder;
        readonly List<Session> sessions = new List<Session>();
        readonly HashSet<string> singleUser = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        int lastSpid = 50;

        public Server(string dataFolder)
        {
            DataFolder = dataFolder;
            Directory.CreateDirectory(dataFolder);
        }

        public Session Open(TcpClient client)
        {
            lock (sessions)
            {
                var session = new Session(this, client, ++lastSpid);
                sessions.Add(session);
                return session;
            }
        }

        public void Closed(Session session) { lock (sessions) sessions.Remove(session); }

        public List<Session> SessionsOn(string database, Session except)
        {
            lock (sessions)
                return sessions.Where(s => s != except && s.Database != null && s.Database.Equals(database, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        public Session Find(int spid) { lock (sessions) return sessions.FirstOrDefault(s => s.Spid == spid); }

        public string FileOf(string database) { return Path.Combine(DataFolder, database + ".mdf"); }

        public bool IsMaster(string database) { return database.Equals("master", StringComparison.OrdinalIgnoreCase); }

        public bool Exists(string database) { return IsMaster(database) || File.Exists(FileOf(database)); }

        /// <summary>Checks that session may use database, as a login or USE would.</summary>
        public void CheckOpen(string database, Session session)
        {
            if (!Exists(database))
                throw new SqlError(911, "Database '" + database + "' does not exist. Make sure that the name is entered correctly.");
            lock (singleUser)
                if (singleUser.Contains(database) && SessionsOn(database, session).Count > 0)
                    throw new SqlError(924, "Database '" + database + "' is already open and can only have one user at a time.", null, 14);
        }

        public void SetSingleUser(string database, bool on, Session session)
        {
            if (!Exists(database))
                throw new SqlError(5011, "User does not have permission to alter database '" + database + "', the database does not exist, or the database is not in a state that allows access checks.");
            lock (singleUser)
            {
                if (!on) { singleUser.Remove(database); return; }
                // Other sessions on the database are killed whether or not WITH ROLLBACK IMMEDIATE
                // was given; without that clause SQL Server waits for them to leave.
                foreach (var other in SessionsOn(database, session))
                    other.Kill();
                singleUser.Add(database);
            }
        }
    }

    /// <summary>One client connection: its packets, its current database and its SQLite connection.</summary>
    class Session
    {
        const byte Batch = 1, Rpc = 3, Attention = 6, Login = 0x10, TransactionRequest = 0x0E, PreLogin = 0x12;

        readonly Server server;
        readonly TcpClient client;
        readonly NetworkStream stream;
        public readonly int Spid;
        public volatile string Database;
        string loginDatabase;
        int packetSize = 4096;
        SqliteConnection db;
        SqliteTransaction transaction;
        static readonly byte[] Descriptor = { 1, 0, 0, 0, 0, 0, 0, 0 };

        public Session(Server server, TcpClient client, int spid)
        {
            this.server = server; this.client = client; Spid = spid;
            client.NoDelay = true;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                byte type, status;
                byte[] message;
                while ((message = Receive(out type, out status)) != null)
                {
                    var w = new TdsWriter();
                    if ((status & 0x18) != 0 && Database != null && type != Attention)
                        Reset();
                    if (!Handle(type, message, w))
                        break;
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (Exception e) { Console.Error.WriteLine("session " + Spid + ": " + e); }
            finally { Kill(); }
        }

        /// <summary>Closes the connection and drops the session, as KILL does.</summary>
        public void Kill()
        {
            Database = null;
            server.Closed(this);
            client.Close();
            CloseDatabase();
        }

        byte[] Receive(out byte type, out byte status)
        {
            var message = new MemoryStream();
            type = status = 0;
            var header = new byte[8];
            do
            {
                if (!ReadFully(header)) return null;
                type = header[0]; status = header[1];
                var body = new byte[(header[2] << 8 | header[3]) - 8];
                if (!ReadFully(body)) return null;
                message.Write(body, 0, body.Length);
            } while ((status & 1) == 0);
            return message.ToArray();
        }

        bool ReadFully(byte[] buffer)
        {
            for (int read = 0, n; read < buffer.Length; read += n)
                if ((n = stream.Read(buffer, read, buffer.Length - read)) <= 0) return false;
            return true;
        }

        bool Handle(byte type, byte[] message, TdsWriter w)
        {
            switch (type)
            {
                case PreLogin:
                    // VERSION, ENCRYPTION (2: not supported), INSTOPT, THREADID, MARS, terminator
                    w.Bytes(new byte[] { 0, 0, 26, 0, 6, 1, 0, 32, 0, 1, 2, 0, 33, 0, 1, 3, 0, 34, 0, 0, 4, 0, 34, 0, 1, 0xFF,
                                         10, 0, 0x06, 0x40, 0, 0, 2, 0, 0 });
                    w.Send(stream, packetSize);
                    return true;
                case Login:
                    return LogIn(message, w);
                case Batch:
                {
                    var r = new TdsReader(message);
                    r.SkipAllHeaders();
                    Execute(r.Unicode((message.Length - r.Position) / 2), new Dictionary<string, object>(), false, w);
                    break;
                }
                case Rpc:
                    ExecuteRpc(message, w);
                    break;
                case TransactionRequest:
                    TransactionManager(message, w);
                    break;
                case Attention:
                    w.Done(0xFD, 0x20, 0, 0);
                    break;
                default:
                    w.Error(50000, 16, "The stand-in does not take messages of type " + type + ".");
                    w.Done(0xFD, TdsWriter.DoneError, 0, 0);
                    break;
            }
            w.Send(stream, packetSize);
            return true;
        }

        bool LogIn(byte[] message, TdsWriter w)
        {
            var r = new TdsReader(message);
            int requested = BitConverter.ToInt32(message, 8);
            Func<int, string> field = at => { r.Position = BitConverter.ToUInt16(message, at); return r.Unicode(BitConverter.ToUInt16(message, at + 2)); };
            // Only the user name is read, and only for the failure message; the password is never
            // checked, so a login can fail here only on its database, unlike SQL Server.
            string user = field(40);
            string database = field(68);
            if (database == "") database = "master";
            try
            {
                server.CheckOpen(database, this);
            }
            catch (SqlError e)
            {
                if (e.Number == 911)
                    w.Error(4060, 11, "Cannot open database \"" + database + "\" requested by the login. The login failed.");
                else
                    w.Error(e.Number, e.Severity, e.Message);
                w.Error(18456, 14, "Login failed for user '" + user + "'.");
                w.Done(0xFD, TdsWriter.DoneError, 0, 0);
                w.Send(stream, packetSize);
                return false;
            }
            loginDatabase = database;
            UseDatabase(database);
            w.LoginAck();
            w.EnvChange(1, database, "master");
            w.EnvChange(7, TdsWriter.Collation, new byte[0]);
            w.EnvChange(4, requested.ToString(), packetSize.ToString());
            w.Done(0xFD, 0, 0, 0);
            w.Send(stream, packetSize);
            // The size the client asked for is taken as is, while SQL Server accepts only 512 to
            // 32767 bytes.
            packetSize = requested;
            return true;
        }

        /// <summary>A pooled connection taken up again: back to the login database, no transaction.</summary>
        void Reset()
        {
            // Only the open transaction and the current database are reset; SQL Server's
            // connection reset also clears temporary tables, SET options and other session state.
            if (transaction != null) { transaction.Rollback(); transaction = null; }
            if (!Database.Equals(loginDatabase, StringComparison.OrdinalIgnoreCase))
                UseDatabase(loginDatabase);
        }

        void UseDatabase(string database)
        {
            CloseDatabase();
            Database = database;
            // Each session on master gets its own empty in-memory SQLite database, gone when the
            // session closes; SQL Server's master is one stored database holding the system
            // catalog.
            db = new SqliteConnection("Data Source=" + (server.IsMaster(database) ? ":memory:" : server.FileOf(database)) + ";Default Timeout=30");
            db.Open();
        }

        void CloseDatabase()
        {
            var old = db;
            db = null;
            transaction = null;
            if (old != null) old.Dispose();
        }

        void TransactionManager(byte[] message, TdsWriter w)
        {
            var r = new TdsReader(message);
            r.SkipAllHeaders();
            int request = r.UShort();
            if (request == 5)
            {
                // The isolation level carried by the begin request is not read, and every
                // transaction gets the same fixed descriptor, where SQL Server gives each
                // transaction its own.
                transaction = db.BeginTransaction();
                w.EnvChange(8, Descriptor, new byte[0]);
            }
            else if (request == 7 || request == 8)
            {
                if (transaction != null)
                {
                    if (request == 7) transaction.Commit(); else transaction.Rollback();
                    transaction = null;
                }
                w.EnvChange(request == 7 ? 9 : 10, new byte[0], Descriptor);
            }
            w.Done(0xFD, 0, 0, 0);
        }

        /// <summary>sp_executesql: the statement, the parameter list, then the parameters by name.</summary>
        void ExecuteRpc(byte[] message, TdsWriter w)
        {
            var r = new TdsReader(message);
            r.SkipAllHeaders();
            int nameLength = r.UShort();
            string procedure = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "?") : r.Unicode(nameLength);
            r.UShort();
            var values = new List<KeyValuePair<string, object>>();
            while (!r.AtEnd)
            {
                string name = r.BVarChar();
                // The status byte is skipped, so output parameters act as input ones and no values
                // are sent back, unlike SQL Server.
                r.Byte();
                values.Add(new KeyValuePair<string, object>(name, r.TypedValue()));
            }
            // Only sp_executesql runs, whether named or given by procedure number 10; any other
            // procedure gets error 2812, as though it did not exist.
            if (!procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || values.Count == 0)
            {
                w.Error(2812, 16, "Could not find stored procedure '" + procedure + "'.");
                w.Done(0xFE, TdsWriter.DoneError, 0, 0);
                return;
            }
            var parameters = values.Skip(2).ToDictionary(p => p.Key, p => p.Value, StringComparer.OrdinalIgnoreCase);
            Execute((string)values[0].Value, parameters, true, w);
        }

        void Execute(string text, Dictionary<string, object> parameters, bool rpc, TdsWriter w)
        {
            bool failed = false;
            foreach (string statement in Sql.Split(text))
            {
                try
                {
                    Run(statement, parameters, rpc, w);
                }
                catch (Exception e)
                {
                    for (var error = e as SqlError; error != null; error = error.Next)
                        w.Error(error.Number, error.Severity, error.Message);
                    if (!(e is SqlError))
                        w.Error(e is SqliteException ? 8180 : 50000, 16, e.Message);
                    w.Done(rpc ? 0xFF : 0xFD, TdsWriter.DoneError | TdsWriter.DoneMore, TdsWriter.CmdOther, 0);
                    failed = true;
                    // The batch stops at the first failing statement, while SQL Server goes on
                    // with the next statement after most statement-level errors.
                    break;
                }
            }
            if (rpc)
            {
                w.ReturnStatus(failed ? -6 : 0);
                w.Done(0xFE, failed ? TdsWriter.DoneError : 0, 0, 0);
            }
            else
                w.Done(0xFD, failed ? TdsWriter.DoneError : 0, 0, 0);
        }

        void Run(string statement, Dictionary<string, object> parameters, bool rpc, TdsWriter w)
        {
            int done = rpc ? 0xFF : 0xFD;
            Match m;
            if ((m = Sql.Command(statement, @"SELECT\s+spid\s+FROM\s+master\.sys\.sysprocesses\s+WHERE\s+dbid\s*=\s*DB_ID\s*\(\s*N?'(?<db>[^']*)'\s*\)")).Success)
            {
                var spid = new SqlType { Name = "smallint" };
                var others = server.SessionsOn(m.Groups["db"].Value, this);
                w.ColumnMetadata(new[] { "spid" }, new[] { spid });
                foreach (var other in others) { w.Byte(0xD1); w.Value(spid, other.Spid); }
                w.Done(done, TdsWriter.DoneMore | TdsWriter.DoneCount, TdsWriter.CmdSelect, others.Count);
                return;
            }
            // Server commands: each changes state and answers with a DONE and no rows.
            if (Sql.Command(statement, @"SET\s+\w+.*").Success || Sql.Command(statement, @"ALTER\s+TABLE\s+.*\bFOREIGN\s+KEY\b.*").Success)
            {
            }
            else if ((m = Sql.Command(statement, @"USE\s+(?<db>\S+)")).Success)
            {
                string database = Sql.Name(m.Groups["db"].Value), old = Database;
                server.CheckOpen(database, this);
                UseDatabase(database);
                w.EnvChange(1, database, old);
            }
            else if ((m = Sql.Command(statement, @"CREATE\s+DATABASE\s+(?<db>\S+)")).Success)
            {
                string database = Sql.Name(m.Groups["db"].Value);
                if (server.Exists(database))
                    throw new SqlError(1801, "Database '" + database + "' already exists. Choose a different database name.");
                using (var created = new SqliteConnection("Data Source=" + server.FileOf(database))) created.Open();
            }
            else if ((m = Sql.Command(statement, @"(?<op>BACKUP|RESTORE)\s+DATABASE\s+(?<db>\S+)\s+(TO|FROM)\s+DISK\s*=\s*(?<file>\S+)")).Success)
                BackupRestore(m.Groups["op"].Value.ToUpperInvariant(), Sql.Name(m.Groups["db"].Value), Sql.Literal(m.Groups["file"].Value, parameters));
            else if ((m = Sql.Command(statement, @"ALTER\s+DATABASE\s+(?<db>\S+)\s+SET\s+(?<mode>SINGLE_USER|MULTI_USER)(\s+WITH\s+ROLLBACK\s+IMMEDIATE)?")).Success)
                server.SetSingleUser(Sql.Name(m.Groups["db"].Value), m.Groups["mode"].Value.ToUpperInvariant() == "SINGLE_USER", this);
            else if ((m = Sql.Command(statement, @"(EXEC(UTE)?\s*\(\s*')?KILL\s+(?<spid>\d+)('\s*\))?")).Success)
            {
                int spid = int.Parse(m.Groups["spid"].Value);
                var target = server.Find(spid);
                if (target == this) throw new SqlError(6104, "Cannot use KILL to kill your own process.");
                if (target == null) throw new SqlError(6106, "Process ID " + spid + " is not an active process ID.");
                target.Kill();
            }
            else
            {
                Query(Sql.Rewrite(statement), parameters, done, w);
                return;
            }
            // SET statements and ALTER TABLE … FOREIGN KEY statements also end here having done
            // nothing, where SQL Server would apply them.
            w.Done(done, TdsWriter.DoneMore, TdsWriter.CmdOther, 0);
        }

        void BackupRestore(string operation, string database, string file)
        {
            Func<int, string, SqlError> deviceError = (code, why) => new SqlError(3201,
                "Cannot open backup device '" + file + "'. Operating system error " + code + "(" + why + ").",
                new SqlError(3013, operation + " DATABASE is terminating abnormally."));
            // Backing up master is refused with 911 here, though SQL Server can back up master.
            if (server.IsMaster(database) || !server.Exists(database) && operation == "BACKUP")
                throw new SqlError(911, "Database '" + database + "' does not exist. Make sure that the name is entered correctly.");
            if (operation == "BACKUP")
            {
                if (!Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(file))))
                    throw deviceError(3, "The system cannot find the path specified.");
                // An existing backup file is overwritten, while SQL Server by default appends a
                // new backup set to it.
                File.Copy(server.FileOf(database), file, true);
                return;
            }
            if (server.SessionsOn(database, this).Count > 0 || Database.Equals(database, StringComparison.OrdinalIgnoreCase))
                throw new SqlError(3101, "Exclusive access could not be obtained because the database is in use.",
                    new SqlError(3013, "RESTORE DATABASE is terminating abnormally."));
            if (!File.Exists(file))
                throw deviceError(2, "The system cannot find the file specified.");
            File.Copy(file, server.FileOf(database), true);
        }

        /// <summary>Runs a statement on SQLite and sends its rows, or its count of changed rows.</summary>
        void Query(Sql.Statement statement, Dictionary<string, object> parameters, int done, TdsWriter w)
        {
            using (var command = db.CreateCommand())
            {
                command.CommandText = statement.Text;
                command.Transaction = transaction;
                // Every @name in the text becomes a required parameter, so an '@' inside a quoted
                // literal, as in 'a@b', is looked up as @b; SQL Server leaves quoted text alone.
                foreach (Match p in Regex.Matches(statement.Text, @"@\w+"))
                    if (!command.Parameters.Contains(p.Value))
                    {
                        object value;
                        if (!parameters.TryGetValue(p.Value, out value))
                            throw new SqlError(137, "Must declare the scalar variable \"" + p.Value + "\".", null, 15);
                        command.Parameters.AddWithValue(p.Value, Sql.ToSqlite(value));
                    }
                using (var reader = command.ExecuteReader())
                {
                    if (reader.FieldCount == 0)
                    {
                        int changed = reader.RecordsAffected;
                        w.Done(done, TdsWriter.DoneMore | (changed >= 0 ? TdsWriter.DoneCount : 0), TdsWriter.CmdOther, Math.Max(changed, 0));
                        return;
                    }
                    var names = new List<string>();
                    var types = new List<SqlType>();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        names.Add(reader.GetName(i));
                        types.Add(statement.TypeOf(names[i]) ?? SqlType.Parse(reader.GetDataTypeName(i)));
                    }
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++) row[i] = reader.GetValue(i);
                        rows.Add(row);
                    }
                    for (int i = 0; i < types.Count; i++)
                        if (types[i] == null)
                            types[i] = SqlType.Of(rows.Select(r => r[i]).FirstOrDefault(v => v != null && !(v is DBNull)));
                    w.ColumnMetadata(names, types);
                    foreach (var row in rows)
                    {
                        w.Byte(0xD1);
                        for (int i = 0; i < row.Length; i++) w.Value(types[i], row[i]);
                    }
                    w.Done(done, TdsWriter.DoneMore | TdsWriter.DoneCount, TdsWriter.CmdSelect, rows.Count);
                }
            }
        }
    }
}
