/*
 * Contract for questionnaire permissions on assignments: list assigned questionnaires for a
 * questionnaire and assignment id pair, list questionnaires not assigned, add, update, and fetch
 * one by record id or as an assignment's setting. Deletion is keyed by three ids, questionnaire,
 * relation type and assignment, so a link is told apart by its relation type too.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IAssignmentQuestionnairePermissionRepository
    {
        IList<AssignmentQuestionnairePermissionModel> GetAssignQuestionnaireToAssignment(int questionaryID, int assignmentID);
        IList<QuestionnaireModel> GetQuestionnaireNotAssignToAssignment(int questionaryID);
        bool AddAssignmentQuestionnairePermission(AssignmentQuestionnairePermissionModel assignmentQuestionnairePermissionModel);
        bool DeleteQuestionnaireAssignToAssignment(int questionnaireID, int relationTypeID, int assignmentID);
        bool UpdateAssignmentQuestionnairePermission(AssignmentQuestionnairePermissionModel assignmentQuestionnairePermissionModel);
        AssignmentQuestionnairePermissionModel GetAssignmentQuestionnaireByAssignmentQuestionnaireID(int assignmentQuestionnaireID);
        AssignmentQuestionnairePermissionModel GetAssignmentQuestionnaireSettingByAssignmentID(int assignmentID);
    }
}
