using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using Microsoft.Data.Sqlite;
using MinoTia.EIS.DAL;
using MinoTia.Tracing;
using Xunit;

namespace MinoTia.EIS.Cache.Tests
{
    /// <summary>
    /// Tests of the jobs of DTOCache, each on its own database made from src/EIS.sql.
    /// One class, so that the static cache is never shared by tests running at once.
    /// </summary>
    public class DTOCacheTests : IDisposable
    {
        /// <summary>
        /// The tables of the schema, in the order of the sets that Sets returns
        /// </summary>
        static readonly string[] Tables = { "Domain", "EntityType", "Trait", "TraitAssignment", "EntityTypeClassifier", "EntityTypeTraitCoresp" };

        /// <summary>
        /// What is written to Trace during the test
        /// </summary>
        readonly StringWriter traceText = new StringWriter();

        /// <summary>
        /// The listener that writes Trace into traceText
        /// </summary>
        readonly TextWriterTraceListener listener;

        /// <summary>
        /// The test's own database file
        /// </summary>
        readonly string dbPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");

        /// <summary>
        /// Make the test's database with one row in each table and listen to Trace
        /// </summary>
        public DTOCacheTests()
        {
            EisDAL.ConnectionString = "Data Source=" + dbPath;
            Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "EIS.sql")));
            Insert("1");
            listener = new TextWriterTraceListener(traceText);
            Trace.Listeners.Add(listener);
        }

        /// <summary>
        /// Stop listening, turn tracing off and remove the database
        /// </summary>
        public void Dispose()
        {
            Trace.Listeners.Remove(listener);
            IWTrace.IsEntryEnabled = false;
            IWTrace.IsExitEnabled = false;
            SqliteConnection.ClearAllPools();
            File.Delete(dbPath);
        }

        /// <summary>
        /// Run SQL on the test's database with its values bound as @p0, @p1, ...
        /// </summary>
        void Execute(string sql, params string[] values)
        {
            using (SqliteConnection connection = new SqliteConnection(EisDAL.ConnectionString))
            {
                connection.Open();
                using (SqliteCommand command = new SqliteCommand(sql, connection))
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        command.Parameters.AddWithValue("@p" + i, values[i]);
                    }
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Insert into each table the row whose identifier is the table's name followed by suffix
        /// </summary>
        void Insert(string suffix)
        {
            foreach (string table in Tables)
            {
                Execute(string.Format("INSERT INTO {0} VALUES (@p0, @p1)", table), table + suffix, "Name of " + table + suffix);
            }
        }

        /// <summary>
        /// The six cached sets, in the order of Tables
        /// </summary>
        static DataSet[] Sets()
        {
            return new DataSet[] { DTOCache.DomainDS, DTOCache.EntityTypeDS, DTOCache.TraitDS,
                DTOCache.TraitAssignmentDS, DTOCache.EntityTypeClassifierDS, DTOCache.EntityTypeTraitCorespDS };
        }

        /// <summary>
        /// LoadCache fills the six sets with the rows of the database and sets IsLoaded
        /// </summary>
        [Fact]
        public void LoadCacheReadsTheSixSets()
        {
            DTOCache.LoadCache();

            Assert.True(DTOCache.IsLoaded);
            DataSet[] sets = Sets();
            for (int i = 0; i < Tables.Length; i++)
            {
                DataTable table = sets[i].Tables[Tables[i]];
                Assert.Equal(1, table.Rows.Count);
                Assert.Equal(Tables[i] + "1", table.Rows[0]["IDENTIFIER"]);
                Assert.Equal("Name of " + Tables[i] + "1", table.Rows[0]["NAME"]);
            }
        }

        /// <summary>
        /// Each single-set loader rereads its own set, keeps the others and leaves IsLoaded as it was
        /// </summary>
        [Fact]
        public void EachLoaderReplacesOnlyItsOwnSet()
        {
            DTOCache.LoadCache();
            Insert("2");

            AssertReplacesOnly(DTOCache.LoadDomains, 0);
            AssertReplacesOnly(DTOCache.LoadEntityType, 1);
            AssertReplacesOnly(DTOCache.LoadTrait, 2);
            AssertReplacesOnly(DTOCache.LoadTraitAssignment, 3);
            AssertReplacesOnly(DTOCache.LoadEntityTypeClassifier, 4);
            Assert.True(DTOCache.IsLoaded);
        }

        /// <summary>
        /// Run a loader and check that only the set at index was replaced, by one with the new rows
        /// </summary>
        static void AssertReplacesOnly(Action load, int index)
        {
            DataSet[] before = Sets();
            load();
            DataSet[] after = Sets();
            for (int i = 0; i < before.Length; i++)
            {
                if (i == index)
                {
                    Assert.Equal(2, after[i].Tables[Tables[i]].Rows.Count);
                }
                else
                {
                    Assert.Same(before[i], after[i]);
                }
            }
        }

        /// <summary>
        /// A load that meets a missing table writes the error to Trace, clears IsLoaded, throws,
        /// and reads none of the sets after the one that failed
        /// </summary>
        [Fact]
        public void FailedLoadIsTracedClearsIsLoadedAndThrows()
        {
            DTOCache.LoadCache();
            DataSet[] before = Sets();
            Execute("DROP TABLE Trait");

            SqliteException error = Assert.Throws<SqliteException>(DTOCache.LoadCache);

            Assert.Contains("no such table: Trait", error.Message);
            Assert.Contains("no such table: Trait", traceText.ToString());
            Assert.False(DTOCache.IsLoaded);
            Assert.NotSame(before[0], DTOCache.DomainDS);
            Assert.Same(before[3], DTOCache.TraitAssignmentDS);
        }

        /// <summary>
        /// With tracing on, each load writes its entry first and its exit last, once each
        /// </summary>
        [Fact]
        public void EachLoadTracesOneEntryAndOneExit()
        {
            IWTrace.IsEntryEnabled = true;
            IWTrace.IsExitEnabled = true;
            Action[] loads = { DTOCache.LoadCache, DTOCache.LoadDomains, DTOCache.LoadEntityType,
                DTOCache.LoadTrait, DTOCache.LoadTraitAssignment, DTOCache.LoadEntityTypeClassifier };

            foreach (Action load in loads)
            {
                traceText.GetStringBuilder().Clear();
                load();

                string name = "MinoTia.EIS.Cache.DTOCache." + load.Method.Name + " ";
                string[] lines = traceText.ToString().Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                Assert.StartsWith("Entry: " + name, lines[0]);
                Assert.StartsWith("Exit: " + name, lines[lines.Length - 1]);
                Assert.Equal(2, Array.FindAll(lines, delegate(string line) { return line.Contains(name); }).Length);
            }
        }
    }
}
