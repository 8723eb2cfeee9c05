namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Module a report or help text belongs to, passed as the module id to
    /// dbo.GetAllReportPermissionByUser and GetAllHelpTextPermissionByUser. A module is its main
    /// (Menu 1) security key, so each value is that key in Enumeration.SecurityKey.
    /// </summary>
    public enum UtilityModule
    {
        ProcessingItem = Enumeration.SecurityKey.ProcessingItem,
        PreFilledForm = Enumeration.SecurityKey.PreFilledForm,
        ZalveviaConfiguration = Enumeration.SecurityKey.ZalveviaConfiguration,
        TestFlows = Enumeration.SecurityKey.TestFlows,
        DashBoards = Enumeration.SecurityKey.DashBoards,
        Leads = Enumeration.SecurityKey.Leads,
        IssueTrackers = Enumeration.SecurityKey.IssueTracker,
        Portals = Enumeration.SecurityKey.Portals,
        Questionnaires = Enumeration.SecurityKey.Questionnaires,
        Sales = Enumeration.SecurityKey.Sales,
        SynergyConfiguration = Enumeration.SecurityKey.Synergy,
        SynergyPortals = Enumeration.SecurityKey.SynergyPortal,
        Policy = Enumeration.SecurityKey.Policies,
        DataManagements = Enumeration.SecurityKey.DataManagement
    }
}
