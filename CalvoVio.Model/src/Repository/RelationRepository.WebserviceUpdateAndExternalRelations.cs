/*
 * Updates an existing Relation from a web-service request and returns a response object instead of
 * throwing. It also lists relations by running stored procedures, reducing each row to an ID and a
 * name sorted by name, and creates or links relations through stored procedures whose names are
 * read from app settings. Each creating or linking path adds a RelationUser row that ties the
 * relation to a user. All methods share the repository's dataContext, and the update path also
 * uses cacheProvider and the base Update method. Most other methods log failures through
 * ErrorLogHandling and then rethrow.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Configuration;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;

namespace CalvoVio.Model.Repository
{
    public partial class RelationRepository : BaseRepository<Relation, CalvoVio.DAL.CalvoVioDBContext>, IRelationRepository
    {
        /// <summary>
        /// Runs its checks in a fixed order and stops at the first failure: a usable
        /// ExternalReference, an existing relation with that reference, an existing RelationTypeID
        /// when one is given, a phone shorter than 15 characters, then a valid relation email when
        /// one is given. Each failure returns ErrorType "Custom" with a message. Exceptions raised
        /// in the body come back as ErrorType "System" with the exception message in SystemMessage.
        /// Success returns the RelationID and an empty ErrorType.
        /// </summary>
        public  ResponseRelationWebserviceModel UpdateRelationForWebservice(RequestRelationModel requestrelationModel, int userId)
        {
            ResponseRelationWebserviceModel modelResponse = new ResponseRelationWebserviceModel();

            try
            {
                // "?" is treated like a missing reference, so "", "   " and "?" all end in the "An
                // ExternalReference is required." response.
                if (!string.IsNullOrWhiteSpace(requestrelationModel.ExternalReference) && requestrelationModel.ExternalReference != "?")
                {
                    // The reference decides the path: found leads to the update, not found to the
                    // "does not yet exist" response. Nothing here creates a relation.
                    bool isExternalReferenceExists = IsExternalReferenceExists(requestrelationModel.ExternalReference);
                    if (isExternalReferenceExists == true)
                    {
                        // A null RelationTypeID skips the check, and the assignment below then
                        // writes null into the stored relation.
                        if (requestrelationModel.RelationTypeID != null)
                        {
                            bool isRelationTypeExists = IsRelationTypeExists(requestrelationModel.RelationTypeID);
                            if (isRelationTypeExists == false)
                            {
                                modelResponse.EmailAddress = requestrelationModel.EmailAddress;
                                modelResponse.CustomMessage = "This RelationTypeID is not available in the database.";
                                modelResponse.SystemMessage = "";
                                modelResponse.ActionName = "RelationRepository/UpdateRelationForWebservice";
                                modelResponse.ErrorType = "Custom";
                                return modelResponse;
                            }
                        }
                        // The limit is strict: a 14-character phone passes and a 15-character
                        // phone fails. A null phone passes and clears the stored phone.
                        if (requestrelationModel.Phone != null && requestrelationModel.Phone.Length >= 15)
                        {
                            modelResponse.EmailAddress = requestrelationModel.EmailAddress;
                            modelResponse.CustomMessage = "Invalid Phone Number";
                            modelResponse.SystemMessage = "";
                            modelResponse.ActionName = "RelationRepository/UpdateRelationForWebservice";
                            modelResponse.ErrorType = "Custom";
                            return modelResponse;
                        }
                        // A blank RelationEmailAddress skips validation and is still copied into
                        // the relation's EmailAddress. The response only echoes the request's
                        // EmailAddress, which is a separate field from the one stored.
                        if (!string.IsNullOrWhiteSpace(requestrelationModel.RelationEmailAddress))
                        {
                            bool isValidEmail = CommonHelper.IsValidEmail(requestrelationModel.RelationEmailAddress);
                            if (isValidEmail == false)
                            {
                                modelResponse.EmailAddress = requestrelationModel.EmailAddress;
                                modelResponse.CustomMessage = "Invalid RelationEmailAddress.";
                                modelResponse.SystemMessage = "";
                                modelResponse.ActionName = "RelationRepository/UpdateRelationForWebservice";
                                modelResponse.ErrorType = "Custom";
                                return modelResponse;
                            }
                        }
                        // Loads the entity by the same reference that was just confirmed to exist.
                        // If several relations share the reference, the first one returned is
                        // updated.
                        Relation relationobj = dataContext.Relations.FirstOrDefault(relation => relation.ExternalReference == requestrelationModel.ExternalReference);
                        
                        // Every mapped field is overwritten with the request value, including
                        // nulls, so callers must send the full record. There is no partial update.
                        relationobj.RelationName = requestrelationModel.RelationName;
                        relationobj.EmailAddress = requestrelationModel.RelationEmailAddress;
                        relationobj.ExternalReference = requestrelationModel.ExternalReference;
                        relationobj.City = requestrelationModel.City;
                        relationobj.Phone = requestrelationModel.Phone;
                        relationobj.Zipcode = requestrelationModel.Zipcode;
                        relationobj.Street = requestrelationModel.Street;
                        relationobj.HouseNr = requestrelationModel.HouseNr;
                        relationobj.HouseNrExt = requestrelationModel.HouseNrExt;
                        relationobj.ChangeSource = requestrelationModel.ChangeSource;
                        relationobj.RelationTypeID = requestrelationModel.RelationTypeID;
                        relationobj.FirstName = requestrelationModel.FirstName;
                        relationobj.MiddleName = requestrelationModel.MiddleName;
                        relationobj.LastName = requestrelationModel.LastName;
                        relationobj.Address = requestrelationModel.Address;
                        relationobj.PostalCity = requestrelationModel.PostalCity;
                        relationobj.IBAN = requestrelationModel.IBAN;
                        relationobj.IsActive = requestrelationModel.IsActive;
                        relationobj.GenderID = requestrelationModel.Gender;
                        // UpdatedAt uses server local time, and UpdatedUser records the caller
                        // passed in as userId.
                        relationobj.UpdatedAt = DateTime.Now;
                        relationobj.UpdatedUser = userId;
                        // Update comes from the base repository. The write reaches the database
                        // through the SaveChanges below.
                        Update(relationobj);
                        // These cached relation lists are removed so later reads rebuild them with
                        // the changed data. They are cleared before SaveChanges, so a failed save
                        // only causes an extra reload.
                        cacheProvider.Remove("GetAllRelation");
                        cacheProvider.Remove("GetAllRelationByRelationType");
                        cacheProvider.Remove("GetAllPortalRelationByRelationType");
                        cacheProvider.Remove("GetAllQuestionnaireRelationByRelationType");
                        cacheProvider.Remove("GetAllSalesRelationByRelationType");
                        cacheProvider.Remove("GetAllFenranixPortalRelationByRelationType");
                        cacheProvider.Remove("GetAllLeadRelationByRelationType");
                        dataContext.SaveChanges();
                        // RelationID is read from the tracked entity after the save succeeds.
                        modelResponse.RelationID = relationobj.RelationID;
                        modelResponse.EmailAddress = requestrelationModel.EmailAddress;
                        modelResponse.CustomMessage = "The Relation was updated successfully.";
                        modelResponse.SystemMessage = "";
                        modelResponse.ActionName = "RelationRepository/UpdateRelationForWebservice";
                        modelResponse.ErrorType = "";
                        return modelResponse;
                    }
                    else
                    {
                        modelResponse.EmailAddress = requestrelationModel.EmailAddress;
                        modelResponse.CustomMessage = "This Relation does not yet exist. The ExternalReference can't be found.";
                        modelResponse.SystemMessage = "";
                        modelResponse.ActionName = "RelationRepository/UpdateRelationForWebservice";
                        modelResponse.ErrorType = "Custom";
                        return modelResponse;
                    }
                }
                else
                {
                    modelResponse.EmailAddress = requestrelationModel.EmailAddress;
                    modelResponse.CustomMessage = "An ExternalReference is required.";
                    modelResponse.SystemMessage = "";
                    modelResponse.ActionName = "RelationRepository/UpdateRelationForWebservice";
                    modelResponse.ErrorType = "Custom";
                    return modelResponse;
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                // Builds a readable validation report. The header line is reassigned for each
                // failing entity, so only the last entity's header and its property errors remain
                // in CustomMessage.
                string errorMessages = string.Empty;
                foreach (System.Data.Entity.Validation.DbEntityValidationResult validationError in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationError.Entry.Entity.GetType().Name, validationError.Entry.State);
                    foreach (System.Data.Entity.Validation.DbValidationError err in validationError.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", err.PropertyName, err.ErrorMessage);

                    }
                }
                // The validation report goes into CustomMessage and the exception text into
                // SystemMessage, so the caller sees both.
                modelResponse.EmailAddress = requestrelationModel.EmailAddress;
                modelResponse.CustomMessage = errorMessages;
                modelResponse.SystemMessage = ex.Message.ToString();
                modelResponse.ActionName = "RelationRepository/UpdateRelationForWebservice";
                modelResponse.ErrorType = "System";
                return modelResponse;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a database error during SaveChanges, returns a fixed
                // message with the exception text in SystemMessage.
                modelResponse.EmailAddress = requestrelationModel.EmailAddress;
                modelResponse.CustomMessage = "Error generating at update Relation For Web service.";
                modelResponse.SystemMessage = ex.Message.ToString();
                modelResponse.ActionName = "RelationRepository/UpdateRelationForWebservice";
                modelResponse.ErrorType = "System";
                return modelResponse;
            }
        }
        /// <summary>
        /// Returns true when at least one RelationType row has the given ID. Matching rows are
        /// loaded into a list and counted in memory. Errors are logged with their stack trace and
        /// rethrown to the caller.
        /// </summary>
        public bool IsRelationTypeExists(int? relationtypeid)
        {
            try
            {
                var relationTypes = dataContext.RelationTypes.Where(u => u.RelationTypeID == relationtypeid).ToList();
                if (relationTypes.Count() > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorService = new ErrorLogHandling();
                errorService.SaveError("", "System", "RelationRepository/IsRelationTypeExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Relation Type Exists");
                throw ex;
            }
        }
        /// <summary>
        /// Runs the GetAllEmployeeByRelationType procedure without parameters and maps each row to
        /// ExternalRelationModel with only ID and name. The rows are sorted by RelationName in
        /// memory, after the procedure returns, so the procedure's own order does not matter.
        /// </summary>
        public IList<ExternalRelationModel> GetAllEmployee()
        {
            try
            {
                List<ExternalRelationModel> getAllEmployeebyrelationlist = dataContext.GetRelationDatas.SqlQuery("GetAllEmployeeByRelationType").Select(
                    log => new ExternalRelationModel
                    {
                        RelationID = log.RelationID,
                        RelationName = log.RelationName
                      
                    }).OrderBy(r => r.RelationName).ToList();
                return getAllEmployeebyrelationlist;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorService = new ErrorLogHandling();
                errorService.SaveError("", "System", "RelationRepository/GetAllEmployee", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Employee");
                throw ex;
            }
        }
        public IList<ExternalRelationModel> GetAllExternalRelationByRelationType(int relationTypeID)
        {
            try
            {
                //Name of the procedure shoul be same in database also
                DbSqlQuery<GetRelationData> integratedLeadFieldsgenerator = dataContext.GetRelationDatas.SqlQuery("GetAllExternalRelationByRelationType @p0", relationTypeID);

                List<ExternalRelationModel> getAllExternalRelationbyrelationlist = integratedLeadFieldsgenerator.Select(
                        log => new ExternalRelationModel
                        {
                            RelationID = log.RelationID,
                            RelationName = log.RelationName

                        }).OrderBy(r => r.RelationName).ToList();
                return getAllExternalRelationbyrelationlist;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorService = new ErrorLogHandling();
                errorService.SaveError("", "System", "RelationRepository/GetAllExternalRelationByRelationType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All External Relation By Relation Type");
                throw ex;
            }
        }

        //To Add New Relation From Synergy User
        public int AddNewRelationFromSynergyUser(string relationPrefix, string RangeFrom, string RangeTo, int userID, bool isRelation)
        {
            //Default Procedure
            string creationProcedure = "dbo.CreateNewRelationFromSynergyUser";
            //Getting procedure from web.config
            try
            {
                // The procedure name comes from the CreateNewRelationFromSynergyUser app setting.
                // When the setting is missing or empty, the failure is logged and the default
                // "dbo.CreateNewRelationFromSynergyUser" is kept, so the call still proceeds.
                string key = WebConfigurationManager.AppSettings["CreateNewRelationFromSynergyUser"];
                if (string.IsNullOrEmpty(key))
                {
                    ErrorLogHandling errorService = new ErrorLogHandling();
                    errorService.SaveError("", "System", "RelationRepository/AddNewRelationFromSynergyUser", "null value is at CreateNewRelationFromSynergyUser in app.setting", "null value is at CreateNewRelationFromLeads in app.setting", "Error generating at Add New Relation From Synergy User.");
                }
                else
                {
                    creationProcedure = key;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorService = new ErrorLogHandling();
                errorService.SaveError("", "System", "RelationRepository/AddNewRelationFromSynergyUser", "null value is at CreateNewRelationFromSynergyUser in app.setting", "null value is at CreateNewRelationFromLeads in app.setting", "Error generating at Add New Relation From Synergy User.");
                throw ex;
            }
            //Executing the procedure created
            decimal relationID = dataContext.Database.SqlQuery<decimal>("exec " + creationProcedure + " @p0, @p1, @p2, @p3, @p4",
                relationPrefix ?? string.Empty, RangeFrom ?? string.Empty, RangeTo ?? string.Empty, userID.ToString(), isRelation).FirstOrDefault();

            // The procedure's first result value is taken as the new RelationID; with no result
            // row it is 0. A decimal such as 42 becomes 42 both here and in the cast on return.
            RelationUser ru = new RelationUser();
            ru.RelationID = Convert.ToInt32(relationID);
            ru.UserID = userID;
            // Links the new relation to the user who created it and saves that link at once. Any
            // failure here or in the procedure call is not caught in this method and goes to the
            // caller unlogged.
            dataContext.RelationUsers.Add(ru);
            dataContext.SaveChanges();
            return (int)relationID;
        }

        //To update Relation External ID SynergyUser
        public int UpdateSynergyUserRelationExternalEntity(string relationId, int userId)
        {
            try
            {
                //ypdate Synergy as is Realtion
                ISynergyPortalRelationSettingRepository synergyPortalRelationSettingRepository = new SynergyPortalRelationSettingRepository();
                // The database name and data source name passed to the procedure come from the
                // first setting row. With no rows, FirstOrDefault yields null, and the resulting
                // exception is logged and rethrown by the outer catch.
                List<SynergyPortalRelationSettingModel> synergyPortalRelationSettingList = synergyPortalRelationSettingRepository.GetAllSynergyPortalRelationSetting().ToList();

                string databaseName = synergyPortalRelationSettingList.FirstOrDefault().DatabaseName;
                string dataSourceName = synergyPortalRelationSettingList.FirstOrDefault().DataSourceName;


                //Default Procedure
                string creationProcedure = "dbo.CreateSynergyUserNewRelation";
                //Getting procedure from web.config
                ErrorLogHandling errorService = new ErrorLogHandling();
                try
                {
                    // Same pattern as in AddNewRelationFromSynergyUser: the
                    // CreateSynergyUserNewRelation app setting overrides the default procedure
                    // name, and a missing setting is only logged.
                    string key = WebConfigurationManager.AppSettings["CreateSynergyUserNewRelation"];
                    if (string.IsNullOrEmpty(key))
                    {
                        errorService.SaveError("", "System", "RelationRepository/UpdateSynergyUserRelationExternalEntity", "null value is at CreateSynergyUserNewRelation in app.setting", "null value is at UpdateSynergyUserRelationExternalEntity in app.setting", "Error generating at Update Synergy User Relation External Entity.");
                    }
                    else
                    {
                        creationProcedure = key;
                    }
                }
                catch (Exception ex)
                {
                    errorService.SaveError("", "System", "RelationRepository/UpdateSynergyUserRelationExternalEntity", "null value is at CreateSynergyUserNewRelation in app.setting", "null value is at UpdateSynergyUserRelationExternalEntity in app.setting", "Error generating at Update Synergy User Relation External Entity key value.");
                    throw ex;
                }
                // The user ID is sent to the procedure as a string parameter, alongside the
                // relation ID and the two names from the settings row.
                string userid = Convert.ToString(userId);

                // The procedure is run for its effect. Its first integer result is read and then
                // discarded.
                dataContext.Database.SqlQuery<int>("exec " + creationProcedure + " @p0, @p1, @p2, @p3",
                    relationId ?? string.Empty, databaseName ?? string.Empty, dataSourceName ?? string.Empty, userid).FirstOrDefault();

                //To update In Relation Table
                int relationrlationId = dataContext.Relations.Where(r => r.ExternalReference == relationId).Select(r => r.RelationID).FirstOrDefault();
                // relationId is treated here as an ExternalReference, not a numeric ID. If no
                // relation has that reference, the lookup gives 0 and the link row is still
                // created for RelationID 0. No check is made for an existing link between the same
                // relation and user.
                RelationUser ru = new RelationUser();
                ru.RelationID = Convert.ToInt32(relationrlationId );
                ru.UserID = userId;
                dataContext.RelationUsers.Add(ru);
                dataContext.SaveChanges();

                return relationrlationId;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                // Builds the same validation report as the update method, logs it with the stack
                // trace, and rethrows instead of returning a response.
                string errorMessages = string.Empty;
                foreach (System.Data.Entity.Validation.DbEntityValidationResult validationError in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationError.Entry.Entity.GetType().Name, validationError.Entry.State);
                    foreach (System.Data.Entity.Validation.DbValidationError err in validationError.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", err.PropertyName, err.ErrorMessage);
                    }
                }
                ErrorLogHandling errorService = new ErrorLogHandling();
                errorService.SaveError("", "System", "RelationRepository/UpdateSynergyUserRelationExternalEntity", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure is logged with a fixed description and rethrown to the caller.
                ErrorLogHandling errorService = new ErrorLogHandling();
                errorService.SaveError("", "System", "RelationRepository/UpdateSynergyUserRelationExternalEntity", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Synergy User Relation External Entity");
                throw ex;
            }
        }


        //To update Relation External ID SynergyUser
        public int UpdateSynergyUserRelation(string relationId, int userId)
        {
            try
            {
                // Here relationId is parsed as the numeric RelationID. For example, "42" gives 42,
                // while a non-numeric value throws FormatException, which is logged and rethrown.
                int synergyRelationId = Convert.ToInt32(relationId);
                // When no relation has this ID, the result is null and the property assignments
                // below throw. The outer catch logs that exception and rethrows it.
                Relation relation = dataContext.Relations.Where(r => r.RelationID == synergyRelationId).FirstOrDefault();
                relation.RelationID = Convert.ToInt32(synergyRelationId);
                relation.UpdatedAt = DateTime.Now; 
                // UpdatedUser is taken from the session, while the relation's UserID is set to the
                // userId parameter. The two can differ.
                relation.UpdatedUser = SessionHelper.UserID; 
                relation.UserID = userId;
                Update(relation);

                //To update Relation User Table
                RelationUser relationUser = dataContext.RelationUsers.Where(ru => ru.RelationID == synergyRelationId && ru.UserID == userId).FirstOrDefault();
                // A link is added only if this relation and user are not already linked. Running
                // the method twice therefore leaves one link row. SaveChanges is called only
                // inside this branch.
                if (relationUser == null)
                {
                    RelationUser ru = new RelationUser();
                    ru.RelationID = synergyRelationId;
                    ru.UserID = userId;
                    dataContext.RelationUsers.Add(ru);
                    dataContext.SaveChanges();
                }

                return Convert.ToInt32(synergyRelationId);
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                // Same validation report as the other methods, logged under this method's name and
                // then rethrown.
                string errorMessages = string.Empty;
                foreach (System.Data.Entity.Validation.DbEntityValidationResult validationError in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationError.Entry.Entity.GetType().Name, validationError.Entry.State);
                    foreach (System.Data.Entity.Validation.DbValidationError err in validationError.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", err.PropertyName, err.ErrorMessage);
                    }
                }
                ErrorLogHandling errorService = new ErrorLogHandling();
                errorService.SaveError("", "System", "RelationRepository/UpdateSynergyUserRelation", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a bad ID or a failed save, is logged and rethrown.
                ErrorLogHandling errorService = new ErrorLogHandling();
                errorService.SaveError("", "System", "RelationRepository/UpdateSynergyUserRelation", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Synergy User Relation");
                throw ex;
            }
        }
        //To Get All Quote Employee Relation By Relation Type
        public IList<ExternalRelationModel> GetAllQuoteEmployeeRelationByRelationType()
        {
            // Runs GetAllQuoteEmployeeRelationByRelationType without parameters. Rows are reduced
            // to ID and name and sorted by name in memory.
            try
            {
                List<ExternalRelationModel> getAllEmployeebyrelationlist = dataContext.GetRelationDatas.SqlQuery("GetAllQuoteEmployeeRelationByRelationType").Select(
                    log => new ExternalRelationModel
                    {
                        RelationID = log.RelationID,
                        RelationName = log.RelationName

                    }).OrderBy(r => r.RelationName).ToList();
                return getAllEmployeebyrelationlist;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorService = new ErrorLogHandling();
                errorService.SaveError("", "System", "RelationRepository/GetAllQuoteEmployeeRelationByRelationType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllQuoteEmployeeRelationByRelationType");
                throw ex;
            }
        }//To Get All Quote External Relation By Relation Type
        /// <summary>
        /// Same pattern for GetAllQuoteExternalRelationByRelationType: no parameters, ID and name
        /// only, sorted by name, and errors logged and rethrown.
        /// </summary>
        public IList<ExternalRelationModel> GetAllQuoteExternalRelationByRelationType()
        {
            try
            {
                List<ExternalRelationModel> getAllExternalRelationbyrelationlist = dataContext.GetRelationDatas.SqlQuery("GetAllQuoteExternalRelationByRelationType").Select(
                    log => new ExternalRelationModel
                    {
                        RelationID = log.RelationID,
                        RelationName = log.RelationName

                    }).OrderBy(r => r.RelationName).ToList();
                return getAllExternalRelationbyrelationlist;
            }
            catch (Exception ex)
            {
                // The log entry names this method, so failures can be told apart from the similar
                // listing methods above.
                ErrorLogHandling errorService = new ErrorLogHandling();
                errorService.SaveError("", "System", "RelationRepository/GetAllQuoteExternalRelationByRelationType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllQuoteExternalRelationByRelationType");
                throw ex;
            }
        }
    }


}
