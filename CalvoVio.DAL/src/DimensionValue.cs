/*
 * Holds a named value inside a dimension, tied to it by DimensionID.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Entity class to handle Dimension Values
    /// </summary>
    public class DimensionValue:BaseModel<int?>
    {
        #region Properties

        [Key]
        public int DimensionValueID { get; set; }
        /// <summary>
        /// Plain int, so a value left unset points at dimension 0.
        /// </summary>
        public int DimensionID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }


        #endregion

    }
}
