using System;
using System.Data;
using System.Reflection;
using System.Text;
using Microsoft.Data.Sqlite;
using MinoTia.Tracing;

namespace MinoTia.EIS.DAL
{
    /// <summary>
    /// EisDAL reads the DTO sets from the EIS database
    /// </summary>
    public static class EisDAL
    {
        /// <summary>
        /// Connection string of the EIS database
        /// </summary>
        static string connectionString = "Data Source=EIS.db";

        /// <summary>
        /// Provide access to the connection string of the EIS database
        /// </summary>
        public static string ConnectionString
        {
            get { return EisDAL.connectionString; }
            set { EisDAL.connectionString = value; }
        }

        /// <summary>
        /// Fill each table of a new TDTO with the rows that each row of the parameter table selects.
        /// A parameter column whose value is null selects every row.
        /// </summary>
        public static TDTO GetData<TDTO, TPar>(TPar parameters)
            where TDTO : DataSet, new()
            where TPar : DataSet
        {
            DateTime methodStart = DateTime.UtcNow;
            if (IWTrace.IsEntryEnabled) IWTrace.Entry(MethodInfo.GetCurrentMethod(), methodStart);

            try
            {
                TDTO result = new TDTO();
                DataTable parTable = parameters.Tables[0];
                using (SqliteConnection connection = new SqliteConnection(EisDAL.connectionString))
                {
                    connection.Open();
                    foreach (DataRow parRow in parTable.Rows)
                    {
                        foreach (DataTable table in result.Tables)
                        {
                            using (SqliteCommand command = connection.CreateCommand())
                            {
                                StringBuilder sql = new StringBuilder(
                                    string.Format("SELECT * FROM {0} WHERE 1 = 1", table.TableName));
                                foreach (DataColumn column in parTable.Columns)
                                {
                                    sql.AppendFormat(" AND (@{0} IS NULL OR {0} = @{0})", column.ColumnName);
                                    command.Parameters.AddWithValue("@" + column.ColumnName, parRow[column]);
                                }
                                command.CommandText = sql.ToString();

                                using (SqliteDataReader reader = command.ExecuteReader())
                                {
                                    table.Load(reader);
                                }
                            }
                        }
                    }
                }
                return result;
            }
            finally
            {
                if (IWTrace.IsExitEnabled) IWTrace.Exit(MethodInfo.GetCurrentMethod(), DateTime.UtcNow, methodStart);
            }
        }
    }
}
