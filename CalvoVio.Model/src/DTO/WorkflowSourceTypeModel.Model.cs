/*
 * Names a workflow source type by ID and name, with nullable creator, updater and timestamp
 * fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class WorkflowSourceTypeModel
    {
        public int WorkflowSourceTypeID { get; set; }

        public string SourceTypeName { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public int? UpdatedUser { get; set; }

        public int? CreatedUser { get; set; }
    }
}
