/*
 * Adds lead-related data operations to the repository, all running through the shared dataContext.
 * One method runs a stored procedure that creates a relation from an external database table; its
 * procedure name can be overridden by an application setting. Another finds leads by postal code
 * and house number through a stored procedure, dropping the house number unless the LeadSettings
 * flag allows it. Others list the Leads table's column names and return the lowest-ID lead with
 * its status name. Most methods log failures through ErrorLogHandling and then rethrow them.
 */
#region Using Directives

using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Data.Entity.Infrastructure;
using CalvoVio.ErrorHanddling;
using System;
using System.Collections.Generic;
using System.Web;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
#endregion

namespace CalvoVio.Model.Repository {
  public partial class LeadRepository : BaseRepository<Lead, CalvoVioDBContext>, ILeadRepository {


    public void AddNewRelationFromExternalEntity(string relationID,string dataBaseName,string tableName)
    {
        try
        {
           // This default procedure name is kept whenever the setting below is missing or empty.
           string createNewRelationFromExternalEntity = "dbo.CreateNewRelationFromExternalEntity";
           ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
           // A failure while reading the setting is logged here and again by the outer catch, so
           // it produces two log entries.
           try
           {
               string newValueC = Convert.ToString(System.Web.Configuration.WebConfigurationManager.AppSettings["CreateNewRelationFromExternalEntity"]);
               if (string.IsNullOrEmpty(newValueC))
               {
                   objErrorLogHandling.SaveError("", "System"
                     , "LeadRepository/AddNewRelationFromExternalEntity", "null value is at CreateNewRelationFromExternalEntity in app.setting", "null value is at CreateNewRelationFromExternalEntity in app.setting", "Error generating at Add New Relation From ExternalEntity getting app key value.");

               }
               else
               {
                   // A non-empty setting replaces the default, so the procedure that runs is
                   // chosen by configuration.
                   createNewRelationFromExternalEntity = newValueC;
               }
           }
           catch (Exception valueMessage)
           {
               objErrorLogHandling.SaveError("", "System"
                   , "LeadRepository/AddNewRelationFromExternalEntity", "null value is at CreateNewRelationFromExternalEntity in app.setting", "null value is at CreateNewRelationFromExternalEntity in app.setting", "Error generating at Add New Relation From ExternalEntity getting app key value.");
               throw valueMessage;
           }

            // The three values bind positionally to @p0, @p1 and @p2, and any null is sent as an
            // empty string. The procedure name is joined into the command text because only values
            // can be parameters. FirstOrDefault is what runs the command.
            var newLeadFlowID = dataContext.Database.SqlQuery<int>("exec " + createNewRelationFromExternalEntity + " @p0,@p1,@p2", relationID ?? "", dataBaseName ?? "", tableName ?? "").FirstOrDefault();
        }
        catch (Exception valueMessage)
        {
            ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
            objErrorLogHandling.SaveError("", "System"
                     , "LeadRepository/AddNewRelationFromExternalEntity", valueMessage.StackTrace.ToString(), valueMessage.Message.ToString(), "Error generating at AddNewRelationFromExternalEntity");
            throw valueMessage;
        }
    }


    /// <summary>
    /// Method to get Lead(s) using SqlQuery by PostalCode and HouseNr
    /// </summary>
    public IList<LeadModel> GetLeadByPostalCodeAndHouseNrPopup(string postalcode, string housenr)
    {
        try
        {
            // The literal string "undefined" counts as no house number, so null is passed for it.
            if (housenr == "undefined")
            {
               housenr = null;
            }
            // At least one LeadSettings row is needed. With none, FirstOrDefault returns null, the
            // property access throws, and the catch below logs the error and rethrows it.
            var IncludeHouseNr = dataContext.LeadSettings.FirstOrDefault().IsIncludeHouseNr;
            if (IncludeHouseNr == false)
            {
                // With the flag off, only the postal code reaches the procedure, for example
                // ("1234AB", null) instead of ("1234AB", "12").
                housenr = null;
            }
          


            // Result columns map to LeadModel properties by name, and the query runs only when the
            // list below is enumerated.
            var result = dataContext.Database.SqlQuery<LeadModel>("dbo.GetLeadByPostalCodeAndHouseNrPopup @p0,@p1", postalcode, housenr);

            // The raw query result is enumerable, not queryable, so the copy and the LeadID sort
            // run in memory after all rows arrive. Name is taken as the procedure returns it.
            List<LeadModel> leads = result.Select(lead => new LeadModel
            {
                LeadID = lead.LeadID,
                LeadStatus = lead.LeadStatus,
                Firstname = lead.Firstname,
                Middlename = lead.Middlename,
                Lastname = lead.Lastname,
                Postalcode = lead.Postalcode,
                HouseNr = lead.HouseNr,
                HouseNrExt = lead.HouseNrExt,
                RelationOrigin = lead.RelationOrigin,
                Street = lead.Street,
                City = lead.City,
                Phone = lead.Phone,
                Mobile = lead.Mobile,
                Email = lead.Email,
                LeadFlowID = lead.LeadFlowID,
                Name = lead.Name,
                CreatedAt = lead.CreatedAt,
                CreatedUser = lead.CreatedUser,
                UpdatedAt = lead.UpdatedAt,
                UpdatedUser = lead.UpdatedUser
            }).OrderBy(l => l.LeadID).ToList();
            return leads;
        }
        catch (Exception valueMessage)
        {
            ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
            objErrorLogHandling.SaveError("", "System"
                     , "LeadRepository/GetLeadByPostalCodeAndHouseNr", valueMessage.StackTrace.ToString(), valueMessage.Message.ToString(), "Error generating at Get Lead By Postal Code And HouseNr");
            throw valueMessage;
        }
    }

    /// <summary>
    /// Method to get the column names of the Leads table using SqlQuery
    /// </summary>
    public List<string> GetleadColumns()
     {
            // OBJECT_ID resolves 'Leads' against the default schema and yields NULL if no such
            // table exists, giving an empty list. Errors here are not caught or logged.
            var leadcoulmns = dataContext.Database.SqlQuery<string>("SELECT name FROM sys.columns WHERE object_id = OBJECT_ID('Leads');").ToList();                       
            return leadcoulmns;
        }


    public LeadModel GetLeadFirstRow()
    {
        try
        {
            // Entity Framework turns the whole chain into one SQL query that takes the lead with
            // the smallest LeadID. Name comes from a correlated lookup of Status by LeadStatus and
            // is null when no status matches.
            LeadModel firstLead = dataContext.Leads.OrderBy(lead => lead.LeadID).Select(lead => new LeadModel
            {
                LeadID = lead.LeadID,
                LeadStatus = lead.LeadStatus,
                Firstname = lead.Firstname,
                Middlename = lead.Middlename,
                Lastname = lead.Lastname,
                Postalcode = lead.Postalcode,
                HouseNr = lead.HouseNr,
                HouseNrExt = lead.HouseNrExt,
                RelationOrigin = lead.RelationOrigin,
                Street = lead.Street,
                City = lead.City,
                Phone = lead.Phone,
                Mobile = lead.Mobile,
                Email = lead.Email,
                LeadFlowID = lead.LeadFlowID,
                Name = dataContext.Status.Where(s => s.Id == lead.LeadStatus).Select(s => s.Name).FirstOrDefault(),
                CreatedAt = lead.CreatedAt,
                CreatedUser = lead.CreatedUser,
                UpdatedAt = lead.UpdatedAt,
                UpdatedUser = lead.UpdatedUser
            }).FirstOrDefault();
            // This is null when the Leads table has no rows.
            return firstLead;
        }
        catch (Exception valueMessage)
        {
            ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
            objErrorLogHandling.SaveError("", "System"
                     , "LeadRepository/GetLeadFirstRow", valueMessage.StackTrace.ToString(), valueMessage.Message.ToString(), "Error generating at Get Lead First Row");
            throw valueMessage;
        }
    }

  }
}
