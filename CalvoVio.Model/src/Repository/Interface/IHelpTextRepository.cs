/*
 * Declares the data-access contract for HelpTextModel records: reads by id, by security key id and
 * in full, plus add, update, delete, a key check and a module update.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface IHelpTextRepository
    {
        HelpTextModel GetHelpTextByHelpTextID(int helpTextId);
        IList<HelpTextModel> GetAllHelpText();
        int AddNewHelpText(HelpTextModel helpTextModel);
        bool UpdateHelpText(HelpTextModel helpTextModel);
        bool DeleteHelpText(int helpTextId);
        bool IsHelpTextKeyExists(int helpTextId, string helpTextKey);
        IList<HelpTextModel> GetHelpTextBySecurityKeyID(int securityKryId);
        bool UpdateHelpTextModule(HelpTextModel helpTextModel);
        /// <summary>
        /// The six calls from here on pair assigned and unassigned lists for users, groups and
        /// roles, each keyed only by the help text id. A permission screen can fill both sides of
        /// one audience from one pair.
        /// </summary>
        IList<UserModel> GetUserAssignToHelpText(int helpTextID);
        IList<UserModel> GetUserNotAssignToHelpText(int helpTextID);
        IList<GroupModel> GetGroupAssignToHelpText(int helpTextID);
        IList<GroupModel> GetGroupNotAssignToHelpText(int helpTextID);
        IList<RoleModel> GetRoleAssignToHelpText(int helpTextID);
        IList<RoleModel> GetRoleNotAssignToHelpText(int helpTextID);

    }
}
