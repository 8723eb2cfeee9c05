/*
 * Reads and writes relation records and caches two relation lists. Single-record and relation-type
 * reads either query the entity set with LINQ or call a stored procedure, and copy the rows into
 * RelationModel or RelationTypeModel objects. The two list reads check the cache provider first
 * under a fixed key; on a miss they call the GetAllRelation procedure and store the result unless
 * caching is switched off. Add, update and delete write through the base repository and then
 * remove the same seven list cache keys, so the next list read reloads. Most catch blocks log
 * through ErrorLogHandling and rethrow, so callers still see the failure.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;

namespace CalvoVio.Model.Repository
{
   public partial class RelationRepository:BaseRepository<Relation, CalvoVioDBContext>, IRelationRepository
    {
        #region Get Relation By RelationID
       /// <summary>
       /// Get Relation By RelationID
       /// </summary>
       /// <param name="relationId"></param>
       /// <returns></returns>
        public RelationModel GetRelationByRelationID(int relationId)
        {
            try
            {
                RelationModel relationModel;
                // The Where filter and the projection form one query, which runs only when
                // FirstOrDefault is called. RelationTypeName and DisplayName are not filled here,
                // unlike in the list methods, so they stay at their defaults on the returned
                // model.
                var result = from relation in dataContext.Relations.Where(relation => relation.RelationID == relationId)
                             select new RelationModel
                             {
                                 RelationID = relation.RelationID,
                                 RelationName = relation.RelationName,
                                 EmailAddress = relation.EmailAddress,
                                 ExternalReference = relation.ExternalReference,
                                 UserID = relation.UserID,
                                 RelationTypeID = relation.RelationTypeID,
                                       CreatedAt = relation.CreatedAt,
                                       CreatedUser = relation.CreatedUser,
                                       UpdatedAt = relation.UpdatedAt,
                                       UpdatedUser = relation.UpdatedUser,
                                       IsActive = relation.IsActive

                                   };

                // Returns null when no relation has this ID, so callers must handle a null model.
                relationModel = result.FirstOrDefault();
                return relationModel;
            }
            catch (Exception e)
            {
                var errorLoghandling = new ErrorLogHandling();
                // The error is logged with the method path and a fixed description and then
                // rethrown, so logging does not hide the failure from the caller.
                errorLoghandling.SaveError("","System", "RelationRepository/GetRelationByRelationID", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get Relation By RelationID");
                throw e;
            }
        }
        #endregion

        #region Get All Relations
       /// <summary>
       /// Get All Relation
       /// </summary>
       /// <returns></returns>
        public IList<RelationModel> GetAllRelation()
        {
            // This initial list is replaced on every path that returns, so it is never handed back
            // empty by itself.
            var relationModel = new List<RelationModel>();
            try
            {
                var myVariable = string.Empty;
                //Relation using Name
                myVariable = "GetAllRelation";

                var disableCachebykeyManual = CommanMethods.IsDisableCache();
                var disablecachekyflag = ConfigurationManager.AppSettings.Get("DisableCacheByKey");

                if (cacheProvider.IsSet(myVariable))
                {
                    relationModel = (List<RelationModel>)cacheProvider.Get(myVariable);
                    return relationModel;
                }
                else
                {
                    var getall = "All";
                    var result = dataContext.RelationWithOtherDatas.SqlQuery("GetAllRelation @p0", getall);


                         // Enumerating the SqlQuery result runs the procedure. The mapping and the
                         // sort by RelationName then run in memory, so the list comes back in
                         // ascending name order whatever order the procedure returns.
                         relationModel = (from relation in result
                                          select new RelationModel
                                              {
                                                  RelationID = relation.RelationID,
                                                  RelationName = relation.RelationName,
                                                  EmailAddress = relation.EmailAddress,
                                                  ExternalReference = relation.ExternalReference,
                                                  RelationTypeID = relation.RelationTypeID,
                                                  RelationTypeName = relation.RelationTypeName,
                                                  DisplayName = relation.DisplayName,
                                        CreatedUser = relation.CreatedUser,
                                                  CreatedAt = relation.CreatedAt,
                                                  UpdatedUser = relation.UpdatedUser,
                                                  UserID = relation.UserID,
                                                  UpdatedAt = relation.UpdatedAt,
                                                  IsActive = relation.IsActive
                                              }).OrderBy(r => r.RelationName).ToList();

                    // The list is cached only if the global switch is off and the setting does not
                    // contain the key, ignoring case. This is a substring test: if the setting is
                    // "GetAllRelationByRelationType", it also contains "getallrelation", so this
                    // list is not cached either.
                    if (disableCachebykeyManual == false
                    && !disablecachekyflag.ToLower().Contains(myVariable.ToLower()))
                    {
                        // The third argument is passed to the cache provider unchanged. The list
                        // stored here is the one returned below.
                        cacheProvider.Set(myVariable, relationModel, 1440);
                    }

                    return relationModel;

                }
            }
            catch (Exception e)
            {
                var errorLoghandling = new ErrorLogHandling();
                // Logs with this method's path and rethrows. Cache reads and the procedure call
                // both fall under this handler.
                errorLoghandling.SaveError("", "System", "RelationRepository/GetAllRelation", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get All Relation");
                throw e;
            }


            

        }
        #endregion

        #region Add New Relation
       /// <summary>
       /// Add New Relation
       /// </summary>
       /// <param name="relationModel"></param>
       /// <returns></returns>
        public int AddNewRelation(RelationModel relationModel)
        {
            try
            {
                // The entity is built from the model field by field. RelationID is copied as the
                // caller set it.
                var newRelation = new Relation();
                newRelation.RelationID = relationModel.RelationID;
                newRelation.RelationName = relationModel.RelationName;
                newRelation.EmailAddress = relationModel.EmailAddress;
                newRelation.ExternalReference = relationModel.ExternalReference;
                newRelation.UserID = relationModel.UserID;
                newRelation.RelationTypeID = relationModel.RelationTypeID;
                // The creation stamp uses server local time and the session's user ID, not values
                // from the model. UpdatedAt and UpdatedUser are left unset on insert.
                newRelation.CreatedAt = DateTime.Now;
                newRelation.CreatedUser = Helper.SessionHelper.UserID;
                // A null IsActive on the model is stored as false, so the insert never writes a
                // null active flag from here.
                if (relationModel.IsActive == null)
                {
                    newRelation.IsActive = false;
                }
                else
                {
                    newRelation.IsActive = relationModel.IsActive;
                }

                // The cache keys are removed only after AddNew returns. If the save throws, the
                // cached lists are left as they were.
                AddNew(newRelation);
                cacheProvider.Remove("GetAllRelation");
                cacheProvider.Remove("GetAllRelationByRelationType");
                cacheProvider.Remove("GetAllPortalRelationByRelationType");

                //New Filtered Relations Key
                cacheProvider.Remove("GetAllQuestionnaireRelationByRelationType");
                cacheProvider.Remove("GetAllSalesRelationByRelationType");
                cacheProvider.Remove("GetAllFenranixPortalRelationByRelationType");
                cacheProvider.Remove("GetAllLeadRelationByRelationType");


                // Returns whatever RelationID the entity holds after AddNew, read from the same
                // object that was saved.
                return newRelation.RelationID;


            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                // Builds a readable message: a header naming the entity type and its state, then
                // one line per property error, joined with Environment.NewLine.
                var errorMessages = string.Empty;
                foreach (var result in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                          result.Entry.Entity.GetType().Name, result.Entry.State);
                    foreach (var error in result.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine
                            + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                error.PropertyName, error.ErrorMessage);
                    }
                }
                var errorLoghandling = new ErrorLogHandling();
                errorLoghandling.SaveError("", "System", "RelationRepository/AddNewRelation", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Update Relations
       /// <summary>
       /// Update Relation
       /// </summary>
       /// <param name="relationModel"></param>
       /// <returns></returns>
        public bool UpdateRelation(RelationModel relationModel)
        {
            try
            {               
                // Loads the stored relation by ID and overwrites its fields from the model.
                var newRelation = dataContext.Relations.Where(relationobj => (relationobj.RelationID == relationModel.RelationID)).FirstOrDefault();
                newRelation.RelationID = relationModel.RelationID;
                newRelation.RelationName = relationModel.RelationName;
                newRelation.EmailAddress = relationModel.EmailAddress;
                newRelation.ExternalReference = relationModel.ExternalReference;
                newRelation.UserID = relationModel.UserID;
                newRelation.RelationTypeID = relationModel.RelationTypeID;
                // CreatedUser and CreatedAt are copied from the model. The caller must send the
                // original creation values, or the stored ones are replaced.
                newRelation.CreatedUser = relationModel.CreatedUser;
                newRelation.CreatedAt = relationModel.CreatedAt;
                // The update stamp always comes from the server clock and the session user. Any
                // update values on the model are ignored.
                newRelation.UpdatedAt = DateTime.Now;
                newRelation.UpdatedUser = Helper.SessionHelper.UserID;
                // Same rule as on insert: a null IsActive becomes false.
                if (relationModel.IsActive == null)
                {
                    newRelation.IsActive = false;
                }
                else
                {
                    newRelation.IsActive = relationModel.IsActive;
                }
                

                // After the update, the same seven list keys as in AddNewRelation are removed so
                // that cached lists reflect the change.
                Update(newRelation);
                cacheProvider.Remove("GetAllRelation");
                cacheProvider.Remove("GetAllRelationByRelationType");
                cacheProvider.Remove("GetAllPortalRelationByRelationType");
                
                //New Filtered Relations Key
                cacheProvider.Remove("GetAllQuestionnaireRelationByRelationType");
                cacheProvider.Remove("GetAllSalesRelationByRelationType");
                cacheProvider.Remove("GetAllFenranixPortalRelationByRelationType");
                cacheProvider.Remove("GetAllLeadRelationByRelationType");

                return true;
            
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                var errorMessages = string.Empty;
                foreach (var result in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                          result.Entry.Entity.GetType().Name, result.Entry.State);
                    foreach (var error in result.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine
                            + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                error.PropertyName, error.ErrorMessage);
                    }
                }
                var errorLoghandling = new ErrorLogHandling();
                errorLoghandling.SaveError("", "System", "RelationRepository/UpdateRelation", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                // Unlike AddNewRelation, a validation failure is logged and reported as false
                // instead of thrown. Callers must check the return value to detect it.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Delete Relations
       /// <summary>
       /// Deletes Relation by RelationID
       /// </summary>
       /// <param name="relationId"></param>
       /// <returns></returns>
        public bool DeleteRelation(int relationId)
        {
            try
            {
                // When the lookup gives null, nothing is deleted and no cache key is removed, yet
                // the method still returns true. True therefore means no exception occurred, not
                // that a row was removed.
                var relation = GetBy(relationobj => relationobj.RelationID == relationId);
                if (relation != null)
                {
                    Delete(relation);
                    cacheProvider.Remove("GetAllRelation");
                    cacheProvider.Remove("GetAllRelationByRelationType");
                    cacheProvider.Remove("GetAllPortalRelationByRelationType");

                    //New Filtered Relations Key
                    cacheProvider.Remove("GetAllQuestionnaireRelationByRelationType");
                    cacheProvider.Remove("GetAllSalesRelationByRelationType");
                    cacheProvider.Remove("GetAllFenranixPortalRelationByRelationType");
                    cacheProvider.Remove("GetAllLeadRelationByRelationType");
                }
                return true;

            }
            catch (Exception e)
            {
                var errorLoghandling = new ErrorLogHandling();
                errorLoghandling.SaveError("", "System", "RelationRepository/DeleteRelation", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Delete Relation");
                throw e;
            }
            

        }
        #endregion

        #region Check RelationName Exists Or Not
       /// <summary>
       /// Check RelationName Exists Or Not
       /// </summary>
       /// <param name="relationId"></param>
       /// <param name="relationName"></param>
       /// <returns></returns>
        public bool IsRelationExists(int relationId, string relationName)
        {
            try
            {
                // Excluding the relation's own ID lets an update keep its name. For example, if
                // relation 5 is named "A", then (5, "A") returns false and (7, "A") returns true.
                var result = GetifAny(r => (r.RelationID != relationId) && (r.RelationName == relationName));
                return result;
            }
            catch (Exception e)
            {
                var errorLoghandling = new ErrorLogHandling();
                errorLoghandling.SaveError("", "System", "RelationRepository/IsRelationExists", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Is Relation Exists Or Not");
                throw e;
            }
            
        }
        #endregion

        #region Get Relation Type
       /// <summary>
       /// Get All Relation Type
       /// </summary>
       /// <returns></returns>
        public IList<RelationTypeModel> GetAllRelationType(string flag)
        {
            try
            {
                // The flag is passed straight to the procedure as @p0. This list is never cached,
                // so every call queries the database.
                var result = dataContext.RelationTypes.SqlQuery("dbo.GetAllRelationTypes @p0", flag);

                // Only the type ID and name are mapped. The list is sorted by name in memory after
                // the procedure returns.
                var relationTypeModels = (from relationtype in result
                                          select new RelationTypeModel
                                          {
                                              RelationTypeID = relationtype.RelationTypeID,
                                              RelationTypeName = relationtype.RelationTypeName
                                          }).OrderBy(rt => rt.RelationTypeName).ToList();

                return relationTypeModels;
            }
            catch (Exception e)
            {
                var errorLoghandling = new ErrorLogHandling();
                errorLoghandling.SaveError("", "System", "RelationRepository/GetAllRelationType", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get All Relation Type");
                throw e;
            }
            

        }
        #endregion


        #region Get Relation By RelationType
        /// <summary>
        /// Get All Relation
        /// </summary>
        /// <returns></returns>
        public IList<RelationModel> GetAllRelationByRelationType()
        {
            // Uses the same cache pattern as GetAllRelation, under its own key. The key also
            // appears in the removal lists of the write methods, so writes invalidate it.
            var relationModel = new List<RelationModel>();
            try
            {
                var myVariable = string.Empty;
                //Relation using Name
                myVariable = "GetAllRelationByRelationType";

                var disableCachebykeyManual = CommanMethods.IsDisableCache();
                var disablecachekyflag = ConfigurationManager.AppSettings.Get("DisableCacheByKey");

                if (cacheProvider.IsSet(myVariable))
                {
                    relationModel = (List<RelationModel>)cacheProvider.Get(myVariable);
                    return relationModel;
                }
                else
                {
                    // This value is passed to the same GetAllRelation procedure in place of "All",
                    // so a differently filtered set comes back under a separate cache key.
                    var getfilteredrelationtype = "GRBC";
                    
                    var result = dataContext.RelationWithOtherDatas.SqlQuery("GetAllRelation @p0", getfilteredrelationtype);

                    // No OrderBy is applied here, so the list keeps the order in which the
                    // procedure returns rows, unlike GetAllRelation.
                    relationModel = (from relation in result
                            select new RelationModel
                            {

                                RelationID = relation.RelationID,
                                RelationName = relation.RelationName,
                                EmailAddress = relation.EmailAddress,
                                ExternalReference = relation.ExternalReference,
                                RelationTypeID = relation.RelationTypeID,
                                RelationTypeName = relation.RelationTypeName,
                                CreatedAt = relation.CreatedAt,
                                CreatedUser = relation.CreatedUser,
                                UserID = relation.UserID,
                                DisplayName = relation.DisplayName,
                                UpdatedAt = relation.UpdatedAt,
                                UpdatedUser = relation.UpdatedUser,
                                IsActive = relation.IsActive

                            }).ToList();

                    // The same substring rule applies: any DisableCacheByKey value containing
                    // "getallrelationbyrelationtype", ignoring case, stops this list being cached.
                    if (disableCachebykeyManual == false
                    && !disablecachekyflag.ToLower().Contains(myVariable.ToLower()))
                    {
                        cacheProvider.Set(myVariable, relationModel, 1440);
                    }

                    return relationModel;

                }
            }
            catch (Exception e)
            {
                var errorLoghandling = new ErrorLogHandling();
                errorLoghandling.SaveError("", "System", "RelationRepository/GetAllRelationByRelationType", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get All Relation By Relation Type");
                throw e;
            }



        }
        #endregion

        /// <summary>
        /// Synergy portal relations: the same list as GetAllFenranixPortalRelationByRelationType
        /// </summary>
        public IList<RelationModel> GetAllSynegyPortalRelationByRelationType()
        {
            // Adds no caching or logging of its own; callers get exactly the list, and any
            // exception, from GetAllFenranixPortalRelationByRelationType.
            return GetAllFenranixPortalRelationByRelationType();
        }
    }
}
