/*
 * Reads and writes lead records, translating between the Lead entity, the rows returned by lead
 * stored procedures and the LeadModel transfer object. Reads run stored procedures through the
 * inherited dataContext and project each row into a LeadModel; the single-lead read also copies
 * values from the first lead configuration setting. Writes first turn the model's dash-separated
 * date strings into DateTime values on the model. They then copy the model field by field onto a
 * new or loaded Lead and pass it to the base class's AddNew, Update or Delete. Each public method
 * saves any exception through ErrorLogHandling and throws it again, so callers still see every
 * failure.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Globalization;
using System.Linq;
using System.Transactions;

namespace CalvoVio.Model.Repository
{
    public partial class LeadRepository : BaseRepository<Lead, CalvoVioDBContext>, ILeadRepository
    {
        /// <summary>
        /// Builds one LeadModel for the given ID from the rows of dbo.GetLeadDetailsByLeadID. Two
        /// fields, IsPostalCodeUse and WorkFlow, come from the lead configuration settings rather
        /// than from the lead row. Returns null when the procedure yields no row with that ID.
        /// </summary>
        public LeadModel GetLeadByLeadsID(int leadsId)
        {
            try
            {
                //Get configuration settings
                ILeadSettingRepository leadSettingRepository = new LeadSettingRepository();
                // Only the first configuration row is used, and its values are copied onto the
                // returned model. Every lead read here therefore carries the same IsPostalCodeUse
                // and WorkFlow, whatever the lead row holds.
                LeadSettingModel leadConfigurationSetting = leadSettingRepository.GetAllLeadConfigurationSetting().FirstOrDefault();

                // The procedure already receives the ID, and the Where then keeps only the
                // returned rows whose LeadID equals it. Even if the procedure returns extra rows,
                // FirstOrDefault hands back the requested lead.
                var result = dataContext.LeadDataWithOtherDatas.SqlQuery("dbo.GetLeadDetailsByLeadID @p0", leadsId).Where(lead => lead.LeadID == leadsId).Select(lead => new LeadModel
                {
                    LeadID = lead.LeadID,
                    LeadImportID = lead.LeadImportID,
                    ExternalID = lead.ExternalID,
                    RelationOrigin = lead.RelationOrigin,
                    MessageID = lead.MessageID,
                    DataID = lead.DataID,
                    AnalyticsID = lead.AnalyticsID,
                    ObjectID = lead.ObjectID,
                    LeadSourceChannelID = lead.LeadSourceChannelID,
                    LeadSourceOriginID = lead.LeadSourceOriginID,
                    LeadSourceActionID = lead.LeadSourceActionID,
                    LeadPhase = lead.LeadPhase,
                    LeadStatus = lead.LeadStatus,
                    Division = lead.Division,
                    Startdate = lead.Startdate,
                    Firstname = lead.Firstname,
                    Middlename = lead.Middlename,
                    Lastname = lead.Lastname,
                    Postalcode = lead.Postalcode,
                    HouseNr = lead.HouseNr,
                    HouseNrExt = lead.HouseNrExt,
                    IsPostalCodeUse = leadConfigurationSetting.IsPostalCodeUse,
                    Street = lead.Street,
                    City = lead.City,
                    Phone = lead.Phone,
                    Mobile = lead.Mobile,
                    Email = lead.Email,
                    Additions = lead.Additions,
                    Comment = lead.Comment,
                    Relation = lead.Relation,
                    RelationID = lead.RelationID,
                    ReminderDate = lead.ReminderDate,
                    ReminderTime = lead.ReminderTime,
                    CreatedAt = lead.CreatedAt,
                    CreatedUser = lead.CreatedUser,
                    UpdatedAt = lead.UpdatedAt,
                    UpdatedUser = lead.UpdatedUser,
                    WorkFlow = leadConfigurationSetting.WorkFlow,
                    Name = lead.Name,
                    CampaignID = lead.CampaignID,
                    IsSourceRecordResponseCode = lead.IsSourceRecordResponseCode,
                    LanguageID = lead.LanguageID,
                    CountryID = lead.CountryID,
                    IsFlexButton = lead.IsFlexButton,
                    LeadFlowID = lead.LeadFlowID,
                    IsAppointment = lead.IsAppointment,
                    IsAppointmentSpecification = lead.IsAppointmentSpecification,
                    IsConfirmation = lead.IsConfirmation

                }).FirstOrDefault();

                return result;
            }
            catch (Exception ex)
            {
                // The failure is saved with this method's path, stack trace, message and a short
                // description. The same exception is then thrown again, so the caller still gets
                // it.
                ErrorLogHandling Logs = new ErrorLogHandling();
                Logs.SaveError("", "System", "LeadRepository/GetLeadByLeadsID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Lead  By Leads ID");
                throw ex;
            }
        }

        /// <summary>
        /// Returns one page of leads from dbo.GetAllLeadDetailsByStatus, which receives the filters
        /// and the sort settings. The paging itself is done here, over the rows the procedure
        /// returns. Unlike GetLeadByLeadsID, the rows carry the origin, action and channel
        /// descriptions and IsFinal, and no configuration setting is read.
        /// </summary>
        public IList<LeadModel> GetAllLead(bool isFinalStatus, int pageSize, int pageNum, string lastName,
                                            string postalCode, int? leadSourceOriginID, int? leadSourceActionID, int? leadStatus, bool sortOrder, string sortName)
        {
            try
            {
                var result = new List<LeadModel>();
                // A false isFinalStatus is sent as null rather than false, so the procedure's
                // first parameter is always either true or null.
                bool? status = null;
                if (isFinalStatus == true)
                {
                    status = true;
                }

                // The values bind by position to @p0 through @p7. This order (status, lastName,
                // postalCode, origin, action, leadStatus, sortOrder, sortName) must match the
                // procedure's parameter order.
                result = dataContext.LeadDataWithOtherDatas.SqlQuery("dbo.GetAllLeadDetailsByStatus @p0, @p1,@p2,@p3,@p4,@p5,@p6,@p7",
                    status, lastName, postalCode, leadSourceOriginID, leadSourceActionID, leadStatus, sortOrder, sortName).Select(lead => new LeadModel
                {
                    LeadID = lead.LeadID,
                    LeadImportID = lead.LeadImportID,
                    ExternalID = lead.ExternalID,
                    MessageID = lead.MessageID,
                    RelationOrigin = lead.RelationOrigin,
                    DataID = lead.DataID,
                    AnalyticsID = lead.AnalyticsID,
                    ObjectID = lead.ObjectID,
                    LeadSourceChannelID = lead.LeadSourceChannelID,
                    LeadSourceOriginID = lead.LeadSourceOriginID,
                    LeadSourceActionID = lead.LeadSourceActionID,
                    LeadPhase = lead.LeadPhase,
                    LeadStatus = lead.LeadStatus,
                    Division = lead.Division,
                    Startdate = lead.Startdate,
                    Firstname = lead.Firstname,
                    Middlename = lead.Middlename,
                    Lastname = lead.Lastname,
                    Postalcode = lead.Postalcode,
                    HouseNr = lead.HouseNr,
                    HouseNrExt = lead.HouseNrExt,
                    Street = lead.Street,
                    City = lead.City,
                    Phone = lead.Phone,
                    Mobile = lead.Mobile,
                    Email = lead.Email,
                    Additions = lead.Additions,
                    Comment = lead.Comment,
                    Relation = lead.Relation,
                    RelationID = lead.RelationID,
                    ReminderDate = lead.ReminderDate,
                    ReminderTime = lead.ReminderTime,
                    OriginDescription = lead.OriginDescription,
                    ActionDescription = lead.ActionDescription,
                    Name = lead.Name,
                    ChannelDescription = lead.ChannelDescription,
                    CreatedAt = lead.CreatedAt,
                    CreatedUser = lead.CreatedUser,
                    UpdatedAt = lead.UpdatedAt,
                    UpdatedUser = lead.UpdatedUser,
                    IsFinal = lead.IsFinal,
                    CampaignID = lead.CampaignID,
                    LeadFlowID = lead.LeadFlowID
                }).Skip((pageNum - 1) * pageSize).Take(pageSize).ToList();

                // The page was cut by Skip((pageNum - 1) * pageSize) and Take(pageSize). For
                // example, pageNum 3 with pageSize 20 skips 40 rows and returns rows 41 to 60. A
                // page past the end gives an empty list, pageSize 0 gives nothing, and pageNum 0
                // makes a negative skip that skips no rows.
                return result;
            }
            catch (Exception ex)
            {
                ErrorLogHandling Logs = new ErrorLogHandling();
                Logs.SaveError("", "System", "LeadRepository/GetAllLead", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Lead");
                throw ex;
            }
        }

        /// <summary>
        /// Copies a LeadModel onto a new Lead entity, filling in defaults along the way, saves it
        /// through AddNew and returns the entity's LeadID. The model is changed too: Startdate may
        /// be replaced from stringDate, and a null IsAppointment or IsConfirmation becomes false.
        /// </summary>
        public int AddNewLead(LeadModel leadModel)
        {
            try
            {
                //--------------stringDate manupulation------------------
                if (!string.IsNullOrEmpty(leadModel.stringDate))
                {
                    try
                    {
                        // The string must split on '-' into at least three parts, and any further
                        // parts are dropped, so "3-7-2021-x" is read as "3-7-2021", which the
                        // exact day-first form gives as 3 July 2021. With fewer than three parts,
                        // the indexing throws here and again in the catch below, and the error
                        // leaves through the method's general catch.
                        var stringDateArry = leadModel.stringDate.Split('-');
                        var stringDateResult = stringDateArry[0] + "-" + stringDateArry[1] + "-" + stringDateArry[2];
                        // The value is read as day-month-year, or by DateTime.Parse under the
                        // current culture when it does not fit that form. If that fails too, the
                        // catch block retries with the first two parts swapped, so a value such
                        // as "05-13-2020" that fails as day-first is tried again as "13-05-2020".
                        leadModel.Startdate = DateTime.TryParseExact(stringDateResult, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(stringDateResult);
                    }
                    catch
                    {
                        // Reached when both parses above fail. The swapped string is parsed under
                        // the current culture, and a failure here is not caught locally, so it
                        // reaches the general catch and is logged with the generic description.
                        var stringDateArry = leadModel.stringDate.Split('-');
                        var stringDateResult = stringDateArry[1] + "-" + stringDateArry[0] + "-" + stringDateArry[2];
                        leadModel.Startdate = DateTime.Parse(stringDateResult);
                    }
                }
                //-------------------------------------------------------

                if(leadModel.IsAppointment ==null)
                    leadModel.IsAppointment = false;

                // As with IsAppointment just above, a null IsConfirmation is set to false on the
                // model before it is copied. A new row never stores null for either flag.
                if (leadModel.IsConfirmation == null)
                    leadModel.IsConfirmation = false;

                // The entity starts empty, so any property the conditional copies below skip keeps
                // its default value.
                var leadEntity = new Lead();

                leadEntity.LeadID = leadModel.LeadID;
                leadEntity.LeadImportID = Convert.ToDecimal(leadModel.LeadImportID);
                leadEntity.ExternalID = leadModel.ExternalID;
                leadEntity.MessageID = leadModel.MessageID;
                leadEntity.DataID = leadModel.DataID;
                leadEntity.AnalyticsID = leadModel.AnalyticsID;
                leadEntity.ObjectID = leadModel.ObjectID;

                // The test is true for every value except 0, since a null compares unequal to 0.
                // Only 0 is skipped, leaving the new entity's default null, while null and real
                // IDs are copied as they are. The origin and action IDs below use the same test.
                if (leadModel.LeadSourceChannelID != 0 || leadModel.LeadSourceChannelID == null)
                {
                    leadEntity.LeadSourceChannelID = leadModel.LeadSourceChannelID;
                }

                if (leadModel.LeadSourceOriginID != 0 || leadModel.LeadSourceOriginID == null)
                {
                    leadEntity.LeadSourceOriginID = leadModel.LeadSourceOriginID;
                }

                if (leadModel.LeadSourceActionID != 0 || leadModel.LeadSourceActionID == null)
                {
                    leadEntity.LeadSourceActionID = leadModel.LeadSourceActionID;
                }

                leadEntity.LeadPhase = leadModel.LeadPhase;
                leadEntity.LeadStatus = leadModel.LeadStatus;
                leadEntity.RelationOrigin = leadModel.RelationOrigin;
                leadEntity.Division = leadModel.Division;
                leadEntity.Startdate = leadModel.Startdate;
                leadEntity.Firstname = leadModel.Firstname;
                leadEntity.Middlename = leadModel.Middlename;
                leadEntity.Lastname = leadModel.Lastname;
                leadEntity.LeadFlowID = leadModel.LeadFlowID;

                // Postal code, house number and email are trimmed before saving, so " 1234 AB " is
                // stored as "1234 AB". A null value is skipped, which on a new entity leaves the
                // column null.
                if (leadModel.Postalcode != null)
                {
                    var POstal = leadModel.Postalcode.Trim();
                    leadEntity.Postalcode = POstal;
                }
                if (leadModel.HouseNr != null)
                {
                    var Housenr = leadModel.HouseNr.Trim();
                    leadEntity.HouseNr = Housenr;
                }

                leadEntity.HouseNrExt = leadModel.HouseNrExt;
                leadEntity.Street = leadModel.Street;
                leadEntity.City = leadModel.City;
                leadEntity.Phone = leadModel.Phone;
                leadEntity.Mobile = leadModel.Mobile;
                if (leadModel.Email != null)
                {
                    var Email = leadModel.Email.Trim();
                    leadEntity.Email = Email;
                }
                leadEntity.Additions = leadModel.Additions;
                leadEntity.Comment = leadModel.Comment;
                leadEntity.Relation = leadModel.Relation;
                leadEntity.RelationID = leadModel.RelationID;
                leadEntity.ReminderDate = leadModel.ReminderDate;
                leadEntity.ReminderTime = leadModel.ReminderTime;

                // A missing CreatedAt is set from the local server clock through DateTime.Now; a
                // supplied value is stored as given.
                if (!leadModel.CreatedAt.HasValue)
                {
                    leadEntity.CreatedAt = DateTime.Now;
                }
                else
                {
                    leadEntity.CreatedAt = leadModel.CreatedAt;
                }

                leadEntity.CreatedUser = leadModel.CreatedUser;
                leadEntity.IsAppointment = leadModel.IsAppointment;
                leadEntity.IsConfirmation = leadModel.IsConfirmation;
                leadEntity.CampaignID = leadModel.CampaignID;
                leadEntity.IsAppointmentSpecification = leadModel.IsAppointmentSpecification;
                leadEntity.IsFlexButton = leadModel.IsFlexButton;

                // UpdatedUser and UpdatedAt are copied only when set; on a new entity a skipped
                // null leaves the column null.
                if (leadModel.UpdatedUser != null)
                {
                    leadEntity.UpdatedUser = leadModel.UpdatedUser;
                }

                if (leadModel.UpdatedAt != null)
                {
                    leadEntity.UpdatedAt = leadModel.UpdatedAt;
                }
                // Every new lead starts with IsSourceRecordResponseCode false; the model's value
                // for it is not read.
                leadEntity.IsSourceRecordResponseCode = false;
                leadEntity.CountryID = leadModel.CountryID;
                leadEntity.LanguageID = leadModel.LanguageID;

                // LeadID is read from the entity only after AddNew returns, so the caller gets the
                // value the entity holds once the add completes.
                AddNew(leadEntity);
                return leadEntity.LeadID;
            }
            catch (DbEntityValidationException ex)
            {
                // Builds a readable list of validation failures for the log. Each entity's header
                // line replaces message rather than adding to it, so the logged text holds the
                // header and property errors of the last entity in the list. A single added lead
                // gives one header followed by lines in the form - Property: "Name", Error:
                // "text".
                String message = string.Empty;
                foreach (DbEntityValidationResult validationError in ex.EntityValidationErrors)
                {
                    message = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
        validationError.Entry.Entity.GetType().Name, validationError.Entry.State);
                    foreach (DbValidationError error in validationError.ValidationErrors)
                    {
                        message = message + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                error.PropertyName, error.ErrorMessage);
                    }
                }

                // The composed validation text takes the place of the generic description, and the
                // exception is rethrown after logging.
                ErrorLogHandling Logs = new ErrorLogHandling();
                Logs.SaveError("", "System", "LeadRepository/AddNewLead", ex.StackTrace.ToString(), ex.Message.ToString(), message);
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure, including date-parsing and index errors from the blocks
                // above, is logged with a fixed description and rethrown.
                ErrorLogHandling Logs = new ErrorLogHandling();
                Logs.SaveError("", "System", "LeadRepository/AddNewLead", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Lead");
                throw ex;
            }

        }

        /// <summary>
        /// Loads the stored Lead with the model's LeadID, overwrites it from the model, saves it
        /// through Update and returns true. Any failure throws instead of returning false. Some
        /// fields are overwritten unconditionally, even with null, while others keep the stored
        /// value when the model's is null or 0, so a null in the model does not mean the same thing
        /// for every field.
        /// </summary>
        public bool UpdateLead(LeadModel leadModel)
        {
            try
            {
                //--------------stringReminderDateTime manupulation------------------
                if (!string.IsNullOrEmpty(leadModel.stringReminderDateTime))
                {
                    try
                    {
                        // Uses the same day-first-then-swapped parsing as AddNewLead and writes
                        // the result to ReminderTime only. A value with fewer than three
                        // dash-separated parts throws in both blocks and ends in the general
                        // catch.
                        var stringReminderDateTimeArry = leadModel.stringReminderDateTime.Split('-');
                        var stringReminderDateTimeResult = stringReminderDateTimeArry[0] + "-" + stringReminderDateTimeArry[1] + "-" + stringReminderDateTimeArry[2];
                        leadModel.ReminderTime = DateTime.TryParseExact(stringReminderDateTimeResult, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(stringReminderDateTimeResult);
                    }
                    catch
                    {
                        var stringReminderDateTimeArry = leadModel.stringReminderDateTime.Split('-');
                        var stringReminderDateTimeResult = stringReminderDateTimeArry[1] + "-" + stringReminderDateTimeArry[0] + "-" + stringReminderDateTimeArry[2];
                        leadModel.ReminderTime = DateTime.Parse(stringReminderDateTimeResult);
                    }
                }

                //--------------stringReminderDate manupulation------------------
                if (!string.IsNullOrEmpty(leadModel.stringReminderDate))
                {
                    try
                    {
                        // This block runs after the stringReminderDateTime block and also writes
                        // ReminderTime. When both strings are given, the date string wins and the
                        // result of the time string is discarded.
                        var stringReminderDateArry = leadModel.stringReminderDate.Split('-');
                        var stringReminderDateResult = stringReminderDateArry[0] + "-" + stringReminderDateArry[1] + "-" + stringReminderDateArry[2];
                        leadModel.ReminderDate = DateTime.TryParseExact(stringReminderDateResult, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(stringReminderDateResult);
                        leadModel.ReminderTime = leadModel.ReminderDate;
                    }
                    catch
                    {
                        // The swapped fallback sets both ReminderDate and ReminderTime from the
                        // same parsed string, so the two stay equal here as well.
                        var stringReminderDateArry = leadModel.stringReminderDate.Split('-');
                        var stringReminderDateResult = stringReminderDateArry[1] + "-" + stringReminderDateArry[0] + "-" + stringReminderDateArry[2];
                        leadModel.ReminderDate = DateTime.Parse(stringReminderDateResult);
                        leadModel.ReminderTime = DateTime.Parse(stringReminderDateResult);
                    }
                }

                //--------------stringDate manupulation------------------
                if (!string.IsNullOrEmpty(leadModel.stringDate))
                {
                    try
                    {
                        // Startdate is parsed exactly as in AddNewLead.
                        var stringDateArry = leadModel.stringDate.Split('-');
                        var stringDateResult = stringDateArry[0] + "-" + stringDateArry[1] + "-" + stringDateArry[2];
                        leadModel.Startdate = DateTime.TryParseExact(stringDateResult, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(stringDateResult);
                    }
                    catch
                    {
                        var stringDateArry = leadModel.stringDate.Split('-');
                        var stringDateResult = stringDateArry[1] + "-" + stringDateArry[0] + "-" + stringDateArry[2];
                        leadModel.Startdate = DateTime.Parse(stringDateResult);
                    }
                }

                // The entity is taken from the context and is changed in place. If no lead has
                // this ID, FirstOrDefault returns null and the next assignment throws a
                // NullReferenceException, which the general catch logs and rethrows.
                var leadEntity = dataContext.Leads.FirstOrDefault(lead => lead.LeadID ==leadModel.LeadID);

                leadEntity.LeadID = leadModel.LeadID;
                leadEntity.LeadImportID = Convert.ToDecimal(leadModel.LeadImportID);
                leadEntity.ExternalID = leadModel.ExternalID;
                leadEntity.MessageID = leadModel.MessageID;
                leadEntity.DataID = leadModel.DataID;
                leadEntity.AnalyticsID = leadModel.AnalyticsID;
                leadEntity.RelationOrigin = leadModel.RelationOrigin;
                leadEntity.ObjectID = leadModel.ObjectID;
                leadEntity.LeadFlowID = leadModel.LeadFlowID;

                // Here 0 clears the stored source channel to null, and any other value, null
                // included, is copied. The origin and action IDs below follow the same rule, and
                // AddNewLead reaches the same null for 0 by skipping the assignment.
                if (leadModel.LeadSourceChannelID == 0)
                {
                    leadEntity.LeadSourceChannelID = null;
                }
                else
                {
                    leadEntity.LeadSourceChannelID = leadModel.LeadSourceChannelID;
                }

                if (leadModel.LeadSourceOriginID == 0)
                {
                    leadEntity.LeadSourceOriginID = null;
                }
                else
                {
                    leadEntity.LeadSourceOriginID = leadModel.LeadSourceOriginID;
                }

                if (leadModel.LeadSourceActionID == 0)
                {
                    leadEntity.LeadSourceActionID = null;
                }
                else
                {
                    leadEntity.LeadSourceActionID = leadModel.LeadSourceActionID;
                }

                // LeadPhase is overwritten as given, so a null phase in the model clears the
                // stored one.
                leadEntity.LeadPhase = leadModel.LeadPhase;

                // The status changes only when the model holds a value other than 0. A null or 0
                // keeps the stored status.
                if (leadModel.LeadStatus != null)
                {
                    if (leadModel.LeadStatus != 0 || leadModel.LeadStatus == null)
                    {
                        leadEntity.LeadStatus = leadModel.LeadStatus;
                    }
                }

                // Division, Startdate and the name fields are overwritten as given, nulls
                // included. Startdate holds the value parsed from stringDate when that string was
                // given.
                leadEntity.Division = leadModel.Division;
                leadEntity.Startdate = leadModel.Startdate;
                leadEntity.Firstname = leadModel.Firstname;
                leadEntity.Middlename = leadModel.Middlename;
                leadEntity.Lastname = leadModel.Lastname;
                // These are trimmed as in AddNewLead, but here a null keeps the stored postal
                // code, house number or email instead of clearing it. Street, City, Phone and
                // Mobile, by contrast, take the model's value even when it is null.
                if (leadModel.Postalcode != null)
                {
                    var POstal = leadModel.Postalcode.Trim();
                    leadEntity.Postalcode = POstal;
                }
                if (leadModel.HouseNr != null)
                {
                    var Housenr = leadModel.HouseNr.Trim();
                    leadEntity.HouseNr = Housenr;
                }

                leadEntity.HouseNrExt = leadModel.HouseNrExt;
                leadEntity.Street = leadModel.Street;
                leadEntity.City = leadModel.City;
                leadEntity.Phone = leadModel.Phone;
                leadEntity.Mobile = leadModel.Mobile;
                if (leadModel.Email != null)
                {
                    var Email = leadModel.Email.Trim();
                    leadEntity.Email = Email;
                }
                leadEntity.Additions = leadModel.Additions;
                leadEntity.Comment = leadModel.Comment;

                // Relation and RelationID are also kept when the model's value is null, so this
                // method cannot clear them.
                if (leadModel.Relation != null)
                {
                        leadEntity.Relation = leadModel.Relation;
                }
              
                if (leadModel.RelationID != null)
                {
                     leadEntity.RelationID = leadModel.RelationID;                     
                }

                // Both stored reminder columns take the model's ReminderTime, and the model's
                // ReminderDate is not read here. After stringReminderDate is parsed the two model
                // values are equal, so both columns hold that date. With neither string given,
                // whatever ReminderTime the caller sent is stored in both.
                leadEntity.ReminderDate = leadModel.ReminderTime;
                leadEntity.ReminderTime = leadModel.ReminderTime;

                // UpdatedAt is always set to the current local time, ignoring the model's value.
                // CreatedUser and UpdatedUser are overwritten from the model.
                leadEntity.UpdatedAt = DateTime.Now;
                leadEntity.CreatedUser = leadModel.CreatedUser;
                leadEntity.UpdatedUser = leadModel.UpdatedUser;
                leadEntity.CampaignID = leadModel.CampaignID;
                // IsAppointmentSpecification is kept when the model's value is null. IsAppointment
                // and IsConfirmation are not written by this method at all.
                if (leadModel.IsAppointmentSpecification != null)
                {
                    leadEntity.IsAppointmentSpecification = leadModel.IsAppointmentSpecification;
                }

                // The stored IsSourceRecordResponseCode is kept, and only a null is replaced by
                // false; the model's value is not used.
                if(leadEntity.IsSourceRecordResponseCode==null)
                    leadEntity.IsSourceRecordResponseCode = false;

                leadEntity.CountryID = leadModel.CountryID;
                leadEntity.LanguageID = leadModel.LanguageID;
                leadEntity.IsFlexButton = leadModel.IsFlexButton;

                // Update comes from the base class. The method returns true whenever it gets this
                // far, since failures are thrown rather than shown in the return value.
                Update(leadEntity);
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                // Builds the same validation text as AddNewLead, with the same effect of keeping
                // the last entity's errors, and logs it under UpdateLead.
                String message = string.Empty;
                foreach (DbEntityValidationResult validationError in ex.EntityValidationErrors)
                {
                    message = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
        validationError.Entry.Entity.GetType().Name, validationError.Entry.State);
                    foreach (DbValidationError error in validationError.ValidationErrors)
                    {
                        message = message + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                error.PropertyName, error.ErrorMessage);
                    }
                }

                ErrorLogHandling Logs = new ErrorLogHandling();
                Logs.SaveError("", "System", "LeadRepository/UpdateLead", ex.StackTrace.ToString(), ex.Message.ToString(), message);
                throw ex;
            }
            catch (Exception ex)
            {
                ErrorLogHandling Logs = new ErrorLogHandling();
                Logs.SaveError("", "System", "LeadRepository/UpdateLead", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at update Lead");
                throw ex;
            }
        }

        /// <summary>
        /// Removes the lead with the given ID if one exists. A missing ID is not an error: nothing
        /// is deleted and true is still returned, so the result does not show whether a row was
        /// removed.
        /// </summary>
        public bool DeleteLead(int leadsId)
        {
            try
            {
                // The null check below covers an ID that GetBy does not find, so Delete is only
                // called with a loaded entity.
                var leadEntity = GetBy(led => led.LeadID == leadsId);

                if (leadEntity != null)
                {
                    Delete(leadEntity);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling Logs = new ErrorLogHandling();
                Logs.SaveError("", "System", "LeadRepository/DeleteLead", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Lead");
                throw ex;
            }
        }
       
    }
}
