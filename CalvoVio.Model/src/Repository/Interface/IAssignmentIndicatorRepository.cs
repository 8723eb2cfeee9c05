/*
 * Contract for indicators of an assignment: list indicators or indicator categories by assignment
 * id, fetch one by its own id, and update either a single indicator or a whole List of them in one
 * call.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IAssignmentIndicatorRepository
    {
        bool UpdateAssignmentIndicatorData(List<AssignmentIndicatorModel> assignmentIndicatorModel);
        IList<AssignmentIndicatorModel> GetAllAssignmentIndicatorByAssignmentID(int assignmentId);
        bool UpdateAssignmentIndicator(AssignmentIndicatorModel assignmentIndicatorModel);
        AssignmentIndicatorModel GetAssignmentIndicatorByAssignmentIndicatorID(int assignmentIndicatorID);
        IList<AssignmentIndicatorModel> GetAllAssignmentIndicatorCategoryByAssignmentID(int assignmentId);
    }
}
