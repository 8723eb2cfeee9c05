/*
 * Ties a questionnaire to a lead flow and a relation type, with a title, an order index and audit
 * fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class LeadFlowQuestionnairePermissionModel
    {
        public int LeadFlowQuestionnairePermissionID { get; set; }
        public Nullable<int> QuestionaryID { get; set; }
        public Nullable<int> RelationTypeID { get; set; }
        /// <summary>
        /// Nullable, so an unset index is null rather than 0.
        /// </summary>
        public Nullable<int> OrderIndex { get; set; }
        public string Title { get; set; }
        public int LeadFlowID { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
    }
}
