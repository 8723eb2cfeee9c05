/*
 * Looks up lead sources by URL, marks a lead as a flex-button lead, and runs the paged lead search
 * stored procedure against the repository's data context. The URL lookup projects one matching
 * lead source row into a model. The update loads a lead by id, flags it, stamps it and passes it
 * to the base repository's Update. The search normalises the raw search text before passing it,
 * with paging and sort options, to dbo.GetSearchLeads. Each method logs any exception through
 * ErrorLogHandling under its own location tag and then rethrows it, so callers still see the
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using System.Data.Entity;
using System.Data.Entity.Validation;
using CalvoVio.Model.Helper;

/// <summary>
/// Contains all operations related to Lead
/// </summary>
namespace CalvoVio.Model.Repository
{
    #region LeadRepository Class

    public partial class LeadRepository : BaseRepository<Lead, CalvoVioDBContext>, Interface.ILeadRepository
    {

        /// <summary>
        /// Returns the first lead source whose SourceURL equals sourceURL exactly, or null when
        /// none matches.
        /// </summary>
        public LeadSourceModel getLeadSourcesBySourceURL(string sourceURL)
        {
            try
            {
                // The Select runs inside the LINQ to Entities query, so only the listed columns
                // are read and no tracked LeadSource entity is returned.
                var res = dataContext.LeadSources.Where(leadSource => leadSource.SourceURL == sourceURL)
                    .Select(leadSource => new LeadSourceModel
                    {
                        LeadSourceChannelID = leadSource.LeadSourceChannelID,
                        LeadSourceOriginID = leadSource.LeadSourceOriginID,
                        LeadSourceActionID = leadSource.LeadSourceActionID,
                        LeadFlowID = leadSource.LeadFlowID,

                        CreatedAt = leadSource.CreatedAt,
                        CreatedUser = leadSource.CreatedUser,
                        UpdatedAt = leadSource.UpdatedAt,
                        UpdatedUser = leadSource.UpdatedUser,
                        LeadSourceID = leadSource.LeadSourceID
                    })
                    .FirstOrDefault();
                return res;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                // The error is logged before the rethrow, so the log entry exists even if the
                // caller swallows the exception.
                error.SaveError("", "System", "LeadRepository/getLeadSourcesBySourceURL", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at get LeadSources By SourceURL");
                throw ex;
            }
        }
        /// <summary>
        /// Sets IsFlexButton on the lead with the given id and stamps the update time and user. The
        /// only return value is true; any failure is logged and rethrown instead of producing
        /// false.
        /// </summary>
        public bool UpdateFlexButtonUrlLead(int id)
        {
            try
            {
                // Loads the tracked entity, so the changes below are made on the instance the
                // context already holds.
                var record = dataContext.Leads.FirstOrDefault(lead => lead.LeadID == id);

                record.LeadID = id;
                record.IsFlexButton = true;

                record.LeadFlowID = record.LeadFlowID;
                // UpdatedAt uses local server time, and UpdatedUser comes from the current
                // session's user id.
                record.UpdatedAt = DateTime.Now;
                record.UpdatedUser = SessionHelper.UserID;

                // The actual persistence is delegated to the base repository's Update.
                Update(record);
                return true;
            }

            catch (DbEntityValidationException e)
            {
                string s = string.Empty;
                // Builds a readable text of Entity Framework validation failures. For one entity
                // with two invalid properties, s becomes the header line followed by two "-
                // Property" lines, one per error.
                foreach (var eve in e.EntityValidationErrors)
                {
                    // s is reassigned here for each entity, so the logged text holds the header
                    // and property errors of the last entity listed.
                    s = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        s = s + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling error = new ErrorLogHandling();
                // The formatted validation text goes into the log's description field in place of
                // a fixed message.
                error.SaveError("", "System", "LeadRepository/UpdateFlexButtonUrlLead;", e.StackTrace.ToString(), e.Message.ToString(), s);
                throw e;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "LeadRepository/UpdateFlexButtonUrlLead", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateFlexButtonUrlLead");
                throw ex;
            }
        }

        #region Search
        /// <summary>
        /// GetSearchResultForLead
        /// </summary>
        public IList<LeadModel> GetSearchResultForLead(string searchString, int pageNo, int pageSizeCount, bool sortOrder, string sortName)
        {
            try
            {
                // 1 marks a wildcard search and 0 a plain search. The flag stays 1 when there is
                // no search text.
                int IsWildcardsearch = 1;

                // The literal text "null" is treated the same as a missing search string.
                if (searchString != "null" && !string.IsNullOrEmpty(searchString))
                {
                    var wildcard = searchString.Substring(0, 1);
                    // A leading "#" selects wildcard mode and is stripped. For example, "#john
                    // doe" becomes "john doe" with the flag 1, while "john" keeps its text with
                    // the flag 0.
                    if (wildcard == "#" || wildcard == "#")
                    {
                        IsWildcardsearch = 1;
                        searchString = searchString.Substring(1);
                    }
                    else
                    {
                        IsWildcardsearch = 0;
                    }
                }
                else
                {
                    searchString = null;
                }

                // Catches a search string that was only "#": stripping it leaves an empty string,
                // which is turned into null here while the flag stays 1.
                if (string.IsNullOrEmpty(searchString) || searchString == "null")
                {
                    searchString = null;
                }
                if (searchString != null && IsWildcardsearch == 1)
                {
                    // In wildcard mode, spaces and the listed punctuation are turned into commas,
                    // so "john doe" is sent as "john,doe". The procedure is therefore given
                    // comma-separated terms.
                    searchString = searchString.Replace(' ',',')
                                               .Replace(',',',')
                                               .Replace('.',',')
                                               .Replace('<',',')
                                               .Replace('>',',')
                                               .Replace('|',',')
                                               .Replace('(',',')
                                               .Replace(')',',')
                                               .Replace('{',',')
                                               .Replace('}',',')
                                               .Replace('[',',')
                                               .Replace(']',',')
                                               .Replace('@',',')
                                               .Replace('$',',')
                                               .Replace('%',',')
                                               .Replace('&',',')
                                               .Replace(';',',')
                                               .Replace(':',',')
                                               .Replace('?',',')
                                               .Replace('/',',')
                                               .Replace('"',',');
                }  

                List<LeadModel> leadList = new List<LeadModel>();

                // The parameters are bound by position to @p0 through @p5. Their order must match
                // the procedure's parameter order: search text, page number, page size, sort
                // order, sort name, wildcard flag.
                var result = dataContext.Database.SqlQuery<LeadModel>("dbo.GetSearchLeads @p0,@p1,@p2,@p3,@p4,@p5", searchString, pageNo, pageSizeCount, sortOrder, sortName, IsWildcardsearch);

                // SqlQuery is deferred: the procedure actually runs when ToList enumerates the
                // result. Each row is copied field by field into a new LeadModel, including the
                // count column returned by the procedure.
                leadList = result.Select(lead => new LeadModel()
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
                      count = lead.count,
                      CampaignID = lead.CampaignID,
                      LeadFlowID = lead.LeadFlowID
                  }).Distinct().ToList();
                return leadList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                // The search failure is logged with its own location tag before being rethrown to
                // the caller.
                error.SaveError("", "System", "LeadRepository/GetSearchResultForLead", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetSearchResultForLead");
                throw ex;
            }

        }
        #endregion
    }

    #endregion
}
