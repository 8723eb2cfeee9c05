/*
 * Groups the program's fixed numeric codes as enums nested in one class, so callers write
 * Enumeration.SecurityKey, Enumeration.ActionType and so on. Every member has an explicit int
 * value starting at 1, so reordering or inserting lines never shifts an existing number. No enum
 * has a member for 0, which is the value a field of any of these types holds until it is assigned.
 * Some enums come in pairs, an ...Nl list and its English counterpart, whose members share
 * numbers, so an int cast moves a value from one list to the other.
 */
using System;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Acts only as a container for the nested enums; it declares no fields or methods, so there is
    /// no state to construct or share, and each enum is reached through the class name.
    /// </summary>
    public class Enumeration
    {
        #region Enumeration

        /// <summary>
        /// Numbers the permission keys from 1 to 383, each with a hand-written value. Because the
        /// values are explicit, declaration order and the blank lines in the list have no effect on
        /// any number. A cast such as (SecurityKey)400 compiles and runs without error yet matches
        /// no name, so Enum.IsDefined returns false for it and for 0. Renaming a member keeps its
        /// number but changes what ToString returns and what Enum.Parse accepts for that value.
        /// </summary>
        public enum SecurityKey {
            ProcessingItem = 1,
            PreFilledForm = 2,
            WebForm = 3,
            WebFormField = 4,
            ServiceOrderForm = 5,
            Werklijst = 6,
            ZalveviaConfiguration = 7,
            ManageUser = 8,
            ManageGroup = 9,
            ManageRole = 10,
            ManagePermission = 11,
            TestFlows = 12,
            TestFlowReports = 13,
            TestFlowSettings = 14,
            DashBoards = 15,
            ManageRelation =16,
            ProcessingItemSettings= 17,
            CustomField=18,
            ViewTestCaseScenarioAction=19,
            AllowTestActionChange=20,
            TestActionReport=21,


            ManageCase = 22,
            ManageReport = 23,
            ManageReportPermission = 24,
            ProcessingItemReports = 25,
            ZalveviaConfigurationReports = 26,
            ZalveviaConfigurationSettings = 27,
            ManageHelpTexts = 28,



            PreFilledFormSettings = 29,
            PreFilledFormHelpTexts = 30,
            TestFlowHelpTexts = 31,
            ProcessingItemHelpTexts = 32,
            ConfigurationCustomizations = 33,
            PerFilledFormReport = 34, 
            Leads = 35,
            ManageLeads = 36,
            LeadSettings = 37,
            MasterDataSource = 38,
            LeadSource = 39,
            LeadSourceAction = 40,
            LeadSourceChannel = 41,
            LeadSourceOrigin = 42,
            /// <summary>
            /// HelpTextsTestFlow (43) through HelpTextsZalveviaConfiguration (46) are separate keys
            /// from the earlier members whose words come in the other order, such as
            /// TestFlowHelpTexts (31) and ProcessingItemHelpTexts (32), so a comparison against one
            /// never matches the other. The same split recurs later, for example LeadsHelpTexts 47
            /// and HelpTextsLeads 48, DashBoardHelpText 66 and HelpTextDashBoard 67, and
            /// HelpTextsDataManagements 358 and DataManagementsHelpTexts 360.
            /// </summary>
            HelpTextsTestFlow = 43,
            HelpTextsProcessingItem = 44,
            HelpTextsPreFilledForm = 45,
            HelpTextsZalveviaConfiguration = 46,
            LeadsHelpTexts = 47,
            HelpTextsLeads = 48,
            ConfigurationSettingHelpTexts = 49,
            LeadReports = 50,
            AllowLeads = 51,
            ProcessingItemCustomViews = 52,
            TestFlowCustomViews = 53,
            LeadCustomViews = 54,
            ManageHelpTextPermission = 55,
            ProcessingItemStatus = 56,
            TestFlowStatus = 57,
            LeadStatus = 58,
            ManageEmailTemplate = 59,
            PreFilledFormStatus = 60,
            Import = 61,
            AddLead = 62,
            ImportLead = 63,
            DashBoardSettings = 64,
            DashBoardReports = 65,
            DashBoardHelpText = 66,
            HelpTextDashBoard = 67,
            WebFormMessage = 68,
            PreFilledFormCustomViews = 69,
            LeadConfigurationSetting = 70,
            IssueTracker = 71,
            ManageIssueTracker = 72,
            IssueTrackerSettings = 73,
            IssueTrackerHelpText = 74,
            IssueTrackerStatus = 75,
            HelpTextIssueTracker = 76,
            IssueTrackerReport = 77,
            ManageProject = 78,
            ProjectCategory = 79,
            ProjectPhase = 80,
            ProjectPriority = 81,
            ProjectModule = 82,
            Archief = 83,
            ManageProjectRelation = 84,
            ProjectAssignment = 85,
            IssueList = 86,
            ProjectIssue = 87,
            Consultant = 88,
            Customer = 89,
            Developer = 90,
            Update = 91,
            CustomerIssue = 92,
            AllowIssueListChange = 93,
            AllowEidtIssueChange = 94,
            AllowIssueCommentChange = 95,
            AllowIssueAttachmentChange = 96,
            AllowIssueTimeChange = 97,
            LeadCancellationReason = 98,
            IssueTrackerCustomViews = 99,
            SecurityConfigurationSetting = 100,
            AlllowLeadDetailsChange = 101,
            AllowLeadOriginChange = 102,
            AllowLeadComparableChange = 103,
            AllowLeadSourceChange = 104,
            AllowLeadInteractionChange = 105,
            AllowLeadReportChange = 106,
            ManageFlex=107,
            ManageFlexChart=108,
            Portals = 109,
            PortalReports = 110,
            PortalSettings = 111,
            ManageLayout = 112,
            ManagePortalReport = 113,
            ManagePortalRelation = 114,
            PortalReportPermission = 115,
            // Company Information
            CompnayInformation = 116,
            ManageCompanies = 117,

            //Lead Security Keys
            AllowAddLeadInteractionAction = 118,
            /// <summary>
            /// These action keys (119 to 121) differ from later keys with close names; for example
            /// AllowSendEmail is 341 while AllowSendEmailAction is 119, so the two never compare
            /// equal.
            /// </summary>
            AllowSendEmailAction = 119,
            AllowMakeReportAction = 120,
            AllowFinalizeLeadAction = 121,

            //TimeSheet
            TimeSheet=122,
            AddWork=123,
            Realisation=124,
            ManageActivities=125,
            
            ManageCustomViewPermission =126,

            Questionnaires=127,
            MasterData=128,
            QuestionnaireSettings=129,
            QuestionnaireHelpText=130,
            QuestionnaireStatus=131,
            HelpTextQuestionnaire=132,
            QuestionnaireReport=133,
            ManageQuestionnaireRelation=134,
            ManageQuestionnaireCategory=135,
            ManageQuestions=136,
            ManageQuestionnaires=137,
            Form=138,
            FillInForm=139,
            QuestionnarieCustomViews=140,
            Sales=141,
            ManageQuote=142,
            SaleSettings=143,
            SaleHelpText=144,
            SaleStatus=145,
            HelpTextSale=146,
            SaleReport=147,
            ManageSalesRelation=148,
            ManageSalesCategory=149,
            ManageItemGroups=150,
            ManageEquipmentTypes=151,
            ManageItems=152,
            ManagePlan=153,
            ManageEquipment=154,
            ManagePackage=155,
            ManageQuoteTypes=156,
            ManagePriceScaleTypes=157,
            ManagePriceScale=158,
            ManageQuoteKinds= 159,
            QuoteConfigurationsSetting=160,
            AllowAddQuoteInteractionAction=161,
            AllowQuoteSendEmailAction=162,
            AllowQuoteCreateReportAction=163,
            AllowCreateQuoteAction=164,
            RelationManagement = 165,
            ManageDocuments = 166,
            SalesDocument = 167,
            QuestionnaireResult = 168,
            AllowQuestionnaireResult = 169,

            //flex chart permissions
            ManageFlexChartPermission = 170,

            ManageSpecifications=171,
            ManageFlexPermission=172,
            ManageTestProject = 173,
            SalesCancellationReason = 174,
            ViewAllScenariosAndProjects=175,
            /// <summary>
            /// ManageProjectPriority (176), ManageProjectPhas (177) and ManageProjectCategory (178)
            /// are distinct from ProjectPriority (81), ProjectPhase (80) and ProjectCategory (79)
            /// above; each pair has two different numbers.
            /// </summary>
            ManageProjectPriority=176,
            ManageProjectPhas=177,
            ManageProjectCategory=178,

            AllowQuoteReportChange=179,
            SalesCustomViews=180,
            AllowFinalizeQuoteAction=181,
            LeadDocument=182,
            AllowEmployeeChange=183,
            AllowDateChange=184,
            AllowCreateOutlookAppointmentAction = 185,
            AllowStatusChangeInDetails=186,
            AllowSuccessfulFinalStatusChange=187,
            AllowNonSuccessfulFinalStatusChange=188,
            AllowFinalQuoteStatusChange=189,
            SystemConstraint=190,
            WebFormCustomField=191,
            ManagePages = 192,
            ManagePagePermission = 193,
            Scheduling = 194,
            ManageHeaderTemplate = 195,
            ManageRowTemplate = 196,
            Synergy = 197,
            ManageDimensions = 198,
            SynergyPortalSettings = 199,
            ManageSynergyPortalsRelation = 200,
            ManageDimensionUser = 201,
            ManageDimensionGroup = 202,
            ManageDimensionRole = 203,
            ManageDimensionUserPermission = 204,
            SynergyPortalPermission = 205,
            TimeSheetConfiguration = 206,
            ManageDimensionValue = 207,
            SynergyPortal = 208,
            ManageDocumentCategory = 209,
            SynergyPortalConfigurations = 210,
            SynergyPortalDocument = 211,
            SynergyPortalDocumentPermission = 212,
            ManageTag=213,
            ManageTagCategory = 214,
            ManageTerms = 215,
            ManageIndicatorCategory = 216,
            ManageIndicator = 217,
            ManageBrand=218,
            ManageUnitOfMeasure=219,
            ManageVatRate=220,
            ShowLeadsPages=221,
            ShowSalesPages=222,
            ManageAssignment=223,
            SearchDocument=224,
            ManageDocumentGroup = 225,
            ManageDocumentType = 226,
            ManagePeriods = 227,
            SearchAssignment=228, // Needed for search on synergy portal.
            ManageSynergyPortalDimensionUser = 229,
            ManageSynergyPortalUserPermission = 230,
            ManageSynergyPortalDimensionGroup = 231,
            ManageSynergyPortalDimensionRole = 232,
            ShowLeadsPagesMenu = 233,
            ShowSalesPagesMenu = 234,
            SynergyPortalSetting= 235,
            HelpTextsSynergyPortal=236,
            SynergPortalHelpTexts=237,
            AllowTermSearch=238,
            AllowIndicatorCategorySearch=239, 
            AllowTagSearch=240,
            IsAllowZalveviaWebService=241,
            /// <summary>
            /// The lead-specific status keys 242 to 246 have their own numbers, separate from
            /// AllowStatusChangeInDetails (186) through AllowFinalQuoteStatusChange (189), so a
            /// test against one set does not cover the other.
            /// </summary>
            AllowStatusChangeInLeadDetails=242,
            AllowSuccessfulFinalStatusChangeInLead=243,
            AllowNonSuccessfulFinalStatusChangeInLead=244,
            AllowFinalLeadStatusChange=245,
            AllowStatusChangeInLeadList=246,
            ShowPortalPagesMenu=247,
            SidebarSettings = 248,
            ManageFolder=249,
            PortalDocuments=250,
            PortalDocumentPermission=251,
            ViewDocumentLeftMenu=252,
            DownloadDocuments=253,
            ViewAllDocuments=254,
            ZalveviaMasterData=255,
            ManageGender=256,
            PageSettings = 257,
            ManageFlexURL=258,
            QuoteFinalizeValidation=259,
            QuoteFinalizeSelectVersion=260,
            QuoteFinalizeComplement=261,
            QuoteFinalizeClose=262,
            ManageComments = 263,
            TextEditorSettings = 264,
            AllowEmptyLeadSourceChange=265,
            AllowEditCoverType=266,
            IssueTrackerSearchResult=267,
            PolicyConfigurationSetting=268,
            PolicyStatus=269,
            SelectItemGroupsPerCategory=270,
            AllowCreatePolicy=271,
            SynergyPortalStatus=272,
            ManagePolicy=273,
            MyRoadmaps=274,
            MyJoblist=275,
            AllowAddPolicyInteractionAction=276,
            AllowFinalPolicyStatusChange=277,
            AllowPolicyStatusChangeInDetails=278,
            AllowPolicySendEmailAction=279,
            SynergPortalCustomViews=280,
            AllowSuccessfulFinalPolicyStatusChange=281,
            AllowNonSuccessfulFinalPolicyStatusChange=282,
            AllowLeadPreFilledFormChange=283,
            AllowQuotePreFilledFormChange=284,
            AllowPolicyReportChange=285,
            Policies=286,
            ShowPolicyPages=287,
            AllowPolicyCreateReportAction = 288,
            AllowFinalizePolicyAction = 289,
            PolicyFinalizeValidation = 290,
            PolicyFinalizeSelectVersion = 291,
            PolicyFinalizeComplement = 292,
            PolicyFinalizeClose = 293,
            EditCommentRoadmapStep=294,
            PolicyFinalizeCancellation = 295,
            ManageSynergyPortalRelationProfile = 296,
            AllowRoadmapStepIsCompleted = 297,
            WorkFlows = 298,
            ManageWorkFlows = 299,
            WorkFlowTasks = 300,
            /// <summary>
            /// WorkFlowTaskSteps is 302 yet is written before QuoteMasterData at 301. The explicit
            /// values keep the numbers correct regardless of this order, but Enum.GetValues and
            /// Enum.GetNames return members sorted by value, so in those listings 301 comes before
            /// 302, unlike in the declaration.
            /// </summary>
            WorkFlowTaskSteps = 302,
            QuoteMasterData=301,
            WorkflowSettings = 303,
            WorkflowTaskStepCustomFields = 304,
            IssueTrackerMasterData = 305,
            ManageProjectModule = 306,
            AllowFinalizeRoadMapAction=307,
            AllowRoadMapFinalizeDetails = 308,
            AllowRoadMapFinalizeComplement = 309,
            AllowRoadMapFinalizeClose = 310,
            ZalveviaManageText = 311,
            InteractionComment = 312,
            FlowmailerSetting = 313,
            ManageWebServiceLog = 314,
            AllowAddToMyRoadmaps = 315,
            Access = 316,
            ReportingOptions = 317,
            LeadMasterData = 318,     
            Dropzones=319,
            AllowSuccessfulFinalStatusInteraction=320,
            AllowNonSuccessfulFinalStatusInteraction=321,
            VimeoSetting=322,
            SynergyPortalAssignmentPermission=323,
            DashboardConfigurations=324,
            ManageDashboardConfigurationPermission=325,
            ClientUpdaterSettings=326,
            ManageDashboard=327,
            /// <summary>
            /// The same pattern as 301 and 302 appears here: ManageAttachmentTypes is 329 but comes
            /// before SynergyPortalManageFolder at 328, so value-sorted listings show 328 first.
            /// </summary>
            ManageAttachmentTypes=329,
            SynergyPortalManageFolder = 328,
            ViewFolderStructure=330,
            ManageCountries=331,
            ManageLanguages=332,
            ManageLeadsRelation=333,
            ManageAbsence=334,
            ManageAllAbsence=335,
            AllowDocumentView=336,
            AllowDocumentDownload=337,
            AllowDocumentShare=338,
            AllowViewIssues=339,
            AllowAddComment=340,
            AllowSendEmail = 341,
            AllowQuickEdit=342,
            ManageProjectType=343,
            ImportRecords=344,
            PreFilledFormEmailTemplate=345,
            ManageFlexButton=346,
            ManageToolTips=347,
            ShowOfflineUsers=348,
            ManageLeadflows=349,
            AllowLeadFlowChange=350,
            EditComponentWizardSize = 351,
            WebFormType = 352,
            QuoteAndPolicySearchResult= 353, //Related with specific checkpoint
            ManageReleases=354,
            DataManagement = 355,
            ManageCustomTables = 356,
            DataManagementSettings = 357,
            HelpTextsDataManagements = 358,
            DataManagementReports = 359,
            DataManagementsHelpTexts = 360,
            CreateCustomTable = 361,
            EditCustomTable = 362,
            DeleteCustomTable = 363,
            ManageCustomTableRecords = 364,
            AddCustomTableRecords = 365,
            EditCustomTableRecords = 366,
            DeleteCustomTableRecords = 367,
            ManageCustomTablePermissions = 368,
            DataManagementMasterData = 369,
            ConnectionString = 370,
            AllowSearchFunctionLeads = 371,
            PreFilledFormSections = 372,
            SynergyReports = 373,
            ManageSynergyReport = 374,
            SynergyPortalReports = 375,
            ManageSynergyPortalReport = 376,
            SynergyReportPermission = 377,
            SynergyPortalReportPermission = 378,
            EditIncludeInCashPayoff = 379,
            DashBoardMasterData=380,
            ManageParameters=381,
            ShowAllRelation=382,
            /// <summary>
            /// WorkflowTriggers holds the highest number, 383. A new member needs a number not used
            /// above, because the compiler accepts duplicate values, two names sharing one value
            /// compare equal, and ToString can report only one of them.
            /// </summary>
            WorkflowTriggers=383

        };

        /// <summary>
        /// Values run from 1 to 6, and the member called Empty is 6, not the default. A
        /// SecuritySettings field that is never assigned holds 0, which matches none of these
        /// names, so code reading such a field sees neither Grant nor Empty.
        /// </summary>
        public enum SecuritySettings {
            Grant = 1,
            Deny = 2,
            Viewonly = 3,
            Editable = 4,
            NoAccess = 5,
            Empty = 6
        };

        /// <summary>
        /// Four parameter kinds are numbered 1 to 4 in declaration order; ToString returns the
        /// exact spelling, such as "Selectionbox" and "Datetime" with their lower-case second
        /// words.
        /// </summary>
        public enum ParameterTypes {
            Selectionbox = 1,
            Datetime = 2,
            Text = 3,
            Query = 4
        };

        /// <summary>
        /// Five grouping choices are numbered 1 to 5; a stored 4 reads back as AssignedTo, and any
        /// number outside 1 to 5 casts without error but has no name.
        /// </summary>
        public enum GroupColumns
        {
            Priority = 1,
            Category = 2,
            Status = 3,
            AssignedTo = 4,
            Phase = 5
        };

        /// <summary>
        /// Four link targets are numbered 1 to 4, with Self last at 4; 0 and anything above 4 have
        /// no member.
        /// </summary>
        public enum TargetUrl { 
          NewWindow=1,
          NewTab=2,
          Hidden=3,
          Self=4
        };


        /// <summary>
        /// Enum for QuestionnaireAnswers Action
        /// </summary>
        public enum ActionTypeNl
        {
            /// <summary>
            /// Each number matches the ActionType member with the same meaning below, so
            /// (ActionType)(int)ActionTypeNl.Valideer gives ActionType.Validate, and Verborgen (3)
            /// maps to Hidden (3). The cast works only while both lists keep the same numbers.
            /// ToString keeps the underscore and returns "Niet_vereist".
            /// </summary>
            Vereist = 1,//Required,
            Niet_vereist = 2,//Not_required,
            Verborgen = 3,//Hidden,
            Weergeven = 4,//Show,
            Valideer=5//Validate
        };

        /// <summary>
        /// Enum for English action QuestionnaireAnswers
        /// </summary>
        public enum ActionType
        {
            /// <summary>
            /// This is the counterpart list to ActionTypeNl; changing a number here without
            /// changing it there breaks the value-for-value cast between the two.
            /// </summary>
            Required = 1,
            Not_required = 2,
            Hidden = 3,
            Show = 4,
            Validate=5
        };

        /// <summary>
        /// Enum For QuestionnaireAnswers validation
        /// </summary>
        public enum ValidationTypeNl
        {
             /// <summary>
             /// Numbered 1 to 8 to line up with ValidationType below, so an int cast carries a
             /// value across: 5 is Gelijk_aan here and Equal_to there, and 8 is Bevat_niet here and
             /// NotLike there.
             /// </summary>
             Reg_expressie_gelijk_aan=1,
             Reg_expressie_ongelijk_aan = 2,
             Groter_dan = 3,
             Kleiner_dan = 4,
             Gelijk_aan = 5,
             Ongelijk_aan = 6,
             Bevat = 7,
             Bevat_niet=8
        };

        /// <summary>
        /// Enum For English validation QuestionnaireAnswers
        /// </summary>
        public enum ValidationType
        {
            /// <summary>
            /// RegExpTrue and RegExpFalse take 1 and 2 and the rest take 3 to 8; renumbering any
            /// one of them breaks the pairing with ValidationTypeNl.
            /// </summary>
            RegExpTrue = 1,
            RegExpFalse = 2,
            Greater_than = 3,
            Less_than = 4,
            Equal_to = 5,
            Not_equal_to = 6,
            Like = 7,
            NotLike = 8
        };

        /// <summary>
        /// Enum for authentication type
        /// </summary>
        public enum AuthenticationType
        {
            /// <summary>
            /// Three authentication modes are numbered 1 to 3; an unassigned field holds 0, which
            /// is none of them, so code reading it gets no named mode.
            /// </summary>
            FormAuthentication = 1,
            WindowAuthentication = 2,
            SSO = 3
        };

        /// <summary>
        /// Enum For SpecificationTypes
        /// </summary>
        public enum SpecificationTypes {
            /// <summary>
            /// There are two members, Relations at 1 and Dimensions at 2, and no value stands for
            /// an unset choice.
            /// </summary>
            Relations = 1,
            Dimensions = 2
        };


        /// <summary>
        /// Enum For MessageType
        /// </summary>
        public enum WebFormMessageType {
               /// <summary>
               /// Six message kinds are numbered 1 to 6; any other number casts without error but
               /// has no name.
               /// </summary>
               SaveMessage = 1,
               ErrorMessage = 2,
               ValidationMessge = 3,
               SaveAndCloseMessage = 4,
               CodeNotUseMessage = 5,
               SavedStatusWrong = 6
        };


      
        /// <summary>
        /// Enum for Quote/policy/roadmap file type at webservice.
        /// </summary>
        public enum WebserviceAttachmentType {
            /// <summary>
            /// There are three members, QuoteFile 1, LeadFile 2 and PolicyFile 3; because the
            /// numbers are set by hand, a new member needs 4 or higher to avoid sharing a value.
            /// </summary>
            QuoteFile = 1,
            LeadFile = 2,
            PolicyFile = 3
        };
       

       
        #endregion
    }
}
