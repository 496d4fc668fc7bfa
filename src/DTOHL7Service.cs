using System;
using System.Data;

namespace MinoTia.EIS.DTOHL7Service
{
    /// <summary>
    /// Typed DataSet of the domains, held in the table Domain
    /// </summary>
    public class DTODomain : DataSet
    {
        /// <summary>
        /// Create the DataSet with its empty table Domain
        /// </summary>
        public DTODomain()
        {
            this.Tables.Add("Domain");
        }
    }

    /// <summary>
    /// Typed DataSet of the entity types, held in the table EntityType
    /// </summary>
    public class DTOEntityType : DataSet
    {
        /// <summary>
        /// Create the DataSet with its empty table EntityType
        /// </summary>
        public DTOEntityType()
        {
            this.Tables.Add("EntityType");
        }
    }

    /// <summary>
    /// Typed DataSet of the traits, held in the table Trait
    /// </summary>
    public class DTOTrait : DataSet
    {
        /// <summary>
        /// Create the DataSet with its empty table Trait
        /// </summary>
        public DTOTrait()
        {
            this.Tables.Add("Trait");
        }
    }

    /// <summary>
    /// Typed DataSet of the trait assignments, held in the table TraitAssignment
    /// </summary>
    public class DTOTraitAssignment : DataSet
    {
        /// <summary>
        /// Create the DataSet with its empty table TraitAssignment
        /// </summary>
        public DTOTraitAssignment()
        {
            this.Tables.Add("TraitAssignment");
        }
    }

    /// <summary>
    /// Typed DataSet of the entity type classifiers, held in the table EntityTypeClassifier
    /// </summary>
    public class DTOEntityTypeClassifier : DataSet
    {
        /// <summary>
        /// Create the DataSet with its empty table EntityTypeClassifier
        /// </summary>
        public DTOEntityTypeClassifier()
        {
            this.Tables.Add("EntityTypeClassifier");
        }
    }

    /// <summary>
    /// Typed DataSet of the entity type/trait correspondences, held in the table EntityTypeTraitCoresp
    /// </summary>
    public class DTOEntityTypeTraitCoresp : DataSet
    {
        /// <summary>
        /// Create the DataSet with its empty table EntityTypeTraitCoresp
        /// </summary>
        public DTOEntityTypeTraitCoresp()
        {
            this.Tables.Add("EntityTypeTraitCoresp");
        }
    }
}
