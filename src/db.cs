using System;
using System.Data.Linq.Mapping;

namespace MIDANIX
{ 
    //the DB object handles database management, including rolling back updates
    //it is a singleton (only 1 instance)
    //you can access it at:  DB.Instance
    public sealed class DB
    {
        //"x" can be used to access the DataContext, for example:  DB.Instance.x.Users
        public DataClasses1DataContext x
        {
            get
            {
                return _DataContext;
            }
        }

        public static DB Instance
        {
            get
            {
                return _instance;
            }
        }
        private DataClasses1DataContext _DataContext = null;
        private static readonly DB _instance = new DB();  
        private string DB_Name = "MIDANIX"; 

        private DB()
        {
            try
            {
                _DataContext = new DataClasses1DataContext(Properties.Settings.Default.MIDANIXConnectionString);
                // Creation runs only on first use, when the database is not found on the local
                // Express instance.
                if (! _DataContext.DatabaseExists())
                    _DataContext.CreateDatabase();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void DiscardUpdates()
        {
            //discard any changes to the DB objects
            //useful if you read the object, make changes (which are cached) and then accidently make another read that commits the cached changes
            //updates get the stored values back, inserts are dropped, deletes are cancelled
            System.Data.Linq.ChangeSet set = x.GetChangeSet();
            foreach (var item in set.Updates)
                x.Refresh(System.Data.Linq.RefreshMode.OverwriteCurrentValues, item);
            foreach (var item in set.Inserts)
                x.GetTable(item.GetType()).DeleteOnSubmit(item);
            foreach (var item in set.Deletes)
                x.GetTable(item.GetType()).InsertOnSubmit(item);
        }

        public string Backup(string FileName)
        {
            try
            {
                string Command = "BACKUP DATABASE " + DB_Name + " TO DISK={0}";
                // On failure the error message is returned instead of thrown, so callers must
                // compare the text to tell success from failure.
                x.ExecuteCommand(Command, FileName);
                return "BACKUP OK";
            }
            catch (Exception exc)
            {
                return exc.Message;
            }
        }

        public string Restore(string FileName)
        {
            string Command3 = "ALTER DATABASE " + DB_Name + " SET Multi_User";
            try
            {
                // The context is rebuilt on master because the restore cannot run while this
                // process holds a session on the database being replaced.
                _DataContext.Connection.Close();
                _DataContext.Dispose();
                string sqlConnectionString = new System.Data.SqlClient.SqlConnectionStringBuilder(Properties.Settings.Default.MIDANIXConnectionString) { InitialCatalog = "master" }.ConnectionString;
                _DataContext = new DataClasses1DataContext(sqlConnectionString);

                using (System.Data.SqlClient.SqlConnection con = new System.Data.SqlClient.SqlConnection(sqlConnectionString))
                {
                    con.Open();
                    // Every session still attached to the database is listed and killed first, so
                    // the single-user switch below does not wait on or fail because of them.
                    using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("SELECT spid FROM master.sys.sysprocesses WHERE dbid = DB_ID('" + DB_Name + "')", con))
                    {
                        System.Data.SqlClient.SqlDataReader myReader = cmd.ExecuteReader();
                        System.Collections.Generic.List<string> KillStatements = new System.Collections.Generic.List<string>();
                        while (myReader.Read())
                        {
                            // The spid is read as a 16-bit value; the reader is closed before the
                            // kills because the connection cannot run new commands while it is
                            // open.
                            KillStatements.Add("EXEC ('KILL " + myReader.GetInt16(0).ToString() + "')");
                        }
                        myReader.Close();

                        foreach (string str in KillStatements)
                        {
                            System.Data.SqlClient.SqlCommand theCommand = new System.Data.SqlClient.SqlCommand(str, con);
                            theCommand.ExecuteNonQuery();
                        }
                    }
                }


                // Single-user mode with immediate rollback keeps new sessions out between the
                // kills and the restore; multi-user is set back after it, and after a failure too.
                string Command = "ALTER DATABASE " + DB_Name + " SET Single_User WITH Rollback Immediate";
                string Command2 = "RESTORE DATABASE " + DB_Name + " FROM DISK = {0}";
                x.ExecuteCommand(Command);
                // The file name goes in as a {0} parameter, while the database name is
                // concatenated into the text.
                x.ExecuteCommand(Command2, FileName);
                x.ExecuteCommand(Command3);
                // The context stays pointed at master after this, so the program must restart
                // before database access works again.
                return "RESTORE OK.  Press OK to Restart";


            }
            catch (Exception exc)
            {
                // The program goes on after a failed restore, on its own database again.
                x.ExecuteCommand(Command3);
                _DataContext = new DataClasses1DataContext(Properties.Settings.Default.MIDANIXConnectionString);
                return exc.Message;
            }
        }

        

    }
}
