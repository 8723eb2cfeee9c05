/*
 * Contract linking dimension values to a portal assignment: add a batch of links from one list,
 * delete a link by assignment and dimension-value ids, list an assignment's links, and list those
 * not assigned for a dimension.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IAssignmentDimensionRepository
    {
        bool addAssignmentDimension(IList<AssignmentDimensionModel> assignmentdimensionModel);
        bool DeleteAssignmentDimension(int synergyPortalAssignmentID, int dimensionValueID);
        IList<AssignmentDimensionModel> GetAssignAssignmentDimensionBySynergyPortalAssignmentID(int SynergyPortalAssignmentID);
        IList<AssignmentDimensionModel> GetAssignmentNotAssignToAssignmentDimension(int dimensionID, int SynergyPortalAssignmentID);
    }
}
