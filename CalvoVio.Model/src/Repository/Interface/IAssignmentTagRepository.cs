/*
 * Read-only contract listing the tags of one assignment by its int id.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IAssignmentTagRepository
    {
        IList<AssignmentTagModel> GetTagByAssignmentId(int assignmentId);
    }
}
