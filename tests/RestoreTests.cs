using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Xunit;

namespace MIDANIX.Tests
{
    /// <summary>
    /// A restore leaves DB on master until the program restarts, so tests/run.sh runs each of
    /// these classes in a process of its own, after the others.
    /// </summary>
    [Trait("Category", "Restore")]
    public class RestoreTests
    {
        [Fact]
        public void Restore_PutsTheBackedUpDatabaseBack()
        {
            Assert.NotNull(ListOfObjects.Suppiers);
            Make.Supplier("Bea", "Before");
            Make.Supplier("Bo", "Before");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bak");
            Assert.Equal("BACKUP OK", DB.Instance.Backup(file));
            Assert.True(File.Exists(file));
            Make.Supplier("Al", "After");

            Assert.Equal("RESTORE OK.  Press OK to Restart", DB.Instance.Restore(file));
            File.Delete(file);

            // A fresh start of the program opens new connections.
            SqlConnection.ClearAllPools();
            using (var stored = Database.Stored())
            {
                var surnames = stored.SUPPLIERs.Select(s => s.SURNAME).ToList();
                Assert.Equal(2, surnames.Count(n => n == "Before"));
                Assert.DoesNotContain("After", surnames);
            }
        }
    }

    [Trait("Category", "RestoreError")]
    public class RestoreErrorTests
    {
        [Fact]
        public void Restore_OfAMissingFile_ReturnsTheErrorAndKeepsTheDatabase()
        {
            int before;
            using (var stored = Database.Stored())
                before = stored.SUPPLIERs.Count();

            string answer = DB.Instance.Restore(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bak"));

            Assert.Contains("Cannot open backup device", answer);
            SqlConnection.ClearAllPools();
            using (var stored = Database.Stored())
            {
                stored.Connection.Open();
                Assert.Equal(before, stored.SUPPLIERs.Count());
                // The program goes on, on its database, which others may open too.
                Assert.Equal(before, DB.Instance.x.SUPPLIERs.Count());
            }
        }
    }
}
