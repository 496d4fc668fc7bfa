using System;
using System.Data;

namespace MinoTia.EIS.DTOGenericService
{
    /// <summary>
    /// DTOIdentifierPar is the parameter set that selects rows by their identifier
    /// </summary>
    public class DTOIdentifierPar : DataSet
    {
        /// <summary>
        /// The table PARAMETERS
        /// </summary>
        PARAMETERSDataTable tablePARAMETERS;

        /// <summary>
        /// Create the parameter set with its empty table PARAMETERS
        /// </summary>
        public DTOIdentifierPar()
        {
            this.tablePARAMETERS = new PARAMETERSDataTable();
            this.Tables.Add(this.tablePARAMETERS);
        }

        /// <summary>
        /// Provide access to the table PARAMETERS
        /// </summary>
        public PARAMETERSDataTable PARAMETERS
        {
            get { return this.tablePARAMETERS; }
        }

        /// <summary>
        /// Table PARAMETERS with the one string column IDENTIFIER
        /// </summary>
        public class PARAMETERSDataTable : DataTable
        {
            /// <summary>
            /// Create the table PARAMETERS with its column IDENTIFIER
            /// </summary>
            public PARAMETERSDataTable() : base("PARAMETERS")
            {
                this.Columns.Add("IDENTIFIER", typeof(string));
            }

            /// <summary>
            /// Add a parameter row; a null identifier selects every row
            /// </summary>
            public DataRow AddPARAMETERSRow(string IDENTIFIER)
            {
                return this.Rows.Add(IDENTIFIER);
            }
        }
    }

    /// <summary>
    /// Status master data set
    /// </summary>
    public class Status : DataSet
    {
    }

    /// <summary>
    /// DataType master data set
    /// </summary>
    public class DataType : DataSet
    {
    }
}
