/*
 * Reads leads and converts between leads and relations through the repository's shared
 * dataContext. One method lists the leads for a postal code, each with its status name. Another
 * checks whether a status is both final and successful. Two more run stored procedures that create
 * a lead from an external relation or a relation from a lead, returning the new id. The two
 * procedure names come from application settings and fall back to a built-in default, with a log
 * entry, when a setting is empty. Exceptions caught in each method are logged through
 * ErrorLogHandling and rethrown.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Web.Configuration;

namespace CalvoVio.Model.Repository
{
    public partial class LeadRepository : BaseRepository<Lead, CalvoVioDBContext>, ILeadRepository
    {
        public IList<LeadModel> GetLeadInformationByPostalCode(string postalcode)
        {
            List<LeadModel> lstLeadModel;
            ErrorLogHandling custErrorlog;
            try
            {
                // The postal code must match exactly, and a null LeadStatus maps to 0. The status
                // name comes from a correlated subquery, so a lead whose status matches no Status
                // row gets a null Name. Results are sorted by LeadID ascending, and the list is
                // empty when no lead matches.
                lstLeadModel = dataContext.Leads.Where(lead => lead.Postalcode == postalcode)
                    .Select(lead => new LeadModel
                    {
                        LeadID = lead.LeadID,
                        LeadStatus = lead.LeadStatus == null ? 0 : lead.LeadStatus,
                        Firstname = lead.Firstname,
                        Middlename = lead.Middlename,
                        Lastname = lead.Lastname,
                        Postalcode = lead.Postalcode,
                        RelationOrigin = lead.RelationOrigin,
                        HouseNr = lead.HouseNr,
                        HouseNrExt = lead.HouseNrExt,
                        Street = lead.Street,
                        City = lead.City,
                        Phone = lead.Phone,
                        Mobile = lead.Mobile,
                        Email = lead.Email,
                        Name = dataContext.Status.Where(s => s.Id == lead.LeadStatus).Select(s => s.Name).FirstOrDefault()
                    }).OrderBy(l => l.LeadID).ToList();
            }
            catch (Exception ex)
            {
                custErrorlog = new ErrorLogHandling();
                custErrorlog.SaveError("", "System", "LeadRepository/GetLeadInformationByPostalCode", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Lead Information By Postal Code");
                // The error is rethrown after logging, so callers still see the failure.
                throw ex;
            }
            return lstLeadModel;
        }

        public int AddNewLeadFromRelation(string relationID, string dataBaseName, string tableName, int userID)
        {
            ErrorLogHandling custErrorlog = new ErrorLogHandling();
            try
            {
                // This default stays in use when the setting is missing. Convert.ToString of a
                // missing key gives an empty string, so the else branch logs an entry and
                // execution continues with this name.
                string store = "dbo.CreateNewLeadFromExternalEntity";
                try
                {
                    string storeValue = Convert.ToString(WebConfigurationManager.AppSettings["CreateNewLeadFromExternalEntity"]);

                    if (!string.IsNullOrEmpty(storeValue))
                        store = storeValue;
                    else
                        custErrorlog.SaveError("", "System", "LeadRepository/AddNewLeadFromRelation", "null value is at CreateNewLeadFromExternalEntity in app.setting", "null value is at CreateNewLeadFromExternalEntity in app.setting", "Error generating at Create New Lead From External Entity getting app key value.");
                }
                catch (Exception ex)
                {
                    custErrorlog.SaveError("", "System", "LeadRepository/AddNewLeadFromRelation", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Create New Lead From External Entity getting app key value.");
                    throw ex;
                }

                // The four arguments bind in order to the placeholders {0} to {3}. The first
                // column of the first row is read as a decimal and cast to int, which drops any
                // fraction. If no row comes back, FirstOrDefault yields 0 and the method returns
                // 0.
                decimal leadId = dataContext.Database.SqlQuery<decimal>("exec " + store + " {0},{1},{2},{3}", relationID, dataBaseName, tableName, userID).FirstOrDefault();
                return (int)leadId;
            }
            catch (Exception ex)
            {
                // This outer catch also receives the exception rethrown by the inner settings
                // catch, so a settings failure is logged twice before it propagates.
                custErrorlog.SaveError("", "System", "LeadRepository/AddNewLeadFromRelation", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Create New Lead From External Entity getting app key value.");
                throw ex;
            }
        }

        public bool LeadStatusIsFinal(int statusId)
        {
            Status leadStatus;
            ErrorLogHandling custErrorlog;
            try
            {
                // The method returns true only when the matching status has both IsFinal and
                // IsSuccesful set. For example, a final but unsuccessful status gives false.
                leadStatus = dataContext.Status.Where(s => s.Id == statusId).FirstOrDefault();
                return leadStatus.IsFinal && leadStatus.IsSuccesful;
            }
            catch (Exception ex)
            {
                custErrorlog = new ErrorLogHandling();
                custErrorlog.SaveError("", "System", "LeadRepository/LeadStatusIsFinal", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Lead Status Is Final");
                throw ex;
            }
        }


        public int AddNewRelationFromLead(string relationPrefix, string RangeFrom, string RangeTo, int leadID, int userID, bool isRelation)
        {
            string store = "dbo.CreateNewRelationFromLeads";
            ErrorLogHandling custErrorlog = new ErrorLogHandling();
            try
            {
                string storeValue = Convert.ToString(WebConfigurationManager.AppSettings["CreateNewRelationFromLeads"]);

                if (!string.IsNullOrEmpty(storeValue))
                    store = storeValue;
                else
                    custErrorlog.SaveError("", "System", "LeadRepository/AddNewRelationFromLead", "null value is at CreateNewRelationFromLeads in app.setting", "null value is at CreateNewRelationFromLeads in app.setting", "Error generating at Add New Relation From Lead getting app key value.");
            }
            catch (Exception ex)
            {
                // This logs the fixed missing-setting text rather than the exception's message and
                // stack trace.
                custErrorlog.SaveError("", "System", "LeadRepository/AddNewRelationFromLead", "null value is at CreateNewRelationFromLeads in app.setting", "null value is at CreateNewRelationFromLeads in app.setting", "Error generating at Add New Relation From Lead getting app key value.");
                throw ex;
            }

            // This call sits outside the try block, so failures from the procedure propagate
            // without a log entry here. The six arguments bind in order to {0} to {5}, and an
            // empty result returns 0.
            decimal relationId = dataContext.Database.SqlQuery<decimal>("exec " + store + " {0},{1},{2},{3},{4},{5}", relationPrefix, RangeFrom, RangeTo, leadID, userID, isRelation).FirstOrDefault();
            return (int)relationId;
        }

    }
}
