/*
 * Declares the data-access contract for issue presets: read by id, list, add, update, rename, and
 * two delete calls.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface IIssuePresetRepository
    {
        IssuePresetModel GetIssuePresetByIssuePresetID(int issuePresetId);
        int AddNewIssuePreset(IssuePresetModel issuePresetModel);
        bool UpdateIssuePreset(IssuePresetModel issuePresetModel);
        /// <summary>
        /// Takes no parameters, so any user filtering happens inside the implementation.
        /// </summary>
        IList<IssuePresetModel> GetAllIssuePresetByUserID();
        bool UpdateIssuePresetName(int id, string name);
        bool DeleteIssuePreset(int issuePresetId);
        /// <summary>
        /// Two separate delete calls exist; this one is the variant named for related data, and
        /// callers choose between the two.
        /// </summary>
        bool DeleteIssuePresetWithRelation(int issuePresetId);
    }
}
