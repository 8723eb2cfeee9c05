/*
 * Holds one configuration row for lead handling: an input mask, an export path, a workflow number,
 * quality bounds, a stored query string, and a long list of boolean flags named after lead fields
 * and features. The earlier flags are plain bools that default to false; the later ones are
 * nullable, so null has to be handled apart from false.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class LeadSetting : BaseModel<int?>
    {
        [Key]
        public int LeadSettingID {get; set;}
        public string InputMask {get; set;}
        /// <summary>
        /// Held as text; nothing here checks that it is a valid UNC path.
        /// </summary>
        public string UNCExportPath {get; set;}
        /// <summary>
        /// Non-nullable int, so an unset value reads 0.
        /// </summary>
        public int WorkFlow {get; set;}
        public bool IsPostalCodeUse {get; set;}	
        public bool IsRelation {get; set;}	
        public bool IsQuote {get; set;}	
        public bool IsAppointment {get; set;}	
        public bool IsConfirmation {get; set;}	
        /// <summary>
        /// QualityLeadMax and QualityLeadMin are independent nullable values; nothing here enforces
        /// Min &lt;= Max, so for example Min 8 and Max 3 would be stored as given.
        /// </summary>
        public int? QualityLeadMax {get; set;}	
        public int? QualityLeadMin {get; set;}	
        public bool IsChannelDescription {get; set;}	
        public bool IsOriginDescription {get; set;}	
        public bool IsFirstname {get; set;}	
        public bool IsLastname {get; set;}	
        /// <summary>
        /// IsPostalcode is a separate property from IsPostalCodeUse above and from the nullable
        /// PostalCode further down; each is read and written on its own.
        /// </summary>
        public bool IsPostalcode {get; set;}	
        public bool IsHouseNr {get; set;}	
        public bool IsStatus {get; set;}	
        public bool IsEmailAddress {get; set;}	
        public bool IsPhone {get; set;}	
        public bool IsMobile {get; set;}	
        public bool IsActionDescription {get; set;}	
        public bool IsStreet {get; set;}	
        public bool IsCity {get; set;}	
        public bool IsAdditions {get; set;}	
        public bool IsComment {get; set;}	
        public bool IsStartDate {get;set;}
        public bool IsHouseNrExt {get;set;}
        public int? AppointmentReport {get;set;}
        /// <summary>
        /// Stored as a string; this class neither runs nor validates it.
        /// </summary>
        public string AppointmentQueryData {get; set;}
        public bool IsShowQuestionPopup {get; set;}
        /// <summary>
        /// From here on the flags are bool?, so each has three states; a check such as
        /// IsPostalCodeAndHouseNumber == true treats null as off.
        /// </summary>
        public bool? IsPostalCodeAndHouseNumber {get;set;}
        public bool? IsPostalCodeAndHouseNumberAndEmailAddress { get; set; }
        public bool? IsPostalCodeAndHouseNumberOrEmailAddress { get; set; }
        public bool? IsPostalCodeFilter { get; set; }
        public bool? IsLimitOrigins { get; set; }
        public bool? IsMiddleName { get; set; }
        public bool? IsAvailableInBindTab { get; set; }
        public bool? IsAppointmentSpecification { get; set; }
        public bool? IsMandatory { get; set; }
        public bool? EnableLeadQuality { get; set; }
        /// <summary>
        /// Despite its wording, this is a nullable bool and not a mask string like InputMask.
        /// </summary>
        public bool? PostalCodeInputMask { get; set; }
        public bool? IsCountry { get; set; }
        public bool? IsLanguage { get; set; }
        public bool? IsLimitCancellationReason { get; set; }
        public bool? IsRelationOrigin { get; set; }
        public bool? RelationOrigin { get; set; }
        public bool? IsFlexButton { get; set; }
        public bool? IsFlexButtonMandatory { get; set; }
        public bool? UseLeadFlow { get; set; }
        /// <summary>
        /// Nullable int; null means no value was stored, which is distinct from 0.
        /// </summary>
        public int? DefaultFlow { get; set; }
        public bool? IsSelectQuestionnaireLeadFlow { get; set; }
        /// <summary>
        /// PostalCode, HouseNr, HouseNrExt and LastName here are nullable flags, separate from the
        /// IsPostalcode, IsHouseNr, IsHouseNrExt and IsLastname bools above.
        /// </summary>
        public bool? PostalCode { get; set; }
        public bool? HouseNr { get; set; }
        public bool? HouseNrExt { get; set; }
        public bool? LastName { get; set; }
        public bool? IsIncludeHouseNr { get; set; }
        public bool? IsSearchPostalCodeHouseNrLike { get; set; }
        public bool? IsLeadSourceProduct { get; set; }
        public bool? IsExternalRelationWebService { get; set; }
    }
}
