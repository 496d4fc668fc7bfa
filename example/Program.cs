using System;
using System.Data;
using System.Diagnostics;
using MinoTia.EIS.Cache;
using MinoTia.EIS.DAL;
using MinoTia.Tracing;

namespace MinoTia.EIS.Example
{
    /// <summary>
    /// Example caller: loads the cache from the database that its one argument names and prints it
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Load the whole cache, print the six sets, then reload the domains and print them again
        /// </summary>
        public static void Main(string[] args)
        {
            EisDAL.ConnectionString = args[0];
            Trace.Listeners.Add(new ConsoleTraceListener());
            IWTrace.IsEntryEnabled = true;
            IWTrace.IsExitEnabled = true;

            DTOCache.LoadCache();
            Console.WriteLine("IsLoaded: {0}", DTOCache.IsLoaded);
            Print(DTOCache.DomainDS);
            Print(DTOCache.EntityTypeDS);
            Print(DTOCache.TraitDS);
            Print(DTOCache.TraitAssignmentDS);
            Print(DTOCache.EntityTypeClassifierDS);
            Print(DTOCache.EntityTypeTraitCorespDS);

            DTOCache.LoadDomains();
            Print(DTOCache.DomainDS);
        }

        /// <summary>
        /// Print each table of a set with every column of each of its rows
        /// </summary>
        static void Print(DataSet set)
        {
            foreach (DataTable table in set.Tables)
            {
                Console.WriteLine("{0}: {1} rows", table.TableName, table.Rows.Count);
                foreach (DataRow row in table.Rows)
                {
                    string[] values = new string[table.Columns.Count];
                    for (int i = 0; i < values.Length; i++)
                    {
                        values[i] = string.Format("{0}={1}", table.Columns[i].ColumnName, row[i]);
                    }
                    Console.WriteLine("  " + string.Join(", ", values));
                }
            }
        }
    }
}
