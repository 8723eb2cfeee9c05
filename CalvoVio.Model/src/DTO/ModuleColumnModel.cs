/*
 * Defines one column of a module by name, with its data type stored as a string and an optional
 * ModuleID it belongs to. Audit fields come with it.
 */
namespace CalvoVio.Model.DTO
{
    using System;

    public class ModuleColumnModel
    {
        public int ModuleColumnID { get; set; }

        public string ColumnName { get; set; }

        public string ColumnDataType { get; set; }

        public int? ModuleID { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public int? UpdatedUser { get; set; }

        public int? CreatedUser { get; set; }
    }
}
