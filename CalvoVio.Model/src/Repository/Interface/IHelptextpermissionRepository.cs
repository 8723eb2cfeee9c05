/*
 * Declares the contract to add a help text permission from a model and to remove it for a user,
 * group or role.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    public interface IHelpTextPermissionRepository
    {
        bool AddHelpTextPermission(HelpTextPermissonModel helptextpermissionModel);
        /// <summary>
        /// Each delete takes the audience id first and the help text id second; both are plain
        /// ints, so swapped arguments still compile.
        /// </summary>
        bool DeleteHelpTextPermissionToUser(int userID, int helpTextId);
        bool DeleteHelpTextPermissionToGroup(int groupID, int helpTextId);
        bool DeleteHelpTextPermissionToRole(int roleID, int helpTextId);
    }
}
