/*
 * Lead-repository queries by postal code and lead ID, plus an update that copies relation data
 * onto a stored lead. Each method runs its work through the shared dataContext inside a try block.
 * Each catch logs the exception's stack trace and message with ErrorLogHandling.SaveError, tagged
 * with the method's path, then rethrows it to the caller. The update also reads two app settings
 * and passes them, with the new relation ID, to AddNewRelationFromExternalEntity.
 */
using System;
using CalvoVio.Model.DTO;
using CalvoVio.DAL.Entity;
using System.Linq;
using CalvoVio.Model.Repository.Interface;
using System.Collections.Generic;
using CalvoVio.Helper;
using System.Transactions;
using CalvoVio.DAL;
using System.Configuration;
using System.Security.Cryptography;
using CalvoVio.ErrorHanddling;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Validation;

namespace CalvoVio.Model.Repository
{
    public partial class LeadRepository : BaseRepository<Lead, CalvoVioDBContext>, ILeadRepository
    {
        public IList<SystemPostalCodeModel> GetLeadByPostalCodeAndHouseNr(string postalcode, int housenr)
        {
            List<SystemPostalCodeModel> systemDefaultLookUp;
            try
            {
                // Both range bounds are inclusive, so a row covering house numbers 10 to 20
                // matches housenr 10, 15 or 20 but not 21. No match gives an empty list, not null.
                // Every returned row has the same PostalCode, so the OrderBy does not set an order
                // among them.
                systemDefaultLookUp = dataContext.SystemPostalCodes.Where(lead =>
                                                    lead.PostalCode == postalcode &&
                                                    lead.PostalCodeHouseNrFrom <= housenr &&
                                                    lead.PostalCodeHouseNrTo >= housenr).Select(lead => new SystemPostalCodeModel()
                                                    {
                                                        PostalCode = lead.PostalCode,
                                                        PostalCodeHouseNrTo = lead.PostalCodeHouseNrTo,
                                                        PostalCodeHouseNrFrom = lead.PostalCodeHouseNrFrom,
                                                        PostalCodeStreet = lead.PostalCodeStreet,
                                                        PostalCodeCity = lead.PostalCodeCity,
                                                        PostalCodeType = lead.PostalCodeType,
                                                    }).OrderBy(l => l.PostalCode).ToList();

                return systemDefaultLookUp;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                // The first two arguments are fixed values, and the last one is a fixed
                // description of where the error happened.
                objError.SaveError("", "System", "LeadRepository/GetLeadByPostalCodeAndHouseNr", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Lead By Postal Code And HouseNr");
                throw ex;
            }
        }

        public LeadModel GetLeadEmailByLeadsID(int leadsId)
        {
            LeadModel leadModel;
            try
            {
                // Only LeadID and Email are filled in the returned model. If no lead has this ID,
                // FirstOrDefault yields null and the method returns null.
                leadModel = dataContext.Leads.Where(lead => lead.LeadID == leadsId).Select(lead => new LeadModel()
                                                    {
                                                        LeadID = lead.LeadID,
                                                        Email = lead.Email,
                                                    }).FirstOrDefault();

                return leadModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "LeadRepository/GetLeadEmailByLeadsID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Lead Email By Leads ID");
                throw ex;
            }
        }

        public bool UpdateLeadExternalEntity(LeadModel leadModel)
        {
            try
            {
                // Both settings are read before any lead is touched. AppSettings.Get returns null
                // for a missing key, and that null is passed on unchanged.
                string externalEntityDBName = ConfigurationManager.AppSettings.Get("externalEntities.dbName");
                string externalEntityTableName = ConfigurationManager.AppSettings.Get("externalEntities.tableOrViewName");

                // If no lead matches, lead is null and the next assignment throws. The general
                // catch below then logs that exception and rethrows it.
                var lead = dataContext.Leads.FirstOrDefault(lead2 => lead2.LeadID == leadModel.LeadID);
                lead.LeadID = leadModel.LeadID;
                lead.Relation = leadModel.Relation;
                lead.RelationID = leadModel.RelationID;
                // UpdatedAt uses the server's local time, not UTC.
                lead.UpdatedAt = DateTime.Now;
                lead.UpdatedUser = leadModel.UpdatedUser;
                // Update comes from BaseRepository and is called before the external relation
                // step. That step uses leadModel.RelationID, the same value just assigned to the
                // lead.
                Update(lead);

                AddNewRelationFromExternalEntity(leadModel.RelationID, externalEntityDBName, externalEntityTableName);

                // The method returns true only when both steps finish; any exception propagates
                // instead of returning false.
                return true;
            }
            catch (DbEntityValidationException e)
            {
                string strValidateMessage = string.Empty;
                // Each entity's header line is followed by one line per failing property, giving
                // the property name and its message.
                foreach (var eve in e.EntityValidationErrors)
                {
                    strValidateMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    (eve.Entry.Entity).GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        strValidateMessage = strValidateMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objError = new ErrorLogHandling();
                // The detailed validation text goes in the description argument, where the general
                // catch logs a fixed string.
                objError.SaveError("", "System", "LeadRepository/UpdateLeadExternalEntity", e.StackTrace.ToString(), e.Message.ToString(), strValidateMessage);
                throw e;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "LeadRepository/UpdateLeadExternalEntity", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update_FlexChartSetting Lead External Entity");
                throw ex;
            }
        }
    }
}
