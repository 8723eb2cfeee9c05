/*
 * Reads lead-import records and finds existing leads that resemble one. GetLeadImportData looks up
 * a single LeadImports row by its ID and copies it into a LeadImportModel.
 * GetLeadByPostalCodeAndEmailAddress reads the first LeadSettings row to pick a comparison mode
 * code. It then runs the GetAllComaparableLead stored procedure with that code and the lead's
 * values, and maps the returned rows to LeadModel objects. Both methods log any exception through
 * ErrorLogHandling and then rethrow it.
 */
#region Using
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.Linq;
using CalvoVio.ErrorHanddling;
#endregion

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Both queries run against the dataContext inherited from BaseRepository, which is typed here
    /// to LeadImport and CalvoVioDBContext; callers reach this class through ILeadImportRepository.
    /// </summary>
    public class LeadImportRrepository : BaseRepository<LeadImport, DAL.CalvoVioDBContext>,ILeadImportRepository
    {
        #region Get Lead Import By Data through Lead Import

        /// <summary>
        /// Get Lead Import By 
        /// </summary>
        /// <param name="leadImportId"></param>
        /// <returns></returns>
        public LeadImportModel GetLeadImportData(decimal leadImportId)
        {
            LeadImportModel leadImportModel;
            ErrorLogHandling errorlog;
            try
            {
                // FirstOrDefault yields null when no row has the given LeadImportID, and that null
                // is returned to the caller unchanged.
                leadImportModel =
                     (from leadimport in dataContext.LeadImports
                      where leadimport.LeadImportID == leadImportId
                      select new LeadImportModel
                      {
                          LeadImportID = leadimport.LeadImportID,
                          DataID = leadimport.DataID,
                          Firstname = leadimport.Firstname,
                          Middlename = leadimport.Middlename,
                          Lastname = leadimport.Lastname,
                          PostalCode = leadimport.PostalCode,
                          HouseNr = leadimport.HouseNr,
                          HouseNrExt = leadimport.HouseNrExt,
                          Street = leadimport.Street,
                          City = leadimport.City,
                          Phone = leadimport.Phone,
                          Email = leadimport.Email,
                          RelationID = leadimport.RelationID,
                          FormID = leadimport.FormID,
                          DataSource = leadimport.DataSource,
                          Date = leadimport.Date,
                          Time = leadimport.Time,
                          OriginalFrom = leadimport.OriginalFrom,
                          OriginalTo = leadimport.OriginalTo,
                          OriginalSubject = leadimport.OriginalSubject,
                          From = leadimport.From,
                          To = leadimport.To,
                          Subject = leadimport.Subject,
                          Comments = leadimport.Comments,
                          GoogleKeywords = leadimport.GoogleKeywords,
                          SendForm = leadimport.SendForm,
                          Questions = leadimport.Questions,
                          HTMLBody = leadimport.HTMLBody,
                          Imported = leadimport.Imported,
                          ExternalID = leadimport.ExternalID,
                          OpportunityID = leadimport.OpportunityID,
                          TextBody = leadimport.TextBody,
                          CampaignID = leadimport.CampaignID,
                          ImportXML = leadimport.ImportXML,
                          LanguageID = leadimport.LanguageID,
                          CountryID = leadimport.CountryID

                      }).FirstOrDefault();

                return leadImportModel;
            }
            catch (Exception ex)
            {
                errorlog = new ErrorLogHandling();
                // The method path, stack trace and message are recorded before the exception
                // propagates, so a failed lookup is both logged and still reported to the caller.
                errorlog.SaveError("", "System", "LeadImportRrepository/GetLeadImportData", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Lead Import Data");
                throw ex;
            }
        }

        #endregion

        #region Get Lead By Postal Code And EmailAddress

        /// <summary>
        /// Get Lead By Postal Code And EmailAddress
        /// </summary>
        /// <returns></returns>
        public IList<LeadModel> GetLeadByPostalCodeAndEmailAddress(string postalcode, string emaildress, int leadid, string housenumber)
        {
            LeadSetting leadsetting;
            ErrorLogHandling errorlog;
            // Stays null if the settings row has none of the four flags set, and in that case null
            // is what gets passed as the stored procedure's first argument.
            string comparableSettingOption = null;
            try
            {
                //Get Comparable Setting
                leadsetting = dataContext.LeadSettings.FirstOrDefault();

                // Only the first LeadSettings row is read, and if the table is empty leadsetting
                // is null, so this line throws and the catch below logs and rethrows. The checks
                // run in a fixed order and the first true flag wins: with both IsPostalCodeFilter
                // and IsPostalCodeAndHouseNumber true, the code is IPCF.
                if (leadsetting.IsPostalCodeFilter == true)
                    comparableSettingOption = "IPCF";
                else if (leadsetting.IsPostalCodeAndHouseNumber == true)
                    comparableSettingOption = "IPCAHN";
                else if (leadsetting.IsPostalCodeAndHouseNumberAndEmailAddress == true)
                    comparableSettingOption = "IPCAHNAE";
                else if (leadsetting.IsPostalCodeAndHouseNumberOrEmailAddress == true)
                    comparableSettingOption = "IPCAHNOE";

                // The arguments bind by position to @p0 through @p4 in this order: mode code,
                // leadid, postalcode, emaildress, housenumber. Reordering either list therefore
                // changes what the procedure receives. Each returned row is mapped in memory to a
                // LeadModel, and a null LeadStatus becomes 0. The first ToList loads every row
                // before OrderBy, so the sort by LeadID happens in memory rather than in SQL.
                var query = dataContext.GetAllComaparableLeads.SqlQuery("GetAllComaparableLead @p0,@p1,@p2,@p3,@p4", comparableSettingOption, leadid, postalcode, emaildress, housenumber)
                                .Select(lead => new LeadModel
                                {
                                    LeadID = lead.LeadID,
                                    LeadStatus = lead.LeadStatus == null ? 0 : lead.LeadStatus,// For default value 0 if null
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
                                    Name = lead.Name,
                                    LeadSourceChannelID = lead.LeadSourceChannelID

                                }).ToList().OrderBy(i => i.LeadID);

                // Turns the ascending-by-LeadID sequence into a new list; if the procedure returns
                // no rows, the result is an empty list, not null.
                return query.ToList();
            }
            catch (Exception ex)
            {
                errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "LeadImportRrepository/GetLeadByPostalCodeAndEmailAddress", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Lead By Postal Code And Email Address");
                throw ex;
            }
        }

        #endregion

    }
}
