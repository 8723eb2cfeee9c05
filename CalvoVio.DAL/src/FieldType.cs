using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Entity class to handle Field Type
    /// </summary>
    public class FieldType
    {
        #region"Properties"

        /// <summary>
        /// Does not derive from BaseModel, unlike most entities in this namespace.
        /// </summary>
        [Key]
        public int FieldTypeID { get; set; }
        public string FieldTypeName { get; set; }
        public string Description { get; set; }
        #endregion
    }

}
