/*
 * Names a destination for a workflow task step type and its output table, with nullable audit
 * fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class WorkflowTaskStepTypeDestinationModel
    {
        public int WorkflowTaskStepTypesDestinationID { get; set; }
        public string Name { get; set; }
        public string OutputTable { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        /// <summary>
        /// Spelled UpdateUser and CreateUser here, unlike the UpdatedUser and CreatedUser used by
        /// the other models.
        /// </summary>
        public int? UpdateUser { get; set; }
        public int? CreateUser { get; set; }
    }
}
