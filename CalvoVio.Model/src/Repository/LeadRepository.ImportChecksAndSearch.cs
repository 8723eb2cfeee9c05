/*
 * Validates imported lead rows and saved leads against reference tables and lead settings, and
 * runs the lead search and relation lookup stored procedures. The two import checks compare the
 * channel or origin IDs on a batch with IDs loaded from the database and return the unknown ones
 * as a comma-separated string. IsRequiredOrNot reports which fields the single settings row marks
 * as mandatory but are blank on a lead. GetLimitedSeachLead passes each filter string through
 * CorrectStringData before handing it to a stored procedure by position. Each method with a
 * logging catch records the failure through ErrorLogHandling and then rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using System.Data.SqlClient;
using CalvoVio.Model.Common;
using System.Data;
using CalvoVio.Model.DTO;
using CalvoVio.ErrorHanddling;
namespace CalvoVio.Model.Repository
{
    public partial class LeadRepository : BaseRepository<Lead, CalvoVioDBContext>, ILeadRepository
    {


#region LeadImportMethod

        /// <summary>
        /// Returns the LeadSourceChannelID values on the batch that have no matching row in
        /// LeadSourceChannels, each followed by a comma. For example, rows carrying 4, 9 and 0,
        /// with only 4 stored, give "9,". The 0 is ignored, and the trailing comma is left for the
        /// caller to handle.
        /// </summary>
        public string IsLeadSourceChannelsNotExists(List<LeadModel> leadmodellist)
        {
            string LeadModelContent = string.Empty;
            try
            {
                // Loads every stored channel ID into memory once, so each row below is checked
                // against a list rather than by a query per lead.
                List<int> LeadSourceChannelIDList = dataContext.LeadSourceChannels.Where(c => c.LeadSourceChannelID != null).Select(c => c.LeadSourceChannelID).ToList();

                // Rows with a null or zero channel ID are left out of the matched set, so they
                // remain after the removal below but are skipped when the text is built.
                var availableChannels = leadmodellist.Where(a => a.LeadSourceChannelID != null && a.LeadSourceChannelID != 0 && LeadSourceChannelIDList.Contains((int)a.LeadSourceChannelID)).ToList();

                // When no row in the batch carries a channel ID at all, the empty string comes
                // back at once.
                if (leadmodellist.Any(i => i.LeadSourceChannelID != null))
                {
                    // Drops the rows matched above, leaving rows whose channel ID is null, zero or
                    // not in the table.
                    leadmodellist = leadmodellist.Except(availableChannels).ToList();
                    foreach (var item in leadmodellist)
                    {
                        // Only nonzero IDs reach the text, so a row left over only because its ID
                        // was zero adds nothing.
                        if (item.LeadSourceChannelID != null && item.LeadSourceChannelID != 0)
                            LeadModelContent = LeadModelContent + item.LeadSourceChannelID + ",";
                    }
                }
                else
                {
                    return LeadModelContent;
                }

            }
            catch (Exception)
            {
            }
            return LeadModelContent;
        }
        /// <summary>
        /// Runs the same check as IsLeadSourceChannelsNotExists, but on LeadSourceOriginID against
        /// the LeadSourceOrigines table. For example, origins 2 and 7 on the batch, with only 2
        /// stored, give "7,".
        /// </summary>
        public string IsLeadSourceOriginesNotExists(List<LeadModel> leadmodellist)
        {
            string LeadModelContent = string.Empty;
            try
            {
                List<int> LeadSourceOriginIDList = dataContext.LeadSourceOrigines.Where(c => c.LeadSourceOriginID != null).Select(c => c.LeadSourceOriginID).ToList();
                // Null and zero origin IDs are kept out of the matched set here, in the same way
                // as the channel check.
                var availableOrigines = leadmodellist.Where(a => a.LeadSourceOriginID != null && a.LeadSourceOriginID != 0 && LeadSourceOriginIDList.Contains((int)a.LeadSourceOriginID)).ToList();

                if (leadmodellist.Any(i => i.LeadSourceOriginID != null))
                {
                    // Rows whose origin matched are dropped; rows with a null or zero origin
                    // remain but add nothing to the text.
                    leadmodellist = leadmodellist.Except(availableOrigines).ToList();
                    foreach (var item in leadmodellist)
                    {
                        if (item.LeadSourceOriginID != null && item.LeadSourceOriginID != 0)
                            LeadModelContent = LeadModelContent + item.LeadSourceOriginID + ",";
                    }
                }
                else
                {
                    return LeadModelContent;
                }
            }
            catch (Exception)
            {
            }
            return LeadModelContent;
        }

        /// <summary>
        /// This method is used to find the required fields that are missing on the lead.
        /// </summary>
        /// <param name="leadId">The lead to check.</param>
        /// <returns>The names of the missing required fields, separated by commas.</returns>
        public string IsRequiredOrNot(int leadId)
        {
            try
            {
                string IsRequiredOrNot = string.Empty;
                // Only the first LeadSettings row is read, so its flags apply to every lead, and
                // each flag set to true makes the matching lead field required. If there is no
                // settings row, or no lead has this ID, the member access below throws, and the
                // catch logs and rethrows the exception.
                LeadSetting leadSetting = dataContext.LeadSettings.FirstOrDefault();
                Lead lead = dataContext.Leads.Where(l => l.LeadID == leadId).FirstOrDefault();
                // The checks run in a fixed order, and the names are appended in that order with a
                // trailing comma each. For example, with IsCity and IsEmailAddress on and both
                // fields empty, the text grows to "City,Email,".
                if (leadSetting.IsActionDescription == true)
                {
                    if (lead.LeadSourceActionID == null || lead.LeadSourceActionID == 0)
                    {
                        IsRequiredOrNot += "LeadSourceActionID,";
                    }
                }
                if (leadSetting.IsAdditions == true)
                {
                    // A text field counts as missing only when it is null or exactly "", so a
                    // value of spaces passes. ID fields elsewhere count as missing when they are
                    // null or 0.
                    if (lead.Additions == null || lead.Additions == "")
                    {
                        IsRequiredOrNot += "Additions,";
                    }
                }
                if (leadSetting.IsChannelDescription == true)
                {
                    if (lead.LeadSourceChannelID == null || lead.LeadSourceChannelID == 0)
                    {
                        IsRequiredOrNot += "LeadSourceChannelID,";
                    }
                }
                if (leadSetting.IsCity == true)
                {
                    if (lead.City == null || lead.City == "")
                    {
                        IsRequiredOrNot += "City,";
                    }
                }
                if (leadSetting.IsComment == true)
                {
                    if (lead.Comment == null || lead.Comment == "")
                    {
                        IsRequiredOrNot += "Comment,";
                    }
                }
                if (leadSetting.IsEmailAddress == true)
                {
                    if (lead.Email == null || lead.Email == "")
                    {
                        IsRequiredOrNot += "Email,";
                    }
                }
                if (leadSetting.IsFirstname == true)
                {
                    if (lead.Firstname == null || lead.Firstname == "")
                    {
                        IsRequiredOrNot += "Firstname,";
                    }
                }
                if (leadSetting.IsMiddleName == true)
                {
                    if (lead.Middlename == null || lead.Middlename == "")
                    {
                        IsRequiredOrNot += "Middlename,";
                    }
                }
                if (leadSetting.IsHouseNr == true)
                {
                    if (lead.HouseNr == null || lead.HouseNr == "")
                    {
                        IsRequiredOrNot += "HouseNr,";
                    }
                }
                if (leadSetting.IsHouseNrExt == true)
                {
                    if (lead.HouseNrExt == null || lead.HouseNrExt == "")
                    {
                        IsRequiredOrNot += "HouseNrExt,";
                    }
                }
                if (leadSetting.IsLastname == true)
                {
                    if (lead.Lastname == null || lead.Lastname == "")
                    {
                        IsRequiredOrNot += "Lastname,";
                    }
                }
                if (leadSetting.IsMobile == true)
                {
                    if (lead.Mobile == null || lead.Mobile == "")
                    {
                        IsRequiredOrNot += "Mobile,";
                    }
                }
                if (leadSetting.IsOriginDescription == true)
                {
                    if (lead.LeadSourceOriginID == null || lead.LeadSourceOriginID == 0)
                    {
                        IsRequiredOrNot += "LeadSourceOriginID,";
                    }
                }
                if (leadSetting.IsPhone == true)
                {
                    if (lead.Phone == null || lead.Phone == "")
                    {
                        IsRequiredOrNot += "Phone,";
                    }
                }
                if (leadSetting.IsPostalcode == true)
                {
                    if (lead.Postalcode == null || lead.Postalcode == "")
                    {
                        IsRequiredOrNot += "Postalcode,";
                    }
                }
                if (leadSetting.IsStartDate == true)
                {
                    // Startdate is only tested for null, since a date has no empty-string form.
                    if (lead.Startdate == null)
                    {
                        IsRequiredOrNot += "Startdate,";
                    }
                }
                if (leadSetting.IsStatus == true)
                {
                    if (lead.LeadStatus == null || lead.LeadStatus == 0)
                    {
                        IsRequiredOrNot += "LeadStatus,";
                    }
                }
                if (leadSetting.IsStreet == true)
                {
                    if (lead.Street == null || lead.Street == "")
                    {
                        IsRequiredOrNot += "Street,";
                    }
                }
                if (leadSetting.IsCountry == true)
                {
                    if (lead.CountryID == null || lead.CountryID == 0)
                    {
                        IsRequiredOrNot += "CountryID,";
                    }
                }
                if (leadSetting.IsLanguage == true)
                {
                    if (lead.LanguageID == null || lead.LanguageID == 0)
                    {
                        IsRequiredOrNot += "LanguageID,";
                    }
                }
                // An empty result means that no required field is missing for this lead.
                if (IsRequiredOrNot == "")
                {
                    return IsRequiredOrNot;
                }
                else
                {
                    // Every append ends with a comma, so a non-empty result loses exactly one
                    // final comma here, turning "City,Email," into "City,Email".
                    if (IsRequiredOrNot.Substring(IsRequiredOrNot.Length - 1, 1) == ",")
                    {
                        IsRequiredOrNot = IsRequiredOrNot.Substring(0, IsRequiredOrNot.Length - 1);
                    }
                    return IsRequiredOrNot;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrLog = new ErrorLogHandling();
                ErrLog.SaveError("", "System", "LeadRepository/IsRequiredOrNot", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Required Or Not");
                throw ex;
            }
        }
#endregion LeadImportMethod

#region NewLeads
        
/// <summary>
/// Returns one page of leads from the GetLimitedLeadDetails stored procedure. The leads are
/// filtered by final state, last name, email, postal code and phone, and by comma-separated origin,
/// action, channel, status, country and language selections, then sorted by sortName in the
/// direction given by sortOrder. The page is chosen by PageNo and PageSize.
/// </summary>
public IList<LeadModel> GetLimitedSeachLead(bool isFinalStatus, int pageSize, int pageNum, string lastName, string email, string postalCode, string leadOriginelected, string leadActionselected, string leadChannelselected, string leadStatusselected, bool sortOrder, string sortName, int PageNo, int PageSize, string Phone, string leadCountrySelected, string leadLanguageSelected)
        {
            try
            {
                List<LeadModel> leadModelList = new List<LeadModel>();
                if (isFinalStatus == false)
                {
                    isFinalStatus = false;
                }
                // Each filter goes through CorrectStringData, so placeholders such as "null",
                // "undefined" or a lone comma reach the procedure as null rather than as text.
                leadOriginelected = CorrectStringData(leadOriginelected);
                leadActionselected = CorrectStringData(leadActionselected);
                leadStatusselected = CorrectStringData(leadStatusselected);
                leadChannelselected = CorrectStringData(leadChannelselected);
                leadCountrySelected = CorrectStringData(leadCountrySelected);
                leadLanguageSelected = CorrectStringData(leadLanguageSelected);

                // The free-text filters are cleaned the same way, and a surrounding comma is
                // stripped from them too.
                lastName = CorrectStringData(lastName);
                postalCode = CorrectStringData(postalCode);
                Phone = CorrectStringData(Phone);
                email = CorrectStringData(email);
                if (sortOrder == false)
                {
                    sortOrder = false;
                }
                // A missing sort column, including the literal text "null", falls back to LeadID.
                if (string.IsNullOrEmpty(sortName) || sortName == "null")
                {
                    sortName = "LeadID";
                }

                // Parameters bind by position from @p0 to @p14, so the argument order must match
                // the procedure's parameter list. Language comes before country here, which is the
                // reverse of this method's signature.
                var leads = dataContext.Database.SqlQuery<LeadModel>(@"dbo.GetLimitedLeadDetails @p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14",
                   isFinalStatus, lastName, email, postalCode, leadOriginelected, leadActionselected, leadChannelselected, leadStatusselected, sortOrder, sortName, PageNo, PageSize, Phone, leadLanguageSelected, leadCountrySelected);

                // The query runs when ToList enumerates it, and each row is copied field by field
                // into a new LeadModel.
                leadModelList = (from lead in leads
                                 select new LeadModel
                                 {
                                     // count is taken from each row of the procedure's result, not
                                     // from the length of this list.
                                     count = lead.count,
                                     LeadID = lead.LeadID,
                                     LeadImportID = lead.LeadImportID,
                                     ExternalID = lead.ExternalID,
                                     MessageID = lead.MessageID,
                                     DataID = lead.DataID,
                                     AnalyticsID = lead.AnalyticsID,
                                     ObjectID = lead.ObjectID,
                                     LeadSourceChannelID = lead.LeadSourceChannelID,
                                     LeadSourceOriginID = lead.LeadSourceOriginID,
                                     LeadSourceActionID = lead.LeadSourceActionID,
                                     RelationOrigin = lead.RelationOrigin,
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
                                     IsSourceRecordResponseCode = lead.IsSourceRecordResponseCode,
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
                                     CountryID=lead.CountryID,
                                     CountryName=lead.CountryName,
                                     LanguageID=lead.LanguageID,
                                     LanguageName=lead.LanguageName,
                                     LeadFlowID=lead.LeadFlowID,
                                 }).ToList();

                return leadModelList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrLog = new ErrorLogHandling();
                ErrLog.SaveError("", "System", "LeadRepository/GetLimitedSeachLead", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Limited Seach Lead");
                throw ex;
            }
        }
        /// <summary>
        /// Normalises a filter value from the client. Any value containing "object" or "undefined"
        /// in any letter case becomes null, as do the exact values "," and "null". Otherwise one
        /// leading and one trailing comma are removed. For example, ",3,7," becomes "3,7", while
        /// ",," becomes the empty string rather than null.
        /// </summary>
        public string CorrectStringData(string leadOriginelected)
        {
            // The match is a substring search done on a lower-cased copy, so "Undefined" is caught
            // as well as "undefined".
            if (!string.IsNullOrEmpty(leadOriginelected) && leadOriginelected.ToLower().IndexOf("object") > -1)
            {
                leadOriginelected = null;
            }
            if (!string.IsNullOrEmpty(leadOriginelected) && leadOriginelected.ToLower().IndexOf("undefined") > -1)
            {
                leadOriginelected = null;
            }
            if (leadOriginelected == "," || leadOriginelected == "null")
            {
                leadOriginelected = null;
            }
            // The guard keeps the Substring calls from running on null or empty input.
            if(!string.IsNullOrEmpty(leadOriginelected))
            {
                // Only one comma is stripped at each end, so ",,5" becomes ",5".
                if(leadOriginelected.Substring(0, 1) == ",")
                {
                    leadOriginelected = leadOriginelected.Substring(1);
                }
                // This tests the string as it stands after the leading strip, so a two-character
                // ",," is reduced to "" here.
                if (leadOriginelected.Substring(leadOriginelected.Length - 1, 1) == ",")
                {
                    leadOriginelected = leadOriginelected.Remove(leadOriginelected.Length - 1);
                }
            }
            return leadOriginelected;
        }

        /// <summary>
        /// Sets a lead's status and update stamp from the model, saves the lead through the base
        /// repository's Update, and returns true. Failures are logged and rethrown rather than
        /// returned as false.
        /// </summary>
        public bool UpdateComaparbleLeadStatus(LeadModel leadModel)
        {
            try
            {
                // A LeadID with no matching lead gives null here, and the next assignment then
                // throws into the general catch.
                Lead lead = dataContext.Leads.FirstOrDefault(l => l.LeadID == leadModel.LeadID);
                lead.LeadID = leadModel.LeadID;
                lead.LeadStatus = leadModel.LeadStatus;
                lead.UpdatedUser = leadModel.UpdatedUser;
                // UpdatedAt takes the server's local time, not UTC.
                lead.UpdatedAt = DateTime.Now;
                Update(lead);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // On a validation failure, the logged text is built from the entity type, its
                // state and the failing properties with their messages, and the exception is then
                // rethrown.
                string errors = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errors = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                         validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errors = errors + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);

                    }

                }
                ErrorLogHandling ErrLog = new ErrorLogHandling();
                ErrLog.SaveError("", "System", "LeadRepository/UpdateComaparbleLeadStatus", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errors);
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Any other failure, including a missing lead, is logged with a fixed message and
                // rethrown.
                ErrorLogHandling ErrLog = new ErrorLogHandling();
                ErrLog.SaveError("", "System", "LeadRepository/UpdateComaparbleLeadStatus", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Comaparble Lead Status");
                throw ex;
            }
        }


        /// <summary>
        /// Returns true only when the status is final and not successful; a successful final status
        /// or any status that is not final gives false. A statusId with no Status row throws, and
        /// the catch logs and rethrows the exception.
        /// </summary>
        public bool LeadStatusIsFinalAndNotSuccesFulForComaprbleLead(int statusId)
        {
            try
            {
                Status status = dataContext.Status.Where(s => s.Id == statusId).FirstOrDefault();
                if (status.IsFinal)
                {
                    if (!status.IsSuccesful)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                ErrorLogHandling ErrLog = new ErrorLogHandling();
                ErrLog.SaveError("", "System", "LeadRepository/LeadStatusIsFinalAndNotSuccesFul", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Lead Status Is Final And Not SuccesFul");
                throw ex;
            }
        }


        /// <summary>
        /// Performs the same status update as UpdateComaparbleLeadStatus without reassigning
        /// LeadID. It sets LeadStatus, UpdatedAt in local time and UpdatedUser, then saves through
        /// Update and returns true. A missing lead throws, and all errors are logged and rethrown.
        /// </summary>
        public bool UpdateLeadForConformation(LeadModel leadModel)
        {
            try
            {
                Lead lead = dataContext.Leads.FirstOrDefault(l => l.LeadID == leadModel.LeadID);
                lead.LeadStatus = leadModel.LeadStatus;
                lead.UpdatedAt = DateTime.Now;
                lead.UpdatedUser = leadModel.UpdatedUser;
                Update(lead);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string errors = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errors = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                         validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errors = errors + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);

                    }

                }
                ErrorLogHandling ErrLog = new ErrorLogHandling();
                ErrLog.SaveError("", "System", "LeadRepository/UpdateLeadForConformation", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errors);
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrLog = new ErrorLogHandling();
                ErrLog.SaveError("", "System", "LeadRepository/UpdateLeadForConformation", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Lead For Conformation");
                throw ex;
            }
        }

        /// <summary>
        /// Looks up leads at a postal code and house number through the
        /// GetSearchPostalCodeByHouseNr procedure, and returns a subset of their fields ordered by
        /// LeadID.
        /// </summary>
        public IList<LeadModel> GetSearchPostalCodeInformationByPostalCode(string postalcode, string housenumber)
        {
            try
            {
                List<LeadModel> relationList = new List<LeadModel>();
                // The query runs through the SearchPostalCodeDatas set, so each result row must
                // map onto that entity type, and Entity Framework tracks the loaded rows in this
                // context by default.
                var relations = dataContext.SearchPostalCodeDatas.SqlQuery("dbo.GetSearchPostalCodeByHouseNr @p0, @p1",
                    postalcode, housenumber);

                // The OrderBy runs in memory on rows already read, because the raw query result is
                // enumerated rather than composed into SQL.
                relationList = (from lead in relations
                                select new LeadModel
                                {
                                    LeadID = lead.LeadID,
                                    LeadStatus = lead.LeadStatus,
                                    Firstname = lead.Firstname,
                                    Middlename = lead.Middlename,
                                    Lastname = lead.Lastname,
                                    Postalcode = lead.Postalcode,
                                    HouseNr = lead.HouseNr,
                                    RelationOrigin = lead.RelationOrigin,
                                    HouseNrExt = lead.HouseNrExt,
                                    Street = lead.Street,
                                    City = lead.City,
                                    Phone = lead.Phone,
                                    Mobile = lead.Mobile,
                                    Email = lead.Email,
                                    Name = lead.Name
                                }).OrderBy(l => l.LeadID).ToList();
                return relationList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrLog = new ErrorLogHandling();
                ErrLog.SaveError("", "System", "LeadRepository/GetSearchPostalCodeInformationByPostalCode", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Search Postal Code Information By Postal Code");
                throw ex;
            }
        }

        /// <summary>
        /// Searches relations by postal code and house number through GetSearchRelationByHouseNr.
        /// The names of the database and table to search are passed as the third and fourth
        /// parameters.
        /// </summary>
        public IList<LeadExternalEntityModel> GetSearchRelationInformationByPostalCode(string postalcode, string housenumber, string databasename, string tablename)
        {
            try
            {
                List<LeadExternalEntityModel> searchRelationList = new List<LeadExternalEntityModel>();
                // The result rows map onto LeadExternalEntityModel by column name, and the
                // arguments bind by position from @p0 to @p3.
                var relations = dataContext.Database.SqlQuery<LeadExternalEntityModel>(@"dbo.GetSearchRelationByHouseNr @p0, @p1,@p2,@p3",
                    postalcode, housenumber, databasename, tablename);

                // Results are sorted by Email in memory, and rows with a null email come first
                // under the default string ordering.
                searchRelationList = (from r in relations
                                      select new LeadExternalEntityModel
                                      {
                                          RelationID = r.RelationID,
                                          FirstName = r.FirstName,
                                          Address = r.Address,
                                          City = r.City,
                                          Phone = r.Phone,
                                          CountryRegionCode = r.CountryRegionCode,
                                          Zipcode = r.Zipcode,
                                          Email = r.Email,
                                          Street = r.Street,
                                          HouseNr = r.HouseNr,
                                          HouseNrExt = r.HouseNrExt
                                      }).OrderBy(l => l.Email).ToList();
                return searchRelationList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrLog = new ErrorLogHandling();
                ErrLog.SaveError("", "System", "LeadRepository/GetSearchRelationInformationByPostalCode", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Search Relation Information By Postal Code");
                throw ex;
            }
        }
#endregion NewLeads
    }
}
