/*
 * Declares the contract linking questionnaires to lead flows. It covers assigned and unassigned
 * lists, add, update, single and bulk removal, a read by id, and a finalize list per flow.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface ILeadFlowQuestionnairePermissionRepository
    {
        IList<LeadFlowQuestionnairePermissionModel> GetAssignQuestionnaireToLeadFlow(int questionaryID, int leadFlowID);
        IList<LeadFlowQuestionnairePermissionModel> GetQuestionnaireNotAssignToLeadFLow(int questionaryID, int leadFlowID);
        bool AddLeadFlowQuestionnairePermission(LeadFlowQuestionnairePermissionModel leadQuestionnaireModel);
        /// <summary>
        /// Returns void and needs the questionnaire id, the relation type id and the lead flow id.
        /// </summary>
        void DeleteQuestionnaireAssignToLeadFlow(int questionnaireID, int relationTypeID, int leadFlowID);
        /// <summary>
        /// Removes by lead flow id alone and, unlike the single removal above, returns a bool.
        /// </summary>
        bool DeleteAllQuestionnaireAssignToLeadFlow(int leadFlowID);
        bool UpdateLeadFlowQuestionnairePermission(LeadFlowQuestionnairePermissionModel leadQuestionnaireModel);
        LeadFlowQuestionnairePermissionModel GetLeadFlowQuestionnaireByLeadFlowQuestionnaireID(int quoteQuestionnaireID);
        /// <summary>
        /// Keyed only by lead flow id, in contrast to the list calls above, which also take a
        /// questionnaire id.
        /// </summary>
        IList<LeadFlowQuestionnairePermissionModel> GetLeadFlowFinalizeQuestionnaire(int leadFlowID);


    }
}
