/*
 * Answers relation queries for the modules and updates a relation. Two checks report whether any
 * Project or Report row points at a relation. Four list methods share one pattern: look up a fixed
 * cache key, and on a miss run the GetAllRelation stored procedure with a type code, map the rows
 * to RelationModel, sort by name and store the result. UpdateRelationForModule copies a
 * RelationModel onto the stored Relation entity and then evicts the cached list keys, so the next
 * list call reloads from the database. Failures are logged through ErrorLogHandling and rethrown,
 * except validation errors in the update, which are logged and reported as false.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using CalvoVio.ErrorHanddling;
using System.Data.Entity;
using System.Configuration;
using System.Data.Entity.Validation;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.Helper;

namespace CalvoVio.Model.Repository
{
    public partial class RelationRepository : BaseRepository<Relation, CalvoVioDBContext>, IRelationRepository
    {
        #region Get All Project by Relation Id

        /// <summary>
        ///  Get All Project by Relation Id
        /// </summary>
        /// <param name="relationId"></param>
        /// <returns></returns>
        public bool IsProjectExists(int relationId)
        {
            List<Project> projects = new List<Project>();

            try
            {
                // Filters on RelationID and loads every matching Project into memory, so the count
                // below is taken over the full result.
                projects = dataContext.Projects.Where(u => u.RelationID == relationId).ToList();
                // Returns true when at least one project references the relation and false when
                // none do, for example a relation with no projects at all.
                if (projects.Count() > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling obj = new ErrorLogHandling();
                // Records the exception with the user field empty and the source "System", then
                // rethrows so the caller still sees the failure.
                obj.SaveError(string.Empty, "System", "RelationRepository/IsRelationExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Relation Exists Or Not");
                throw ex;
            }
        }

        #endregion Get All Project by Relation Id

        #region Get All Relation By Relation Type Asc

        /// <summary>
        /// GET Relation By Relation Type
        /// </summary>
        /// <returns></returns>
        public IList<RelationModel> GetAllPortalRelationByRelationType()
        {
            List<RelationModel> relationModelList = new List<RelationModel>();
            string cacheKeyName = "";
            try
            {
                #region Get Cache Data

                // This key is both the cache entry name and the text searched for in the
                // DisableCacheByKey setting. UpdateRelationForModule removes it by the same
                // literal, so a rename must change both places.
                cacheKeyName = "GetAllPortalRelationByRelationType";
                // Both disable switches are read before the cache lookup but are only applied when
                // storing. A value already in the cache is still returned while caching is
                // disabled.
                bool isDisableCache = CommanMethods.IsDisableCache();
                string disableCacheByKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                // On a hit the cached object is cast straight to List<RelationModel>. This works
                // because the Set call below only ever stores that type under this key.
                if (cacheProvider.IsSet(cacheKeyName))
                {
                    relationModelList = (List<RelationModel>)cacheProvider.Get(cacheKeyName);
                    return relationModelList;
                }

                #endregion Get Cache Data

                // The type code is passed as the stored procedure's single parameter @p0. Each
                // list method in this class differs mainly in this code and its cache key.
                string PortalRelationType = "GRBP";
                // SqlQuery does not run here; the procedure executes when ToList enumerates it.
                // The projection and ordering then run in memory over the returned rows.
                var relationModel = dataContext.RelationWithOtherDatas.SqlQuery("GetAllRelation @p0", PortalRelationType);
                relationModelList = (
                            from relation in relationModel
                            select new RelationModel
                            {
                                // Only the listed summary fields are copied; address, phone and
                                // payment fields of the relation are not part of these list
                                // results.
                                RelationID = relation.RelationID,
                                RelationName = relation.RelationName,
                                EmailAddress = relation.EmailAddress,
                                ExternalReference = relation.ExternalReference,
                                RelationTypeID = relation.RelationTypeID,
                                RelationTypeName = relation.RelationTypeName,
                                CreatedAt = relation.CreatedAt,
                                CreatedUser = relation.CreatedUser,
                                UpdatedAt = relation.UpdatedAt,
                                UpdatedUser = relation.UpdatedUser,
                                UserID = relation.UserID,
                                DisplayName = relation.DisplayName,
                                IsActive = relation.IsActive
                            }).OrderBy(r => r.RelationName).ToList();

            #region SET Cache Data

            // The result is stored only when the global switch is off and the DisableCacheByKey
            // text does not contain the key name, compared case-insensitively. With a setting of
            // "getallsalesrelationbyrelationtype,GetAllLeadRelationByRelationType", the sales and
            // lead lists are not stored but this portal list is.
            if (!isDisableCache && !disableCacheByKey.ToLower().Contains(cacheKeyName.ToLower()))                            
            { 
              // The entry is stored with a lifetime argument of 1440 and stays until it expires or
              // UpdateRelationForModule removes the key.
              cacheProvider.Set( cacheKeyName,relationModelList, 1440);            
            }
            #endregion




            // The returned list is sorted ascending by RelationName. An empty procedure result
            // yields an empty list, and that empty list is cached as well.
            return relationModelList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError(string.Empty, "System", "RelationRepository/GetAllPortalRelationByRelationType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Portal Relation By Relation Type");
                // The message is logged under this method's name and the same exception object is
                // rethrown to the caller.
                throw ex;
            }
        }

        #region Is Report Exists or Not

        /// <summary>
        ///  Is Report Exists or Not
        /// </summary>
        /// <param name="relationId"></param>
        /// <returns></returns>
        public bool IsReportExists(int relationId)
        {
            List<Report> reports = new List<Report>();

            try
            {
                // Same approach as IsProjectExists, applied to the Reports set: it matches on
                // RelationID and loads the matching rows before counting them.
                reports = dataContext.Reports.Where(u => u.RelationID == relationId).ToList();
                if (reports.Count() > 0)
                {
                    // A single report is enough to return true.
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError(string.Empty, "System", "RelationRepository/IsReportExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Report Exists or Not");
                // Rethrows after logging, so a database failure is never reported as "no reports
                // exist".
                throw ex;
            }
        }

        #endregion Is Report Exists or Not

        #endregion Get All Relation By Relation Type Asc

        #region Get All Questionnaire Relation By Relation Type Asc

        /// <summary>
        /// GET All Questionnaire Relation By Relation Type
        /// </summary>
        /// <returns></returns>
        public IList<RelationModel> GetAllQuestionnaireRelationByRelationType()
        {
            List<RelationModel> relationModelList = new List<RelationModel>();
            string cacheKeyName = "";
            try
            {
                #region Get Cache Data

                // This is the questionnaire list's own cache key, which UpdateRelationForModule
                // also evicts.
                cacheKeyName = "GetAllQuestionnaireRelationByRelationType";
                bool isDisableCache = CommanMethods.IsDisableCache();
                string disableCacheByKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                // A cached questionnaire list is returned without checking the disable switches,
                // the same as the portal list.
                if (cacheProvider.IsSet(cacheKeyName))
                {
                    relationModelList = (List<RelationModel>)cacheProvider.Get(cacheKeyName);
                    return relationModelList;
                }

                #endregion Get Cache Data

                // This code selects which relations the procedure returns for the questionnaire
                // list. The mapping and sorting below match the portal list.
                string QTNNOTINVITED = "GRBA";
                // The same GetAllRelation procedure is used with a different parameter. Each cache
                // key therefore holds a different subset of relations.
                var relationModel = dataContext.RelationWithOtherDatas.SqlQuery("GetAllRelation @p0", QTNNOTINVITED);
                relationModelList = (
                            from relation in relationModel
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
                                UpdatedAt = relation.UpdatedAt,
                                UpdatedUser = relation.UpdatedUser,
                                UserID = relation.UserID,
                                DisplayName = relation.DisplayName,
                                IsActive = relation.IsActive
                            }).OrderBy(r => r.RelationName).ToList();

            #region SET Cache Data

            // The same storing rule applies: setting the DisableCacheByKey text to include
            // "GetAllQuestionnaireRelationByRelationType" stops only this list from being stored.
            if (!isDisableCache && !disableCacheByKey.ToLower().Contains(cacheKeyName.ToLower()))                            
            { 
              cacheProvider.Set( cacheKeyName,relationModelList, 1440);            
            }
            #endregion
            // The list is ordered by RelationName, whichever way the cache or the procedure
            // returned it.
            return relationModelList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling obj = new ErrorLogHandling();
                // The log entry names the questionnaire method so failures can be told apart from
                // the other three list methods.
                obj.SaveError(string.Empty, "System", "RelationRepository/GetAllQuestionnaireRelationByRelationType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Questionnaire Relation By Relation Type");
                throw ex;
            }
        }

        #endregion Get All Questionnaire Relation By Relation Type Asc

        #region GET all Sales Relation By Relation Type

        /// <summary>
        /// GET All Sales Relation By Relation Type Asc
        /// </summary>
        /// <returns></returns>
        public IList<RelationModel> GetAllSalesRelationByRelationType()
        {
            List<RelationModel> relationModelList = new List<RelationModel>();
            string cacheKeyName = "";
            try
            {
                #region Get Cache Data

                // Sales list cache key; it is the third of the four list keys evicted after an
                // update.
                cacheKeyName = "GetAllSalesRelationByRelationType";
                bool isDisableCache = CommanMethods.IsDisableCache();
                string disableCacheByKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                // A hit skips the database entirely. After a direct database change, the list
                // reflects it only once the entry expires or an update evicts it.
                if (cacheProvider.IsSet(cacheKeyName))
                {
                    relationModelList = (List<RelationModel>)cacheProvider.Get(cacheKeyName);
                    return relationModelList;
                }

                #endregion Get Cache Data

                // This type code is passed to the procedure as @p0. The property assignments below
                // are in a different order from the portal list, but the same thirteen fields are
                // copied.
                var salesRelationType = "GRBCSE";
                var relationModel = dataContext.RelationWithOtherDatas.SqlQuery("GetAllRelation @p0", salesRelationType);
                relationModelList = (
                            from relation in relationModel
                            select new RelationModel
                            {
                                // The same RelationModel fields are mapped here as in the other
                                // list methods, so the cached lists are interchangeable in shape.
                                RelationID = relation.RelationID,
                                RelationName = relation.RelationName,
                                EmailAddress = relation.EmailAddress,
                                ExternalReference = relation.ExternalReference,
                                UserID = relation.UserID,
                                DisplayName = relation.DisplayName,
                                RelationTypeID = relation.RelationTypeID,
                                RelationTypeName = relation.RelationTypeName,
                                CreatedAt = relation.CreatedAt,
                                CreatedUser = relation.CreatedUser,
                                UpdatedAt = relation.UpdatedAt,
                                UpdatedUser = relation.UpdatedUser,
                                IsActive = relation.IsActive
                            }).OrderBy(r => r.RelationName).ToList();

            #region SET Cache Data

            // Caching is skipped when the global switch is on or the key name appears anywhere in
            // the DisableCacheByKey text.
            if (!isDisableCache && !disableCacheByKey.ToLower().Contains(cacheKeyName.ToLower()))                            
            { 
              // The stored instance is the one this call returns.
              cacheProvider.Set( cacheKeyName,relationModelList, 1440);            
            }
            #endregion
            return relationModelList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError(string.Empty, "System", "RelationRepository/GetAllSalesRelationByRelationType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Sales Relation By Relation Type");
                // The sales list failure is logged and rethrown, matching the other list methods.
                throw ex;
            }
        }

        #endregion GET all Sales Relation By Relation Type

        #region GET all Lead Relation By Relation Type
        /// <summary>
        /// GET All Lead Relation By Relation Type Asc
        /// </summary>
        /// <returns></returns>
        public IList<RelationModel> GetAllLeadRelationByRelationType()
        {
            List<RelationModel> relationModelList = new List<RelationModel>();
            string cacheKeyName = "";
            try
            {
                #region Get Cache Data

                // Lead list cache key, removed together with the other list keys in
                // UpdateRelationForModule.
                cacheKeyName = "GetAllLeadRelationByRelationType";
                bool isDisableCache = CommanMethods.IsDisableCache();
                string disableCacheByKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                if (cacheProvider.IsSet(cacheKeyName))
                {
                    relationModelList = (List<RelationModel>)cacheProvider.Get(cacheKeyName);
                    return relationModelList;
                }

                #endregion Get Cache Data

                // This code selects the lead relations. Apart from this value and the key, the
                // method follows the same read, map, sort and store steps as the others.
                var LeadRelationType = "GRBM";
                var relationModel = dataContext.RelationWithOtherDatas.SqlQuery("GetAllRelation @p0", LeadRelationType);
                relationModelList = (
                            from relation in relationModel
                            select new RelationModel
                            {
                                RelationID = relation.RelationID,
                                RelationName = relation.RelationName,
                                EmailAddress = relation.EmailAddress,
                                ExternalReference = relation.ExternalReference,
                                UserID = relation.UserID,
                                DisplayName = relation.DisplayName,
                                RelationTypeID = relation.RelationTypeID,
                                RelationTypeName = relation.RelationTypeName,
                                CreatedAt = relation.CreatedAt,
                                CreatedUser = relation.CreatedUser,
                                UpdatedAt = relation.UpdatedAt,
                                UpdatedUser = relation.UpdatedUser,
                                IsActive = relation.IsActive
                            }).OrderBy(r => r.RelationName).ToList();


            #region SET Cache Data

            // The same case-insensitive substring test is applied against DisableCacheByKey as in
            // the other list methods.
            if (!isDisableCache && !disableCacheByKey.ToLower().Contains(cacheKeyName.ToLower()))                            
            { 
              cacheProvider.Set( cacheKeyName,relationModelList, 1440);            
            }
            #endregion
            // The lead list is returned sorted by RelationName.
            return relationModelList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError(string.Empty, "System", "RelationRepository/GetAllLeadRelationByRelationType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All LeadRelation By RelationType");
                // Any failure, including a cast failure on a cached value, is logged and rethrown.
                throw ex;
            }

        }
        #endregion GET all Lead Relation By Relation Type

        #region UPDATE RELATION FOR MODULE

        /// <summary>
        /// UPDATE RELATION FOR MODULE RELATION
        /// </summary>
        /// <param name="relationModel"></param>
        /// <returns></returns>
        public bool UpdateRelationForModule(RelationModel relationModel)
        {
            bool result;
            Relation objRelation;
            try
            {
                // FirstOrDefault gives null when no relation has this ID. The next assignment then
                // throws, and that exception reaches the general catch, which rethrows it without
                // logging.
                objRelation = dataContext.Relations.FirstOrDefault(relationobj => relationobj.RelationID == relationModel.RelationID);

                // Every editable column is overwritten from the model. Fields the caller leaves
                // unset therefore replace the stored values with null or defaults.
                objRelation.RelationID = relationModel.RelationID;
                objRelation.RelationName = relationModel.RelationName;
                objRelation.EmailAddress = relationModel.EmailAddress;
                objRelation.ExternalReference = relationModel.ExternalReference;
                objRelation.UserID = relationModel.UserID;
                objRelation.RelationTypeID = relationModel.RelationTypeID;
                objRelation.City = relationModel.City;
                objRelation.Phone = relationModel.Phone;
                objRelation.Zipcode = relationModel.Zipcode;
                objRelation.Street = relationModel.Street;
                objRelation.HouseNr = relationModel.HouseNr;
                objRelation.HouseNrExt = relationModel.HouseNrExt;
                objRelation.ChangeSource = relationModel.ChangeSource;
                objRelation.SearchCode = relationModel.SearchCode;
                objRelation.FirstName = relationModel.FirstName;
                objRelation.MiddleName = relationModel.MiddleName;
                objRelation.LastName = relationModel.LastName;
                objRelation.Address = relationModel.Address;
                objRelation.PhoneAlternative = relationModel.PhoneAlternative;
                objRelation.PhoneMobile = relationModel.PhoneMobile;
                objRelation.DateOfBirth = relationModel.DateOfBirth;
                objRelation.CountryID = relationModel.CountryID;
                objRelation.EmailAddressAlternative = relationModel.EmailAddressAlternative;
                objRelation.PostalAddressDiff = relationModel.PostalAddressDiff;
                objRelation.PostalAddress = relationModel.PostalAddress;
                objRelation.PostalStreet = relationModel.PostalStreet;
                objRelation.PostalHouseNr = relationModel.PostalHouseNr;
                objRelation.PostalHouseNrExt = relationModel.PostalHouseNrExt;
                objRelation.PostalPostalCode = relationModel.PostalPostalCode;
                objRelation.IBAN = relationModel.IBAN;
                objRelation.DirectDebit = relationModel.DirectDebit;
                objRelation.DirectDebitAscriptionDiff = relationModel.DirectDebitAscriptionDiff;
                objRelation.DirectDebitAscription = relationModel.DirectDebitAscription;
                objRelation.DirectDebitAddress = relationModel.DirectDebitAddress;
                objRelation.DirectDebitPostalCode = relationModel.DirectDebitPostalCode;
                objRelation.Comments = relationModel.Comments;
                objRelation.PostalCountryID = relationModel.PostalCountryID;
                objRelation.City = relationModel.City;
                objRelation.PostalCity = relationModel.PostalCity;
                // The updater always comes from the current session, and the update time is the
                // server's local clock, whatever the model carries.
                objRelation.UpdatedUser = SessionHelper.UserID;
                objRelation.UpdatedAt = System.DateTime.Now;
                // The creation fields are taken from the model. The caller must send back the
                // original values, or the stored creation data is replaced.
                objRelation.CreatedUser = relationModel.CreatedUser;
                objRelation.CreatedAt = relationModel.CreatedAt;
                objRelation.DirectDebitCity = relationModel.DirectDebitCity;
                objRelation.DirectDebitEmailAddress = relationModel.DirectDebitEmailAddress;
                objRelation.DirectDebitPhone = relationModel.DirectDebitPhone;
                // A null IsActive is stored as false, so a model with IsActive unset deactivates
                // the relation. A value of true or false is copied as is.
                if (!relationModel.IsActive.HasValue)
                {
                   objRelation.IsActive = false;
                }
                else
                {
                    objRelation.IsActive = relationModel.IsActive;
                }
                objRelation.GenderID = relationModel.GenderID;
                objRelation.LanguageID = relationModel.LanguageID;
                // Update, inherited from BaseRepository, receives the modified entity. A
                // DbEntityValidationException raised here is handled below by returning false
                // instead of throwing.
                Update(objRelation);

                // Removing these keys makes the next call to each cached list method reload from
                // the database. Eviction only runs after Update completes, so a failed update
                // leaves the caches untouched.
                cacheProvider.Remove("GetAllRelation");
                cacheProvider.Remove("GetAllRelationByRelationType");
                cacheProvider.Remove("GetAllPortalRelationByRelationType");
                cacheProvider.Remove("GetAllQuestionnaireRelationByRelationType");
                cacheProvider.Remove("GetAllSalesRelationByRelationType");
                cacheProvider.Remove("GetAllFenranixPortalRelationByRelationType");
                cacheProvider.Remove("GetAllLeadRelationByRelationType");
                // True means the update call completed without throwing.
                result = true;
            }
            catch (DbEntityValidationException e)
            {
                // The message is built as a header naming the entity type and state, followed by
                // one line per invalid property. For example, a Relation in state Modified with a
                // bad email gives the header plus one line that names EmailAddress and its
                // validation message.
                string sErr = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    sErr = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        sErr = sErr + System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling obj = new ErrorLogHandling();

                // The assembled property messages go into the detail field, alongside the
                // exception's stack trace and message.
                obj.SaveError(string.Empty, "System", "RelationRepository/UpdateRelationForModule", e.StackTrace.ToString(), e.Message.ToString(), sErr);
                // Validation failures are not rethrown. Callers must check the returned false to
                // detect them.
                result = false;


            }
            catch (Exception ex)
            {

                // Any other exception, including the null reference from a missing relation,
                // propagates unchanged and is not logged here, unlike in the other methods of this
                // class.
                throw ex;
            }
            // This is reached only when the update succeeded (true) or a validation error was
            // caught (false).
            return result;
        }

        #endregion UPDATE RELATION FOR MODULE
    }
}
