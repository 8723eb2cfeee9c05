/*
 * Reads and writes policy configuration rows, translating between the PolicyConfiguration entity
 * and the PolicyConfigurationModel handed to callers. The two read methods query dataContext and
 * project each row into a new model. Add, update and delete build or load an entity and pass it to
 * the inherited AddNew, Update or Delete helpers. The creating user on add and the updating user
 * on update come from SessionHelper.UserID, with the matching timestamp from DateTime.Now. Each
 * method wraps its work in the same pattern: it logs any exception through
 * ErrorLogHandling.SaveError and then rethrows it, so callers still see the failure.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Entity access goes through the inherited base. Reads and the update lookup query dataContext
    /// directly, while the AddNew, Update, Delete and GetBy helpers handle the insert, update,
    /// delete and delete lookup.
    /// </summary>
    public class PolicyConfigurationRepository : BaseRepository<PolicyConfiguration, CalvoVioDBContext>, IPolicyConfigurationRepository
    {
        /// <summary>
        /// Get all Policy Configuration data from DB
        /// </summary>
        /// <returns>List of Policy Configuration model</returns>
        public IList<PolicyConfigurationModel> GetAllPolicyConfiguration()
        {
            List<PolicyConfigurationModel> lstPolicyConfigurationData;
            //Error handling
            ErrorLogHandling objErrorLogHandling;

            try
            {
                // No filter is applied, so every row comes back whatever its StatusID, and an
                // empty table gives an empty list rather than null. ToList enumerates inside the
                // try, so a read failure is caught and logged below instead of surfacing later in
                // the caller. This field list must stay in step with the one in the lookup by ID;
                // a property left out of either initializer keeps its default in the returned
                // model.
                lstPolicyConfigurationData = dataContext.PolicyConfigurations
                                             .Select(policyConfig => new PolicyConfigurationModel()
                                             {
                                                 PolicyConfigurationID = policyConfig.PolicyConfigurationID,
                                                 ItemGroupKindIDForAddition = policyConfig.ItemGroupKindIDForAddition,
                                                 ItemGroupKindIDForDeduction = policyConfig.ItemGroupKindIDForDeduction,
                                                 ReportID = policyConfig.ReportID,
                                                 PricingInformationQuery = policyConfig.PricingInformationQuery,
                                                 CreatedAt = policyConfig.CreatedAt,
                                                 CreatedUser = policyConfig.CreatedUser,
                                                 UpdatedAt = policyConfig.UpdatedAt,
                                                 UpdatedUser = policyConfig.UpdatedUser,
                                                 StatusID = policyConfig.StatusID,
                                                 UNCExportReportPath = policyConfig.UNCExportReportPath,
                                                 UNCExportReportVersionPath = policyConfig.UNCExportReportVersionPath,
                                                 EnableInheritanceFromPolicy=policyConfig.EnableInheritanceFromPolicy,
                                                 InheritEmployee=policyConfig.InheritEmployee,
                                                 InheritDate=policyConfig.InheritDate,
                                                 InheritReminderDate=policyConfig.InheritReminderDate,
                                                 AlwaysInheritPolicy=policyConfig.AlwaysInheritPolicy,
                                                 ExportVersionReportID=policyConfig.ExportVersionReportID,
                                                 PriceMappingQuery=policyConfig.PriceMappingQuery,                                                   
                                                 IsShowTotalPrice =policyConfig.IsShowTotalPrice,
                                                 QuoteStatusID = policyConfig.QuoteStatusID,
                                                 EnablePolicyQuality = policyConfig.EnablePolicyQuality
                                             }).ToList();
                return lstPolicyConfigurationData;
            }
            catch (Exception ex)
            {
                //Issue with getting all Policy Configuration data, Logging message
                objErrorLogHandling = new ErrorLogHandling();
                // The log entry records this method's path, the stack trace and the message, and
                // then the same exception object is rethrown. If SaveError itself throws, that
                // exception leaves the method in place of the original one.
                objErrorLogHandling.SaveError("", "System", "PolicyConfigurationRepository/GetAllPolicyConfiguration",
                ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Policy Configuration");
                //need to throw exception to parent 
                throw ex;
            }
        }

        /// <summary>
        /// Get a particular Policy Configuration details based on policy configuration id
        /// </summary>
        /// <param name="policyconfigurationID">Policy Configuration ID</param>
        /// <returns>Policy Configuration model</returns>
        public PolicyConfigurationModel GetPolicyConfigurationByPolicyConfiguarionID(int policyconfigurationID)
        {
            PolicyConfigurationModel objPolicyConfigurationModel;
            //Error handling
            ErrorLogHandling objErrorLogHandling;

            try
            {
                // Filters on the key before projecting, so at most the first matching row is
                // mapped. FirstOrDefault yields null when no row has the ID, so asking for an ID
                // that was never added or was deleted returns null rather than throwing, and
                // callers must check for it.
                objPolicyConfigurationModel = dataContext.PolicyConfigurations
                                             .Where(policyConfig => policyConfig.PolicyConfigurationID == policyconfigurationID)
                                             .Select(policyConfig => new PolicyConfigurationModel()
                                             {
                                                 PolicyConfigurationID = policyConfig.PolicyConfigurationID,       
                                                 ItemGroupKindIDForAddition=policyConfig.ItemGroupKindIDForAddition,
                                                 ItemGroupKindIDForDeduction=policyConfig.ItemGroupKindIDForDeduction,
                                                 ReportID=policyConfig.ReportID,
                                                 PricingInformationQuery=policyConfig.PricingInformationQuery,
                                                 CreatedAt=policyConfig.CreatedAt,
                                                 CreatedUser=policyConfig.CreatedUser,
                                                 UpdatedAt=policyConfig.UpdatedAt,
                                                 UpdatedUser=policyConfig.UpdatedUser,
                                                 StatusID=policyConfig.StatusID,
                                                 UNCExportReportPath=policyConfig.UNCExportReportPath,
                                                 UNCExportReportVersionPath=policyConfig.UNCExportReportVersionPath,
                                                 EnableInheritanceFromPolicy=policyConfig.EnableInheritanceFromPolicy,
                                                 InheritEmployee=policyConfig.InheritEmployee,
                                                 InheritDate=policyConfig.InheritDate,
                                                 InheritReminderDate=policyConfig.InheritReminderDate,
                                                 AlwaysInheritPolicy=policyConfig.AlwaysInheritPolicy,
                                                 ExportVersionReportID=policyConfig.ExportVersionReportID,
                                                 PriceMappingQuery=policyConfig.PriceMappingQuery,
                                                 IsShowTotalPrice=policyConfig.IsShowTotalPrice,
                                                 QuoteStatusID = policyConfig.QuoteStatusID,
                                                 EnablePolicyQuality = policyConfig.EnablePolicyQuality

                                             }).FirstOrDefault();
                // A null here means not found; the catch below runs only when the query itself
                // fails.
                return objPolicyConfigurationModel;
            }
            catch (Exception ex)
            {
                //Issue with getting Policy Configuration data, Logging message
                objErrorLogHandling = new ErrorLogHandling();
                // Logged under this method's own path so the entry can be traced to the lookup by
                // ID, then rethrown so the caller gets no model.
                objErrorLogHandling.SaveError("", "System", "PolicyConfigurationRepository/GetPolicyConfigurationByPolicyConfiguarionID",
                ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Policy Configuration By Policy Configuarion ID");
                //need to throw exception to parent 
                throw ex;
            }
        }

        /// <summary>
        /// Adds a new Policy Configuration header
        /// </summary>
        /// <param name="policyconfigurationDetail">PolicyConfiguration model with information about Policy Configuration</param>
        /// <returns>Returns the ID of the newly added Policy Configuration</returns>
        public int AddPolicyConfiguration(PolicyConfigurationModel policyconfigurationDetail)
        {
            PolicyConfiguration objPolicyConfiguration;
            //Error handling
            ErrorLogHandling objErrorLogHandling;

            try
            {
                // Builds a fresh entity instead of attaching the model, so only the properties
                // assigned below reach the row. PolicyConfigurationID and UpdatedAt are not set
                // here. ReportID is stored exactly as given, unlike the update path, which trims
                // trailing commas.
                objPolicyConfiguration = new PolicyConfiguration();       
                objPolicyConfiguration.ReportID=policyconfigurationDetail.ReportID;
                objPolicyConfiguration.ItemGroupKindIDForAddition=policyconfigurationDetail.ItemGroupKindIDForAddition;
                objPolicyConfiguration.ItemGroupKindIDForDeduction=policyconfigurationDetail.ItemGroupKindIDForDeduction;
                objPolicyConfiguration.PricingInformationQuery=policyconfigurationDetail.PricingInformationQuery;
                // Any CreatedUser on the model is ignored, whereas UpdatedUser on the next line is
                // copied from the model as supplied.
                objPolicyConfiguration.CreatedUser = SessionHelper.UserID; //Get the user id of the logged in user and insert as the created user.
                objPolicyConfiguration.UpdatedUser = policyconfigurationDetail.UpdatedUser;
                objPolicyConfiguration.StatusID=policyconfigurationDetail.StatusID;
                // CreatedAt uses the server's local clock, the same source the update path uses
                // for UpdatedAt.
                objPolicyConfiguration.CreatedAt = DateTime.Now;
                objPolicyConfiguration.UNCExportReportPath = policyconfigurationDetail.UNCExportReportPath;
                objPolicyConfiguration.UNCExportReportVersionPath = policyconfigurationDetail.UNCExportReportVersionPath;
                objPolicyConfiguration.EnableInheritanceFromPolicy=policyconfigurationDetail.EnableInheritanceFromPolicy;
                objPolicyConfiguration.InheritDate = policyconfigurationDetail.InheritDate;
                objPolicyConfiguration.InheritEmployee = policyconfigurationDetail.InheritEmployee;
                objPolicyConfiguration.InheritReminderDate = policyconfigurationDetail.InheritReminderDate;
                objPolicyConfiguration.AlwaysInheritPolicy = policyconfigurationDetail.AlwaysInheritPolicy;
                objPolicyConfiguration.ExportVersionReportID = policyconfigurationDetail.ExportVersionReportID;
                objPolicyConfiguration.IsShowTotalPrice = policyconfigurationDetail.IsShowTotalPrice;
                objPolicyConfiguration.PriceMappingQuery = policyconfigurationDetail.PriceMappingQuery;
                objPolicyConfiguration.QuoteStatusID = policyconfigurationDetail.QuoteStatusID;
                objPolicyConfiguration.EnablePolicyQuality = policyconfigurationDetail.EnablePolicyQuality;
                // The ID returned below is read from the entity after AddNew returns, so its value
                // depends on AddNew having filled in the generated key.
                AddNew(objPolicyConfiguration);

                //Returns the Policy Configuration ID which is newly created
                return objPolicyConfiguration.PolicyConfigurationID;

            }
            catch (Exception ex)
            {
                //Issue with adding Policy Configuration data, Logging message
                objErrorLogHandling = new ErrorLogHandling();
                // An exception from AddNew, such as a rejected insert, is logged here and
                // rethrown, so no ID is returned on failure.
                objErrorLogHandling.SaveError("", "System", "PolicyConfigurationRepository/AddPolicyConfiguration",
                ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add Policy Configuration");
                //need to throw exception to parent 
                throw ex;
            }
        }

        /// <summary>
        /// Update details of particular Policy Configuration
        /// </summary>
        /// <param name="policyconfigurationDetail">Policy Configuration model with information about Policy Configuration</param>
        /// <returns>Returns true if suceessfully updated and false if not</returns>
        public bool UpdatePolicyConfiguration(PolicyConfigurationModel policyconfigurationDetail)
        {
            PolicyConfiguration objPolicyConfiguration;
            //Error handling
            ErrorLogHandling objErrorLogHandling;

            try
            {
                // The row is chosen only by the model's PolicyConfigurationID; a model carrying an
                // unknown ID changes nothing.
                objPolicyConfiguration = dataContext.PolicyConfigurations.Where(pc => pc.PolicyConfigurationID == policyconfigurationDetail.PolicyConfigurationID).FirstOrDefault();               
                // A missing row is reported by returning false instead of throwing, so callers
                // must check the result to detect an update of a nonexistent configuration.
                if (objPolicyConfiguration != null)
                {
                    // Reassigns the key to the value it was matched on, so the row's identity
                    // stays the same.
                    objPolicyConfiguration.PolicyConfigurationID=policyconfigurationDetail.PolicyConfigurationID;
                    // TrimEnd removes every trailing comma, e.g. "12,15," becomes "12,15" and
                    // "12,,," becomes "12". A null ReportID makes TrimEnd throw, which lands in
                    // the catch below, where it is logged and rethrown.
                    objPolicyConfiguration.ReportID = policyconfigurationDetail.ReportID.TrimEnd(',');
                    objPolicyConfiguration.ItemGroupKindIDForAddition=policyconfigurationDetail.ItemGroupKindIDForAddition;
                    objPolicyConfiguration.ItemGroupKindIDForDeduction=policyconfigurationDetail.ItemGroupKindIDForDeduction;
                    objPolicyConfiguration.PricingInformationQuery=policyconfigurationDetail.PricingInformationQuery;
                    // CreatedUser and CreatedAt are never assigned in this method, so the creation
                    // fields are left as loaded from the row.
                    objPolicyConfiguration.UpdatedUser = SessionHelper.UserID; //Get the user id of the logged in user and insert as the updated user.
                    objPolicyConfiguration.StatusID=policyconfigurationDetail.StatusID;
                    objPolicyConfiguration.UNCExportReportPath = policyconfigurationDetail.UNCExportReportPath;
                    objPolicyConfiguration.UNCExportReportVersionPath = policyconfigurationDetail.UNCExportReportVersionPath;
                    objPolicyConfiguration.EnableInheritanceFromPolicy=policyconfigurationDetail.EnableInheritanceFromPolicy;
                    objPolicyConfiguration.InheritDate = policyconfigurationDetail.InheritDate;
                    objPolicyConfiguration.InheritEmployee= policyconfigurationDetail.InheritEmployee;
                    objPolicyConfiguration.InheritReminderDate = policyconfigurationDetail.InheritReminderDate;
                    objPolicyConfiguration.AlwaysInheritPolicy = policyconfigurationDetail.AlwaysInheritPolicy;
                    // UpdatedAt is stamped with local server time at the moment of the call, not
                    // taken from the model.
                    objPolicyConfiguration.UpdatedAt = DateTime.Now;
                    objPolicyConfiguration.ExportVersionReportID = policyconfigurationDetail.ExportVersionReportID;
                    objPolicyConfiguration.IsShowTotalPrice = policyconfigurationDetail.IsShowTotalPrice;
                    objPolicyConfiguration.PriceMappingQuery = policyconfigurationDetail.PriceMappingQuery;
                    objPolicyConfiguration.QuoteStatusID = policyconfigurationDetail.QuoteStatusID;
                    objPolicyConfiguration.EnablePolicyQuality = policyconfigurationDetail.EnablePolicyQuality;
                    // The changes go to the inherited Update helper, and true is returned once it
                    // completes without throwing.
                    Update(objPolicyConfiguration);

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                //Issue with updating Policy Configuration data, Logging message
                objErrorLogHandling = new ErrorLogHandling();
                // Failures from the lookup, from TrimEnd or from Update all arrive here and are
                // logged before being rethrown, so false is never returned for them.
                objErrorLogHandling.SaveError("", "System","PolicyConfigurationRepository/UpdatePolicyConfiguration",
                ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Policy Configuration");
                //need to throw exception to parent 
                throw ex;
            }
        }

        /// <summary>
        /// Delete a particular Policy Configuration
        /// </summary>
        /// <param name="policyConfigurationID">Policy Configuration ID</param>
        /// <returns>Returns true when no error occurs</returns>
        public bool DeletePolicyConfiguration(int policyConfigurationID)
        {
            PolicyConfiguration objPolicyConfiguration;
            //Error handling
            ErrorLogHandling objErrorLogHandling;

            try
            {
                // Uses the inherited GetBy lookup rather than querying dataContext as the update
                // path does. A null result means no row has this ID, and the delete is skipped.
                objPolicyConfiguration = GetBy(pc => pc.PolicyConfigurationID == policyConfigurationID);
                if (objPolicyConfiguration != null)
                {
                    Delete(objPolicyConfiguration);
                }

                // True is returned both after deleting a row and when no row matched, so the
                // result cannot tell a missing ID from a removed one; only an exception signals
                // failure.
                return true;

            }
            catch (Exception ex)
            {
                //Issue with deleting Policy Configuration data, Logging message
                objErrorLogHandling = new ErrorLogHandling();
                // Exceptions from GetBy or Delete are logged with this method's path and rethrown,
                // so this method never returns false.
                objErrorLogHandling.SaveError("", "System","PolicyConfigurationRepository/DeletePolicyConfiguration",
                ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Policy Configuration");
                //need to throw exception to parent 
                throw ex;
            }
        }
    }
}
