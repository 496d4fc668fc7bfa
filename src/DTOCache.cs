using System;
using System.Linq;
using MinoTia.EIS.DTOHL7Service;
using MinoTia.EIS.DTOGenericService;
using MinoTia.Tracing;
using System.Reflection;




namespace MinoTia.EIS.Cache
{
    /// <summary>
    /// DTOCache provides a static shared cache of datasets containing master data
    /// </summary>
    public static class DTOCache
    {
        
        /// <summary>
        /// Cache for DTO DTODomain 
        /// </summary>
        static DTODomain domainDS;

        /// <summary>
        /// Cache for DTO DTOEntityTypeClassifier 
        /// </summary>
        static DTOEntityTypeClassifier entityTypeClassifierDS;

        /// <summary>
        /// Cache for DTO DTOEntityType 
        /// </summary>
        static DTOEntityType entityTypeDS;

        /// <summary>
        /// Cache for DTO DTOTrait 
        /// </summary>
        static DTOTrait traitDS;

        /// <summary>
        /// Cache for DTO DTOTraitAssignment 
        /// </summary>
        static DTOTraitAssignment traitAssignmentDS;

        /// <summary>
        /// Cache for DTO DTOEntityTypeTraitCoresp 
        /// </summary>
        static DTOEntityTypeTraitCoresp entityTypeTraitCorespDS;

        /// <summary>
        /// Provide access to the cache DTODomain
        /// </summary>
        public static DTODomain DomainDS
        {
            // This returns the shared instance itself and not a copy, so changes a caller makes
            // are seen by every other caller until the next reload replaces it. It is null until
            // the first load succeeds.
            get { return DTOCache.domainDS; }
        }

        /// <summary>
        /// Provide access to the cache DTOEntityTypeClassifier
        /// </summary>
        public static DTOEntityTypeClassifier EntityTypeClassifierDS
        {
            get { return DTOCache.entityTypeClassifierDS; }
        }

        /// <summary>
        /// Provide access to the cache DTOEntityType
        /// </summary>
        public static DTOEntityType EntityTypeDS
        {
            get { return DTOCache.entityTypeDS; }
        }

        /// <summary>
        /// Provide access to the cache DTOTrait
        /// </summary>
        public static DTOTrait TraitDS
        {
            get { return DTOCache.traitDS; }
        }

        /// <summary>
        /// Provide access to the cache DTOTraitAssignment
        /// </summary>
        public static DTOTraitAssignment TraitAssignmentDS
        {
            get { return DTOCache.traitAssignmentDS; }
        }

        /// <summary>
        /// Provide access to the cache Status
        /// </summary>
        public static Status StatusDS
        {
            get {DateTime methodStart = DateTime.UtcNow;  
        // Entry is traced with the start time, and the matching Exit in the finally block is
        // traced even when the body throws.
        if (IWTrace.IsEntryEnabled) IWTrace.Entry(MethodInfo.GetCurrentMethod(), methodStart);

      try {
                return null; } finally{if (IWTrace.IsExitEnabled) IWTrace.Exit(
 MethodInfo.GetCurrentMethod(),
DateTime.UtcNow,methodStart
        );} }
        }

        /// <summary>
        /// Provide access to the cache DataType
        /// </summary>
        public static DataType DataTypeDS
        {
            get {DateTime methodStart = DateTime.UtcNow;  
        if (IWTrace.IsEntryEnabled) IWTrace.Entry(MethodInfo.GetCurrentMethod(), methodStart);

      try {
                return null; } finally{if (IWTrace.IsExitEnabled) IWTrace.Exit(
 MethodInfo.GetCurrentMethod(),
DateTime.UtcNow,methodStart
        );} }
        }

        /// <summary>
        /// Provide access to the cache DTOEntityTypeTraitCoresp
        /// </summary>
        public static DTOEntityTypeTraitCoresp EntityTypeTraitCorespDS
        {
            // This returns the shared instance. It is replaced only by LoadCache, because none of
            // the single-set loaders reads it.
            get { return DTOCache.entityTypeTraitCorespDS; }
        }

        /// <summary>
        /// Lock Sync Object.
        /// </summary>
        static object LockSync = new object();

        /// <summary>
        /// Is cache ready to use. If not look up the database again.
        /// </summary>
        static bool isLoaded = false;

        /// <summary>
        /// Provide access to the cache ready flag
        /// Set to loaded after loading is complete
        /// </summary>
        public static bool IsLoaded
        {
            // The flag is read without taking LockSync, so while a load is running it still shows
            // the result of the previous load.
            get { return DTOCache.isLoaded; }
        }

        /// <summary>
        /// Load or refresh the cache contents
        /// This is thread safe so need not be inside our outside a transaction
        /// </summary>
        public static void LoadCache()
        {DateTime methodStart = DateTime.UtcNow;  
        // The trace Exit sits in the outer finally, so it is written after the lock is released,
        // both on success and when the load throws.
        if (IWTrace.IsEntryEnabled) IWTrace.Entry(MethodInfo.GetCurrentMethod(), methodStart);

      try { 
            // One lock object is shared by LoadCache and every single-set loader, so a full load
            // and a single-set reload never run at the same time. The property getters do not take
            // this lock, so a reader can see one set already replaced while the others are still
            // being read.
            lock (LockSync)
            {
                // Create Empty Parameter Collection
                DTOIdentifierPar DTOPAR = new DTOIdentifierPar();
                // GetData always gets a parameter set with exactly one row whose identifier is
                // null. Every loader builds the same set, so each set is read with the same
                // parameters whether it is loaded alone or with the others.
                DTOPAR.PARAMETERS.AddPARAMETERSRow(null);

                // Load Cache
                try
                {
                    // The sets are read one after another in this order, and the first one that
                    // throws stops the rest, so sets later in the list are not read on that call.
                    domainDS = EIS.DAL.EisDAL.GetData<DTODomain, DTOIdentifierPar>(DTOPAR);
                    entityTypeDS = EIS.DAL.EisDAL.GetData<DTOEntityType, DTOIdentifierPar>(DTOPAR);
                    traitDS = EIS.DAL.EisDAL.GetData<DTOTrait, DTOIdentifierPar>(DTOPAR);
                    traitAssignmentDS = EIS.DAL.EisDAL.GetData<DTOTraitAssignment, DTOIdentifierPar>(DTOPAR);
                    entityTypeClassifierDS = EIS.DAL.EisDAL.GetData<DTOEntityTypeClassifier, DTOIdentifierPar>(DTOPAR);
                    entityTypeTraitCorespDS = EIS.DAL.EisDAL.GetData<DTOEntityTypeTraitCoresp, DTOIdentifierPar>(DTOPAR);
                            }
                catch (Exception ex)
                {
                    // ignore all errors from trace
                    try { System.Diagnostics.Trace.WriteLine(
                        string.Format("\r\n{0}: {1}\r\n{2}", 
                            ex.GetType(), ex.Message, ex.StackTrace)); }
                    catch {}

                    // The flag is cleared before the exception propagates, so callers that check
                    // IsLoaded read from the database again instead of reusing a cache whose load
                    // did not finish.
                    isLoaded = false;
                    throw;
                }

                // Set Load Flag Ready for Use
                isLoaded = true;
            }
      } finally {if (IWTrace.IsExitEnabled) IWTrace.Exit(
 MethodInfo.GetCurrentMethod(),
DateTime.UtcNow,methodStart
        );}
        }

        /// <summary>
        /// Load or refresh the cache contents of DTODomain
        /// This is thread safe so need not be inside our outside a transaction
        /// </summary>
        public static void LoadDomains()
        {DateTime methodStart = DateTime.UtcNow;  
        if (IWTrace.IsEntryEnabled) IWTrace.Entry(MethodInfo.GetCurrentMethod(), methodStart);

      try { 
            // The single-set loaders never change isLoaded, so IsLoaded reports only the result of
            // the last LoadCache call.
            lock (LockSync)
            {
                // Create Empty Parameter Collection
                DTOIdentifierPar DTOPAR = new DTOIdentifierPar();
                // This is the same single null-identifier row that LoadCache uses.
                DTOPAR.PARAMETERS.AddPARAMETERSRow(null);

                // Load Cache
                domainDS = EIS.DAL.EisDAL.GetData<DTODomain, DTOIdentifierPar>(DTOPAR);
            }
      } finally {if (IWTrace.IsExitEnabled) IWTrace.Exit(
 MethodInfo.GetCurrentMethod(),
DateTime.UtcNow,methodStart
        );}
        }

        /// <summary>
        /// Load or refresh the cache contents of DTOEntityType
        /// This is thread safe so need not be inside our outside a transaction
        /// </summary>
        public static void LoadEntityType()
        {DateTime methodStart = DateTime.UtcNow;  
        if (IWTrace.IsEntryEnabled) IWTrace.Entry(MethodInfo.GetCurrentMethod(), methodStart);

      try { 
            lock (LockSync)
            {
                // Create Empty Parameter Collection
                DTOIdentifierPar DTOPAR = new DTOIdentifierPar();
                // Only entityTypeDS is replaced here; the other cached sets keep the values from
                // their last load.
                DTOPAR.PARAMETERS.AddPARAMETERSRow(null);

                // Load Cache
                entityTypeDS = EIS.DAL.EisDAL.GetData<DTOEntityType, DTOIdentifierPar>(DTOPAR);
            }
      } finally {if (IWTrace.IsExitEnabled) IWTrace.Exit(
 MethodInfo.GetCurrentMethod(),
DateTime.UtcNow,methodStart
        );}
        }

        /// <summary>
        /// Load or refresh the cache contents of DTOTrait
        /// This is thread safe so need not be inside our outside a transaction
        /// </summary>
        public static void LoadTrait()
        {DateTime methodStart = DateTime.UtcNow;  
        if (IWTrace.IsEntryEnabled) IWTrace.Entry(MethodInfo.GetCurrentMethod(), methodStart);

      try { 
            lock (LockSync)
            {
                // Create Empty Parameter Collection
                DTOIdentifierPar DTOPAR = new DTOIdentifierPar();
                // Only traitDS is replaced here; the other cached sets keep the values from their
                // last load.
                DTOPAR.PARAMETERS.AddPARAMETERSRow(null);

                // Load Cache
                traitDS = EIS.DAL.EisDAL.GetData<DTOTrait, DTOIdentifierPar>(DTOPAR);
            }
      } finally {if (IWTrace.IsExitEnabled) IWTrace.Exit(
 MethodInfo.GetCurrentMethod(),
DateTime.UtcNow,methodStart
        );}
        }

        /// <summary>
        /// Load or refresh the cache contents of DTOTraitAssignment
        /// This is thread safe so need not be inside our outside a transaction
        /// </summary>
        public static void LoadTraitAssignment()
        {DateTime methodStart = DateTime.UtcNow;  
        if (IWTrace.IsEntryEnabled) IWTrace.Entry(MethodInfo.GetCurrentMethod(), methodStart);

      try { 
            lock (LockSync)
            {
                // Create Empty Parameter Collection
                DTOIdentifierPar DTOPAR = new DTOIdentifierPar();
                // Only traitAssignmentDS is replaced here; the other cached sets keep the values
                // from their last load.
                DTOPAR.PARAMETERS.AddPARAMETERSRow(null);

                // Load Cache
                traitAssignmentDS = EIS.DAL.EisDAL.GetData<DTOTraitAssignment, DTOIdentifierPar>(DTOPAR);
            }
      } finally {if (IWTrace.IsExitEnabled) IWTrace.Exit(
 MethodInfo.GetCurrentMethod(),
DateTime.UtcNow,methodStart
        );}
        }

        /// <summary>
        /// Load or refresh the cache contents of DTOEntityTypeClassifier
        /// This is thread safe so need not be inside our outside a transaction
        /// </summary>
        public static void LoadEntityTypeClassifier()
        {DateTime methodStart = DateTime.UtcNow;  
        if (IWTrace.IsEntryEnabled) IWTrace.Entry(MethodInfo.GetCurrentMethod(), methodStart);

      try { 
            lock (LockSync)
            {
                // Create Empty Parameter Collection
                DTOIdentifierPar DTOPAR = new DTOIdentifierPar();
                // Only entityTypeClassifierDS is replaced here; the other cached sets keep the
                // values from their last load.
                DTOPAR.PARAMETERS.AddPARAMETERSRow(null);

                // Load Cache
                entityTypeClassifierDS = EIS.DAL.EisDAL.GetData<DTOEntityTypeClassifier, DTOIdentifierPar>(DTOPAR);
            }
      } finally {if (IWTrace.IsExitEnabled) IWTrace.Exit(
 MethodInfo.GetCurrentMethod(),
DateTime.UtcNow,methodStart
        );}
        }
    }
}
