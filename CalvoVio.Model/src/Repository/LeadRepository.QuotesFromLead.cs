/*
 * Reads and writes lead data for the lead repository. Three reads project rows from dataContext
 * into LeadModel or QuoteModel and return null when nothing matches: a lead joined to its
 * relation, the first quote found for a lead, and a lead's name, email and address fields. The
 * fourth method creates quotes for a lead by running a stored procedure whose name can be set in
 * app settings. Any exception these methods catch is logged through ErrorLogHandling with a tag
 * naming the method, then rethrown. The relation lookup first calls
 * AddNewRelationFromExternalEntity with database and view names read from app settings, before its
 * join runs.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Configuration;
using System.Data.Entity;
using System.Linq;
using System.Data.Entity.SqlServer;
using System.Web.Configuration;
using System.Data.SqlClient;
using CalvoVio.Helper;
using System.Web;
using CalvoVio.Model.Common;

namespace CalvoVio.Model.Repository
{
    public partial class LeadRepository : BaseRepository<Lead, CalvoVioDBContext>, ILeadRepository
    {

        public LeadModel GetLeadRelationAndQuotesDetailsByLeadID(int leadId)
        {
                       
            try
            {
                // If no lead has this ID, FirstOrDefault yields null and leadEntity.RelationID
                // throws; the catch below logs that and rethrows it.
                var leadEntity = dataContext.Leads.FirstOrDefault(l => l.LeadID == leadId);
                // A missing key gives null, which is passed on unchanged.
                string dbName = ConfigurationManager.AppSettings.Get("externalEntities.dbName");
                string viewName= ConfigurationManager.AppSettings.Get("externalEntities.tableOrViewName");
                AddNewRelationFromExternalEntity(leadEntity.RelationID, dbName,viewName);

                // Inner join on lead.RelationID against relation.ExternalReference rather than a
                // primary key, so a lead without a matching relation produces no row and the
                // method returns null.
                var result = from lead in dataContext.Leads
                             join relation in dataContext.Relations on lead.RelationID equals relation.ExternalReference
                             where lead.LeadID == leadId
                             select new { lead = lead, relation = relation };

                // Relation is taken from the lead row, while RelationID and RelationName come from
                // the joined relation; when several relations share one external reference,
                // FirstOrDefault keeps whichever the database returns first.
                var leadRelation = result.Select(h => new LeadModel() { LeadID = h.lead.LeadID, Relation = h.lead.Relation,RelationID = h.relation.ExternalReference,RelationName=h.relation.RelationName, RelationOrigin = h.lead.RelationOrigin, Email = h.lead.Email, IsAppointment = h.lead.IsAppointment, IsConfirmation = h.lead.IsConfirmation, IsAppointmentSpecification = h.lead.IsAppointmentSpecification }).FirstOrDefault();
                return leadRelation;

               
            }
            catch (Exception ex)
            {

                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "LeadRepository/GetLeadRelationAndQuotesDetailsByLeadID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Lead Relation And Quotes Details By Lead ID");

                // The trace is logged before this point, because throw ex makes the trace callers
                // see start here.
                throw ex;

            }

      
        }


        public QuoteModel GetQuoteDetailByLeadId(int leadId)
        {
            try
            {
                // No ordering is applied, so if a lead has several quotes, the one returned is up
                // to the database; null when it has none.
                var quotdetail = dataContext.Quotes.Where(q => q.LeadID == leadId).Select(q => new QuoteModel()
                {
                    QuoteID = q.QuoteID,
                    LeadID = q.LeadID,
                    ExternalReference=q.ExternalReference,
                    Date = q.Date,
                    IsSourceRecordResponseCode = q.IsSourceRecordResponseCode

                }).FirstOrDefault();

                return quotdetail;

            }
            catch (Exception ex)
            {

                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "LeadRepository/GetQuoteDetailByLeadId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Quote by lead id");

                throw ex;

            }

        }

        public int AddNewQuotesFromLead(string quotesPrefix,string RangeFrom, string RangeTo,int leadID, int userID,bool isquote,bool IsRosponceCode)
        {
            // Default procedure name, kept whenever the app setting is empty or missing.
            string CreateNewQuotesFromLeads = "dbo.CreateNewQuotesFromLeads";
            ErrorLogHandling err = new ErrorLogHandling();
            try
            {
                var appkeyvalue = Convert.ToString(WebConfigurationManager.AppSettings["CreateNewQuotesFromLeads"]);
                // An empty setting is logged, not treated as fatal, and execution goes on with the
                // default name.
                if (string.IsNullOrEmpty(appkeyvalue))
                {
                     err.SaveError("", "System", "LeadRepository/AddNewQuotesFromLead", "null value is at CreateNewQuotesFromLeads in app.setting", "null value is at CreateNewQuotesFromLeads in app.setting", "Error generating at Create New Quotes From Leads getting app key value.");
                   
                }
                else
                {
                    CreateNewQuotesFromLeads = appkeyvalue;
                }
            }
            catch (Exception ex)
            {
                err.SaveError("", "System", "LeadRepository/AddNewQuotesFromLead", "null value is at CreateNewQuotesFromLeads in app.setting", "null value is at CreateNewQuotesFromLeads in app.setting", "Error generating at Create New Quotes From Leads getting app key value.");
               
                throw ex;
            }

            // The procedure name is put straight into the SQL text, while the values travel as
            // parameters; the exec list is positional, so its order must match the procedure's
            // parameter order.
            string query = $"exec {CreateNewQuotesFromLeads} @quotesPrefix, @RangeFrom, @RangeTo, @IsRosponceCode, @leadID, @userID, @isquote";


            // Null strings become empty so each parameter carries a value; the booleans and leadID
            // are sent as text such as "True". The first int of the result is returned, or 0 when
            // there are no rows.
            var output = dataContext.Database.SqlQuery<int>(query,
                new SqlParameter("@quotesPrefix", quotesPrefix ?? string.Empty),
                new SqlParameter("@RangeFrom", RangeFrom ?? string.Empty),
                new SqlParameter("@RangeTo", RangeTo ?? string.Empty),
                new SqlParameter("@IsRosponceCode", IsRosponceCode.ToString()),
                new SqlParameter("@leadID", leadID.ToString()),
                new SqlParameter("@userID", userID),
                new SqlParameter("@isquote", isquote.ToString())).FirstOrDefault();
            return output;
        }


        public LeadModel GetLeadAppointmentByLeadsID(int leadsId)
        {
           
           
            try
            {
                var emailTempteRepo = new EmailTemplateRepository();
                {
                    // Only contact and address fields are filled; relation and appointment flags
                    // are left at their defaults.
                    var leadRelation = dataContext.Leads.Where(lead => lead.LeadID == leadsId).Select(lead => new LeadModel()
                    {
                        LeadID = lead.LeadID,
                        Email = lead.Email,
                        Firstname = lead.Firstname,
                        Lastname = lead.Lastname,
                        RelationOrigin = lead.RelationOrigin,
                        City = lead.City,
                        Street = lead.Street,
                        HouseNr = lead.HouseNr
                    }).FirstOrDefault();
                    return leadRelation;
                }
                

            }
            catch (Exception ex)
            {

                ErrorLogHandling err = new ErrorLogHandling();
                // Logged under the tag GetLeadEmailByLeadsID, so search the error log by that
                // name, not by this method's name.
                err.SaveError("", "System", "LeadRepository/GetLeadEmailByLeadsID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Lead Email By Leads ID");
                throw ex;

            }

        }

       

       
    }
}
