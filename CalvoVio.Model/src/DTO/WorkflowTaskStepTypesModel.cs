/*
 * Describes a workflow task step type, with an optional destination type ID, plus its fixed fields
 * and custom-fields column held as strings, and nullable audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class WorkflowTaskStepTypesModel
    {
        public int WorkflowTaskStepTypesID { get; set; }
        public int? WorkflowTaskStepTypeDestinationID { get; set; }

        public string Name { get; set; }

        public string FixedFields { get; set; }
        public string CustomFieldsColumn { get; set; }


        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdateUser { get; set; }
        public int? CreateUser { get; set; }
    }
}
