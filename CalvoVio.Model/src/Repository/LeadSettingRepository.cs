/*
 * Reads and writes lead configuration rows, converting between the LeadSetting entity and
 * LeadSettingModel. The two read methods project entities into models inside the query. The add
 * and update methods copy a model field by field onto a new LeadSetting and pass it to the
 * inherited AddNew or Update. Both write paths apply the same rules: several nullable flags become
 * false when null, and IsMandatory and RelationOrigin are cleared when the flag they depend on is
 * off. The reads log any exception and rethrow it; the writes log only entity validation failures,
 * with the property messages spelled out, and rethrow everything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using System.Data.Entity.Validation;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Gets dataContext, AddNew and Update from BaseRepository, specialised for LeadSetting and
    /// CalvoVioDBContext, and implements ILeadSettingRepository through the methods below.
    /// </summary>
    public class LeadSettingRepository : BaseRepository<LeadSetting, CalvoVioDBContext>, ILeadSettingRepository
    {
        /// <summary>
        /// Returns a model for every row in LeadSettings, with no filter and no explicit ordering,
        /// so rows come back in whatever order the store returns them.
        /// </summary>
        public IList<LeadSettingModel> GetAllLeadConfigurationSetting()
        {
           // Declared outside the try block but only assigned and returned inside it; the catch
           // block always rethrows, so the method never returns an unassigned list.
           List<LeadSettingModel> leadSettings;
            try
            {
                 // The Select runs as part of the LINQ to Entities query, so only plain member
                 // assignments can go in this initializer; a call to a custom method here would
                 // fail when the query is translated. ToList runs the query once. An empty table
                 // gives an empty list, not null.
                 leadSettings = dataContext.LeadSettings.Select(leadSetting => new LeadSettingModel
                {
                    LeadSettingID = leadSetting.LeadSettingID,
                    InputMask = leadSetting.InputMask,
                    IsAppointment = leadSetting.IsAppointment,
                    IsPostalCodeUse = leadSetting.IsPostalCodeUse,
                    IsConfirmation = leadSetting.IsConfirmation,
                    IsQuote = leadSetting.IsQuote,
                    IsRelation = leadSetting.IsRelation,
                    UNCExportPath = leadSetting.UNCExportPath,
                    QualityLeadMin = leadSetting.QualityLeadMin,
                    WorkFlow = leadSetting.WorkFlow,
                    CreatedAt = leadSetting.CreatedAt,
                    UpdatedAt = leadSetting.UpdatedAt,
                    CreatedUser = leadSetting.CreatedUser,
                    UpdatedUser = leadSetting.UpdatedUser,
                    QualityLeadMax = leadSetting.QualityLeadMax,
                    IsChannelDescription = leadSetting.IsChannelDescription,
                    IsOriginDescription = leadSetting.IsOriginDescription,
                    IsFirstname = leadSetting.IsFirstname,
                    IsLastname = leadSetting.IsLastname,
                    IsPostalcode = leadSetting.IsPostalcode,
                    IsHouseNr = leadSetting.IsHouseNr,
                    IsMobile = leadSetting.IsMobile,
                    IsPhone = leadSetting.IsPhone,
                    IsEmailAddress = leadSetting.IsEmailAddress,
                    IsStatus = leadSetting.IsStatus,
                    IsActionDescription = leadSetting.IsActionDescription,
                    IsStreet = leadSetting.IsStreet,
                    IsCity = leadSetting.IsCity,
                    IsAdditions = leadSetting.IsAdditions,
                    IsComment = leadSetting.IsComment,
                    IsStartDate = leadSetting.IsStartDate,
                    IsHouseNrExt = leadSetting.IsHouseNrExt,
                    AppointmentReport = leadSetting.AppointmentReport,
                    AppointmentQueryData = leadSetting.AppointmentQueryData,
                    IsShowQuestionPopup = leadSetting.IsShowQuestionPopup,
                    IsPostalCodeAndHouseNumberOrEmailAddress = leadSetting.IsPostalCodeAndHouseNumberOrEmailAddress,
                    IsPostalCodeAndHouseNumber = leadSetting.IsPostalCodeAndHouseNumber,
                    IsPostalCodeAndHouseNumberAndEmailAddress = leadSetting.IsPostalCodeAndHouseNumberAndEmailAddress,
                    IsPostalCodeFilter = leadSetting.IsPostalCodeFilter,
                    IsLimitOrigins = leadSetting.IsLimitOrigins,
                    IsMiddleName = leadSetting.IsMiddleName,
                    IsAvailableInBindTab = leadSetting.IsAvailableInBindTab,
                    IsAppointmentSpecification = leadSetting.IsAppointmentSpecification,
                    IsMandatory = leadSetting.IsMandatory,
                    EnableLeadQuality = leadSetting.EnableLeadQuality,
                    PostalCodeInputMask = leadSetting.PostalCodeInputMask,
                    IsCountry = leadSetting.IsCountry,
                    IsLanguage = leadSetting.IsLanguage,
                    IsLimitCancellationReason = leadSetting.IsLimitCancellationReason,
                    IsRelationOrigin = leadSetting.IsRelationOrigin,
                    RelationOrigin = leadSetting.RelationOrigin,
                    IsFlexButton = leadSetting.IsFlexButton,
                    IsFlexButtonMandatory = leadSetting.IsFlexButtonMandatory,
                    UseLeadFlow = leadSetting.UseLeadFlow,
                    DefaultFlow = leadSetting.DefaultFlow,
                    IsSelectQuestionnaireLeadFlow = leadSetting.IsSelectQuestionnaireLeadFlow,
                    PostalCode = leadSetting.PostalCode,
                    HouseNr = leadSetting.HouseNr,
                    HouseNrExt = leadSetting.HouseNrExt,
                    LastName = leadSetting.LastName,
                    IsIncludeHouseNr = leadSetting.IsIncludeHouseNr

                }).ToList();

                // The list is fully materialised at this point, so callers can enumerate it after
                // the context has gone without touching the database again.
                return leadSettings;
            }
            catch (Exception ex)
            {
                 // Any failure, whether in the query or in materialising the results, is recorded
                 // before it leaves the method.
                 ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // The third argument names the repository and method as
                // "LeadSettingRepository/GetAllLeadConfigurationSetting". The stack trace and
                // message are taken from the exception, and the last argument is fixed text.
                objErrorLogHandling.SaveError("", "System", "LeadSettingRepository/GetAllLeadConfigurationSetting", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Lead Configuration Setting");
                // The exception is rethrown after logging, so callers still see the failure
                // instead of an empty result.
                throw ex;
            }


        }

        /// <summary>
        /// Builds a new LeadSetting from the model, applies the null and dependency rules, and
        /// passes it to AddNew. Whenever no exception escapes, the return value is 0; it does not
        /// carry the key of the new row.
        /// </summary>
        public int AddNewLeadConfigurationSetting(LeadSettingModel leadConfigurationSettingModel)
        {
            try
            {
                // LeadSettingID is never assigned here, so the key of the new row is left to the
                // store and AddNew rather than taken from the model.
                LeadSetting leadSetting = new LeadSetting();
                leadSetting.IsRelation = leadConfigurationSettingModel.IsRelation;
                leadSetting.IsQuote = leadConfigurationSettingModel.IsQuote;
                leadSetting.IsPostalCodeUse = leadConfigurationSettingModel.IsPostalCodeUse;
                leadSetting.IsConfirmation = leadConfigurationSettingModel.IsConfirmation;
                leadSetting.UNCExportPath = leadConfigurationSettingModel.UNCExportPath;
                leadSetting.WorkFlow = leadConfigurationSettingModel.WorkFlow;
                leadSetting.IsAppointment = leadConfigurationSettingModel.IsAppointment;
                leadSetting.QualityLeadMin = leadConfigurationSettingModel.QualityLeadMin;
                leadSetting.InputMask = leadConfigurationSettingModel.InputMask;
                // CreatedAt comes from the server's local clock, not from the model. UpdatedAt and
                // UpdatedUser are not set on insert.
                leadSetting.CreatedAt = DateTime.Now;
                leadSetting.CreatedUser = leadConfigurationSettingModel.CreatedUser;
                leadSetting.QualityLeadMax = leadConfigurationSettingModel.QualityLeadMax;
                leadSetting.IsChannelDescription = leadConfigurationSettingModel.IsChannelDescription;
                leadSetting.IsOriginDescription = leadConfigurationSettingModel.IsOriginDescription;
                leadSetting.IsFirstname = leadConfigurationSettingModel.IsFirstname;
                leadSetting.IsLastname = leadConfigurationSettingModel.IsLastname;
                leadSetting.IsPostalcode = leadConfigurationSettingModel.IsPostalcode;
                leadSetting.IsHouseNr = leadConfigurationSettingModel.IsHouseNr;
                leadSetting.IsMobile = leadConfigurationSettingModel.IsMobile;
                leadSetting.IsPhone = leadConfigurationSettingModel.IsPhone;
                leadSetting.IsEmailAddress = leadConfigurationSettingModel.IsEmailAddress;
                leadSetting.IsStatus = leadConfigurationSettingModel.IsStatus;
                leadSetting.IsActionDescription = leadConfigurationSettingModel.IsActionDescription;
                leadSetting.IsStreet = leadConfigurationSettingModel.IsStreet;
                leadSetting.IsCity = leadConfigurationSettingModel.IsCity;
                leadSetting.IsAdditions = leadConfigurationSettingModel.IsAdditions;
                leadSetting.IsComment = leadConfigurationSettingModel.IsComment;
                leadSetting.IsStartDate = leadConfigurationSettingModel.IsStartDate;
                leadSetting.IsHouseNrExt = leadConfigurationSettingModel.IsHouseNrExt;
                leadSetting.AppointmentReport = leadConfigurationSettingModel.AppointmentReport;
                leadSetting.AppointmentQueryData = leadConfigurationSettingModel.AppointmentQueryData;
                leadSetting.IsShowQuestionPopup = leadConfigurationSettingModel.IsShowQuestionPopup;
                leadSetting.IsPostalCodeFilter = leadConfigurationSettingModel.IsPostalCodeFilter;
                leadSetting.IsPostalCodeAndHouseNumber =leadConfigurationSettingModel.IsPostalCodeAndHouseNumber;
                leadSetting.IsPostalCodeAndHouseNumberAndEmailAddress = leadConfigurationSettingModel.IsPostalCodeAndHouseNumberAndEmailAddress;
                leadSetting.IsPostalCodeAndHouseNumberOrEmailAddress = leadConfigurationSettingModel.IsPostalCodeAndHouseNumberOrEmailAddress;
                leadSetting.IsLimitOrigins = leadConfigurationSettingModel.IsLimitOrigins;
                leadSetting.IsMiddleName = leadConfigurationSettingModel.IsMiddleName;
                leadSetting.PostalCodeInputMask = leadConfigurationSettingModel.PostalCodeInputMask;
                leadSetting.IsCountry = leadConfigurationSettingModel.IsCountry;
                leadSetting.IsLanguage = leadConfigurationSettingModel.IsLanguage;
                leadSetting.IsLimitCancellationReason = leadConfigurationSettingModel.IsLimitCancellationReason;
                // This plain copy is replaced further down, where a null UseLeadFlow is turned
                // into false. The later assignment decides the stored value.
                leadSetting.UseLeadFlow = leadConfigurationSettingModel.UseLeadFlow;
                leadSetting.DefaultFlow = leadConfigurationSettingModel.DefaultFlow;
                leadSetting.IsSelectQuestionnaireLeadFlow = leadConfigurationSettingModel.IsSelectQuestionnaireLeadFlow;
                leadSetting.IsIncludeHouseNr = leadConfigurationSettingModel.IsIncludeHouseNr;
                // A null IsAvailableInBindTab is stored as false; any other value is copied
                // unchanged. The same pattern is repeated for the flex button, lead flow and
                // address flags below.
                if (leadConfigurationSettingModel.IsAvailableInBindTab == null)
                    leadSetting.IsAvailableInBindTab = false;
                else
                leadSetting.IsAvailableInBindTab = leadConfigurationSettingModel.IsAvailableInBindTab;
                // IsAppointmentSpecification itself is copied as given. It only controls what
                // happens to IsMandatory in the next step.
                leadSetting.IsAppointmentSpecification = leadConfigurationSettingModel.IsAppointmentSpecification;
                // IsMandatory is kept only when IsAppointmentSpecification is not false. For
                // example, specification false with mandatory true stores mandatory false, while
                // specification true with mandatory true stores true. A null specification does
                // not compare equal to false, so IsMandatory is then copied as given.
                if (leadConfigurationSettingModel.IsAppointmentSpecification == false)
                    leadSetting.IsMandatory = false;
                else
                    leadSetting.IsMandatory = leadConfigurationSettingModel.IsMandatory;
                
                // EnableLeadQuality is copied unchanged, with no null handling.
                leadSetting.EnableLeadQuality = leadConfigurationSettingModel.EnableLeadQuality;
                // IsRelationOrigin is stored as given, while RelationOrigin depends on it. With
                // IsRelationOrigin true, RelationOrigin is copied from the model; with false or
                // null, RelationOrigin is forced to false whatever the model holds.
                leadSetting.IsRelationOrigin = leadConfigurationSettingModel.IsRelationOrigin;
                if (leadConfigurationSettingModel.IsRelationOrigin == true && leadConfigurationSettingModel.IsRelationOrigin != null)
                    leadSetting.RelationOrigin = leadConfigurationSettingModel.RelationOrigin;
                else
                    leadSetting.RelationOrigin = false;

                // A null IsFlexButton is stored as false.
                if (leadConfigurationSettingModel.IsFlexButton == null)
                    leadSetting.IsFlexButton = false;
                else
                    leadSetting.IsFlexButton = leadConfigurationSettingModel.IsFlexButton;
                // IsFlexButtonMandatory is handled on its own and does not depend on IsFlexButton,
                // so a mandatory flag can be stored true even when IsFlexButton is false.
                if (leadConfigurationSettingModel.IsFlexButtonMandatory == null)
                    leadSetting.IsFlexButtonMandatory = false;
                else
                    leadSetting.IsFlexButtonMandatory = leadConfigurationSettingModel.IsFlexButtonMandatory;

                // This is the assignment that decides UseLeadFlow: null becomes false and any
                // other value is copied, overriding the earlier plain copy.
                if (leadConfigurationSettingModel.UseLeadFlow == null)
                    leadSetting.UseLeadFlow = false;
                else
                    leadSetting.UseLeadFlow = leadConfigurationSettingModel.UseLeadFlow;
                // PostalCode, HouseNr, HouseNrExt and LastName each follow the same rule: null is
                // stored as false, and true or false pass through.
                if (leadConfigurationSettingModel.PostalCode == null)
                    leadSetting.PostalCode = false;
                else
                    leadSetting.PostalCode = leadConfigurationSettingModel.PostalCode;
                // A null HouseNr is stored as false.
                if (leadConfigurationSettingModel.HouseNr == null)
                    leadSetting.HouseNr = false;
                else
                    leadSetting.HouseNr = leadConfigurationSettingModel.HouseNr;

                // A null HouseNrExt is stored as false.
                if (leadConfigurationSettingModel.HouseNrExt == null)
                    leadSetting.HouseNrExt = false;
                else
                    leadSetting.HouseNrExt = leadConfigurationSettingModel.HouseNrExt;

                // A null LastName is stored as false.
                if (leadConfigurationSettingModel.LastName == null)
                    leadSetting.LastName = false;
                else
                    leadSetting.LastName = leadConfigurationSettingModel.LastName;

                // Any exception raised by AddNew goes to the handlers below: validation failures
                // are logged and rethrown, and anything else is rethrown without logging.
                AddNew(leadSetting);
                
            }
            catch (DbEntityValidationException ex)
            {
                // Builds a readable text from the validation result, one header per failing entity
                // followed by one line per property error.
                var errorMessages = string.Empty;
                // Each header is assigned rather than appended, so when more than one entity
                // fails, only the last entity's header and its property lines remain in the logged
                // text.
                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    // For example, a LeadSetting in state Added with one failing property gives a
                    // header naming LeadSetting and Added, followed by one line of the form -
                    // Property: "X", Error: "Y".
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    // Each property error is added on a new line after the header, using the
                    // property name and the validation message from Entity Framework.
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        // Environment.NewLine keeps the logged text one error per line on the host
                        // platform.
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                // A validation failure is logged and then passed on to the caller, so a rejected
                // insert is not reported as success.
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // The collected property errors go in as the last argument, so the log shows which
                // fields were rejected, not just the generic validation message.
                objErrorLogHandling.SaveError("", "System", "LeadSettingRepository/AddNewLeadConfigurationSetting", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                throw;
            }
            catch (Exception ex)
            {
                // Exceptions other than validation failures are not logged in this method; they
                // are rethrown straight to the caller.
                throw ex;
            }
            // Only reached when AddNew finished without throwing. The value is the same for every
            // successful insert.
            return 0;
        }

        /// <summary>
        /// Overwrites an existing row with values built from the model, applying the same null and
        /// dependency rules as the insert. Returns true when Update does not throw.
        /// </summary>
        public bool UpdateLeadConfigurationSetting(LeadSettingModel leadConfigurationSettingModel)
        {
            try
            {
                // The entity is built fresh and not loaded from the database, so nothing from the
                // stored row is read here. Every value it carries, including CreatedAt and
                // CreatedUser, is whatever the caller put in the model.
                LeadSetting leadSetting = new LeadSetting();
                // LeadSettingID identifies which row Update targets, so the model must carry the
                // key of an existing setting, for example one read through
                // GetLeadSettingByLeadSettingID.
                leadSetting.LeadSettingID = leadConfigurationSettingModel.LeadSettingID;
                leadSetting.IsRelation = leadConfigurationSettingModel.IsRelation;
                leadSetting.IsQuote = leadConfigurationSettingModel.IsQuote;
                leadSetting.IsPostalCodeUse = leadConfigurationSettingModel.IsPostalCodeUse;
                leadSetting.IsConfirmation = leadConfigurationSettingModel.IsConfirmation;
                leadSetting.UNCExportPath = leadConfigurationSettingModel.UNCExportPath;
                leadSetting.WorkFlow = leadConfigurationSettingModel.WorkFlow;
                leadSetting.IsAppointment = leadConfigurationSettingModel.IsAppointment;
                leadSetting.InputMask = leadConfigurationSettingModel.InputMask;
                leadSetting.QualityLeadMin = leadConfigurationSettingModel.QualityLeadMin;
                // CreatedAt and CreatedUser are copied back from the model rather than kept from
                // the stored row, so a caller must pass the original values it read to keep them.
                leadSetting.CreatedAt = leadConfigurationSettingModel.CreatedAt;
                leadSetting.CreatedUser = leadConfigurationSettingModel.CreatedUser;
                // UpdatedAt is stamped from the server's local clock on every call. UpdatedUser
                // comes from the model.
                leadSetting.UpdatedAt = DateTime.Now;
                leadSetting.UpdatedUser = leadConfigurationSettingModel.UpdatedUser;
                leadSetting.QualityLeadMax = leadConfigurationSettingModel.QualityLeadMax;
                leadSetting.IsChannelDescription = leadConfigurationSettingModel.IsChannelDescription;
                leadSetting.IsOriginDescription = leadConfigurationSettingModel.IsOriginDescription;
                leadSetting.IsFirstname = leadConfigurationSettingModel.IsFirstname;
                leadSetting.IsLastname = leadConfigurationSettingModel.IsLastname;
                leadSetting.IsPostalcode = leadConfigurationSettingModel.IsPostalcode;
                leadSetting.IsHouseNr = leadConfigurationSettingModel.IsHouseNr;
                leadSetting.IsMobile = leadConfigurationSettingModel.IsMobile;
                leadSetting.IsPhone = leadConfigurationSettingModel.IsPhone;
                leadSetting.IsEmailAddress = leadConfigurationSettingModel.IsEmailAddress;
                leadSetting.IsStatus = leadConfigurationSettingModel.IsStatus;
                leadSetting.IsActionDescription = leadConfigurationSettingModel.IsActionDescription;
                leadSetting.IsStreet = leadConfigurationSettingModel.IsStreet;
                leadSetting.IsCity = leadConfigurationSettingModel.IsCity;
                leadSetting.IsAdditions = leadConfigurationSettingModel.IsAdditions;
                leadSetting.IsComment = leadConfigurationSettingModel.IsComment;
                leadSetting.IsStartDate = leadConfigurationSettingModel.IsStartDate;
                leadSetting.IsHouseNrExt = leadConfigurationSettingModel.IsHouseNrExt;
                leadSetting.AppointmentReport = leadConfigurationSettingModel.AppointmentReport;
                leadSetting.AppointmentQueryData = leadConfigurationSettingModel.AppointmentQueryData;
                leadSetting.IsShowQuestionPopup = leadConfigurationSettingModel.IsShowQuestionPopup;
                leadSetting.IsPostalCodeFilter = leadConfigurationSettingModel.IsPostalCodeFilter;
                leadSetting.IsPostalCodeAndHouseNumber = leadConfigurationSettingModel.IsPostalCodeAndHouseNumber;
                leadSetting.IsPostalCodeAndHouseNumberAndEmailAddress = leadConfigurationSettingModel.IsPostalCodeAndHouseNumberAndEmailAddress;
                leadSetting.IsPostalCodeAndHouseNumberOrEmailAddress = leadConfigurationSettingModel.IsPostalCodeAndHouseNumberOrEmailAddress;
                leadSetting.IsLimitOrigins = leadConfigurationSettingModel.IsLimitOrigins;
                leadSetting.IsMiddleName = leadConfigurationSettingModel.IsMiddleName;
                leadSetting.PostalCodeInputMask = leadConfigurationSettingModel.PostalCodeInputMask;
                leadSetting.IsCountry = leadConfigurationSettingModel.IsCountry;
                leadSetting.IsLanguage = leadConfigurationSettingModel.IsLanguage;
                // As in the insert, this copy is overridden by the null check further down, which
                // decides the stored UseLeadFlow.
                leadSetting.UseLeadFlow = leadConfigurationSettingModel.UseLeadFlow;
                leadSetting.DefaultFlow = leadConfigurationSettingModel.DefaultFlow;
                leadSetting.IsSelectQuestionnaireLeadFlow = leadConfigurationSettingModel.IsSelectQuestionnaireLeadFlow;
                leadSetting.IsIncludeHouseNr = leadConfigurationSettingModel.IsIncludeHouseNr;
                // A null IsAvailableInBindTab is stored as false, as on insert.
                if (leadConfigurationSettingModel.IsAvailableInBindTab == null)
                    leadSetting.IsAvailableInBindTab = false;
                else
                    leadSetting.IsAvailableInBindTab = leadConfigurationSettingModel.IsAvailableInBindTab;
                leadSetting.IsAppointmentSpecification = leadConfigurationSettingModel.IsAppointmentSpecification;
                // Same dependency as on insert: an explicit false for IsAppointmentSpecification
                // clears IsMandatory, and any other value lets the model's IsMandatory through.
                if (leadConfigurationSettingModel.IsAppointmentSpecification == false)
                    leadSetting.IsMandatory = false;
                else
                    leadSetting.IsMandatory = leadConfigurationSettingModel.IsMandatory;

                // EnableLeadQuality is copied as given, with no null handling.
                leadSetting.EnableLeadQuality = leadConfigurationSettingModel.EnableLeadQuality;
                // IsLimitCancellationReason is copied as given, at a later point than in the
                // insert. The order of these assignments has no effect on the result.
                leadSetting.IsLimitCancellationReason = leadConfigurationSettingModel.IsLimitCancellationReason;
                // RelationOrigin is copied only when IsRelationOrigin is true and otherwise stored
                // as false, matching the insert.
                leadSetting.IsRelationOrigin = leadConfigurationSettingModel.IsRelationOrigin;
                if (leadConfigurationSettingModel.IsRelationOrigin == true && leadConfigurationSettingModel.IsRelationOrigin != null)
                    leadSetting.RelationOrigin = leadConfigurationSettingModel.RelationOrigin;
                else
                    leadSetting.RelationOrigin = false;

                // A null IsFlexButton is stored as false.
                if (leadConfigurationSettingModel.IsFlexButton == null)
                    leadSetting.IsFlexButton = false;
                else
                    leadSetting.IsFlexButton = leadConfigurationSettingModel.IsFlexButton;
                // A null IsFlexButtonMandatory is stored as false, independently of IsFlexButton.
                if (leadConfigurationSettingModel.IsFlexButtonMandatory == null)
                    leadSetting.IsFlexButtonMandatory = false;
                else
                    leadSetting.IsFlexButtonMandatory = leadConfigurationSettingModel.IsFlexButtonMandatory;

                // A null UseLeadFlow is stored as false; this assignment replaces the earlier
                // direct copy.
                if (leadConfigurationSettingModel.UseLeadFlow == null)
                    leadSetting.UseLeadFlow = false;
                else
                    leadSetting.UseLeadFlow = leadConfigurationSettingModel.UseLeadFlow;
                // PostalCode, HouseNr, HouseNrExt and LastName again turn null into false and pass
                // true or false through.
                if (leadConfigurationSettingModel.PostalCode == null)
                    leadSetting.PostalCode = false;
                else
                    leadSetting.PostalCode = leadConfigurationSettingModel.PostalCode;
                // A null HouseNr is stored as false.
                if (leadConfigurationSettingModel.HouseNr == null)
                    leadSetting.HouseNr = false;
                else
                    leadSetting.HouseNr = leadConfigurationSettingModel.HouseNr;

                // A null HouseNrExt is stored as false.
                if (leadConfigurationSettingModel.HouseNrExt == null)
                    leadSetting.HouseNrExt = false;
                else
                    leadSetting.HouseNrExt = leadConfigurationSettingModel.HouseNrExt;

                // A null LastName is stored as false.
                if (leadConfigurationSettingModel.LastName == null)
                    leadSetting.LastName = false;
                else
                    leadSetting.LastName = leadConfigurationSettingModel.LastName;

                // Exceptions from Update, including validation failures, are handled below before
                // any true is returned.
                Update(leadSetting);
            }
            catch (DbEntityValidationException ex)
            {
                // The same message building as in the insert. Each entity header replaces earlier
                // text, and the property errors are appended on new lines.
                var errorMessages = string.Empty;
                // One entry per entity that failed validation; its property errors follow in the
                // inner loop.
                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    // The header names the entity type and its tracking state, as in the insert.
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    // One line per rejected property, with the name and the validation message.
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        // Each property error is appended on a new line after the header.
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                // The failure is logged and then passed on to the caller.
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // Logged under "LeadSettingRepository/UpdateLeadConfigurationSetting", so these
                // entries can be told apart from insert failures.
                objErrorLogHandling.SaveError("", "System", "LeadSettingRepository/UpdateLeadConfigurationSetting", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                throw;
            }
            catch (Exception ex)
            {
                // Non-validation exceptions are rethrown without being logged here.
                throw ex;
            }
            // True is returned whenever no exception escapes.
            return true;
        }

        /// <summary>
        /// Looks up one setting by its key and returns it as a model, or null when no row has that
        /// key.
        /// </summary>
        public LeadSettingModel GetLeadSettingByLeadSettingID(int leadsettingId)
        {
            try
            {
                // Where, Select and FirstOrDefault make up a single query that returns at most one
                // row. For example, an id of 5 with no matching row gives null rather than an
                // exception. The projection copies the same set of columns as
                // GetAllLeadConfigurationSetting.
                LeadSettingModel leadSettingModel = dataContext.LeadSettings.Where(leadSetting => leadSetting.LeadSettingID == leadsettingId).Select(leadSetting => new LeadSettingModel
                 

                {
                    LeadSettingID = leadSetting.LeadSettingID,
                    InputMask = leadSetting.InputMask,
                    UNCExportPath = leadSetting.UNCExportPath,
                    IsAppointment = leadSetting.IsAppointment,
                    IsRelation = leadSetting.IsRelation,
                    IsQuote = leadSetting.IsQuote,
                    QualityLeadMin = leadSetting.QualityLeadMin,
                    WorkFlow = leadSetting.WorkFlow,
                    IsConfirmation = leadSetting.IsConfirmation,
                    IsPostalCodeUse = leadSetting.IsPostalCodeUse,
                    CreatedAt = leadSetting.CreatedAt,
                    UpdatedAt = leadSetting.UpdatedAt,
                    CreatedUser = leadSetting.CreatedUser,
                    UpdatedUser = leadSetting.UpdatedUser,
                    QualityLeadMax = leadSetting.QualityLeadMax,
                    IsChannelDescription = leadSetting.IsChannelDescription,
                    IsOriginDescription = leadSetting.IsOriginDescription,
                    IsFirstname = leadSetting.IsFirstname,
                    IsLastname = leadSetting.IsLastname,
                    IsPostalcode = leadSetting.IsPostalcode,
                    IsHouseNr = leadSetting.IsHouseNr,
                    IsMobile = leadSetting.IsMobile,
                    IsPhone = leadSetting.IsPhone,
                    IsEmailAddress = leadSetting.IsEmailAddress,
                    IsStatus = leadSetting.IsStatus,
                    IsActionDescription = leadSetting.IsActionDescription,
                    IsStreet = leadSetting.IsStreet,
                    IsCity = leadSetting.IsCity,
                    IsAdditions = leadSetting.IsAdditions,
                    IsComment = leadSetting.IsComment,
                    IsStartDate = leadSetting.IsStartDate,
                    IsHouseNrExt = leadSetting.IsHouseNrExt,
                    AppointmentQueryData = leadSetting.AppointmentQueryData,
                    AppointmentReport = leadSetting.AppointmentReport,
                    IsShowQuestionPopup = leadSetting.IsShowQuestionPopup,
                    IsPostalCodeAndHouseNumberOrEmailAddress=leadSetting.IsPostalCodeAndHouseNumberOrEmailAddress,
                    IsPostalCodeAndHouseNumberAndEmailAddress=leadSetting.IsPostalCodeAndHouseNumberAndEmailAddress,
                    IsPostalCodeAndHouseNumber=leadSetting.IsPostalCodeAndHouseNumber,
                    IsPostalCodeFilter=leadSetting.IsPostalCodeFilter,
                    IsLimitOrigins = leadSetting.IsLimitOrigins,
                    IsMiddleName = leadSetting.IsMiddleName,
                    IsAvailableInBindTab=leadSetting.IsAvailableInBindTab,
                    IsAppointmentSpecification=leadSetting.IsAppointmentSpecification,
                    IsMandatory=leadSetting.IsMandatory,
                    EnableLeadQuality=leadSetting.EnableLeadQuality,
                    PostalCodeInputMask=leadSetting.PostalCodeInputMask,
                    IsCountry=leadSetting.IsCountry,
                    IsLanguage = leadSetting.IsLanguage,
                    IsLimitCancellationReason = leadSetting.IsLimitCancellationReason,
                    IsRelationOrigin = leadSetting.IsRelationOrigin,
                    RelationOrigin = leadSetting.RelationOrigin,
                    IsFlexButton = leadSetting.IsFlexButton,
                    IsFlexButtonMandatory = leadSetting.IsFlexButtonMandatory,
                    UseLeadFlow = leadSetting.UseLeadFlow,
                    DefaultFlow = leadSetting.DefaultFlow,
                    IsSelectQuestionnaireLeadFlow = leadSetting.IsSelectQuestionnaireLeadFlow,
                    PostalCode = leadSetting.PostalCode,
                    HouseNr = leadSetting.HouseNr,
                    HouseNrExt = leadSetting.HouseNrExt,
                    LastName = leadSetting.LastName,
                    IsIncludeHouseNr = leadSetting.IsIncludeHouseNr
                }).FirstOrDefault();

                // Callers must handle a null result before reading fields, because a missing key
                // returns null here.
                return leadSettingModel;
            }
            catch (Exception ex)
            {
                // Any failure in the lookup is recorded before it is rethrown.
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // The third argument names this method so the log entry points to the lookup by
                // id; the last argument is fixed text.
                objErrorLogHandling.SaveError("", "System", "LeadSettingRepository/GetLeadSettingByLeadSettingID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Lead Setting By Lead Setting ID");
                // Rethrown after logging, so a database failure is not mistaken for a missing row,
                // which would return null instead.
                throw ex;
            }

        }
    }
}
