/*
 * Read-only contract listing all terms attached to one assignment, looked up by id.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IAssignmentTermRepository
    {
        IList<AssignmentTermModel> GetAllAssignmentTermsByAssignmentID(int assignmentID);
    }
}
