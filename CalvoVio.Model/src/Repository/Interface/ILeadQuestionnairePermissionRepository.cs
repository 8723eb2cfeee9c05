/*
 * Declares the contract linking questionnaires to leads. It covers assigned and unassigned lists,
 * add, update, removal, a read by id, and finalize and lead flow lists.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;

    public interface ILeadQuestionnairePermissionRepository
    {

        IList<LeadQuestionnairePermissionModel> GetAssignQuestionnaireToLead(int questionaryID);
        /// <summary>
        /// Returns QuestionnaireModel, while the assigned list returns
        /// LeadQuestionnairePermissionModel, so the two lists hold different shapes.
        /// </summary>
        IList<QuestionnaireModel> GetQuestionnaireNotAssignToLead(int questionaryID);
        bool AddLeadQuestionnairePermission(LeadQuestionnairePermissionModel leadQuestionnaireModel);
        /// <summary>
        /// Returns void, with no success flag, and needs both the questionnaire id and the relation
        /// type id.
        /// </summary>
        void DeleteQuestionnaireAssignToLead(int questionnaireID, int relationTypeID);
        bool UpdateLeadQuestionnairePermission(LeadQuestionnairePermissionModel leadQuestionnaireModel);
        LeadQuestionnairePermissionModel GetLeadQuestionnaireByLeadQuestionnaireID(int quoteQuestionnaireID);
        /// <summary>
        /// Takes no arguments.
        /// </summary>
        IList<LeadQuestionnairePermissionModel> GetLeadFinalizeQuestionnaire();
        IList<LeadQuestionnairePermissionModel> GetAssignQuestionnaireToLeadFlow(int questionaryID);
    }
}
