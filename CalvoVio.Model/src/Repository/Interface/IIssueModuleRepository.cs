/*
 * Declares the contract that links project modules to issues and to issue presets. It lists links
 * by either key and adds, updates or deletes a single link.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface IIssueModuleRepository
    {
        IList<IssueModuleModel> GetProjectModuleByIssueId(int issueID);
        int AddNewIssueModule(IssueModuleModel issueModuleModel);
        bool UpdateIssueModule(IssueModuleModel issueModuleModel);
        bool DeleteIssueModel(int issueModuleId);
        /// <summary>
        /// Takes an issue preset id instead of an issue id and returns the same IssueModuleModel
        /// shape.
        /// </summary>
        IList<IssueModuleModel> GetProjectModuleByIssuePresetId(int issuePresetId);
    }
}
