namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Security key ids under the names the permission and menu code uses for them. Each value is
    /// taken from Enumeration.SecurityKey, which stays the one list of key numbers; the keys the
    /// sidebar compares against are the module report and help-text sub-parents (the same keys
    /// GetSiderBarMenu tests as the literals 44, 45, 46, 48 and 67).
    /// </summary>
    public enum SecurityMapKey
    {
        SmartDashboards = Enumeration.SecurityKey.TestFlowReports,
        Synergy = Enumeration.SecurityKey.ProcessingItemReports,
        Configuration = Enumeration.SecurityKey.ZalveviaConfigurationReports,
        CustomerPortals = Enumeration.SecurityKey.PerFilledFormReport,
        Leads = Enumeration.SecurityKey.LeadReports,
        SalesDashBoards = Enumeration.SecurityKey.DashBoardReports,
        TestFlow = Enumeration.SecurityKey.HelpTextsTestFlow,
        IssueTrackerExpandMenu = Enumeration.SecurityKey.IssueTrackerReport,
        IssueTrackerExportIssues = Enumeration.SecurityKey.HelpTextIssueTracker,
        SynergyConfigurationDataMapPortal = Enumeration.SecurityKey.HelpTextsSynergyPortal,
        CustomerProtalsExpandMenu = Enumeration.SecurityKey.PortalReports,
        QuestionnairesExportRpt = Enumeration.SecurityKey.QuestionnaireReport,
        QuestionnairesExport = Enumeration.SecurityKey.HelpTextQuestionnaire,
        ConfigurationSales = Enumeration.SecurityKey.HelpTextSale,
        ReportsSales = Enumeration.SecurityKey.SaleReport,
        ReportsData = Enumeration.SecurityKey.DataManagementReports,
        ConfigurationData = Enumeration.SecurityKey.HelpTextsDataManagements,
        SynergyConfigurationSynergyPortals = Enumeration.SecurityKey.SynergyReports,
        SynergyDashboards = Enumeration.SecurityKey.SynergyPortalReports,

        /// <summary>
        /// Root of the permission tree of a dimension (portal) user.
        /// </summary>
        DimensionUserConfiguration = Enumeration.SecurityKey.SynergyPortal,

        /// <summary>
        /// The policy, claim, MTA and payment keys hidden when policies are not shown. Enumeration.SecurityKey
        /// holds none of them, so they take the numbers after its highest key (383), in order.
        /// </summary>
        LoadPolicyForm = 384,
        LoadPolicyPayment = 385,
        LoadClaimIntimationForm = 386,
        ClaimInProgress = 387,
        New = 388,
        NotYetReceiptOutstanding = 389,
        ClosedAllReceiptsReceived = 390,
        CancelCommission = 391,
        ClaimIntimation = 392,
        OTHClaims = 393,
        MTAClaims = 394,
        HMPVClaims = 395,
        ExistingClaims = 396,
        ExistingPolicy = 397,
        ExistingMTA = 398,
        MortgageMTA = 399,
        MortgageTerminate = 400,
        RenewalPolicy = 401,
        PaymentDetails = 402
    }
}
