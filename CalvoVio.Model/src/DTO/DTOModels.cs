/*
 * Declares data-transfer classes, almost all of them plain auto-property bags with no behaviour of
 * their own. Four response classes carry DataContract attributes, so DataContractSerializer writes
 * only their marked members and uses no XML namespace. The only computed members are in the two
 * security permission classes and in SpecificationTypeModel. In the permission classes, HasAccess,
 * Viewonly and Editable are derived from SecuritySettingID by comparing it with
 * Enumeration.SecuritySettings. In SpecificationTypeModel, OptionsList rebuilds its list from
 * Options through OptionItems.CreatOptions on every read. Classes nest one another through list
 * properties, such as roadmap to steps to detail and attachments, and no class here initialises
 * its lists, so each list starts null.
 */
using CalvoVio.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Web.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// DataContractSerializer writes only the [DataMember] properties, and with Namespace set to
    /// empty the elements carry no XML namespace. Without explicit Order values it writes members
    /// alphabetically, so the element order is ActionName, CustomMessage, EmailAddress, ErrorType,
    /// QuoteID, SystemMessage rather than the declaration order.
    /// </summary>
    [DataContract(Namespace = "")]
    public class ResponseQuoteWebserviceModel
    {
        [DataMember]
        public string EmailAddress { get; set; }
        [DataMember]
        public string CustomMessage { get; set; }
        [DataMember]
        public string SystemMessage { get; set; }
        [DataMember]
        public string ActionName { get; set; }
        [DataMember]
        public string ErrorType { get; set; }
        /// <summary>
        /// EmitDefaultValue is left at its default of true, so an unset QuoteID is still written as
        /// 0 and unset strings are written as nil elements; a reader cannot tell an unset ID from a
        /// real 0.
        /// </summary>
        [DataMember]
        public int QuoteID { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Has the same five shared members as the quote response, with RelationID in place of QuoteID;
    /// alphabetical ordering puts RelationID between ErrorType and SystemMessage.
    /// </summary>
    [DataContract(Namespace = "")]
    public class ResponseRelationWebserviceModel
    {
        [DataMember]
        public string EmailAddress { get; set; }
        [DataMember]
        public string CustomMessage { get; set; }
        [DataMember]
        public string SystemMessage { get; set; }
        [DataMember]
        public string ActionName { get; set; }
        [DataMember]
        public string ErrorType { get; set; }
        [DataMember]
        public int RelationID { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    [DataContract(Namespace = "")]
    public class ResponseSourceRecordWebserviceModel
    {
        [DataMember]
        public string EmailAddress { get; set; }
        [DataMember]
        public string CustomMessage { get; set; }
        [DataMember]
        public string SystemMessage { get; set; }
        [DataMember]
        public string ActionName { get; set; }
        [DataMember]
        public string ErrorType { get; set; }
        /// <summary>
        /// Unlike the two ID-carrying responses, the extra value here is a string, so an unset one
        /// is written as nil rather than as 0.
        /// </summary>
        [DataMember]
        public string ResponseCode { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Carries only the five shared members. The quote, relation and source-record responses repeat
    /// these members rather than inherit them, so a change to one shape has to be copied to the
    /// others by hand.
    /// </summary>
    [DataContract(Namespace = "")]
    public class ResponseWebserviceModel
    {
        [DataMember]
        public string EmailAddress { get; set; }
        [DataMember]
        public string CustomMessage { get; set; }
        [DataMember]
        public string SystemMessage { get; set; }
        [DataMember]
        public string ActionName { get; set; }
        [DataMember]
        public string ErrorType { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Flattens assignment, relation and mentor data in beside the roadmap's own IDs;
    /// roadmapstepmodel nests the steps, and each step nests its detail and attachments.
    /// </summary>
    public class RoadmapModel
    {
        public int RoadmapID { get; set; }
        public int AssignmentID { get; set; }
        public string AssignmentName { get; set; }
        public int RelationID { get; set; }
        public string RelationName { get; set; }
        /// <summary>
        /// StartDate is a non-nullable DateTime, so an instance built without it holds
        /// DateTime.MinValue, whereas AssessmentDate stays null when absent.
        /// </summary>
        public DateTime StartDate { get; set; }
        public bool Assessment { get; set; }
        public DateTime? AssessmentDate { get; set; }
        public int StatusID { get; set; }
        public string Name { get; set; }
        public int MentorUserID { get; set; }
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        /// <summary>
        /// Starts null, so code reading the steps must check for null before iterating.
        /// </summary>
        public List<RoadmapStepModel> roadmapstepmodel { get; set; }
        public bool? IsStudentFinished { get; set; }
        public bool? IsAssignmentAccomplished { get; set; }
        public string Comments { get; set; }
        public long count { get; set; }
        public int? RoadmapTypeID { get; set; }
    }
}

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Links an attachment back to one roadmap step by RoadmapstepID. AttachmentTypeID sits beside
    /// three string type fields (AttachmentTypeName, AttachmentType, Type), and nothing here keeps
    /// them consistent with it.
    /// </summary>
    public class RoadmapStepAttachmentModel
    {
     
            public int RoadmapStepAttachmentID { get; set; }
            public string RoadmapStepAttachmentPath { get; set; }
            public int RoadmapstepID { get; set; }
            public string AttachmentName { get; set; }
            public int AttachmentTypeID { get; set; }
            public string AttachmentTypeName { get; set; }
            public int? CreatedUser { get; set; }
            public int? UpdatedUser { get; set; }
            public DateTime? CreatedAt { get; set; }
            public DateTime? UpdatedAt { get; set; }
            public string RoadmapstepName { get; set; }
            public string AttachmentType { get; set; }
            public string Type { get; set; }
        
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// RoadmapstepID is nullable here but non-nullable in RoadmapStepModel, so a detail can exist
    /// without a step link. PlanDate and TempPlanDate are separate properties, and this class does
    /// not convert between them.
    /// </summary>
    public class RoadmapStepDetailModel
    {
        public int RoadmapstepDetailID { get; set; }
        public int? RoadmapstepID { get; set; }
        public string Description { get; set; }
        public DateTime? PlanDate { get; set; }
        public string Moment { get; set; }
        public string Location { get; set; }
        public string Procedures { get; set; }
        public string Necessities { get; set; }
        public string MentorComments { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string TempPlanDate { get; set; }
        public bool? IsRoadmapStepFinal { get; set; }
        public string ExpertPlanofAction { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Wraps a step list on its own; roadmapstepList starts null.
    /// </summary>
    public class RoadmapStepDetailsModel
    {
        public List<RoadmapStepModel> roadmapstepList { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    public class RoadmapStepModel
    {
        public int RoadmapstepID { get; set; }
        public string RoadmapstepName { get; set; }
        public int RoadmapID { get; set; }
        /// <summary>
        /// Defaults to 0 when unset, so several steps built without it share the same order value.
        /// </summary>
        public int DisplayOrder { get; set; }
        /// <summary>
        /// PlanDate and stringPlanDate are independent auto-properties; setting one does not update
        /// the other.
        /// </summary>
        public DateTime? PlanDate { get; set; }
        public bool? IsCompleted { get; set; }
        public string stringPlanDate { get; set; }
        public bool? IsDeleted { get; set; }
        /// <summary>
        /// Holds a single detail object, while attachments are a list; both start null.
        /// </summary>
        public RoadmapStepDetailModel roadmapstepdetailModel { get; set; }
        public List<RoadmapStepAttachmentModel> roadmapstepattachmentModel {get;set;}
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// IsDimensionsRole and AllowUserWizard are bool?, so null is a third state, distinct from
    /// false, that any test of them has to handle.
    /// </summary>
    public class RoleModel
    {
        public int RoleID { get; set; }
        public string RoleName { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public bool? IsDimensionsRole { get; set; }
        public bool? AllowUserWizard { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Pairs Index with the row's custom fields. The list member is spelled WebFromCustomFields,
    /// and code and name-based serializers must use that exact spelling.
    /// </summary>
    public class RowListModel
    {
        public int Index { get; set; }
        public List<WebFormCustomFieldModel> WebFromCustomFields { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Carries both the IDs and the names of a row-template-to-header-template link; the names are
    /// not checked against the IDs here.
    /// </summary>
    public class RowTemplateToHeaderTemplateModel
    {
        public int RowTemplateID { get; set; }
        public int CustomPageHeaderID { get; set; }
        public string HeaderTemplateName { get; set; }
        public int CustomPageRowID { get; set; }
        public string RowTemplateName { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Returns four independent lists together, each of which starts null; the category counts use
    /// IndicatorCategoryModel as their element type.
    /// </summary>
    public class SearchAssignmentModel
    {
        public List<AssignmentModel> AssignmentList { get; set; }
        public List<AssignmentTagModel> AssignmentTagCountList { get; set; }
        public List<AssignmentTermModel> AssignmentTermCountList { get; set; }
        public List<IndicatorCategoryModel> AssignmentCategoryCountList { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    public class SearchCustomViewModel
    {
        public string CustomViewName { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Count is an int here while SynergyPortalDocumentModel.TotalCount is a long, so moving a
    /// value from the latter into Count needs an explicit cast.
    /// </summary>
    public class SearchDocumentModel
    {
        public int SynergyPortalDocumentID { get; set; }
        public List<SynergyPortalDocumentModel> DocumentList { get; set; }
        public List<DocumentCategoryModel> DocumentCategoryList { get; set; }
        public List<TagModel> TagList { get; set; }
        public List<SynergyPortalParentFolderModel> DocumentFolderTreeList { get; set; }
        public int Count { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    public class SearchLeadModel
    {
        public string Lastname { get; set; }
        public string ActionDescription { get; set; }
        public string OriginDescription { get; set; }
        public string Postalcode { get; set; }
        /// <summary>
        /// Is a non-nullable int, so an unset filter holds 0 and cannot be told apart from an
        /// explicit 0.
        /// </summary>
        public int LeadStatus { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    public class SearchProcessingItemModel
    {
        public string Title { get; set; }
        /// <summary>
        /// StatusId and ProcessingItemTypeId are non-nullable, so an unset filter reads 0 rather
        /// than null.
        /// </summary>
        public int StatusId { get; set; }
        public int ProcessingItemTypeId { get; set; }
        public string Name { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Flattens quote, relation, address and employee data into one row, and QuoteDetails can nest
    /// the versions. The dates come in DateTime?/string pairs (Date/stringDate,
    /// ReminderDate/stringReminderDate) that are not kept in sync here.
    /// </summary>
    public class SearchQuoteListModel
    {
        public int QuoteID { get; set; }
        public int? RelationID { get; set; }
        public int? LeadID { get; set; }
        public string ExternalReference { get; set; }
        public int? StatusID { get; set; }
        public int? EmployeeID { get; set; }
        public DateTime? Date { get; set; }
        public int? QuoteType { get; set; }
        public string Comments { get; set; }
        public int? QuoteCategoryID { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string QuoteTypeName { get; set; }
        public string CategoryName { get; set; }
        public string Name { get; set; }
        public List<QuoteVersionModel> QuoteDetails { get; set; }
        public DateTime? ReminderDate { get; set; }
        public int? NumberOFQuoteVersion { get; set; }
        public decimal? TotalSumOfPrice { get; set; }
        public string EmployeeName { get; set; }
        public string StatusName { get; set; }
        public string RelationName { get; set; }
        public string Phone { get; set; }
        public string Zipcode { get; set; }
        public string SearchCode { get; set; }
        /// <summary>
        /// IsFinal (bool) and IsFinalQuote (bool?) are separate properties; the first reads false
        /// when unset and the second reads null.
        /// </summary>
        public bool IsFinal { get; set; }
        public long count { get; set; }
        public string EmailAddress { get; set; }
        public string Street { get; set; }
        public string HouseNr { get; set; }
        public string HouseNrExt { get; set; }
        public string City { get; set; }
        public string stringReminderDate { get; set; }
        public string stringDate { get; set; }
        public bool? IsFinalQuote { get; set; }
        public int? ExternalRelationID { get; set; }
        public string ExternalRelationName { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    public class SearchTestActionModel
    {
        public string ResponsibleName { get; set; }
        /// <summary>
        /// Is non-nullable, so an unset status filter is 0.
        /// </summary>
        public int Status { get; set; }
        public string TestActionName { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Combines a token, a key field and value, validity data, email settings and optional
    /// references to quote, questionnaire, roadmap and document records. QuestionnarieID,
    /// QuoteVersionID and DocumentID are strings while QuoteID and RoadmapID are ints, so comparing
    /// them with integer IDs needs a parse.
    /// </summary>
    public class SecuirityTokenModel
    {
        public int UniqueID { get; set; }
        public string Token { get; set; }
        public string KeyField { get; set; }
        public string KeyValue { get; set; }
        public string Type { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// DateValid is nullable, and stringDateValid is a separate string; neither is derived from
        /// the other here.
        /// </summary>
        public DateTime? DateValid { get; set; }
        public string BaseURL { get; set; }
        public string Email { get; set; }
        public bool IsActive { get; set; }
        public int TemplateID { get; set; }
        public string ExtendedProperties { get; set; }
        /// <summary>
        /// Is a long, so counting past int.MaxValue does not wrap.
        /// </summary>
        public long RequestCount { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string QuestionnarieID { get; set; }
        public string QuoteVersionID { get; set; }
        public List<QuoteVersionFilesModel> QuoteVersionFilesModels { get; set; }
        public int? Status { get; set; }
        public string stringReminderDate { get; set; }
        public DateTime? ReminderDate { get; set; }
        public int QuoteID { get; set; }
        public string EmailBody { get; set; }
        public string Message { get; set; }
        public string stringDateValid { get; set; }
        public string BCC { get; set; }
        public string CC { get; set; }
        public string FromEmail { get; set; }
        public int? RoadmapID { get; set; }
        public string DocumentID { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Holds the settings as plain values and checks no ranges, so for example a
    /// PasswordMinimumLength of 0 or a negative AllowNoOfLoginAttempt is stored as given.
    /// </summary>
    public class SecurityConfigurationModel
    {
        public int SecurityConfigurationID { get; set; }
        public bool EnableCaptcha { get; set; }
        public int lockMinute { get; set; }
        public int AllowNoOfLoginAttempt { get; set; }
        public int SessionTimeOut { get; set; }
        public bool EnableLockUser { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public bool EnableFlex { get; set; }
        public bool EnableGraphs { get; set; }
        public int PasswordMinimumLength { get; set; }
        public int NumberInPassword { get; set; }
        public int StrangeInPassword { get; set; }
        public bool EnablePassword { get; set; }
        public int CharacterInPassword { get; set; }
        public bool IsUseSamePassword { get; set; }
        public bool UnlimitedSessionTime { get; set; }
        /// <summary>
        /// These three settings are nullable, unlike the others, so they can be null where the rest
        /// always hold a value (0 or false when unset).
        /// </summary>
        public int? AllowEmailPerPeriod { get; set; }
        public int? PeriodInMinutes { get; set; }
        public bool? IsPreventSpam { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// SecurityKeyParentID links a key to its parent, and null leaves it without one. Unlike most
    /// models here, CreatedUser, UpdatedUser, CreatedAt and UpdatedAt are non-nullable and default
    /// to 0 and DateTime.MinValue.
    /// </summary>
    public class SecurityKeyModel
    {
        public int SecurityKeyID { get; set; }
        public string SecurityKeyName { get; set; }
        public int? SecurityKeyParentID { get; set; }
        public bool GrantDenyFlag { get; set; }
        public bool IsVisible { get; set; }
        public bool IsPublic { get; set; }
        public int CreatedUser { get; set; }
        public int UpdatedUser { get; set; }
        public int? Menu { get; set; }
        public string NavigationURL { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string MenuIcon { get; set; }
        public int? DisplayOrder { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// ChildSecurityItem lets one item carry nested items of the same type, next to
    /// ParentSecurityKeyID. HasAccess, Viewonly and Editable are get-only and recomputed from
    /// SecuritySettingID on each read, so changing SecuritySettingID is the only way to change
    /// them.
    /// </summary>
    public class SecurityPermissionEditModel
    {
        public int SecurityKeyID { get; set; }
        public string SecurityKeyName { get; set; }
        public bool IsPublic { get; set; }
        public bool IsVisible { get; set; }
        public int SecuritySettingID { get; set; }
        public int? ParentSecurityKeyID { get; set; }
        public int Menu { get; set; }
        public List<SecurityPermissionEditModel> ChildSecurityItem { get; set; }
        /// <summary>
        /// Is false only for the NoAccess and Empty settings; every other value, including one not
        /// defined in Enumeration.SecuritySettings, counts as access. An unset SecuritySettingID of
        /// 0 therefore reads as access unless NoAccess or Empty has the value 0.
        /// </summary>
        public bool HasAccess
        {
            get
            {
                if (this.SecuritySettingID == (int)Enumeration.SecuritySettings.NoAccess || this.SecuritySettingID == (int)Enumeration.SecuritySettings.Empty)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        /// <summary>
        /// Tests for an exact match on Viewonly. A setting that is neither Viewonly, Editable,
        /// NoAccess nor Empty gives HasAccess true while both this and Editable are false.
        /// </summary>
        public bool Viewonly
        {
            get
            {
                if (this.SecuritySettingID == (int)Enumeration.SecuritySettings.Viewonly)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public bool Editable
        {
            get
            {
                if (this.SecuritySettingID == (int)Enumeration.SecuritySettings.Editable)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public bool GrantDenyFlag { get; set; }
        public int SecurityPermissionID { get; set; }
        public int? UserID { get; set; }
        public int? GroupID { get; set; }
        public int? RoleID { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Has the same permission shape and the same three computed flags as
    /// SecurityPermissionEditModel, without the child list but with NavigationURL, MenuIcon and
    /// DisplayOrder. The flag logic is duplicated, so a change to it must be made in both classes.
    /// </summary>
    public class SecurityPermissionModel
    {
        public int SecurityKeyID { get; set; }
        public string SecurityKeyName { get; set; }
        public bool IsPublic { get; set; }
        public bool IsVisible { get; set; }
        public int SecuritySettingID { get; set; }
        public int? ParentSecurityKeyID { get; set; }
        public int Menu { get; set; }
        public string NavigationURL { get; set; }
        public string MenuIcon { get; set; }
        /// <summary>
        /// Follows the same rule as the edit model: false only for NoAccess and Empty, true for
        /// anything else.
        /// </summary>
        public bool HasAccess
        {
            get
            {
                if (this.SecuritySettingID == (int)Enumeration.SecuritySettings.NoAccess || this.SecuritySettingID == (int)Enumeration.SecuritySettings.Empty)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        public bool Viewonly
        {
            get
            {
                if (this.SecuritySettingID == (int)Enumeration.SecuritySettings.Viewonly)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public bool Editable
        {
            get
            {
                if (this.SecuritySettingID == (int)Enumeration.SecuritySettings.Editable)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public bool GrantDenyFlag { get; set; }
        public int SecurityPermissionID { get; set; }
        public int? UserID { get; set; }
        public int? GroupID { get; set; }
        public int? RoleID { get; set; }
        /// <summary>
        /// Is nullable here, unlike Menu, so an unset order is null rather than 0.
        /// </summary>
        public int? DisplayOrder { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Its audit fields are non-nullable and default to 0 and DateTime.MinValue when unset.
    /// </summary>
    public class SecuritySettingModel
    {
        public int SecuritySettingID { get; set; }
        public string SecuritySettingName { get; set; }
        public int CreatedUser { get; set; }
        public int UpdatedUser { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Pairs the sessionString value with a list of lead files; the policy, item and quote variants
    /// below follow the same shape.
    /// </summary>
    public class SelectedLeadFileSettingValueModel
    {
        public string sessionString { get; set; }
        public List<LeadFileModel> LeadFilesModels { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    public class SelectedPolicyFileSettingValueModel
    {
        public string sessionString { get; set; }
        public List<PolicyFileModel> PolicyFilesModels { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Carries quote and policy item mappings in separate lists, either or both of which may be
    /// null.
    /// </summary>
    public class SeletedItemsSettingValueModel
    {
        public string sessionString { get; set; }
        public List<QuoteVersionItemMappingDataModel> QuoteVersionItemModels { get; set; }
        public List<PolicyVersionItemMappingDataModel> PolicyVersionItemModels { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    public class SeletedQuoteFileSettingValueModel
    {
        public string sessionString { get; set; }
        public List<QuoteFileModel> QuoteFilesModels { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    public class SituationModel
    {
        public int SituationID { get; set; }
        public string SituationName { get; set; }
        public string SituationDescription { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// SortType is a plain bool, so it reads false when not set.
    /// </summary>
    public class SortValueModel
    {
        public string SortName { get; set; }
        public bool SortType { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    public class SourceRecordHistoryModel
    {
        public int SourceRecordHistoryID { get; set; }
        public string ResponseCode { get; set; }
        public string IPAddress { get; set; }
        /// <summary>
        /// Is non-nullable, so an unset value is DateTime.MinValue.
        /// </summary>
        public DateTime HistoryDateTime { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Holds input and output XML as raw strings, with a second input in InputXML2. KeyFields and
    /// KeyValues are separate strings, and no pairing between them is enforced here.
    /// </summary>
    public class SourceRecordModel
    {
        public int SourceRecordID { get; set; }
        public string ResponseCode { get; set; }
        public string Environment { get; set; }
        public int WebFormID { get; set; }
        public string InputXML { get; set; }
        public string OutputXML { get; set; }
        public int Status { get; set; }
        public string KeyFields { get; set; }
        public string KeyValues { get; set; }
        public string InputXML2 { get; set; }
        public string ChangeSource { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        /// <summary>
        /// Uses the names UpdateUser and CreateUser, not UpdatedUser and CreatedUser as in the
        /// other models, so mapping by member name does not line these up.
        /// </summary>
        public int? UpdateUser { get; set; }
        public int? CreateUser { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Holds only a name and audit fields; SpecificationTypeModel refers to it through
    /// SpecificationEntityTypeID and also carries its name.
    /// </summary>
    public class SpecificationEntityTypeModel
    {
        public int SpecificationEntityTypeID { get; set; }
        public string SpecificationEntityTypeName { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Holds one value, as a string whatever its field type, for a SpecificationTypeID. RelationID,
    /// EntityID and EntityTypeID are non-nullable ints, so unset ones read 0.
    /// </summary>
    public class SpecificationModel
    {
        public int SpecificationID { get; set; }
        public int SpecificationTypeID { get; set; }
        public int RelationID { get; set; }
        public string SpecificationValue { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public int EntityID { get; set; }
        public int EntityTypeID { get; set; }
        
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Defines a specification field (name, field type, required flag, Regexp, Options) and, in the
    /// trailing members, a filled-in value for one record. Regexp is stored here but not applied by
    /// this class.
    /// </summary>
    public class SpecificationTypeModel
    {
        public int SpecificationTypeID { get; set; }
        public string SpecificationName { get; set; }
        public int SpecificationEntityTypeID { get; set; }
        public string SpecificationEntityTypeName { get; set; }
        public int FieldTypeID { get; set; }
        public string FieldTypeName { get; set; }
        public string Description { get; set; }
        public bool Required { get; set; }
        public string Regexp { get; set; }
        public string Options { get; set; }
        /// <summary>
        /// Builds a new list on every read: a null Options gives an empty list, and otherwise
        /// Options goes to OptionItems.CreatOptions and ToList copies the result. Edits to the
        /// returned list are lost on the next read, and every read repeats the work.
        /// </summary>
        public List<Options> OptionsList
        {
            get
            {
                return Options != null ? OptionItems.CreatOptions(Options).ToList() : new List<Options>();
            }
        }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }

        public int SpecificationID { get; set; }
        public string CustomFieldFilledValue { get; set; }
        /// <summary>
        /// dtValue is a separate DateTime? beside the string CustomFieldFilledValue, and nothing
        /// here converts between them.
        /// </summary>
        public DateTime? dtValue { get; set; }
        public int? RelationID { get; set; }
    }
}
namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Module flags are bool?, so a status can be null for a module as well as true or false.
    /// IsFinal, IsSuccesful, IsActive and IsDeleted are plain bools that read false when unset.
    /// </summary>
    public class StatusModel
    {
        public int Id { get; set; }
        public bool IsFinal { get; set; }
        public bool IsSuccesful { get; set; }
        public bool? ModuleProcessing { get; set; }
        public bool? ModuleLeads { get; set; }
        public bool? ModuleAdvisor { get; set; }
        public bool? ModuleWebForms { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string Name { get; set; }
        public string Color { get; set; }
        public bool? ModuleTestFlows { get; set; }
        public int? SecurityKeyID { get; set; }
        public bool? ModuleIssueTracker { get; set; }
        public bool? ModuleQuestionnaires { get; set; }
        public bool? ModuleSales { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public bool? IsPolicyStatus { get; set; }
        public bool? ModuleSynergyPortal { get; set; }


    }
}
namespace CalvoVio.Model.DTO
{
    public class SynergyPortalDocumentModel
    {
        public int SynergyPortalDocumentID { get; set; }
        public string DocumentName { get; set; }
        public int DocumentCategoryID { get; set; }
        public string CategoryName { get; set; }
        public bool IsActive { get; set; }
        public string DocumentPath { get; set; }
        public string FileName { get; set; }
        public bool? IsDeleted { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Tags appear twice, as the single string DocumentTagIDs and as the Taglist objects, and
        /// this class does not derive one from the other.
        /// </summary>
        public string DocumentTagIDs { get; set; }
        public int? UserID { get; set; }
        public string Type { get; set; }
        public int DocumentPermissionID { get; set; }
        public string DisplayName { get; set; }
        public List<TagModel> Taglist { get; set; }
        /// <summary>
        /// TotalCount and ErrorMessage sit on each document rather than on a result wrapper, so
        /// every item in a list carries its own copy.
        /// </summary>
        public long TotalCount { get; set; }
        public string ErrorMessage { get; set; }
        public int? SynergyPortalFolderID { get; set; }
        public string DocumentImageData { get; set; }
        public string VimeoId { get; set; }
    }
}
