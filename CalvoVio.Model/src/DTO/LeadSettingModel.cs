/*
 * Lead settings that switch lead form fields and behaviours on or off, plus an input mask, a UNC
 * export path, a workflow number and lead quality bounds. Many Is* flags match LeadModel fields by
 * name, for example IsFirstname, IsPostalcode and IsHouseNrExt. Flags declared as bool read false
 * when not set, while the bool? flags have a third state, null, which each reader must treat as on
 * or off for itself.
 */
namespace CalvoVio.Model.DTO
{
    using System;

    public class LeadSettingModel
    {
        public int LeadSettingID { get; set; }

        public string InputMask { get; set; }

        public string UNCExportPath { get; set; }

        /// <summary>
        /// WorkFlow is a non-nullable int, so an unset value reads 0; LeadModel.WorkFlow has the
        /// same type.
        /// </summary>
        public int WorkFlow { get; set; }

        public bool IsPostalCodeUse { get; set; }

        public bool IsRelation { get; set; }

        public bool IsQuote { get; set; }

        public bool IsAppointment { get; set; }

        public bool IsConfirmation { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public int? UpdatedUser { get; set; }

        public int? CreatedUser { get; set; }

        /// <summary>
        /// QualityLeadMax and QualityLeadMin are both optional, and nothing here checks that Min is
        /// not above Max.
        /// </summary>
        public int? QualityLeadMax { get; set; }

        public int? QualityLeadMin { get; set; }

        public bool IsChannelDescription { get; set; }

        public bool IsOriginDescription { get; set; }

        public bool IsFirstname { get; set; }

        public bool IsLastname { get; set; }

        public bool IsPostalcode { get; set; }

        public bool IsHouseNr { get; set; }

        public bool IsStatus { get; set; }

        public bool IsEmailAddress { get; set; }

        public bool IsPhone { get; set; }

        public bool IsMobile { get; set; }

        public bool IsActionDescription { get; set; }

        public bool IsStreet { get; set; }

        public bool IsCity { get; set; }

        public bool IsAdditions { get; set; }

        public bool IsComment { get; set; }

        public bool IsStartDate { get; set; }

        public bool IsHouseNrExt { get; set; }

        public int? AppointmentReport { get; set; }

        public string AppointmentQueryData { get; set; }

        public bool IsShowQuestionPopup { get; set; }

        /// <summary>
        /// These three postal code, house number and email combinations are independent bool?
        /// values; the class does not keep them mutually exclusive, so more than one can be true.
        /// </summary>
        public bool? IsPostalCodeAndHouseNumber { get; set; }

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
        /// PostalCodeInputMask is a bool? flag, separate from the InputMask string; setting one
        /// does not change the other.
        /// </summary>
        public bool? PostalCodeInputMask { get; set; }
        public bool? IsCountry { get; set; }
        public bool? IsLanguage { get; set; }
        public bool? IsLimitCancellationReason { get; set; }
        public bool? IsRelationOrigin { get; set; }
        public bool? RelationOrigin { get; set; }
        public bool? IsFlexButton { get; set; }
        public bool? IsFlexButtonMandatory { get; set; }
        /// <summary>
        /// UseLeadFlow and DefaultFlow are separate values, so DefaultFlow can hold an id while
        /// UseLeadFlow is false or null.
        /// </summary>
        public bool? UseLeadFlow { get; set; }
        public int? DefaultFlow { get; set; }
        public bool? IsSelectQuestionnaireLeadFlow { get; set; }
        /// <summary>
        /// PostalCode, HouseNr, HouseNrExt and LastName are bool? flags that exist alongside
        /// IsPostalcode, IsHouseNr, IsHouseNrExt and IsLastname; each pair is two independent
        /// properties.
        /// </summary>
        public bool? PostalCode { get; set; }
        public bool? HouseNr { get; set; }
        public bool? HouseNrExt { get; set; }
        public bool? LastName { get; set; }
        public bool? IsIncludeHouseNr { get; set; }
    }
}
