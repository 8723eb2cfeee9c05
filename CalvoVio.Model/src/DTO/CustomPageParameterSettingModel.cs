/*
 * Maps one header template placeholder to one row template parameter, keyed by the header and row
 * template IDs, with audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class CustomPageParameterSettingModel
    {
        public int ParameterID { get; set; }
        public int CustomPageHeaderID { get; set; }
        public string HeaderPlaceholder { get; set; }
        public int CustomPageRowID { get; set; }
        public string RowParameter { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
    }
}
