/*
 * Contract for assignments: fetch, list, add, update and delete by int id, a name existence check
 * paired with an id, an UpdateIsDeletedAssignment call kept apart from DeleteAssignment, and a
 * paged search.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IAssignmentRepository
    {
        AssignmentModel GetAssignmentByAssignmentID(int assignmentId);
        IList<AssignmentModel> GetAllAssignment();
        int AddAssignment(AssignmentModel assignmentModel);
        bool UpdateAssignment(AssignmentModel assignmentModel);
        bool DeleteAssignment(int assignmentId);
        bool IsAssignmentNameExists(int assignmentId, string assignmentName);
        bool UpdateIsDeletedAssignment(int assignmentId);
        /// <summary>
        /// Category and term ids arrive as strings, the search text comes with a bool istagname
        /// flag, and paging is a page number plus a long page size; everything returns in one
        /// SearchAssignmentModel.
        /// </summary>
        SearchAssignmentModel GetSearchAssignment(string categoryIds, string serachDatas, bool istagname,string termId, int pageNum, long pageSize);
    }
}
