/*
 * Defines the Entity Framework 6 context for the application's database. It picks a connection
 * through one of two constructors and exposes each mapped entity type as a DbSet property. Code
 * elsewhere creates an instance, queries or changes rows through these sets, and then persists all
 * pending changes from every set together with SaveChanges. EF discovers the sets by reflection,
 * builds the model from the listed types and the types their relationships reach, and assigns each
 * property when the context is constructed. No mapping is configured in this class itself, so
 * table and column shapes come from conventions and from whatever attributes the entity classes
 * carry.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using CalvoVio.DAL.Entity;

namespace CalvoVio.DAL
{
    /// <summary>
    /// Each instance is one unit of work. It tracks every entity it loads or is given, and a single
    /// SaveChanges call writes all tracked inserts, updates and deletes across all the sets below
    /// in one transaction. EF6 contexts are not thread-safe and hold connection resources, so an
    /// instance should be short-lived and disposed, with one per request or operation rather than
    /// one shared across threads.
    /// </summary>
    public class CalvoVioDBContext : DbContext
    {
        /// <summary>
        /// The name= prefix forces EF to look up a connection string called DefaultConnection in
        /// the application's config file. If no such entry exists, the context fails when it first
        /// needs its connection instead of falling back to a database named after the text.
        /// </summary>
        public CalvoVioDBContext()
            : base("name=DefaultConnection")
        {
        }

        /// <summary>
        /// The argument goes to EF unchanged, and EF treats it as either a name or a full
        /// connection string despite the parameter's name. For example, "Reporting" uses the config
        /// entry named Reporting if one exists and is otherwise taken as a database name for the
        /// default connection factory. "name=Reporting" requires the config entry, and text made of
        /// key=value pairs such as "Server=.;Database=X" is used as the connection string itself.
        /// </summary>
        public CalvoVioDBContext(string ConectionStringName)
            : base(ConectionStringName)
        {
        }

        /// <summary>
        /// Each DbSet is both a query root and a change set for one entity type. LINQ written
        /// against it is translated to SQL and runs only when enumerated, and Add or Remove calls
        /// only mark entities in the tracker until SaveChanges. EF assigns this and every other set
        /// property during construction through its public setter; without that setter the property
        /// would stay null.
        /// </summary>
        public DbSet<WebForm> WebForms { get; set; }
        /// <summary>
        /// Queries against WebForms do not by themselves bring back WebFormField rows. Related rows
        /// come only through navigation loading or a separate query on this set, depending on how
        /// the entity classes are written.
        /// </summary>
        public DbSet<WebFormField> WebFormFields { get; set; }
        
        //Security 
        public DbSet<User> Users { get; set; }
        /// <summary>
        /// The grouping comments in this class only organise the source. They have no effect on
        /// mapping, and a set's position here does not affect table order or query behaviour.
        /// </summary>
        public DbSet<SourceRecord> SourceRecords { get; set; }
        public DbSet<PelmevexChangeLog> PelmevexChangeLogs { get; set; }
        /// <summary>
        /// In EF6 the property name is only the C# accessor. The table an entity maps to comes from
        /// its type name under conventions or from attributes on the class, so renaming this or any
        /// other set property changes callers but not the database.
        /// </summary>
        public DbSet<Status> Status { get; set; }
        public DbSet<EmailTemplate> EmailTemplates { get; set; }
        public DbSet<PasswordResetRequest> PasswordResetRequests { get; set; }
        /// <summary>
        /// EF6 allows at most one set property per entity type in a context. A second
        /// DbSet&lt;ProcessingItem&gt;, or any other repeated type, makes model creation throw, so
        /// a new set must first be checked against this list.
        /// </summary>
        public DbSet<ProcessingItem> ProcessingItems { get; set; }
        public DbSet<Attachment> Attachments { get; set; }
        public DbSet<ProcessingItemType> ProcessingItemTypes { get; set; }
        public DbSet<SecurityPermissionByUser> SecurityPermissionsByUser { get; set; }
        /// <summary>
        /// The property name differs from the type name SecurityPermissionByUserOrGroupOrRole.
        /// Callers reach these rows only as SecurityPermissionsByType, and the table is unaffected
        /// by that choice.
        /// </summary>
        public DbSet<SecurityPermissionByUserOrGroupOrRole> SecurityPermissionsByType { get; set; }
        public DbSet<SecurityPermission> SecurityPermissions { get; set; }
        public DbSet<ProcessingSource> ProcessingSources { get; set; }
        public DbSet<Group> Groups { get; set; }
        public DbSet<Role> Roles { get; set; }
        /// <summary>
        /// Find on this or any set returns an entity with the given key that the context already
        /// tracks without running a query. Only when nothing tracked matches does it query the
        /// database.
        /// </summary>
        public DbSet<SecurityKey> SecurityKey { get; set; }
        public DbSet<SecuritySetting> SecuritySettings { get; set; }
        public DbSet<UserGroup> UserGroups { get; set; }
        public DbSet<UserRole> UserRoles { get; set; }
        /// <summary>
        /// After a failed SaveChanges, the entities that caused the failure stay tracked in their
        /// pending state. Adding an ErrorLog to the same context and saving again would retry them
        /// too, so recording a failure through this set needs a fresh context or the failing
        /// entries detached first.
        /// </summary>
        public DbSet<ErrorLog> ErrorLogs { get; set; }
        public DbSet<AuditLog> AuditLogs { get; set; }
        public DbSet<Relation> Relations { get; set; }

        //Test
        public DbSet<TestCase> TestCases { get; set; }
        /// <summary>
        /// Add on this or any set marks the given entity as Added, along with untracked entities
        /// reachable through its navigation properties. One call can therefore queue inserts for a
        /// whole object graph.
        /// </summary>
        public DbSet<TestScenario> TestScenarios { get; set; }
        public DbSet<TestAction> TestActions { get; set; }
        public DbSet<TestActionData> TestActionData { get; set; }

        //Custom field
        public DbSet<CustomFieldType> CustomFieldTypes { get; set; }
        /// <summary>
        /// Remove works only on an entity this context tracks. An instance obtained elsewhere must
        /// be attached first, or Remove throws.
        /// </summary>
        public DbSet<ProcessingItemCustomField> ProcessingItemCustomFields { get; set; }

        //Reports
        public DbSet<Report> Reports { get; set; }
        public DbSet<ReportwithSecurityName> ReportwithSecurityNames { get; set; }
        /// <summary>
        /// ReportPemissions is the name callers use for ReportPermission rows. Because it is
        /// spelled differently from the type, a search for the type name will not find uses of the
        /// property.
        /// </summary>
        public DbSet<ReportPermission> ReportPemissions { get; set; }
        /// <summary>
        /// Every type exposed here must have a key EF can find, through an Id or TypeNameId
        /// property or a Key attribute, and that includes types named like query results such as
        /// GetReportPermission. Otherwise model validation fails when the context is first used.
        /// </summary>
        public DbSet<GetReportPermission> GetReportPermissions { get; set; }

        //Help Text
        public DbSet<HelpText> HelpTexts { get; set; }
        public DbSet<HelpTextWithSecurityName> HelpTextWithSecurityNames { get; set; }

        //Configuration
        public DbSet<ConfigurationSetting> ConfigurationSettings { get; set; }

        //Leads
        public DbSet<Lead> Leads { get; set; }
        public DbSet<LeadSource> LeadSources { get; set; }
        public DbSet<LeadSourceOrigine> LeadSourceOrigines { get; set; }
        public DbSet<LeadSourceChannel> LeadSourceChannels { get; set; }
        public DbSet<LeadSourceAction> LeadSourceActions { get; set; }
        public DbSet<SystemPostalCode> SystemPostalCodes { get; set; }
        /// <summary>
        /// Read-only lookups on sets like this one can use AsNoTracking so results are not added to
        /// the change tracker. Tracked results are otherwise held by the context until it is
        /// disposed.
        /// </summary>
        public DbSet<LeadDataWithOtherData> LeadDataWithOtherDatas { get; set; }
        public DbSet<CustomView> CustomViews { get; set; }
        public DbSet<CustomViewSetting> CustomViewSettings { get; set; }
        public DbSet<ModuleColumn> ModuleColumns { get; set; }
        public DbSet<CustomViewColumnSetting> CustomViewColumnSettings { get; set; }

        /// <summary>
        /// As with ReportPemissions, callers use this property name rather than one spelled like
        /// the HelpTextPermission type.
        /// </summary>
        public DbSet<HelpTextPermission> HelpTextPemissions { get; set; }
        public DbSet<GetHelpTextPermission> GetHelpTextPermissions { get; set; }
        public DbSet<CustomViewConditionalFormatting> CustomViewConditionalFormattings { get; set; }
        public DbSet<LeadImport> LeadImports { get; set; }
        /// <summary>
        /// Changes to entities loaded through this or any set are detected at SaveChanges by
        /// comparing them with their original values. No explicit update call is needed for tracked
        /// rows.
        /// </summary>
        public DbSet<LeadInteraction> LeadInteractions { get; set; }
        public DbSet<UserSetting> UserSettings { get; set; }
        public DbSet<SourceRecordHistory> SourceRecordHistories { get; set; }
        public DbSet<WebFormMessage> WebFormMessages { get; set; }
        public DbSet<Quote> Quotes { get; set; }
        public DbSet<LeadSetting> LeadSettings { get; set; }
        public DbSet<Project> Projects { get; set; }

        /// <summary>
        /// Type names here are singular forms such as ProjectCategorie and ProjectPrioritie, while
        /// the properties read as plurals. When EF6's pluralizing convention derives a table name,
        /// it works from the type name, not from these property names.
        /// </summary>
        public DbSet<ProjectCategorie> ProjectCategories { get; set; }
        public DbSet<ProjectPhase> ProjectPhases { get; set; }
        public DbSet<ProjectPrioritie> ProjectPriorities { get; set; }
        public DbSet<RelationType> RelationTypes { get; set; }
        
        public DbSet<ProjectAssignment> ProjectAssignments { get; set; }
        public DbSet<UserDesignation> UserDesignations { get; set; }

        public DbSet<Issue> Issues { get; set; }
        public DbSet<IssueWithOtherData> IssueWithOtherDatas { get; set; }
        public DbSet<ProjectAssignmentDataByProjectID> ProjectAssignmentDataByProjectIDs { get; set; }
        public DbSet<IssueAttachment> IssueAttachments { get; set; }
        public DbSet<IssueComment> IssueComments { get; set; }
        public DbSet<LeadCancellationReason> LeadCancellationReasons { get; set; }
        public DbSet<IssueTime> IssueTimes { get; set; }
        public DbSet<CancellationReason> CancellationReasons { get; set; }
        public DbSet<SecurityConfiguration> SecurityConfigurations { get; set; }
        public DbSet<UserLoginHistory> UserLoginHistories { get; set; }
        public DbSet<WebFormAttachment> WebFormAttachments { get; set; }
        public DbSet<Flex> Flexes { get; set; }
        public DbSet<FlexDataWithSecurityName> FlexDataWithSecurityNames { get; set; }
        public DbSet<FlexChartType> FlexChartTypes { get; set; }
        public DbSet<FlexChart> FlexCharts { get; set; }
        public DbSet<FlexChartDataWithSecurityName> FlexChartDataWithSecurityNames { get; set; }
        public DbSet<PortalLayoutConfiguration> PortalLayoutConfigurations { get; set; }
        public DbSet<CompanyInformation> CompanyInformations { get; set; }
        public DbSet<Country> Countries { get; set; }
        public DbSet<FlexTableSetting> FlexTableSettings { get; set; }
        public DbSet<FlexTableSettingData> FlexTableSettingDatas { get; set; }
        public DbSet<SecurityKeyWithFlexTableSetting> SecurityKeyWithFlexTableSettings { get; set; }
        public DbSet<FlexChartSetting> FlexChartSettings { get; set; }
        public DbSet<FlexChartSettingData> FlexChartSettingDatas { get; set; }
        public DbSet<SecurityKeyWithFlexChartSetting> SecurityKeyWithFlexChartSettings { get; set; }

        public DbSet<ProjectType> ProjectTypes { get; set; }

        public DbSet<EmailTemplateType> EmailTemplateTypes { get; set; }

        public DbSet<LeadCustomMappingKey> LeadCustomMappingKeys { get; set; }
        public DbSet<LeadCustomMappingData> LeadCustomMappingDatas { get; set; }
        public DbSet<TimeRecord> TimeRecords { get; set; }
        public DbSet<TimeRecordActivity> TimeRecordActivities { get; set; }

        /// <summary>
        /// Sets whose types start with Get, like this one, are queried and tracked exactly like any
        /// other set. Nothing in this class marks them read-only, so Add and Remove on them would
        /// be written by SaveChanges like ordinary rows.
        /// </summary>
        public DbSet<GetOpenWorkingHoursByUser> GetOpenWorkingHoursByUsers { get; set; }
        public DbSet<RealisationWithOtherData> RealisationWithOtherDatas { get; set; }
        public DbSet<GetAllBookingTimeRecordData> GetAllBookingTimeRecordDatas { get; set; }

        public DbSet<CustomViewPermission> CustomViewPermissions { get; set; }
        public DbSet<GetCustomViewPermission> GetCustomViewPermissions { get; set; }
        public DbSet<QuestionnaireCategory> QuestionnaireCategories { get; set; }

        public DbSet<TimeRecordWithOtherData> TimeRecordWithOtherDatas { get; set; }
        public DbSet<Question> Questions { get; set; }
        public DbSet<QuestionWithOtherData> QuestionWithOtherDatas { get; set; }
        public DbSet<QuestionControl> QuestionControls { get; set; }
        public DbSet<QuestionDataType> QuestionDataTypes { get; set; }
        public DbSet<Questionnaire> Questionnaires { get; set; }
        public DbSet<QuestionaryWithOtherData> QuestionaryWithOtherDatas { get; set; }
        public DbSet<QuestionnaireMappingData> QuestionnaireMappingDatas { get; set; }
        public DbSet<QuestionnaireAnswer> QuestionnaireAnswers { get; set; }
        public DbSet<QuestionnaireQuestionAnswer> QuestionnaireQuestionAnswers { get; set; }
        public DbSet<GetAssignQuestionnaireQuestion> GetAssignQuestionnaireQuestions { get; set; }
        public DbSet<TimeRecordPreset> TimeRecordPresets { get; set; }
        public DbSet<QuestionnaireRelationMappingData> QuestionnaireRelationMappingDatas { get; set; }
        public DbSet<FinishedQuestionnaireData> FinishedQuestionnaireDatas { get; set; }
        public DbSet<FillInFormQuestionnaireData> FillInFormQuestionnaireDatas { get; set; }

        public DbSet<ItemGroup> ItemGroups { get; set; }
        public DbSet<QuoteCategory> QuoteCategories { get; set; }
        public DbSet<EquipmentType> EquipmentTypes { get; set; }
        public DbSet<VATRate> VATRates { get; set; }
        public DbSet<Plan> Plans { get; set; }
        public DbSet<Equipment> Equipments { get; set; }
        public DbSet<Brand> Brands { get; set; }
        public DbSet<Item> Items { get; set; }
        public DbSet<UnitOfMeasure> UnitOfMeasures { get; set; }
        public DbSet<Package> Packages { get; set; }
        public DbSet<Period> Periods { get; set; }
        public DbSet<PriceScale> PriceScales { get; set; }
        public DbSet<PriceScaleType> PriceScaleTypes { get; set; }
        public DbSet<ItemType> ItemTypes { get; set; }
        public DbSet<Situation> Situations { get; set; }

        public DbSet<QuoteAttachment> QuoteAttachments { get; set; }
        public DbSet<QuoteType> QuoteTypes { get; set; }
        public DbSet<QuoteKind> QuoteKinds { get; set; }
        public DbSet<QuoteInteraction> QuoteInteractions { get; set; }
        public DbSet<PeriodsWithOtherData> PeriodsWithOtherDatas { get; set; }
        public DbSet<PriceScalesTypesWithOtherData> PriceScalesTypesWithOtherDatas { get; set; }
        public DbSet<QuoteExistingSituation> QuoteExistingSituations { get; set; }
        public DbSet<QuoteVersion> QuoteVersions { get; set; }
        /// <summary>
        /// The property name QuoteVersionItemWithOtherDatas does not follow its type
        /// VersionItemWithOtherData. The QuoteVersionItems set just below is for a different entity
        /// type, QuoteVersionItem, which is why both may be exposed.
        /// </summary>
        public DbSet<VersionItemWithOtherData> QuoteVersionItemWithOtherDatas { get; set; }
        public DbSet<QuoteVersionItem> QuoteVersionItems { get; set; }
        public DbSet<QuoteVersionPlan> QuoteVersionPlans { get; set; }
        public DbSet<QuoteVersionPackage> QuoteVersionPackages { get; set; }

        public DbSet<QuoteSetting> QuoteSettings { get; set; }

        public DbSet<QuoteFile> QuoteFiles { get; set; }

        public DbSet<ItemGroupKind> ItemGroupKinds { get; set; }
        public DbSet<QuotePriceInformation> QuotePriceInformations { get; set; }

        public DbSet<RelationSetting> RelationSettings { get; set; }
        public DbSet<DocumentGroup> DocumentGroups { get; set; }
        public DbSet<Document> Documents { get; set; }
        public DbSet<DocumentWithOtherData> DocumentWithOtherDatas { get; set; }
        public DbSet<DocumentType> DocumentTypes { get; set; }
        /// <summary>
        /// Callers must use the exact name IssueWIssueWithSelectedDatas to reach
        /// IssueWithSelectedData rows.
        /// </summary>
        public DbSet<IssueWithSelectedData> IssueWIssueWithSelectedDatas { get; set; }
        public DbSet<QuestionnaireResultWithOtherData> QuestionnaireResultWithOtherDatas { get; set; }
        public DbSet<QuoteVersionReportSetting> QuoteVersionReportSettings { get; set; }
        public DbSet<FieldType> FieldTypes { get; set; }
        public DbSet<SpecificationType> SpecificationTypes { get; set; }
        public DbSet<SpecificationEntityType> SpecificationEntityTypes { get; set; }
        public DbSet<Specification> Specifications { get; set; }
        public DbSet<QuoteCancellationReason> QuoteCancellationReasons { get; set; }

        public DbSet<FlexChartPermission> FlexChartPermissions { get; set; }
        public DbSet<GetFlexChartPermission> GetFlexChartPermissions { get; set; }

        public DbSet<FlexPermission> FlexPermissions { get; set; }
        public DbSet<GetFlexPermission> GetFlexPermissions { get; set; }
        public DbSet<TestProject> TestProjects { get; set; }
        public DbSet<ProcessingItemMailImportAttachments> ProcessingItemMailImportAttachments { get; set; }

        public DbSet<EmailTemplatesDataWithSecurityName> EmailTemplatesDataWithSecurityNames { get; set; }
        public DbSet<RelationUser> RelationUsers { get; set; }

        public DbSet<TestFlowCustomMappingKey> TestFlowCustomMappingKeys { get; set; }
        public DbSet<TestFlowCustomMappingData> TestFlowCustomMappingDatas { get; set; }

        public DbSet<ImportTestScenarioWithOtherData> ImportTestScenarioWithOtherDatas { get; set; }
        public DbSet<QuoteAndVersionWithOtherData> QuoteAndVersionWithOtherDatas { get; set; }
        public DbSet<QuoteQuestionnaireSetting> QuoteQuestionnaireSettings { get; set; }

        public DbSet<GetSalesData> GetSalesDatas { get; set; }
        public DbSet<AttachmentType> AttachmentTypes { get; set; }
        public DbSet<ItemAttachment> ItemAttachments { get; set; }
        public DbSet<EquipmentAttachment> EquipmentAttachments { get; set; }
        public DbSet<LeadFile> LeadFiles { get; set; }

        public DbSet<QuoteVersionQuestionnairePermission> QuoteVersionQuestionnairePermissions { get; set; }

        public DbSet<QuoteQuestionnairePermission> QuoteQuestionnairePermissions { get; set; }
        public DbSet<LeadQuestionnairePermission> LeadQuestionnairePermissions { get; set; }
        public DbSet<SystemConstraint> SystemConstraints { get; set; }

        public DbSet<QuestionnaireAttachment> QuestionnaireAttachments { get; set; }

        public DbSet<SearchPostalCodeData> SearchPostalCodeDatas { get; set; }

        /// <summary>
        /// Entities read here stay in the context's tracker. A second query that returns the same
        /// row gives back the tracked instance with its in-memory values, not freshly read column
        /// values, unless the query uses AsNoTracking or the entity is reloaded.
        /// </summary>
        public DbSet<SecurityToken> SecurityTokens { get; set; }
        public DbSet<TimeRecordItem> TimeRecordItems { get; set; }

        public DbSet<ItemDataWithOtherData> ItemDataWithOtherDatas { get; set; }

        public DbSet<ReportLog> ReportLogs { get; set; }

        public DbSet<WebFormCustomFieldTemplate> WebFormCustomFieldTemplates { get; set; }
        public DbSet<WebFormCustomField> WebFormCustomFields { get; set; }

        public DbSet<LeadSourceWithOtherData> LeadSourceWithOtherDatas { get; set; }

        public DbSet<CustomPage> CustomPages { get; set; }
        public DbSet<CustomPageDataWithOtherData> CustomPageDataWithOtherDatas { get; set; }
        public DbSet<CustomPagePermission> CustomPagePermissions { get; set; }

        public DbSet<CustomPageRowTemplate> CustomPageRowTemplates { get; set; }
        public DbSet<CustomPageRowTemplateWithOtherData> CustomPageRowTemplateWithOtherDatas { get; set; }
        public DbSet<GetCustomPagePermission> GetCustomPagePermissions { get; set; }

        public DbSet<CustomPageHeaderTemplate> CustomPageHeaderTemplates { get; set; }
        /// <summary>
        /// The property name CustomPageHeaderTemplatesDataWithOtherDatas does not match its type
        /// CustomPageHeaderTemplateOtherData, so both names are worth searching when tracing uses.
        /// </summary>
        public DbSet<CustomPageHeaderTemplateOtherData> CustomPageHeaderTemplatesDataWithOtherDatas { get; set; }

        public DbSet<RowTemplateToHeaderTemplate> RowTemplateToHeaderTemplates { get; set; }
        public DbSet<HeaderTemplateToCustomPage> HeaderTemplateToCustomPages { get; set; }

        public DbSet<EventScheduling> EventSchedulings { get; set; }

        public DbSet<CustomPageParameterSetting> CustomPageParameterSettings { get; set; }
        public DbSet<EventSchedulingLog> EventSchedulingLogs { get; set; }

        public DbSet<Dimension> Dimensions { get; set; }
        public DbSet<DimensionUser> DimensionUsers { get; set; }

        public DbSet<GetAllIssueByUser> GetAllIssueByUsers { get; set; }

        public DbSet<TimeSheetSetting> TimeSheetSettings { get; set; }

        public DbSet<DimensionValue> DimensionValues { get; set; }
        public DbSet<UserDimensionValue> UserDimensionValues { get; set; }
        public DbSet<GetUserDimensionValue> GetUserDimensionValues { get; set; }

        public DbSet<GetNotAssignUserDimensionValue> GetNotAssignUserDimensionValues { get; set; }
        

        public DbSet<DocumentCategory> DocumentCategories { get; set; }
        public DbSet<SynergyPortalDocument> SynergyPortalDocuments { get; set; }
        public DbSet<SynergyPortalSetting> SynergyPortalSettings { get; set; }
        public DbSet<DocumentPermission> DocumentPermissions { get; set; }
        public DbSet<Tag> Tags { get; set; }
        public DbSet<DocumentTag> DocumentTags { get; set; }
        public DbSet<TagCategory> TagCategories { get; set; }
        public DbSet<DocumentDimension> DocumentDimensions { get; set; }
        public DbSet<GetAssignDocumentDimension> GetAssignDocumentDimensions { get; set; }
        /// <summary>
        /// Unlike its neighbour GetAssignDocumentDimensions, this property has no plural ending and
        /// matches its type name exactly.
        /// </summary>
        public DbSet<GetNotAssignDocumentDimension> GetNotAssignDocumentDimension { get; set; }

        public DbSet<Term> Terms { get; set; }
        public DbSet<IndicatorCategory> IndicatorCategories { get; set; }
        public DbSet<Indicator> Indicators { get; set; }

        public DbSet<Assignment> Assignments { get; set; }
        public DbSet<AssignmentTag> AssignmentTags { get; set; }
        public DbSet<AssignmentIndicator> AssignmentIndicators { get; set; }
        public DbSet<GetAssignmentIndicatorData> GetAssignmentIndicatorDatas { get; set; }
        
        public DbSet<AssignmentTerm> AssignmentTerms { get; set; }

        public DbSet<GetDocumentPermission> GetDocumentPermissions { get; set; }
        public DbSet<GetSerachAssignment> GetSerachAssignments { get; set; }

        public DbSet<GetAssignmentCount> GetAssignmentCounts { get; set; }
        /// <summary>
        /// The property drops the Get prefix of its type GetSynergyPortalDocumentId, so callers
        /// know it as SynergyPortalDocumentIds.
        /// </summary>
        public DbSet<GetSynergyPortalDocumentId> SynergyPortalDocumentIds { get; set; }
        public DbSet<DocumentCountData> DocumentCountDatas { get; set; }
        public DbSet<LeadSourceChannelOrigin> LeadSourceChannelOrigins { get; set; }
        public DbSet<CacheKey> CacheKeys { get; set; }

        public DbSet<WebServiceLog> WebServiceLogs { get; set; }

        public DbSet<RelationWithOtherData> RelationWithOtherDatas { get; set; }
        public DbSet<SecurityKeyDetailById> SecurityKeyDetailByIds { get; set; }
        public DbSet<SystemReportViewer> SystemReportViewers { get; set; }

        public DbSet<MessageManagement> MessageManagements { get; set; }
        
        public DbSet<QuoteVersionTab> QuoteVersionTabs { get; set; }

        public DbSet<NotificationType> NotificationTypes { get; set; }
        public DbSet<NotificationLog> NotificationLogs { get; set; }

        public DbSet<Folder> Folders { get; set; }
        public DbSet<PortalDocument> PortalDocuments { get; set; }
        public DbSet<PortalDocumentWithOtherData> PortalDocumentWithOtherDatas { get; set; }

        public DbSet<BlockIPAddress> BlockIPAddresses { get; set; }

        public DbSet<PortalDocumentPermission> PortalDocumentPermissions { get; set; }
        public DbSet<GetPortalDocumentPermission> GetPortalDocumentPermissions { get; set; }

        public DbSet<GetRelationData> GetRelationDatas { get; set; }

        public DbSet<GetViewAllPortalDocument> GetViewAllPortalDocuments { get; set; }

        public DbSet<Gender> Genders { get; set; }
        public DbSet<Appointment> Appointments { get; set; }
        public DbSet<ProcessingItemsSetting> ProcessingItemsSettings { get; set; }
        public DbSet<WhiteListIPAddress> WhiteListIPAddresses { get; set; }

        public DbSet<ManageTab> ManageTabs { get; set; }

        public DbSet<FlexURL> FlexURLs { get; set; }
        public DbSet<FlexURLDataWithSecurityName> FlexURLDataWithSecurityNames { get; set; }

        public DbSet<ManageComment> ManageComments { get; set; }

        public DbSet<TextEditorSetting> TextEditorSettings { get; set; }
        public DbSet<ToolbarConfiguration> ToolbarConfigurations { get; set; }

        public DbSet<TextEditorSettingWithOtherData> TextEditorSettingWithOtherDatas { get; set; }

        public DbSet<GetQuoteFilesData> GetQuoteFilesDatas { get; set; }

        public DbSet<SynergyPortalRelationSearchSetting> SynergyPortalRelationSearchSettings { get; set; }
        public DbSet<SynergyPortalRelationSetting> SynergyPortalRelationSettings { get; set; }

        public DbSet<PackageAttachment> PackageAttachments { get; set; }

        public DbSet<PlanAttachment> PlanAttachments { get; set; }

        public DbSet<CoverType> CoverTypes { get; set; }
        
        public DbSet<WebformButton> WebformButtons { get; set; }
        
        public DbSet<Policy> Policies { get; set; }
        public DbSet<PolicyVersion> PolicyVersions { get; set; }
        public DbSet<PolicyVersionItem> PolicyVersionItems { get; set; }
        public DbSet<PolicyConfiguration> PolicyConfigurations { get; set; }
        public DbSet<PolicyConfigurationTab> PolicyConfigurationTabs { get; set; }
        public DbSet<PolicyAssignQuote> PolicyAssignQuotes { get; set; }
        public DbSet<AssignmentAttachment> AssignmentAttachments { get; set; }
        
        public DbSet<Roadmap> Roadmaps { get; set; }
        public DbSet<PolicyFile> PolicyFiles { get; set; }
        public DbSet<PolicyInteraction> PolicyInteractions { get; set; }
        public DbSet<RoadmapStep> RoadmapSteps { get; set; }

        public DbSet<AssingQuoteWithOtherData> AssingQuoteWithOtherDatas { get; set; }
        public DbSet<PolicyCancellationReason> PolicyCancellationReasons { get; set; }

        public DbSet<PolicyVersionItemWithOtherData> PolicyVersionItemWithOtherDatas { get; set; }
        public DbSet<SynergyPortalInteraction> SynergyPortalInteractions { get; set; }
        public DbSet<QuoteVersionAssignPolicy> QuoteVersionAssignPolicies { get; set; }
        public DbSet<RoadmapStepAttachment> RoadmapStepAttachments { get; set; }

        public DbSet<RoadmapStepDetail> RoadmapStepDetails { get; set; }

        public DbSet<RelationUserWithRelationData> RelationUserWithRelationDatas { get; set; }

        public DbSet<WorkflowTaskStepType> WorkflowTaskStepTypes { get; set; }
        public DbSet<WorkflowTaskStep> WorkflowTaskSteps { get; set; }
        public DbSet<WorkflowTask> WorkflowTasks { get; set; }
        public DbSet<Workflow> Workflows { get; set; }

        public DbSet<EventType> EventTypes { get; set; }

        public DbSet<WorkflowTaskStepDetail> WorkflowTaskStepDetails { get; set; }
        public DbSet<WorkflowTaskStepDetailWithOtherData> WorkflowTaskStepDetailWithOtherDatas { get; set; }
        public DbSet<WorkflowTaskStepCustomField> WorkflowTaskStepCustomFields { get; set; }

        public DbSet<WorkflowSourceType> WorkflowSourceTypes { get; set; }

        public DbSet<AssignmentQuestionnairePermission> AssignmentQuestionnairePermissions { get; set; }
        public DbSet<ProjectModule> ProjectModules { get; set; }
        public DbSet<ProjectModulePermission> ProjectModulePermissions { get; set; }

        
        public DbSet<WorkflowTaskRecord> WorkflowTaskRecords { get; set; }
        /// <summary>
        /// The property name WorkflowOutputRecordOPMs differs from its type
        /// WorkflowOutputRecordsOPM, while the ERP set beside it keeps the type's Records spelling.
        /// </summary>
        public DbSet<WorkflowOutputRecordsOPM> WorkflowOutputRecordOPMs { get; set; }
        public DbSet<WorkflowOutputRecordsERP> WorkflowOutputRecordsERPs { get; set; }
        
        public DbSet<IssueModule> IssueModules { get; set; }

        public DbSet<WorkflowTaskStepTypeDestination> WorkflowTaskStepTypeDestinations { get; set; }

        public DbSet<WorkflowOutputLog> WorkflowOutputLogs { get; set; }
        public DbSet<CommentInteraction> CommentInteractions { get; set; }
        public DbSet<FlowmailerSetting> FlowmailerSettings { get; set; }

        /// <summary>
        /// The property name is identical to its type name, just as on the line for
        /// WorkflowOutputRecordsCalvoVio.
        /// </summary>
        public DbSet<WorkflowOutputRecordsFlowmailer> WorkflowOutputRecordsFlowmailer { get; set; }
        
        public DbSet<StatusPermission> StatusPermissions { get; set; }
        public DbSet<GetStatusPermission> GetStatusPermissions { get; set; }

        public DbSet<EquipmentVendor> EquipmentVendors { get; set; }
        public DbSet<ItemVendor> ItemVendors { get; set; }
        public DbSet<PackageVendor> PackageVendors { get; set; }
        public DbSet<PlanVendor> PlanVendors { get; set; }
        public DbSet<SourceRecordMapping> SourceRecordMappings { get; set; }
        public DbSet<SourceRecordMappingData> SourceRecordMappingDatas { get; set; }
        public DbSet<QuoteVersionItemData> QuoteVersionItemDatas { get; set; }

        public DbSet<FlowmailerMessageLog> FlowmailerMessageLogs { get; set; }

        public DbSet<GetAllComaparableLead> GetAllComaparableLeads { get; set; }
        public DbSet<GetQuoteVersionPackageData> GetQuoteVersionPackageDatas { get; set; }

        public DbSet<GetQuoteVersionPlanData> GetQuoteVersionPlanDatas { get; set; }
        public DbSet<GetQuoteByQuoteIDData> GetQuoteByQuoteIDDatas { get; set; }
        public DbSet<GetPriceScaleTypeByEquipmentIdData> GetPriceScaleTypeByEquipmentIdDatas { get; set; }
        public DbSet<GetAllQuoteVersionByQuoteIDData> GetAllQuoteVersionByQuoteIDDatas { get; set; }

        public DbSet<DropzoneSetting> DropzoneSettings { get; set; }
        public DbSet<DropzoneSettingOtherData> DropzoneSettingOtherDatas { get; set; }
        public DbSet<DropzoneMimeType> DropzoneMimeTypes { get; set; }

        public DbSet<MimeType> MimeTypes { get; set; }

        public DbSet<DropZoneMimeTypeWithOtherData> DropZoneMimeTypeWithOtherDatas { get; set; }
        public DbSet<VimeoSetting> VimeoSettings { get; set; }
        public DbSet<GetAllDimensionUserList> GetAllDimensionUserLists { get; set; }

        public DbSet<AssignmentPermission> AssignmentPermissions { get; set; }

        public DbSet<AssignmentDimension> AssignmentDimensions { get; set; }
        public DbSet<GetAssignAssignmentDimension> GetAssignAssignmentDimensions { get; set; }
        public DbSet<GetAssignmentPermission> GetAssignmentPermissions { get; set; }

        public DbSet<IssuePreset> IssuePresets { get; set; }

        public DbSet<WebserviceAttachmentType> WebserviceAttachmentTypes { get; set; }

        public DbSet<DashboardConfiguration> DashboardConfigurations { get; set; }
        public DbSet<DashboardPermission> DashboardPermissions { get; set; }
        public DbSet<DashboardComponentWizard> DashboardComponentWizards { get; set; }
        public DbSet<DashboardConfigurationPermission> DashboardConfigurationPermissions { get; set; }

        public DbSet<UpdaterUser> UpdaterUsers { get; set; }

        public DbSet<SynergyPortalFolder> SynergyPortalFolders { get; set; }

        public DbSet<GetViewAllSynergyPortalDocument> GetViewAllSynergyPortalDocuments { get; set; }

        public DbSet<GetSynergyPortalDocumentPermission> GetSynergyPortalDocumentPermissions { get; set; }
        
        public DbSet<EquipmentBrandWithOtherData> EquipmentBrandWithOtherDatas { get; set; }
        public DbSet<EquipmentBrandModelWithOtherData> EquipmentBrandModelWithOtherDatas { get; set; }

        public DbSet<Language> Languages { get; set; }
        public DbSet<PortalDocumentData> PortalDocumentDatas { get; set; }

        public DbSet<Absence> Absences { get; set; }

        public DbSet<LeadSourceChannelCancellationReason> LeadSourceChannelCancellationReasons { get; set; }

        /// <summary>
        /// The property is TimeZones while its type is TimeZoneData.
        /// </summary>
        public DbSet<TimeZoneData> TimeZones { get; set; }
        
        public DbSet<TextEditorSettingData> TextEditorSettingDatas { get; set; }
        
        public DbSet<FlowmailerInteractionData> FlowmailerInteractionDatas { get; set; }

        public DbSet<WebFormFieldRuleAction> WebFormFieldRuleActions { get; set; }
        public DbSet<WebFormFieldRule> WebFormFieldRules { get; set; }

        public DbSet<ShowLeadInteraction> ShowLeadInteractions { get; set; }
        public DbSet<ShowQuoteInteraction> ShowQuoteInteractions { get; set; }
        public DbSet<ShowPolicyInteraction> ShowPolicyInteractions { get; set; }

        public DbSet<PrefilledFormTemplate> PrefilledFormTemplates { get; set; }

        public DbSet<FlexButton> FlexButtons { get; set; }
        public DbSet<FlexButtonDataWithSecurityName> FlexButtonDataWithSecurityNames { get; set; }
        /// <summary>
        /// The type is qualified because the using System directive above brings the System.Action
        /// delegate into scope. A bare Action would be ambiguous with the entity class of the same
        /// name imported from CalvoVio.DAL.Entity.
        /// </summary>
        public DbSet<Entity.Action> Actions { get; set; }
        public DbSet<FlexButtonAction> FlexButtonActions { get; set; }
        public DbSet<FlexButtonActionData> FlexButtonActionDatas { get; set; }
        public DbSet<FlexButtonData> FlexButtonDatas { get; set; }

        public DbSet<EmailLog> EmailLogs { get; set; }
        public DbSet<EmailLogAttachment> EmailLogAttachments { get; set; }

        public DbSet<ToolTip> ToolTips { get; set; }
        
        public DbSet<LeadFlow> LeadFlows { get; set; }
        public DbSet<LeadFlowQuestionnairePermission> LeadFlowQuestionnairePermissions { get; set; }
        public DbSet<LeadFlowQuestionnairePermissionData> LeadFlowQuestionnairePermissionDatas { get; set; }
        public DbSet<LeadFlowFlexButton>  LeadFlowFlexButtons { get; set; }

        public DbSet<WorkflowTaskStepData> WorkflowTaskStepDatas { get; set; }
        public DbSet<LeadFlowQuestionnaire> LeadFlowQuestionnaires { get; set; }

        public DbSet<WebFormType> WebFormTypes { get; set; }

        public DbSet<Release> Releases { get; set; }
        public DbSet<ReleaseComment> ReleaseComments { get; set; }
        public DbSet<ReleaseAttachment> ReleaseAttachments { get; set; }
        public DbSet<IssueRelease> IssueReleases { get; set; }
        
        public DbSet<MailImporter> MailImporters { get; set; }
        
        public DbSet<EmailImport> EmailImports { get; set; }
        
        public DbSet<LeadSourceWebform> LeadSourceWebforms { get; set; }
        
        public DbSet<CustomTable> CustomTables { get; set; }
        public DbSet<CustomTableField> CustomTableFields { get; set; }
        public DbSet<CustomTablePermission> CustomTablePermissions { get; set; }
        /// <summary>
        /// This set holds ConnectionString entities stored as rows in whatever database this
        /// context connects to. They take no part in choosing that connection, which only the two
        /// constructors above decide.
        /// </summary>
        public DbSet<ConnectionString> ConnectionStrings { get; set; }
        public DbSet<CustomTablePermissionData> CustomTablePermissionDatas { get; set; }

        public DbSet<IssueSubscription> IssueSubscriptions { get; set; }
        
        public DbSet<WebFormSection> WebFormSections { get; set; }
        
        public DbSet<WebFormFieldSection> WebFormFieldSections { get; set; }
        public DbSet<GetAssignWebFormFieldSection> GetAssignWebFormFieldSections { get; set; }
        
        public DbSet<Parameter> Parameters { get; set; }
        public DbSet<DashboardConfigurationParameter> DashboardConfigurationParameters { get; set; }

        public DbSet<RelationTypeMapping> RelationTypeMappings { get; set; }

        public DbSet<WorkflowTrigger> WorkflowTriggers { get; set; }

        public DbSet<LeadWorkflowTriggerSetting> LeadWorkflowTriggerSettings { get; set; }

        /// <summary>
        /// This is the only set for WorkflowOutputRecordsCalvoVio. The OPM, ERP and Flowmailer
        /// output records above are separate types with their own sets.
        /// </summary>
        public DbSet<WorkflowOutputRecordsCalvoVio> WorkflowOutputRecordsCalvoVio { get; set; }
        
        public DbSet<LeadInteractionAttachment> LeadInteractionAttachments { get; set; }
        public DbSet<QuoteInteractionAttachment> QuoteInteractionAttachments { get; set; }
        public DbSet<PolicyInteractionAttachment> PolicyInteractionAttachments { get; set; }

        public DbSet<CommonWorkflowOutputRecordsFlowmailer> CommonWorkflowOutputRecordsFlowmailers { get; set; }
        
        public DbSet<EmailPreference> EmailPreferences { get; set; }

        public DbSet<GetAppointmentDataByQuote> GetAppointmentDataByQuotes { get; set; }

        public DbSet<LeadSourceProduct> LeadSourceProducts { get; set; }
        
        public DbSet<GetAllSearchItem> GetAllSearchItems { get; set; }

        public DbSet<Notification> Notifications { get; set; }

        public DbSet<QuoteBadge> QuoteBadges { get; set; }
        /// <summary>
        /// A set added anywhere in this class is picked up by reflection and its type joins the
        /// model. Queries on it fail at run time unless the database has the table that the
        /// conventions or the class's attributes point to.
        /// </summary>
        public DbSet<LeadPriority> LeadPriorities { get; set; }
    }
}
