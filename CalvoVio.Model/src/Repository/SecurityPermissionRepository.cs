/*
 * Builds the permission and menu data for the signed-in user and for the permission editor, and
 * saves edited permissions. Read methods run stored procedures through SqlQuery, copy each row
 * into SecurityPermissionModel and sort by DisplayOrder. Editor reads are then nested into
 * SecurityPermissionEditModel trees by parent key, and AddSecurityPermission flattens such a tree
 * back into rows before it inserts or updates them. The menu methods do not query security keys
 * themselves but filter SessionHelper.SecurityPermissionList, so that list must already be filled;
 * their report and help-text children come from per-user procedures keyed by SessionHelper.UserID.
 * Every method with a try block logs failures through ErrorLogHandling, and all catches except the
 * validation one in AddSecurityPermission rethrow.
 */
using CalvoVio.DAL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.SqlClient;
using System.Data;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System.Data.Entity;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository over the SecurityPermission entity. Besides writing that entity, it reads several
    /// stored-procedure result sets through the same dataContext: permissions by user, permissions
    /// by user, group or role, report permissions and help-text permissions.
    /// </summary>
    public class SecurityPermissionRepository : BaseRepository<SecurityPermission, CalvoVioDBContext>, ISecurityPermissionRepository
    {
        /// <summary>
        /// Returns the flat permission list for one user, ordered by DisplayOrder. Rows are not
        /// nested here; ParentSecurityKeyID is kept so callers can rebuild the hierarchy.
        /// GrantDenyFlag, SecurityPermissionID and the user, group and role IDs are not mapped from
        /// this result set, so they stay at the model's defaults.
        /// </summary>
        public IList<SecurityPermissionModel> GetAllSecurityPermissionByUserID(int userID)
        {
            try
            {
                // SessionHelper.IsShowPolicy chooses between the full list and a list with a fixed
                // set of keys removed. The flag is read on each call, so a change to it takes
                // effect on the next call.
                if(SessionHelper.IsShowPolicy)
                {
                    // SqlQuery on a DbSet returns a DbSqlQuery, which is enumerated in memory, so
                    // the select and OrderBy run in process after the procedure has returned all
                    // rows. The @p0 placeholder is bound to userID as a SQL parameter, not spliced
                    // into the text. OrderBy is stable, so rows with equal DisplayOrder keep the
                    // order in which the procedure returned them.
                    var securityPermissionModelList = (from security in dataContext.SecurityPermissionsByUser.SqlQuery("dbo.GetAllSecurityPermissionByUser @p0", userID)
                                                       select new SecurityPermissionModel()
                                                       {
                                                           SecurityKeyID = security.SecurityKeyID,
                                                           SecurityKeyName = security.SecurityKeyName,
                                                           IsPublic = security.IsPublic,
                                                           SecuritySettingID = security.SecuritySettingID,
                                                           Menu = security.Menu,
                                                           NavigationURL = security.NavigationURL,
                                                           MenuIcon = security.MenuIcon,
                                                           IsVisible = security.IsVisible,
                                                           ParentSecurityKeyID = security.SecurityKeyParentID,
                                                           DisplayOrder = security.DisplayOrder,
                                                       }).OrderBy(menu => menu.DisplayOrder).ToList();
                    return securityPermissionModelList;
                }
                else
                {
                    // Same procedure call as above, but this where clause runs in memory on the
                    // returned rows and drops each key in the listed SecurityMapKey set. Adding or
                    // removing a key here changes what users see while IsShowPolicy is false.
                    // Children of a dropped key are not removed, so their ParentSecurityKeyID then
                    // names a key absent from the list.
                    var securityPermissionModelList = (from security in dataContext.SecurityPermissionsByUser.SqlQuery("dbo.GetAllSecurityPermissionByUser @p0", userID)
                                                       where security.SecurityKeyID != (int)SecurityMapKey.LoadPolicyForm
                                                       && security.SecurityKeyID != (int)SecurityMapKey.LoadPolicyPayment
                                                       && security.SecurityKeyID != (int)SecurityMapKey.LoadClaimIntimationForm
                                                       && security.SecurityKeyID != (int)SecurityMapKey.ClaimInProgress 
                                                       && security.SecurityKeyID != (int)SecurityMapKey.New 
                                                       && security.SecurityKeyID != (int)SecurityMapKey.NotYetReceiptOutstanding 
                                                       && security.SecurityKeyID != (int)SecurityMapKey.ClosedAllReceiptsReceived 
                                                       && security.SecurityKeyID != (int)SecurityMapKey.CancelCommission
                                                       && security.SecurityKeyID != (int)SecurityMapKey.ClaimIntimation
                                                       && security.SecurityKeyID != (int)SecurityMapKey.OTHClaims
                                                       && security.SecurityKeyID != (int)SecurityMapKey.MTAClaims
                                                       && security.SecurityKeyID != (int)SecurityMapKey.HMPVClaims
                                                       && security.SecurityKeyID != (int)SecurityMapKey.ExistingClaims
                                                       && security.SecurityKeyID != (int)SecurityMapKey.ExistingPolicy
                                                       && security.SecurityKeyID != (int)SecurityMapKey.ExistingMTA
                                                       && security.SecurityKeyID != (int)SecurityMapKey.MortgageMTA
                                                       && security.SecurityKeyID != (int)SecurityMapKey.MortgageTerminate
                                                       && security.SecurityKeyID != (int)SecurityMapKey.RenewalPolicy
                                                       && security.SecurityKeyID != (int)SecurityMapKey.PaymentDetails
                                                       select new SecurityPermissionModel()
                                                       {
                                                           SecurityKeyID = security.SecurityKeyID,
                                                           SecurityKeyName = security.SecurityKeyName,
                                                           IsPublic = security.IsPublic,
                                                           SecuritySettingID = security.SecuritySettingID,
                                                           Menu = security.Menu,
                                                           NavigationURL = security.NavigationURL,
                                                           MenuIcon = security.MenuIcon,
                                                           IsVisible = security.IsVisible,
                                                           ParentSecurityKeyID = security.SecurityKeyParentID,
                                                           DisplayOrder = security.DisplayOrder,
                                                       }).OrderBy(menu => menu.DisplayOrder).ToList();
                    return securityPermissionModelList;
                }
               
            }
            catch (Exception ex)
            {
                // Logs the exception with this method's location and a fixed description, then
                // rethrows, so the caller still sees the failure.
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/GetAllSecurityPermissionByUserID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Security Permission By UserID");
                throw ex;
            }
        }

        /// <summary>
        /// Loads the permission rows stored for one user through dbo.GetSecurityPermissionForUser,
        /// including the grant/deny flag and the user, group and role assignment fields, and
        /// returns them as a parent/child tree for editing. Roots are the rows without a parent
        /// key; GetSecurityPermmissionInParentChildManner decides how rows nest and which are left
        /// out.
        /// </summary>
        public List<SecurityPermissionEditModel> GetAllUserSecurityPermission(int userID)
        {
            try
            {
                // Rows are sorted by DisplayOrder before nesting. The tree builder selects with
                // Where, which keeps this order, so siblings at every level come out in
                // DisplayOrder.
                var modelList = (from security in dataContext.SecurityPermissionsByType.SqlQuery("dbo.GetSecurityPermissionForUser @p0", userID)
                                 select new SecurityPermissionModel()
                                 {
                                     SecurityKeyID = security.SecurityKeyID,
                                     SecurityKeyName = security.SecurityKeyName,
                                     IsPublic = security.IsPublic,
                                     SecuritySettingID = security.SecuritySettingID,
                                     Menu = security.Menu,
                                     NavigationURL = security.NavigationURL,
                                     MenuIcon = security.MenuIcon,
                                     IsVisible = security.IsVisible,
                                     ParentSecurityKeyID = security.SecurityKeyParentID,
                                     GrantDenyFlag = security.GrantDenyFlag,
                                     SecurityPermissionID = security.SecurityPermissionID,
                                     UserID = security.UserID,
                                     GroupID = security.GroupID,
                                     RoleID = security.RoleID,
                                     DisplayOrder = security.DisplayOrder,
                                 }).OrderBy(menu => menu.DisplayOrder).ToList();


                // Nesting drops NavigationURL, MenuIcon and DisplayOrder, because the tree builder
                // does not copy them onto the edit model.
                return GetSecurityPermmissionInParentChildManner(modelList);
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/GetAllUserSecurityPermission", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All User Security Permission By UserId");
                throw ex;
            }
        }

        /// <summary>
        /// Same as GetAllUserSecurityPermission, except the rows come from
        /// dbo.GetSecurityPermissionForGroup for one group ID.
        /// </summary>
        public List<SecurityPermissionEditModel> GetAllGroupSecurityPermission(int groupID)
        {
            try
            {
                var modelList = (from security in dataContext.SecurityPermissionsByType.SqlQuery("dbo.GetSecurityPermissionForGroup @p0", groupID)
                                 select new SecurityPermissionModel()
                                 {
                                     SecurityKeyID = security.SecurityKeyID,
                                     SecurityKeyName = security.SecurityKeyName,
                                     IsPublic = security.IsPublic,
                                     SecuritySettingID = security.SecuritySettingID,
                                     Menu = security.Menu,
                                     NavigationURL = security.NavigationURL,
                                     MenuIcon = security.MenuIcon,
                                     IsVisible = security.IsVisible,
                                     ParentSecurityKeyID = security.SecurityKeyParentID,
                                     GrantDenyFlag = security.GrantDenyFlag,
                                     SecurityPermissionID = security.SecurityPermissionID,
                                     UserID = security.UserID,
                                     GroupID = security.GroupID,
                                     RoleID = security.RoleID,
                                     DisplayOrder = security.DisplayOrder,
                                 }).OrderBy(menu => menu.DisplayOrder).ToList();
                // The group's rows are nested with the same builder, so root and orphan rules
                // match the user version.
                return GetSecurityPermmissionInParentChildManner(modelList);
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/GetAllGroupSecurityPermission", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Group Security Permission By GroupId");
                throw ex;
            }
        }

        /// <summary>
        /// Same as GetAllUserSecurityPermission, except the rows come from
        /// dbo.GetSecurityPermissionForRole for one role ID.
        /// </summary>
        public List<SecurityPermissionEditModel> GetAllRoleSecurityPermission(int roleID)
        {
            try
            {
                var modelList = (from security in dataContext.SecurityPermissionsByType.SqlQuery("dbo.GetSecurityPermissionForRole @p0", roleID)
                                 select new SecurityPermissionModel()
                                 {
                                     SecurityKeyID = security.SecurityKeyID,
                                     SecurityKeyName = security.SecurityKeyName,
                                     IsPublic = security.IsPublic,
                                     SecuritySettingID = security.SecuritySettingID,
                                     Menu = security.Menu,
                                     NavigationURL = security.NavigationURL,
                                     MenuIcon = security.MenuIcon,
                                     IsVisible = security.IsVisible,
                                     ParentSecurityKeyID = security.SecurityKeyParentID,
                                     GrantDenyFlag = security.GrantDenyFlag,
                                     SecurityPermissionID = security.SecurityPermissionID,
                                     UserID = security.UserID,
                                     GroupID = security.GroupID,
                                     RoleID = security.RoleID,
                                     DisplayOrder = security.DisplayOrder,
                                 }).OrderBy(menu => menu.DisplayOrder).ToList();
                // The role's rows are nested with the same builder, so root and orphan rules match
                // the user version.
                return GetSecurityPermmissionInParentChildManner(modelList);
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/GetAllRoleSecurityPermission", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Role Security Permission By RoleId");
                throw ex;
            }
        }

        /// <summary>
        /// Turns a flat, already sorted list into a forest. Each row whose ParentSecurityKeyID is
        /// null becomes a root, and GetSecurityPermmissionChildItem attaches its descendants by
        /// searching the whole list for matching parent keys. Example: rows 10 (no parent), 11
        /// (parent 10), 12 (parent 11) and 20 (parent 99) give one root 10 with child 11 and
        /// grandchild 12. Row 20 appears nowhere, because no chain from a root reaches key 99. An
        /// empty list gives an empty result.
        /// </summary>
        public List<SecurityPermissionEditModel> GetSecurityPermmissionInParentChildManner(List<SecurityPermissionModel> permission)
        {
            var spemList = new List<SecurityPermissionEditModel>();
            // Only rows with no parent are roots; a row whose parent key is set but missing from
            // the list is not promoted to a root.
            var parentList = permission.Where(p => p.ParentSecurityKeyID == null).ToList();
            foreach (var parent in parentList)
            {
                var spem = new SecurityPermissionEditModel();
                spem.SecurityKeyID = parent.SecurityKeyID;
                spem.SecurityKeyName = parent.SecurityKeyName;
                spem.IsPublic = parent.IsPublic;
                spem.IsVisible = parent.IsVisible;
                spem.SecuritySettingID = parent.SecuritySettingID;
                spem.ParentSecurityKeyID = parent.ParentSecurityKeyID;
                spem.Menu = parent.Menu;
                spem.GrantDenyFlag = parent.GrantDenyFlag;
                spem.SecurityPermissionID = parent.SecurityPermissionID;
                spem.UserID = parent.UserID;
                spem.GroupID = parent.GroupID;
                spem.RoleID = parent.RoleID;
                // Every root gets a list here, empty when it has no children, while deeper nodes
                // get one only when they have children of their own.
                spem.ChildSecurityItem = GetSecurityPermmissionChildItem(permission, spem);
                spemList.Add(spem);
            }
            return spemList;
        }

        /// <summary>
        /// Returns the direct children of spem from the flat list and recurses into any child that
        /// itself has children, building the tree depth first. Each level scans the full list, so
        /// the work grows with the number of rows times the number of nodes. Parent links must not
        /// form a cycle, since the recursion has no depth limit or visited set. If two rows share a
        /// SecurityKeyID, the children are attached under both of them, so that subtree appears
        /// twice.
        /// </summary>
        public List<SecurityPermissionEditModel> GetSecurityPermmissionChildItem(List<SecurityPermissionModel> permission, SecurityPermissionEditModel spem)
        {
            var spemList = new List<SecurityPermissionEditModel>();
            // Children match when their parent key equals this node's key; ParentSecurityKeyID is
            // compared as a nullable value, so rows with a null parent never match here.
            var childList = permission.Where(p => p.ParentSecurityKeyID == spem.SecurityKeyID).ToList();
            foreach (var child in childList)
            {
                var childspem = new SecurityPermissionEditModel();
                childspem.SecurityKeyID = child.SecurityKeyID;
                childspem.SecurityKeyName = child.SecurityKeyName;
                childspem.IsPublic = child.IsPublic;
                childspem.IsVisible = child.IsVisible;
                childspem.SecuritySettingID = child.SecuritySettingID;
                childspem.ParentSecurityKeyID = child.ParentSecurityKeyID;
                childspem.Menu = child.Menu;
                childspem.GrantDenyFlag = child.GrantDenyFlag;
                childspem.SecurityPermissionID = child.SecurityPermissionID;
                childspem.UserID = child.UserID;
                childspem.GroupID = child.GroupID;
                childspem.RoleID = child.RoleID;

                // Leaf nodes skip the recursive call, so their ChildSecurityItem keeps whatever
                // value the edit model starts with. Code reading the tree must accept both null
                // and empty child lists, as GetSecuirtyPermissionModelFromEditList does.
                if (permission.Any(p => p.ParentSecurityKeyID == child.SecurityKeyID))
                {
                    childspem.ChildSecurityItem = GetSecurityPermmissionChildItem(permission, childspem);
                }

                spemList.Add(childspem);
            }
            return spemList;
        }

        /// <summary>
        /// Builds the top menu from the session permission list. An entry is shown when it is
        /// visible, is of menu type Menu, and is either granted or public. It keeps the session
        /// list's order, translates the key into a title and uses SecurityKeyID as MenuId. No
        /// database call happens here, so the result depends entirely on what
        /// SessionHelper.SecurityPermissionList holds at the time.
        /// </summary>
        public IList<MenuModel> GetMainMenu()
        {
            try
            {
                // HasAccess || IsPublic lets public entries through without a grant;
                // GetSiderBarMenu requires HasAccess alone.
                var mainMenu = (from menu in SessionHelper.SecurityPermissionList
                                where menu.IsVisible && ((menu.HasAccess) || menu.IsPublic) && menu.Menu == (int)MenuType.Menu
                                select new MenuModel
                                {
                                    MenuKey = menu.SecurityKeyName,
                                    MenuTittle = TranslatorHelper.GetResourceByKey(menu.SecurityKeyName),
                                    IsVisible = menu.IsVisible,
                                    NavigationURL = menu.NavigationURL,
                                    MenuIcon = menu.MenuIcon,
                                    MenuId = menu.SecurityKeyID
                                }).ToList();
                // The query was materialized with ToList, so all translation calls have run before
                // return and the caller gets a fixed list.
                return mainMenu;
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/GetMainMenu", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Main Menu");
                throw ex;
            }
        }

        /// <summary>
        /// Builds the sidebar under one main menu entry. Sub-parents are the visible, granted
        /// SubParent entries whose parent is parentMenuId, in DisplayOrder, with key 116 always
        /// left out. For each sub-parent the children come from report permissions, help-text
        /// permissions, or the Child entries beneath it in the session list. Example: parentMenuId
        /// 5 with two sub-parents of DisplayOrder 2 and 1 returns them as 1 then 2, each with
        /// ChildMenu filled.
        /// </summary>
        public IList<MenuModel> GetSiderBarMenu(int parentMenuId)
        {
            try
            {
                // Unlike GetMainMenu, IsPublic does not admit an entry here; HasAccess must be
                // true.
                var subParentsList = (from menu in SessionHelper.SecurityPermissionList
                                      where menu.IsVisible && menu.HasAccess && menu.Menu == (int)MenuType.SubParent && menu.ParentSecurityKeyID == parentMenuId && menu.SecurityKeyID != 116
                                      orderby menu.DisplayOrder
                                      select menu).ToList();


                var sideBarMenu = new List<MenuModel>();

                if (subParentsList != null)
                {
                    // Sub-parents are visited in DisplayOrder, so the output follows that order.
                    foreach (var menuItem in subParentsList)
                    {
                        // A new child list is made for each sub-parent, so a branch that finds no
                        // rows leaves an empty ChildMenu rather than sharing another item's list.
                        var siderBarMenuItem = new MenuModel();
                        List<MenuModel> siderBarChildMenu = new List<MenuModel>();

                        // The chain compares the key with fixed SecurityMapKey values and literal
                        // IDs in order, and the first match decides where the children come from;
                        // a key that matches none falls through to the session-list children.
                        // Report branches call getChildReportsByModule and help-text branches call
                        // getChildHelpTextByModule, each with a UtilityModule ID for the query and
                        // a name that becomes the URL path segment.
                        if (menuItem.SecurityKeyID == (int)SecurityMapKey.SmartDashboards)
                        {
                            siderBarChildMenu = getChildReportsByModule((int)UtilityModule.TestFlows, "TestFlows");
                        }
                        else if (menuItem.SecurityKeyID == (int)SecurityMapKey.Synergy)
                        {
                            siderBarChildMenu = getChildReportsByModule((int)UtilityModule.ProcessingItem, "ProcessingItem");
                        }
                        else if (menuItem.SecurityKeyID == (int)SecurityMapKey.Configuration)
                        {
                            siderBarChildMenu = getChildReportsByModule((int)UtilityModule.ZalveviaConfiguration, "ZalveviaConfiguration");
                        }
                        else if (menuItem.SecurityKeyID == (int)SecurityMapKey.CustomerPortals)
                        {
                            siderBarChildMenu = getChildReportsByModule((int)UtilityModule.PreFilledForm, "PreFilledForm");
                        }
                        else if (menuItem.SecurityKeyID == (int)SecurityMapKey.Leads)
                        {
                            siderBarChildMenu = getChildReportsByModule((int)UtilityModule.Leads, "Leads");
                        }
                        else if (menuItem.SecurityKeyID == (int)SecurityMapKey.SalesDashBoards)
                        {
                            siderBarChildMenu = getChildReportsByModule((int)UtilityModule.DashBoards, "DashBoards");
                        }
                        else if (menuItem.SecurityKeyID == (int)SecurityMapKey.TestFlow)
                        {
                            siderBarChildMenu = getChildHelpTextByModule((int)UtilityModule.TestFlows, "TestFlows");
                        }
                        else if (menuItem.SecurityKeyID == 44)
                        {
                            // Keys 44, 45, 46, 48 and 67 are compared as plain numbers rather than
                            // through SecurityMapKey, so changing the enum does not move these
                            // branches.
                            siderBarChildMenu = getChildHelpTextByModule((int)UtilityModule.ProcessingItem, "ProcessingItem");
                        }
                        else if (menuItem.SecurityKeyID == 45)
                        {
                            siderBarChildMenu = getChildHelpTextByModule((int)UtilityModule.PreFilledForm, "PreFilledForm");
                        }
                        else if (menuItem.SecurityKeyID == 46)
                        {
                            siderBarChildMenu = getChildHelpTextByModule((int)UtilityModule.ZalveviaConfiguration, "ZalveviaConfiguration");
                        }
                        else if (menuItem.SecurityKeyID == 48)
                        {
                            siderBarChildMenu = getChildHelpTextByModule((int)UtilityModule.Leads, "Leads");
                        }
                        else if (menuItem.SecurityKeyID == 67)
                        {
                            siderBarChildMenu = getChildHelpTextByModule((int)UtilityModule.DashBoards, "DashBoards");
                        }
                        else if (menuItem.SecurityKeyID == (int)SecurityMapKey.IssueTrackerExpandMenu)
                        {
                            siderBarChildMenu = getChildReportsByModule((int)UtilityModule.IssueTrackers, "IssueTrackers");
                        }
                        else if (menuItem.SecurityKeyID == (int)SecurityMapKey.IssueTrackerExportIssues)
                        {
                            siderBarChildMenu = getChildHelpTextByModule((int)UtilityModule.IssueTrackers, "IssueTrackers");
                        }
                        else if (menuItem.SecurityKeyID == (int)SecurityMapKey.SynergyConfigurationDataMapPortal)
                        {
                            siderBarChildMenu = getChildHelpTextByModule((int)UtilityModule.SynergyPortals, "SynergyPortals");
                        }
                        else if (menuItem.SecurityKeyID == (int)SecurityMapKey.CustomerProtalsExpandMenu)
                        {
                            siderBarChildMenu = getChildReportsByModule((int)UtilityModule.Portals, "Portals");
                        }
                        else if (menuItem.SecurityKeyID == (int)SecurityMapKey.QuestionnairesExportRpt)
                        {
                            siderBarChildMenu = getChildReportsByModule((int)UtilityModule.Questionnaires, "Questionnaires");
                        }
                        else if (menuItem.SecurityKeyID == (int)SecurityMapKey.QuestionnairesExport)
                        {
                            siderBarChildMenu = getChildHelpTextByModule((int)UtilityModule.Questionnaires, "Questionnaires");
                        }
                        else if (menuItem.SecurityKeyID == (int)SecurityMapKey.ConfigurationSales)
                        {
                            siderBarChildMenu = getChildHelpTextByModule((int)UtilityModule.Sales, "Sales");
                        }
                        else if (menuItem.SecurityKeyID == (int)SecurityMapKey.ReportsSales)
                        {
                            siderBarChildMenu = getChildReportsByModule((int)UtilityModule.Sales, "Sales");
                        }
                        else if (menuItem.SecurityKeyID == (int)SecurityMapKey.ReportsData)
                        {
                            siderBarChildMenu = getChildReportsByModule((int)UtilityModule.DataManagements, "DataManagements");
                        }
                        else if (menuItem.SecurityKeyID == (int)SecurityMapKey.ConfigurationData)
                        {
                            siderBarChildMenu = getChildHelpTextByModule((int)UtilityModule.DataManagements, "DataManagements");
                        }
                        else if (menuItem.SecurityKeyID == (int)SecurityMapKey.SynergyConfigurationSynergyPortals)
                        {
                            // The module ID here is SynergyConfiguration while the name passed is
                            // "SynergyPortals", so reports are read for one module but their URLs
                            // use the SynergyPortals path.
                            siderBarChildMenu = getChildReportsByModule((int)UtilityModule.SynergyConfiguration, "SynergyPortals");
                        }
                        else if (menuItem.SecurityKeyID == (int)SecurityMapKey.SynergyDashboards)
                        {
                            siderBarChildMenu = getChildReportsByModule((int)UtilityModule.SynergyPortals, "SynergyPortals");
                        }
                        else
                        {
                            // Fallback source: Child-type entries directly under this sub-parent
                            // in the session list, excluding key 117, in session-list order
                            // because no orderby is applied. Only one level is taken; entries
                            // further down are not attached.
                            var menuList = (from menu in SessionHelper.SecurityPermissionList
                                            where menu.IsVisible && menu.HasAccess && menu.Menu == (int)MenuType.Child && menu.ParentSecurityKeyID == menuItem.SecurityKeyID && menu.SecurityKeyID != 117
                                            select menu).ToList();

                            foreach (var menu in menuList)
                            {
                                var sideMenu = new MenuModel();
                                sideMenu.MenuKey = menu.SecurityKeyName;
                                sideMenu.MenuTittle = TranslatorHelper.GetResourceByKey(menu.SecurityKeyName);
                                sideMenu.IsVisible = menu.IsVisible;
                                sideMenu.NavigationURL = menu.NavigationURL;
                                sideMenu.MenuIcon = menu.MenuIcon;
                                sideMenu.MenuId = menu.SecurityKeyID;
                                siderBarChildMenu.Add(sideMenu);
                            }
                        }

                        siderBarMenuItem.MenuKey = menuItem.SecurityKeyName;
                        // MenuKey keeps the raw key while the title is its translation from
                        // TranslatorHelper.
                        siderBarMenuItem.MenuTittle = TranslatorHelper.GetResourceByKey(menuItem.SecurityKeyName);
                        siderBarMenuItem.IsVisible = menuItem.IsVisible;
                        siderBarMenuItem.NavigationURL = menuItem.NavigationURL;
                        siderBarMenuItem.MenuIcon = menuItem.MenuIcon;
                        siderBarMenuItem.MenuId = menuItem.SecurityKeyID;
                        // ChildMenu is set for every sub-parent, whichever branch filled it.
                        siderBarMenuItem.ChildMenu = siderBarChildMenu;
                        sideBarMenu.Add(siderBarMenuItem);
                    }
                }
                // An empty list is returned when no sub-parent matches, for example when
                // parentMenuId has no visible, granted SubParent entries.
                return sideBarMenu;
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/GetSiderBarMenu", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Sider Bar Menu");
                throw ex;
            }
        }

        /// <summary>
        /// getChildReportsByModule: To Get All The Child Menu Item which is Reports under perticular module
        /// </summary>
        private List<MenuModel> getChildReportsByModule(int moduleId, string moduleName)
        {
            // Reads report permissions for the session user in one module through
            // dbo.GetAllReportPermissionByUser, with @p0 bound to SessionHelper.UserID and @p1 to
            // moduleId. Results are materialized with ToList before Where, so every filter runs in
            // memory. The two ReportPermissionCheck entries for draft/edit and approve are always
            // removed.
            try
            {
                var childMenu = new List<GetReportPermission>();

                // moduleName is compared by exact, case-sensitive string equality. For "Leads",
                // reports flagged IsShowInLeadDetails are also removed; getLeadReports returns
                // exactly that set.
                if (moduleName == "Leads")
                {
                    childMenu = dataContext.GetReportPermissions.SqlQuery("dbo.GetAllReportPermissionByUser @p0, @p1", SessionHelper.UserID, moduleId).ToList().Where(rp => (rp.ReportPermissionId) != ReportPermissionCheck.ICanDraftEditReports && (rp.ReportPermissionId) != ReportPermissionCheck.ICanApprove && rp.IsShowInLeadDetails == false).ToList();
                }
                else
                {
                    childMenu = dataContext.GetReportPermissions.SqlQuery("dbo.GetAllReportPermissionByUser @p0, @p1", SessionHelper.UserID, moduleId).ToList().Where(rp => (rp.ReportPermissionId) != ReportPermissionCheck.ICanDraftEditReports && (rp.ReportPermissionId) != ReportPermissionCheck.ICanApprove).ToList();
                }


                // For "Sales", the list built by the else branch above is replaced by a fresh
                // query that also drops ExportVersion reports, which getQuoteExportVersionReports
                // returns instead; the Sales module therefore takes two procedure calls.
                if (moduleName == "Sales")
                {
                    childMenu = dataContext.GetReportPermissions.SqlQuery("dbo.GetAllReportPermissionByUser @p0, @p1", SessionHelper.UserID, moduleId).ToList().Where(rp => (rp.ReportPermissionId) != ReportPermissionCheck.ICanDraftEditReports && (rp.ReportPermissionId) != ReportPermissionCheck.ICanApprove && rp.ExportVersion == false).ToList();
                }

                // One entry per remaining report, in the order the procedure returned them.
                List<MenuModel> MenuItems = new List<MenuModel>();
                foreach (var report in childMenu)
                {
                    MenuModel ViewHrchy = new MenuModel();
                    if (moduleId == (int)UtilityModule.DashBoards)
                    {
                        ViewHrchy.MenuKey = "";
                        ViewHrchy.MenuTittle = report.ReportName;
                        ViewHrchy.IsVisible = true;
                        ViewHrchy.NavigationURL = @"/" + moduleName + "/#/" + moduleName + "ReportsViewer?url=" + report.ReportID + "";
                        ViewHrchy.MenuIcon = "";
                        ViewHrchy.MenuId = 0;
                    }
                    else
                    {
                        ViewHrchy.MenuKey = "";
                        ViewHrchy.MenuTittle = report.ReportName;
                        ViewHrchy.IsVisible = true;
                        // URL example: moduleName "Leads" with ReportID 12 gives
                        // /Leads/#/LeadsReportsViewer?url=12. MenuId is 0 for every entry, so the
                        // report ID travels only inside the URL.
                        ViewHrchy.NavigationURL = @"/" + moduleName + "/#/" + moduleName + "ReportsViewer?url=" + report.ReportID + "";
                        ViewHrchy.MenuIcon = "";
                        ViewHrchy.MenuId = 0;
                    }

                    MenuItems.Add(ViewHrchy);
                }
                return MenuItems;
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/getChildReportsByModule", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at get Child Reports By Module");
                throw ex;
            }
        }

        /// <summary>
        /// Returns the Leads reports shown on lead details. It uses the same procedure and
        /// draft/approve exclusions as the sidebar but keeps only IsShowInLeadDetails rows, the set
        /// the sidebar's Leads branch removes. Here MenuId carries the ReportID, and
        /// LeadDefaultReport is copied so the caller can pick the default report.
        /// </summary>
        public List<MenuModel> getLeadReports()
        {
            try
            {
                var childMenu = dataContext.GetReportPermissions.SqlQuery("dbo.GetAllReportPermissionByUser @p0, @p1", SessionHelper.UserID, (int)UtilityModule.Leads).ToList().Where(rp => (rp.ReportPermissionId) != ReportPermissionCheck.ICanDraftEditReports && (rp.ReportPermissionId) != ReportPermissionCheck.ICanApprove && rp.IsShowInLeadDetails == true).ToList();
                List<MenuModel> MenuItems = new List<MenuModel>();
                foreach (var report in childMenu)
                {
                    MenuModel ViewHrchy = new MenuModel();
                    ViewHrchy.MenuKey = "";
                    ViewHrchy.MenuTittle = report.ReportName;
                    ViewHrchy.IsVisible = true;
                    // The URL is fixed to the Leads viewer; ReportID 7 gives
                    // /Leads/#/LeadsReportsViewer?url=7.
                    ViewHrchy.NavigationURL = @"/Leads/#/LeadsReportsViewer?url=" + report.ReportID + "";
                    ViewHrchy.MenuIcon = "";
                    ViewHrchy.MenuId = report.ReportID;
                    ViewHrchy.LeadDefaultReport = report.LeadDefaultReport;
                    MenuItems.Add(ViewHrchy);
                }
                return MenuItems;
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/getLeadReports", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at get Lead Reports");
                throw ex;
            }
        }

        /// <summary>
        /// getChildHelpTextByModule: To Get All The Child Menu Item which is Help Texts under perticular module
        /// </summary>
        private List<MenuModel> getChildHelpTextByModule(int moduleId, string moduleName)
        {
            // Reads help-text permissions for the session user and module, drops the draft/edit
            // and approve HelpTextPermissionCheck entries in memory after ToList, and turns each
            // remaining row into a menu entry titled by its HelpTextKey as it stands, without
            // translation.
            try
            {
                var childMenu = dataContext.GetHelpTextPermissions.SqlQuery("GetAllHelpTextPermissionByUser @p0,@p1", SessionHelper.UserID, moduleId).ToList().Where(rp => (rp.HelpTextPermissionId) != HelpTextPermissionCheck.ICanDraftEditHelpTexts && (rp.HelpTextPermissionId) != HelpTextPermissionCheck.ICanApprove).ToList();
                List<MenuModel> MenuItems = new List<MenuModel>();
                foreach (var helpTxt in childMenu)
                {
                    MenuModel ViewHrchy = new MenuModel();
                    if (moduleId == (int)UtilityModule.DashBoards)
                    {
                        ViewHrchy.MenuKey = "";
                        ViewHrchy.MenuTittle = helpTxt.HelpTextKey;
                        ViewHrchy.IsVisible = true;
                        ViewHrchy.NavigationURL = @"/" + moduleName + "/#/" + moduleName + "HelpTexts/" + helpTxt.HelpTextID + "";
                        ViewHrchy.MenuIcon = "";
                        ViewHrchy.MenuId = 0;
                    }
                    else
                    {
                        ViewHrchy.MenuKey = "";
                        ViewHrchy.MenuTittle = helpTxt.HelpTextKey;
                        ViewHrchy.IsVisible = true;
                        // URL example: moduleName "Leads" with HelpTextID 3 gives
                        // /Leads/#/LeadsHelpTexts/3; MenuId stays 0.
                        ViewHrchy.NavigationURL = @"/" + moduleName + "/#/" + moduleName + "HelpTexts/" + helpTxt.HelpTextID + "";
                        ViewHrchy.MenuIcon = "";
                        ViewHrchy.MenuId = 0;
                    }
                    MenuItems.Add(ViewHrchy);
                }
                return MenuItems;
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/getChildHelpTextByModule", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at get Child Help Text By Module");
                throw ex;
            }
        }

        /// <summary>
        /// Flattens an edit tree back into rows in depth-first pre-order, each node before its
        /// descendants. Example: roots A and D, with A holding B and B holding C, give A, B, C, D.
        /// Fields the edit model does not carry, such as navigation URL, icon and display order,
        /// stay at their defaults in the output.
        /// </summary>
        public List<SecurityPermissionModel> GetSecuirtyPermissionModelFromEditList(List<SecurityPermissionEditModel> spem)
        {
            try
            {
                var spm = new List<SecurityPermissionModel>();
                foreach (var item in spem)
                {
                    var spmitem = new SecurityPermissionModel();
                    spmitem.SecurityKeyID = item.SecurityKeyID;
                    spmitem.SecurityKeyName = item.SecurityKeyName;
                    spmitem.IsPublic = item.IsPublic;
                    spmitem.IsVisible = item.IsVisible;
                    spmitem.SecuritySettingID = item.SecuritySettingID;
                    spmitem.ParentSecurityKeyID = item.ParentSecurityKeyID;
                    spmitem.Menu = item.Menu;
                    spmitem.GrantDenyFlag = item.GrantDenyFlag;
                    spmitem.SecurityPermissionID = item.SecurityPermissionID;
                    spmitem.UserID = item.UserID;
                    spmitem.GroupID = item.GroupID;
                    spmitem.RoleID = item.RoleID;
                    spm.Add(spmitem);
                    // Null and empty child lists are both treated as leaves, matching the two
                    // shapes the tree builder produces.
                    if (item.ChildSecurityItem != null && item.ChildSecurityItem.Count > 0)
                    {
                        // The same list object is passed down and returned, so the reassignment
                        // still refers to the one list that collects every row.
                        spm = GetSecuirtyPermissionModelFromChildEditList(item.ChildSecurityItem, spm);
                    }
                }
                // An empty input gives an empty list; a null input throws inside the try and is
                // logged and rethrown.
                return spm;
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/GetSecuirtyPermissionModelFromEditList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Secuirty Permission Model From Edit List");
                throw ex;
            }
        }

        /// <summary>
        /// Appends each node of spem and all its descendants to spm and returns spm. It adds to the
        /// list it is given, so the caller's list grows in place.
        /// </summary>
        public List<SecurityPermissionModel> GetSecuirtyPermissionModelFromChildEditList(List<SecurityPermissionEditModel> spem, List<SecurityPermissionModel> spm)
        {
            try
            {
                foreach (var item in spem)
                {
                    var spmitem = new SecurityPermissionModel();
                    spmitem.SecurityKeyID = item.SecurityKeyID;
                    spmitem.SecurityKeyName = item.SecurityKeyName;
                    spmitem.IsPublic = item.IsPublic;
                    spmitem.IsVisible = item.IsVisible;
                    spmitem.SecuritySettingID = item.SecuritySettingID;
                    spmitem.ParentSecurityKeyID = item.ParentSecurityKeyID;
                    spmitem.Menu = item.Menu;
                    spmitem.GrantDenyFlag = item.GrantDenyFlag;
                    spmitem.SecurityPermissionID = item.SecurityPermissionID;
                    spmitem.UserID = item.UserID;
                    spmitem.GroupID = item.GroupID;
                    spmitem.RoleID = item.RoleID;
                    spm.Add(spmitem);
                    if (item.ChildSecurityItem != null && item.ChildSecurityItem.Count > 0)
                    {
                        spm = GetSecuirtyPermissionModelFromChildEditList(item.ChildSecurityItem, spm);
                    }
                }
                return spm;
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/GetSecuirtyPermissionModelFromChildEditList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Secuirty Permission Model From Child Edit List");
                throw ex;
            }
        }

        /// <summary>
        /// Saves an edited permission tree. The tree is flattened first; rows with
        /// SecurityPermissionID 0 become new SecurityPermission entities, the others update the
        /// stored row with that ID, and one SaveChanges sends all changes. Returns true on success
        /// and false when entity validation fails; other errors are logged and rethrown, so callers
        /// must handle both a false result and an exception.
        /// </summary>
        public bool AddSecurityPermission(List<SecurityPermissionEditModel> securityPermissionModelList)
        {
            var securityModelList = new List<SecurityPermissionModel>();
            // Flattening runs before the try, so a failure there is logged by the flatten method
            // and reaches the caller without passing through the handlers below.
            securityModelList = GetSecuirtyPermissionModelFromEditList(securityPermissionModelList);
            try
            {
                // The flat list is in tree order, so parents are handled before their children.
                foreach (var securityPermissionModel in securityModelList)
                {
                    // An ID of 0 marks a row not yet stored; the new entity records the session
                    // user as creator and the local time from DateTime.Now.
                    if (securityPermissionModel.SecurityPermissionID == 0)//Add
                    {
                        SecurityPermission securityPermission = new SecurityPermission();
                        securityPermission.SecuritySettingID = securityPermissionModel.SecuritySettingID;
                        securityPermission.GroupID = securityPermissionModel.GroupID;
                        securityPermission.RoleID = securityPermissionModel.RoleID;
                        securityPermission.UserID = securityPermissionModel.UserID;
                        securityPermission.SecurityKeyID = securityPermissionModel.SecurityKeyID;
                        securityPermission.CreatedAt = DateTime.Now;
                        securityPermission.CreatedUser = SessionHelper.UserID;
                        // Add only queues the insert; nothing is written before SaveChanges.
                        dataContext.SecurityPermissions.Add(securityPermission);
                    }
                    else
                    {
                        // Looks up the stored row by its ID, one database query per existing row.
                        // If none is found, the model is skipped without error and the rest of the
                        // save goes on.
                        var existsecurityPermission = dataContext.SecurityPermissions.Where(sp => sp.SecurityPermissionID == securityPermissionModel.SecurityPermissionID).FirstOrDefault();
                        if (existsecurityPermission != null)
                        {
                            existsecurityPermission.SecuritySettingID = securityPermissionModel.SecuritySettingID;
                            existsecurityPermission.GroupID = securityPermissionModel.GroupID;
                            existsecurityPermission.RoleID = securityPermissionModel.RoleID;
                            existsecurityPermission.UserID = securityPermissionModel.UserID;
                            existsecurityPermission.SecurityKeyID = securityPermissionModel.SecurityKeyID;
                            existsecurityPermission.UpdatedAt = DateTime.Now;
                            existsecurityPermission.UpdatedUser = SessionHelper.UserID;
                            // Marks the whole entity as modified so that every mapped column is
                            // written on save.
                            dataContext.Entry(existsecurityPermission).State = EntityState.Modified;
                        }
                    }
                }
                // Nothing reaches the database until this call; entity validation runs here, and a
                // validation failure lands in the first catch.
                dataContext.SaveChanges();
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // For each failing entity the text is rebuilt from a header with the entity's type
                // and state, followed by one line per property error; that text is logged as the
                // description.
                string str = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    str = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                        str += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                }
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/AddSecurityPermission", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), str);
                // Validation failures are reported by return value, not by exception.
                return false;
            }
            catch (Exception ex)
            {
                // Any other error, including database update failures raised by SaveChanges, is
                // logged and rethrown.
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/AddSecurityPermission", ex.StackTrace.ToString(), ex.Message.ToString(), "Error occure while saveing security permission ");
                throw ex;
            }


        }

        /// <summary>
        /// Lists Leads reports flagged ExportReport for the session user, after the draft/approve
        /// exclusions, with ReportID as MenuId and a Leads viewer URL. IsShowInLeadDetails is not
        /// checked here, so a report can appear both here and in getLeadReports.
        /// </summary>
        public List<MenuModel> getLeadExportReports()
        {
            try
            {
                var childMenu = dataContext.GetReportPermissions.SqlQuery("dbo.GetAllReportPermissionByUser @p0, @p1", SessionHelper.UserID, (int)UtilityModule.Leads).ToList().Where(rp => (rp.ReportPermissionId) != ReportPermissionCheck.ICanDraftEditReports && (rp.ReportPermissionId) != ReportPermissionCheck.ICanApprove && rp.ExportReport == true).ToList();
                List<MenuModel> MenuItems = new List<MenuModel>();
                foreach (var report in childMenu)
                {
                    MenuModel ViewHrchy = new MenuModel();
                    ViewHrchy.MenuKey = "";
                    ViewHrchy.MenuTittle = report.ReportName;
                    ViewHrchy.IsVisible = true;
                    ViewHrchy.NavigationURL = @"/Leads/#/LeadsReportsViewer?url=" + report.ReportID + "";
                    ViewHrchy.MenuIcon = "";
                    ViewHrchy.MenuId = report.ReportID;
                    MenuItems.Add(ViewHrchy);
                }
                return MenuItems;
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/getLeadExportReports", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at get Lead Export Reports");
                throw ex;
            }
        }

        public List<MenuModel> getQuoteExportReports()
        {
            try
            {
                // Same as getLeadExportReports but for the Sales module, with Sales viewer URLs.
                var childMenu = dataContext.GetReportPermissions.SqlQuery("dbo.GetAllReportPermissionByUser @p0, @p1", SessionHelper.UserID, (int)UtilityModule.Sales).ToList().Where(rp => (rp.ReportPermissionId) != ReportPermissionCheck.ICanDraftEditReports && (rp.ReportPermissionId) != ReportPermissionCheck.ICanApprove && rp.ExportReport == true).ToList();
                List<MenuModel> MenuItems = new List<MenuModel>();
                foreach (var report in childMenu)
                {
                    MenuModel ViewHrchy = new MenuModel();
                    ViewHrchy.MenuKey = "";
                    ViewHrchy.MenuTittle = report.ReportName;
                    ViewHrchy.IsVisible = true;
                    ViewHrchy.NavigationURL = @"/Sales/#/SalesReportsViewer?url=" + report.ReportID + "";
                    ViewHrchy.MenuIcon = "";
                    ViewHrchy.MenuId = report.ReportID;
                    MenuItems.Add(ViewHrchy);
                }
                return MenuItems;
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/getQuoteExportReports", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at get Quote Export Reports");
                throw ex;
            }
        }

        public List<MenuModel> getQuoteExportVersionReports()
        {
            try
            {
                // Keeps Sales reports flagged ExportVersion that are also active. These are the
                // rows the Sales branch of getChildReportsByModule removes, though that branch
                // does not look at isActive.
                var childMenu = dataContext.GetReportPermissions.SqlQuery("dbo.GetAllReportPermissionByUser @p0, @p1", SessionHelper.UserID, (int)UtilityModule.Sales).ToList().Where(rp => (rp.ReportPermissionId) != ReportPermissionCheck.ICanDraftEditReports && (rp.ReportPermissionId) != ReportPermissionCheck.ICanApprove && rp.ExportVersion == true && rp.isActive == true).ToList();
                List<MenuModel> MenuItems = new List<MenuModel>();
                foreach (var report in childMenu)
                {
                    MenuModel ViewHrchy = new MenuModel();
                    ViewHrchy.MenuKey = "";
                    ViewHrchy.MenuTittle = report.ReportName;
                    ViewHrchy.IsVisible = true;
                    ViewHrchy.NavigationURL = @"/Sales/#/SalesReportsViewer?url=" + report.ReportID + "";
                    ViewHrchy.MenuIcon = "";
                    ViewHrchy.MenuId = report.ReportID;
                    MenuItems.Add(ViewHrchy);
                }
                return MenuItems;
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/getQuoteExportReports", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at get Quote Export Reports");
                throw ex;
            }
        }

        /// <summary>
        /// Returns Sales reports shown on quote details (IsShowInQuoteDetails) and copies
        /// SalesDefaultReport so the caller can choose the default report.
        /// </summary>
        public List<MenuModel> getQuoteDetailsDefaultReports()
        {
            try
            {
                var childMenu = dataContext.GetReportPermissions.SqlQuery("dbo.GetAllReportPermissionByUser @p0, @p1", SessionHelper.UserID, (int)UtilityModule.Sales).ToList().Where(rp => (rp.ReportPermissionId) != ReportPermissionCheck.ICanDraftEditReports && (rp.ReportPermissionId) != ReportPermissionCheck.ICanApprove && rp.IsShowInQuoteDetails == true).ToList();
                List<MenuModel> MenuItems = new List<MenuModel>();
                foreach (var report in childMenu)
                {
                    MenuModel ViewHrchy = new MenuModel();
                    ViewHrchy.MenuKey = "";
                    ViewHrchy.MenuTittle = report.ReportName;
                    ViewHrchy.IsVisible = true;
                    ViewHrchy.NavigationURL = @"/Sales/#/SalesReportsViewer?url=" + report.ReportID + "";
                    ViewHrchy.MenuIcon = "";
                    ViewHrchy.MenuId = report.ReportID;
                    ViewHrchy.SalesDefaultReport = report.SalesDefaultReport;
                    MenuItems.Add(ViewHrchy);
                }
                return MenuItems;
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/getQuoteDetailsDefaultReports", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at get Quote Details Default Reports");
                throw ex;
            }
        }

        /// <summary>
        /// Loads the same per-user rows as GetAllUserSecurityPermission but keeps only the
        /// DimensionUserConfiguration branch of the tree.
        /// </summary>
        public List<SecurityPermissionEditModel> GetAllDimensionUserSecurityPermission(int userID)
        {
            try
            {
                var modelList = (from security in dataContext.SecurityPermissionsByType.SqlQuery("dbo.GetSecurityPermissionForUser @p0", userID)
                                 select new SecurityPermissionModel()
                                 {
                                     SecurityKeyID = security.SecurityKeyID,
                                     SecurityKeyName = security.SecurityKeyName,
                                     IsPublic = security.IsPublic,
                                     SecuritySettingID = security.SecuritySettingID,
                                     Menu = security.Menu,
                                     NavigationURL = security.NavigationURL,
                                     MenuIcon = security.MenuIcon,
                                     IsVisible = security.IsVisible,
                                     ParentSecurityKeyID = security.SecurityKeyParentID,
                                     GrantDenyFlag = security.GrantDenyFlag,
                                     SecurityPermissionID = security.SecurityPermissionID,
                                     UserID = security.UserID,
                                     GroupID = security.GroupID,
                                     RoleID = security.RoleID,
                                     DisplayOrder = security.DisplayOrder,
                                 }).OrderBy(menu => menu.DisplayOrder).ToList();


                return GetDimensionSecurityPermmissionInParentChildManner(modelList);
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/GetAllDimensionUserSecurityPermission", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Dimension User Security Permission By UserId");
                throw ex;
            }
        }

        /// <summary>
        /// Like GetSecurityPermmissionInParentChildManner, but only a top-level row whose key is
        /// DimensionUserConfiguration becomes a root. Its descendants at any depth are attached
        /// through the shared child builder. If the procedure returns no such top-level row, the
        /// result is empty.
        /// </summary>
        public List<SecurityPermissionEditModel> GetDimensionSecurityPermmissionInParentChildManner(List<SecurityPermissionModel> permission)
        {
            var spemList = new List<SecurityPermissionEditModel>();
            var parentList = permission.Where(p => p.ParentSecurityKeyID == null && p.SecurityKeyID == (int)SecurityMapKey.DimensionUserConfiguration).ToList();
            foreach (var parent in parentList)
            {
                var spem = new SecurityPermissionEditModel();
                spem.SecurityKeyID = parent.SecurityKeyID;
                spem.SecurityKeyName = parent.SecurityKeyName;
                spem.IsPublic = parent.IsPublic;
                spem.IsVisible = parent.IsVisible;
                spem.SecuritySettingID = parent.SecuritySettingID;
                spem.ParentSecurityKeyID = parent.ParentSecurityKeyID;
                spem.Menu = parent.Menu;
                spem.GrantDenyFlag = parent.GrantDenyFlag;
                spem.SecurityPermissionID = parent.SecurityPermissionID;
                spem.UserID = parent.UserID;
                spem.GroupID = parent.GroupID;
                spem.RoleID = parent.RoleID;
                spem.ChildSecurityItem = GetSecurityPermmissionChildItem(permission, spem);
                spemList.Add(spem);
            }
            return spemList;
        }

        /// <summary>
        /// Group version of GetAllDimensionUserSecurityPermission, reading
        /// dbo.GetSecurityPermissionForGroup.
        /// </summary>
        public List<SecurityPermissionEditModel> GetAllDimensionUserGroupSecurityPermission(int groupID)
        {
            try
            {
                var modelList = (from security in dataContext.SecurityPermissionsByType.SqlQuery("dbo.GetSecurityPermissionForGroup @p0", groupID)
                                 select new SecurityPermissionModel()
                                 {
                                     SecurityKeyID = security.SecurityKeyID,
                                     SecurityKeyName = security.SecurityKeyName,
                                     IsPublic = security.IsPublic,
                                     SecuritySettingID = security.SecuritySettingID,
                                     Menu = security.Menu,
                                     NavigationURL = security.NavigationURL,
                                     MenuIcon = security.MenuIcon,
                                     IsVisible = security.IsVisible,
                                     ParentSecurityKeyID = security.SecurityKeyParentID,
                                     GrantDenyFlag = security.GrantDenyFlag,
                                     SecurityPermissionID = security.SecurityPermissionID,
                                     UserID = security.UserID,
                                     GroupID = security.GroupID,
                                     RoleID = security.RoleID,
                                     DisplayOrder = security.DisplayOrder,
                                 }).OrderBy(menu => menu.DisplayOrder).ToList();
                return GetDimensionSecurityPermmissionInParentChildManner(modelList);
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/GetAllDimensionUserGroupSecurityPermission", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Dimension User Group Security Permission By GroupId");
                throw ex;
            }
        }

        /// <summary>
        /// Role version of GetAllDimensionUserSecurityPermission, reading
        /// dbo.GetSecurityPermissionForRole.
        /// </summary>
        public List<SecurityPermissionEditModel> GetAllDimensionUserRoleSecurityPermission(int roleID)
        {
            try
            {
                var modelList = (from security in dataContext.SecurityPermissionsByType.SqlQuery("dbo.GetSecurityPermissionForRole @p0", roleID)
                                 select new SecurityPermissionModel()
                                 {
                                     SecurityKeyID = security.SecurityKeyID,
                                     SecurityKeyName = security.SecurityKeyName,
                                     IsPublic = security.IsPublic,
                                     SecuritySettingID = security.SecuritySettingID,
                                     Menu = security.Menu,
                                     NavigationURL = security.NavigationURL,
                                     MenuIcon = security.MenuIcon,
                                     IsVisible = security.IsVisible,
                                     ParentSecurityKeyID = security.SecurityKeyParentID,
                                     GrantDenyFlag = security.GrantDenyFlag,
                                     SecurityPermissionID = security.SecurityPermissionID,
                                     UserID = security.UserID,
                                     GroupID = security.GroupID,
                                     RoleID = security.RoleID,
                                     DisplayOrder = security.DisplayOrder,
                                 }).OrderBy(menu => menu.DisplayOrder).ToList();
                return GetDimensionSecurityPermmissionInParentChildManner(modelList);
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/GetAllDimensionUserRoleSecurityPermission", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Dimension User Role Security Permission By RoleId");
                throw ex;
            }
        }

        /// <summary>
        /// Returns the user's flat list like GetAllSecurityPermissionByUserID, but with no
        /// IsShowPolicy filter, so every key the procedure returns is kept.
        /// </summary>
        public IList<SecurityPermissionModel> GetAllSecurityPermissionByUserIDSideBar(int userID)
        {
            try
            {
                var securityPermissionModelList = (from security in dataContext.SecurityPermissionsByUser.SqlQuery("dbo.GetAllSecurityPermissionByUser @p0", userID)
                                                   select new SecurityPermissionModel()
                                                   {
                                                       // SecurityKeyName holds the translated text, not the
                                                       // resource key, so code that needs the key itself
                                                       // cannot read it from this list.
                                                       SecurityKeyID = security.SecurityKeyID,
                                                       SecurityKeyName = TranslatorHelper.GetResourceByKey(security.SecurityKeyName),
                                                       IsPublic = security.IsPublic,
                                                       SecuritySettingID = security.SecuritySettingID,
                                                       Menu = security.Menu,
                                                       NavigationURL = security.NavigationURL,
                                                       MenuIcon = security.MenuIcon,
                                                       IsVisible = security.IsVisible,
                                                       ParentSecurityKeyID = security.SecurityKeyParentID,
                                                       DisplayOrder = security.DisplayOrder,
                                                   }).OrderBy(menu => menu.DisplayOrder).ToList();
                return securityPermissionModelList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/GetAllSecurityPermissionByUserID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Security Permission By UserID");
                throw ex;
            }
        }
        /// <summary>
        /// getPolicyDetailsDefaultReports: To Set the Default View Report in Policy 
        /// </summary>
        public List<MenuModel> getPolicyDetailsDefaultReports()
        {
            try
            {
                // @p1 is the Policy module ID, so only Policy report permissions are read, and
                // only those flagged IsShowInPolicyDetails are kept.
                var childMenu = dataContext.GetReportPermissions.SqlQuery("dbo.GetAllReportPermissionByUser @p0, @p1", SessionHelper.UserID, (int)UtilityModule.Policy).ToList().Where(rp => (rp.ReportPermissionId) != ReportPermissionCheck.ICanDraftEditReports && (rp.ReportPermissionId) != ReportPermissionCheck.ICanApprove && rp.IsShowInPolicyDetails == true).ToList();
                List<MenuModel> MenuItems = new List<MenuModel>();
                foreach (var report in childMenu)
                {
                    MenuModel ViewHrchy = new MenuModel();
                    ViewHrchy.MenuKey = "";
                    ViewHrchy.MenuTittle = report.ReportName;
                    ViewHrchy.IsVisible = true;
                    // The Sales viewer path is used for these Policy reports; ReportID 4 gives
                    // /Sales/#/SalesReportsViewer?url=4, and SalesDefaultReport marks the default
                    // one.
                    ViewHrchy.NavigationURL = @"/Sales/#/SalesReportsViewer?url=" + report.ReportID + "";
                    ViewHrchy.MenuIcon = "";
                    ViewHrchy.MenuId = report.ReportID;
                    ViewHrchy.SalesDefaultReport = report.SalesDefaultReport;
                    MenuItems.Add(ViewHrchy);
                }
                return MenuItems;
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/getPolicyDetailsDefaultReports", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at get Policy Details Default Reports");
                throw ex;
            }
        }
        /// <summary>
        /// getPolicyExportReports:  To Get and set whether the report is of type export report alone or other than export report
        /// </summary>
        public List<MenuModel> getPolicyExportReports()
        {
            try
            {
                // Keeps Policy-module reports flagged IsPolicyExportReport, after the
                // draft/approve exclusions, with ReportID as MenuId and Sales viewer URLs.
                var childMenu = dataContext.GetReportPermissions.SqlQuery("dbo.GetAllReportPermissionByUser @p0, @p1", SessionHelper.UserID, (int)UtilityModule.Policy).ToList().Where(rp => (rp.ReportPermissionId) != ReportPermissionCheck.ICanDraftEditReports && (rp.ReportPermissionId) != ReportPermissionCheck.ICanApprove && rp.IsPolicyExportReport == true).ToList();
                List<MenuModel> MenuItems = new List<MenuModel>();
                foreach (var report in childMenu)
                {
                    MenuModel ViewHrchy = new MenuModel();
                    ViewHrchy.MenuKey = "";
                    ViewHrchy.MenuTittle = report.ReportName;
                    ViewHrchy.IsVisible = true;
                    ViewHrchy.NavigationURL = @"/Sales/#/SalesReportsViewer?url=" + report.ReportID + "";
                    ViewHrchy.MenuIcon = "";
                    ViewHrchy.MenuId = report.ReportID;
                    MenuItems.Add(ViewHrchy);
                }
                return MenuItems;
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SecurityPermissionRepository/getQuoteExportReports", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at get Quote Export Reports");
                throw ex;
            }
        }
    }

}
