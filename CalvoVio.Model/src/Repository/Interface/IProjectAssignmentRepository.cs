/*
 * Declares how users are linked to projects. It lists assignments per project and finds users on
 * or off a project. It adds or removes a link and reads user designations.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IProjectAssignmentRepository
    {
        IList<ProjectAssignmentModel> GetProjectAssignmentByProjectID(int projectId);
        IList<ProjectAssignmentModel> GetUserAssignToProject(int projectID);
        /// <summary>
        /// Returns UserModel rather than assignment models, since these users have no assignment to
        /// the project.
        /// </summary>
        IList<UserModel> GetUserNotAssignToProject(int projectID);
        bool AddProjectAssignment(ProjectAssignmentModel projectAssignmentModel);
        /// <summary>
        /// Removal is keyed by the user and project pair, not by an assignment ID.
        /// </summary>
        bool DeleteProjectAssignToUser(int userID, int projectID);
        IList<UserDesignationModel> GetAllUserDesignation();
        /// <summary>
        /// Takes the project ID as a string, unlike the integer IDs used elsewhere in this
        /// interface.
        /// </summary>
        IList<ProjectAssignmentModel> GetAllProjectUserAssignToByProjectID(string projectId);
        ProjectAssignmentModel GetProjectAssignByProjectAssignID(int projectAssignID);
    }
}
