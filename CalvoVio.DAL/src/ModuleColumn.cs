/*
 * Describes one column of a module by its name, a data type string and an optional module ID.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class ModuleColumn : BaseModel<int?>
    {
        [Key]
        public int ModuleColumnID { get; set; }
        /// <summary>
        /// MaxLength caps ColumnName at 250 characters for validation.
        /// </summary>
        [MaxLength(250)]
        public string ColumnName { get; set; }
        public int? ModuleID { get; set; }
        public string ColumnDataType { get; set; }
    }
}
