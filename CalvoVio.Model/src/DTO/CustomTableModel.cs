/*
 * Describes a custom table mapped to a source table name through a connection string, with active
 * and deleted flags, audit fields and its list of field definitions.
 */
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class CustomTableModel
    {
        public int CustomTableID { get; set; }
        public int ConnectionStringID { get; set; }
        public string ConnectionStringName { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string OriginalTableName { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        /// <summary>
        /// The field list is not initialized here and stays null until assigned.
        /// </summary>
        public IList<CustomTableFieldModel> CustomTableFieldList { get; set; }
        /// <summary>
        /// Page size is held as a string, so callers must parse it; the nullable
        /// IsCustomColumnWidth treats null separately from false.
        /// </summary>
        public string RecordPerPage { get; set; }
        public bool? IsCustomColumnWidth { get; set; }
    }
}
