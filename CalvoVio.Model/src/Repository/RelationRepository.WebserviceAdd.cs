/*
 * Adds relation records that arrive through a web service and answers lookups on relations.
 * AddNewRelationForWebservice checks the request in a fixed order, using the string overload of
 * IsExternalReferenceExists and IsRelationTypeExists, then stores a new Relation through AddNew.
 * After storing it, it evicts a set of cached relation lists, so later reads such as
 * GetAllFenranixPortalRelationByRelationType rebuild from the database. Every outcome of that
 * method, failures included, is packed by SetWebserviceResponse into one response object whose
 * ErrorType separates request rejections from system errors. The other methods share the inherited
 * dataContext and cacheProvider, log failures through ErrorLogHandling and rethrow.
 */
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL;
using System.Linq;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Collections.Generic;
using CalvoVio.Helper;
using CalvoVio.ErrorHanddling;
using System;
using CalvoVio.Model.Repository;


namespace CalvoVio.Model.Repository
{
    public partial class RelationRepository : BaseRepository<Relation, CalvoVioDBContext>, IRelationRepository
    {
        #region new methods

        /// <summary>
        /// Returns the first RelationUsers link for the given user, or null when the user has none.
        /// </summary>
        public RelationUserModel GetRelationUserByUserId(int userId)
        {
            try
            {
                // DisplayName comes from a nested lookup in Users on the same UserID inside the
                // projection, so it is null when no matching user row exists.
                return dataContext.RelationUsers.Where(relation => relation.UserID == userId).Select(relation => new RelationUserModel
                {
                    RelationID = relation.RelationID,
                    UserID = relation.UserID,
                    RelationUserID = relation.RelationUserID,
                    DisplayName = (from u in dataContext.Users where u.UserID == relation.UserID select u.DisplayName).FirstOrDefault()
                }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling ObjErrorLog = new ErrorLogHandling();
                // Logs with an empty first argument and "System" as the source, then rethrows so
                // the caller still sees the failure.
                ObjErrorLog.SaveError("", "System", "RelationRepository/GetRelationUserByUserId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Relation User By User Id");
                throw (ex);
            }
        }

        /// <summary>
        /// Reports true when any relation other than relationId carries exactly this reference, so
        /// a relation's own row never counts as a clash with itself.
        /// </summary>
        public bool IsExternalReferenceExists(int relationId, string externalreference)
        {
            try
            {
                // The comparison is plain equality, so a null externalreference only matches
                // relations whose reference is also null.
                return GetifAny(r => r.RelationID != relationId && r.ExternalReference == externalreference);
            }
            catch (Exception ex)
            {
                ErrorLogHandling ObjErrorLog = new ErrorLogHandling();
                ObjErrorLog.SaveError("", "System", "RelationRepository/IsExternalReferenceExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is External Reference Exists Or Not");
                throw (ex);
            }
        }

        //Send GRBSA as parameter to get all fenranix portal relation
        public IList<RelationModel> GetAllFenranixPortalRelationByRelationType()
        {
            List<RelationModel> relationModelList = new List<RelationModel>();
            string Key;
            bool IsDisableCache;
            string DisableCache;
            try
            {
                relationModelList = new List<RelationModel>();
                Key = "";
                Key = "GetAllFenranixPortalRelationByRelationType";
                IsDisableCache = CommanMethods.IsDisableCache();
                DisableCache = System.Configuration.ConfigurationManager.AppSettings.Get("DisableCacheByKey");

                // A cached list is returned as is, without reading the disable settings, so
                // switching caching off has no effect until the entry expires or is removed.
                if (cacheProvider.IsSet(Key))
                {
                    relationModelList = (List<RelationModel>)cacheProvider.Get(Key);
                    return relationModelList;
                }

                var RelationType = "GRBSA";
                // Runs the GetAllRelation stored procedure with the relation type passed as its
                // single positional parameter.
                var GetRelations = dataContext.RelationWithOtherDatas.SqlQuery("GetAllRelation @p0", RelationType);
                // Projects each row to a RelationModel and sorts by RelationName before the list
                // is materialised, so both the cached and the returned list are in name order.
                relationModelList = GetRelations.Select(relation => new RelationModel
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
                    IsActive = relation.IsActive,
                }).OrderBy(r => r.RelationName).ToList();
                // Caching is skipped when caching is turned off as a whole, or when this key
                // appears in the DisableCacheByKey setting. The match is a case-insensitive
                // substring, so a setting of "FenranixPortal" also turns it off.
                if (IsDisableCache == false)
                {
                    if (DisableCache.ToLower().Contains(Key.ToLower()) == false)
                    {
                        // Stores the list under the same key checked above;
                        // AddNewRelationForWebservice removes this key after each insert.
                        cacheProvider.Set(Key, relationModelList, 1440);
                    }
                }
                return relationModelList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ObjErrorLog = new ErrorLogHandling();
                ObjErrorLog.SaveError("", "System", "RelationRepository/GetAllFenranixPortalRelationByRelationType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Fenranix Portal Relation By Relation Type");
                throw (ex);
            }
        }
        /// <summary>
        /// This overload does not exclude any relation, so it answers whether the reference is used
        /// anywhere at all; it is the check applied before an insert.
        /// </summary>
        public bool IsExternalReferenceExists(string ExternalReference)
        {
            List<Relation> users;
            try
            {
                // Loads every matching relation into memory and then reports whether that list is
                // non-empty.
                users = dataContext.Relations.Where(u => u.ExternalReference == ExternalReference).ToList<Relation>();

                if (users.Count() > 0)
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ObjErrorLog = new ErrorLogHandling();
                ObjErrorLog.SaveError("", "System", "RelationRepository/IsExternalReferenceExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is External Reference Exists Or Not");
                throw (ex);
            }
        }

        /// <summary>
        /// Returns a response in every case instead of throwing, with ErrorType "Custom" for a
        /// rejected request, "System" for an exception and an empty string on success.
        /// </summary>
        public ResponseRelationWebserviceModel AddNewRelationForWebservice(RequestRelationModel requestrelationModel, int userId)
        {
            ResponseRelationWebserviceModel responseModel = new ResponseRelationWebserviceModel();
            string ActionName = "RelationRepository/AddNewRelationForWebservice";
            try
            {
                // A value of "?" counts as missing, the same as null, empty or whitespace.
                if (string.IsNullOrWhiteSpace(requestrelationModel.ExternalReference) || requestrelationModel.ExternalReference == "?")
                {
                    return SetWebserviceResponse(responseModel, requestrelationModel.EmailAddress, "An ExternalReference is required.", "", ActionName, "Custom");
                }

                // Runs before the other field checks, so a duplicate reference is reported even
                // when other fields are also invalid.
                if (IsExternalReferenceExists(requestrelationModel.ExternalReference))
                {
                    return SetWebserviceResponse(responseModel, requestrelationModel.EmailAddress, "This Relation already exists. The\u00A0ExternalReference is already in Use.", "", ActionName, "Custom");
                }

                // A missing RelationTypeID is accepted; only a supplied ID has to exist.
                if (requestrelationModel.RelationTypeID.HasValue && !IsRelationTypeExists(requestrelationModel.RelationTypeID))
                {
                    return SetWebserviceResponse(responseModel, requestrelationModel.EmailAddress, "This RelationTypeID is not available in the database.", "", ActionName, "Custom");
                }

                // Phones of 15 characters or more are rejected, so "+31612345678" (12 characters)
                // passes while a 15-character number fails; a null phone is allowed.
                if (requestrelationModel.Phone != null && requestrelationModel.Phone.Length >= 15)
                {
                    return SetWebserviceResponse(responseModel, requestrelationModel.EmailAddress, "Invalid Phone Number", "", ActionName, "Custom");
                }

                // The relation's own email is optional, but when given it must pass IsValidEmail;
                // the request's EmailAddress is a separate field that is only echoed back in the
                // response.
                if (!string.IsNullOrWhiteSpace(requestrelationModel.RelationEmailAddress) && !CommonHelper.IsValidEmail(requestrelationModel.RelationEmailAddress))
                {
                    return SetWebserviceResponse(responseModel, requestrelationModel.EmailAddress, "Invalid RelationEmailAddress", "", ActionName, "Custom");
                }

                // Copies the request fields onto a new entity one by one; fields the request does
                // not supply stay at their defaults.
                Relation relation = new Relation();
                relation.RelationName = requestrelationModel.RelationName;
                relation.EmailAddress = requestrelationModel.RelationEmailAddress;
                relation.ExternalReference = requestrelationModel.ExternalReference;
                relation.City = requestrelationModel.City;
                relation.Phone = requestrelationModel.Phone;
                relation.Zipcode = requestrelationModel.Zipcode;
                relation.Street = requestrelationModel.Street;
                relation.HouseNr = requestrelationModel.HouseNr;
                relation.HouseNrExt = requestrelationModel.HouseNrExt;
                relation.ChangeSource = requestrelationModel.ChangeSource;
                relation.RelationTypeID = requestrelationModel.RelationTypeID;
                relation.FirstName = requestrelationModel.FirstName;
                relation.MiddleName = requestrelationModel.MiddleName;
                relation.LastName = requestrelationModel.LastName;
                relation.Address = requestrelationModel.Address;
                relation.PostalCity = requestrelationModel.PostalCity;
                relation.IBAN = requestrelationModel.IBAN;
                relation.IsActive = requestrelationModel.IsActive;
                // The request's Gender value is stored as the relation's GenderID.
                relation.GenderID = requestrelationModel.Gender;
                // CreatedAt uses the server's local time, and CreatedUser records the userId
                // passed by the caller, not a value from the request.
                relation.CreatedAt = DateTime.Now;
                relation.CreatedUser = userId;
                AddNew(relation);

                // Evicts every cached relation list, including the one built by
                // GetAllFenranixPortalRelationByRelationType, so that no cached list can omit the
                // new relation.
                cacheProvider.Remove("GetAllRelation");
                cacheProvider.Remove("GetAllRelationByRelationType");
                cacheProvider.Remove("GetAllPortalRelationByRelationType");
                cacheProvider.Remove("GetAllQuestionnaireRelationByRelationType");
                cacheProvider.Remove("GetAllSalesRelationByRelationType");
                cacheProvider.Remove("GetAllFenranixPortalRelationByRelationType");
                cacheProvider.Remove("GetAllLeadRelationByRelationType");

                // The ID is read from the entity after AddNew returns, so the response carries
                // whatever key AddNew leaves on it.
                responseModel.RelationID = relation.RelationID;
                return SetWebserviceResponse(responseModel, requestrelationModel.EmailAddress, "The Relation was added successfully.", "", ActionName, "");
            }
            catch (DbEntityValidationException ex)
            {
                // Builds a readable message from Entity Framework validation errors and returns it
                // as the custom message, with the exception text as the system message.
                string validationMessage = string.Empty;
                foreach (DbEntityValidationResult validationResult in ex.EntityValidationErrors)
                {
                    // Each entry begins with a header naming the entity type and its state, for
                    // example "Entity of type "Relation" in state "Added" has the following
                    // validation errors:".
                    validationMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);
                    foreach (DbValidationError validationError in validationResult.ValidationErrors)
                    {
                        // Adds one line per failed property, each on a new line under the header.
                        validationMessage = validationMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                return SetWebserviceResponse(responseModel, requestrelationModel.EmailAddress, validationMessage, ex.Message.ToString(), ActionName, "System");
            }
            catch (Exception ex)
            {
                // Any other exception becomes a generic message plus the exception text; this
                // method does not write to ErrorLogHandling, so the failure is only reported in
                // the response.
                return SetWebserviceResponse(responseModel, requestrelationModel.EmailAddress, "Error generating at Add New Relation For Web service.", ex.Message.ToString(), ActionName, "System");
            }
        }

        /// <summary>
        /// Fills the given response in place and returns that same instance, so fields set earlier,
        /// such as RelationID, are kept.
        /// </summary>
        private static ResponseRelationWebserviceModel SetWebserviceResponse(ResponseRelationWebserviceModel responseModel, string emailAddress, string customMessage, string systemMessage, string actionName, string errorType)
        {
            responseModel.EmailAddress = emailAddress;
            responseModel.CustomMessage = customMessage;
            responseModel.SystemMessage = systemMessage;
            responseModel.ActionName = actionName;
            responseModel.ErrorType = errorType;
            return responseModel;
        }
        #endregion new methods
    }
}
