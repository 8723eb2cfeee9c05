/*
 * Stores relations and their links to users, and reads those links back. AddNewTestRelation builds
 * a new Relation from a RelationModel, while UpdateTestRelation and UpdateOtherRelation load an
 * existing one and overwrite its fields. All three clear the same set of cached relation lists,
 * then turn the comma-separated RelationUserID text into one RelationUser row per user ID. The
 * updates first delete every link the relation already has, so the list sent always replaces the
 * stored links rather than adding to them. GetUserByRelationId and GetAllRelationUserByRelationId
 * return the link rows for one relation ID, and the second also looks up each user's display name.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public partial class RelationRepository : BaseRepository<Relation, CalvoVioDBContext>, IRelationRepository
    {
        /// <summary>
        /// Returns objRelation.RelationID as it stands after SaveChanges. On an entity validation
        /// failure it logs the details and rethrows, while the update methods below log and return
        /// false instead.
        /// </summary>
        public int AddNewTestRelation(RelationModel relationModel)
        {
            try
            {
                // Starting with an empty array means a null RelationUserID adds no link rows,
                // because the loop further down then runs zero times.
                string[] clientId = new string[0];
                if (relationModel.RelationUserID != null)//island who not assign yet
                {
                    // A trailing comma is stripped before splitting, so "3,7," gives ["3","7"].
                    // The trimmed text is written back into the caller's model. An empty middle
                    // entry such as "3,,7" still reaches Convert.ToInt32 as "" and throws a
                    // FormatException.
                    relationModel.RelationUserID = relationModel.RelationUserID.TrimEnd(',');
                    clientId = relationModel.RelationUserID.Split(',');
                }

                Relation objRelation = new Relation();

                objRelation.RelationID = relationModel.RelationID;
                objRelation.RelationName = relationModel.RelationName;
                objRelation.EmailAddress = relationModel.EmailAddress;
                objRelation.ExternalReference = relationModel.ExternalReference;
                objRelation.UserID = relationModel.UserID;
                objRelation.RelationTypeID = relationModel.RelationTypeID;
                // The creator is taken from the session rather than from the model, so a caller
                // cannot set it.
                objRelation.CreatedUser = SessionHelper.UserID;
                objRelation.CreatedAt = DateTime.Now;
                // A null IsActive on the model is stored as false, so a relation saved without the
                // flag counts as inactive.
                if (relationModel.IsActive == null)
                    objRelation.IsActive = false;
                else
                    objRelation.IsActive = relationModel.IsActive;
                this.AddNew(objRelation);

                //Reomve all Portal and Relation Cache	
                cacheProvider.Remove("GetAllRelation");
                // Each cached list is named by its own key. A cache added later that holds
                // relations would need its own Remove here and in both update methods, or it would
                // keep serving old data.
                cacheProvider.Remove("GetAllRelationByRelationType");
                cacheProvider.Remove("GetAllPortalRelationByRelationType");
                cacheProvider.Remove("GetAllQuestionnaireRelationByRelationType");
                cacheProvider.Remove("GetAllSalesRelationByRelationType");
                cacheProvider.Remove("GetAllFenranixPortalRelationByRelationType");
                cacheProvider.Remove("GetAllLeadRelationByRelationType");

                // Adds one RelationUser per ID and copies RelationID from objRelation. This code
                // does not filter duplicates, so "4,4" queues two rows for user 4.
                for (int i = 0; i < clientId.Length; i++)
                {
                    int A = Convert.ToInt32(clientId[i]);

                    var userData = new RelationUser();
                    userData.RelationID = objRelation.RelationID;
                    userData.UserID = A;
                    dataContext.RelationUsers.Add(userData);
                }
                // The queued link rows are written in this one SaveChanges call.
                dataContext.SaveChanges();
                return objRelation.RelationID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                string errorList = string.Empty;
                // Builds the log text from Entity Framework validation results: a header giving
                // the entity type and its tracking state, followed by one line per failing
                // property with its message.
                foreach (var eve in ex.EntityValidationErrors)
                {
                    errorList =
                        string.Format(
                            "Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                            eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorList = errorList + Environment.NewLine +
                                    string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                        ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling err = new ErrorLogHandling();
                // The entry is logged under the label "RelationRepository/AddNewRelation". After
                // logging, the same exception is thrown on to the caller.
                err.SaveError("", "System", "RelationRepository/AddNewRelation", ex.StackTrace.ToString(), ex.Message.ToString(), errorList);
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a bad number in the user list, goes to the caller
                // without being logged here.
                throw ex;
            }
        }

        /// <summary>
        /// Returns the link rows of one relation as RelationUserModel items, or an empty list when
        /// it has none.
        /// </summary>
        public IList<RelationUserModel> GetUserByRelationId(int relationId)
        {
            try
            {
                var clientInfoCovsForRelation = from relation in dataContext.RelationUsers
                                                where relation.RelationID == relationId
                                                select new RelationUserModel
                                                {
                                                    RelationID = relation.RelationID,
                                                    UserID = relation.UserID,
                                                    RelationUserID = relation.RelationUserID
                                                };

                // ToList runs the query inside the try, so database errors reach the catch below,
                // where they are logged and then rethrown.
                IList<RelationUserModel> clientInfo = clientInfoCovsForRelation.ToList();

                return clientInfo;
            }
            catch (Exception exception)
            {
                ErrorLogHandling handleError = new ErrorLogHandling();
                handleError.SaveError("", "System", "RelationRepository/GetUserByRelationId", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get User By Relation Id");
                throw exception;
            }
        }

        /// <summary>
        /// Returns true after saving. It returns false only for an entity validation failure, which
        /// is logged first. Other exceptions propagate, so callers need to handle both outcomes.
        /// </summary>
        public bool UpdateTestRelation(RelationModel relationModel)
        {
            try
            {
                string[] clientId = new string[0];
                if (relationModel.RelationUserID != null)//island who not assign yet
                {
                    relationModel.RelationUserID = relationModel.RelationUserID.TrimEnd(',');
                    clientId = relationModel.RelationUserID.Split(',');
                }

                // FirstOrDefault yields null for an unknown RelationID. The next assignment then
                // throws a NullReferenceException, which leaves through the general catch.
                Relation objRelation = dataContext.Relations.FirstOrDefault(relationobj => relationobj.RelationID == relationModel.RelationID);

                objRelation.RelationID = relationModel.RelationID;
                objRelation.RelationName = relationModel.RelationName;
                objRelation.EmailAddress = relationModel.EmailAddress;
                objRelation.ExternalReference = relationModel.ExternalReference;
                objRelation.UserID = relationModel.UserID;
                objRelation.RelationTypeID = relationModel.RelationTypeID;
                objRelation.UpdatedAt = DateTime.Now;
                objRelation.UpdatedUser = SessionHelper.UserID;
                // CreatedAt and CreatedUser are copied from the model, not kept from the stored
                // row. The caller must send the original values back, or they are overwritten,
                // possibly with defaults.
                objRelation.CreatedAt = relationModel.CreatedAt;
                objRelation.CreatedUser = relationModel.CreatedUser;
                if (relationModel.IsActive == null)
                    objRelation.IsActive = false;
                else
                    objRelation.IsActive = relationModel.IsActive;
                this.Update(objRelation);

                //Reomve all Portal and Relation Cache	
                cacheProvider.Remove("GetAllRelation");
                cacheProvider.Remove("GetAllRelationByRelationType");
                cacheProvider.Remove("GetAllPortalRelationByRelationType");
                cacheProvider.Remove("GetAllQuestionnaireRelationByRelationType");
                cacheProvider.Remove("GetAllSalesRelationByRelationType");
                cacheProvider.Remove("GetAllFenranixPortalRelationByRelationType");
                cacheProvider.Remove("GetAllLeadRelationByRelationType");

                // The links are replaced, not merged: every existing row for this relation is
                // removed before the list is re-added. A null or empty RelationUserID therefore
                // leaves the relation with no users.
                var fromRelationUser = dataContext.RelationUsers.Where(r => r.RelationID == relationModel.RelationID).ToList();
                foreach (var r in fromRelationUser)//Remove all the Relation User who has connected with this Relation
                {
                    dataContext.RelationUsers.Remove(r);
                }

                #region Add New Client to the Project
                // Rebuilds the links from the parsed IDs using the same conversion as the add
                // path, so the same rule applies: a non-numeric entry throws and nothing is saved.
                for (int i = 0; i < clientId.Length; i++)
                {

                    int A = Convert.ToInt32(clientId[i]);

                    var userData = new RelationUser();
                    userData.RelationID = objRelation.RelationID;
                    userData.UserID = A;
                    dataContext.RelationUsers.Add(userData);
                }
                #endregion
                // The removals and the new link rows are written together in this single
                // SaveChanges call.
                dataContext.SaveChanges();
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                string errorList = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    errorList =
                        string.Format(
                            "Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                            eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorList = errorList + Environment.NewLine +
                                    string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                        ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "RelationRepository/UpdateRelation", ex.StackTrace.ToString(), ex.Message.ToString(), errorList);
                // Returns false instead of rethrowing, so a validation error only shows up in the
                // return value and the error log.
                return false;
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// Does the same as UpdateTestRelation and also copies the contact, postal, direct-debit,
        /// gender, language and date-of-birth fields. The date of birth is first parsed from
        /// StringDateOfBirth when that text is present.
        /// </summary>
        public bool UpdateOtherRelation(RelationModel relationModel)
        {
            try
            {
                string[] clientId = new string[0];
                if (relationModel.RelationUserID != null)//island who not assign yet
                {
                    relationModel.RelationUserID = relationModel.RelationUserID.TrimEnd(',');
                    clientId = relationModel.RelationUserID.Split(',');
                }
                // When StringDateOfBirth is null or empty, DateOfBirth keeps whatever value the
                // caller put on the model.
                if (!string.IsNullOrEmpty(relationModel.StringDateOfBirth))
                {
                    try
                    {
                        // The first attempt keeps the parts in their given order, reading them day
                        // first when they fit that form. Only the first three parts are used, and
                        // any extra dash-separated text is ignored.
                        string[] DateInfo = relationModel.StringDateOfBirth.Split('-');
                        // Fewer than three dash-separated parts make this indexing throw an
                        // IndexOutOfRangeException, which sends control to the catch below.
                        string Date1 = DateInfo[0] + "-" + DateInfo[1] + "-" + DateInfo[2];
                        DateTime parsedDate;
                        // "25-12-1990" matches "d-M-yyyy" exactly and gives 25 December 1990. Text
                        // that does not match falls back to DateTime.Parse with the current
                        // culture, so "1990-12-25" is still read as year-month-day. If that parse
                        // also throws, the catch below runs.
                        relationModel.DateOfBirth = DateTime.TryParseExact(Date1, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDate) ? parsedDate : DateTime.Parse(Date1);
                    }
                    catch
                    {
                        string[] DateInfo = relationModel.StringDateOfBirth.Split('-');
                        // The retry swaps the first two parts, so "12-25-1990" becomes
                        // "25-12-1990" and is parsed with the current culture. If this also fails,
                        // or there are still too few parts, the exception leaves the method
                        // through the outer general catch.
                        string Date1 = DateInfo[1] + "-" + DateInfo[0] + "-" + DateInfo[2];
                        relationModel.DateOfBirth = DateTime.Parse(Date1);
                    }
                }

                // As in UpdateTestRelation, an unknown RelationID leads to a
                // NullReferenceException on the next assignment.
                Relation objRelation = dataContext.Relations.FirstOrDefault(relationobj => relationobj.RelationID == relationModel.RelationID);

                objRelation.RelationID = relationModel.RelationID;
                objRelation.RelationName = relationModel.RelationName;
                objRelation.EmailAddress = relationModel.EmailAddress;
                objRelation.ExternalReference = relationModel.ExternalReference;
                objRelation.UserID = relationModel.UserID;
                objRelation.RelationTypeID = relationModel.RelationTypeID;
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
                // Holds the parsed value when StringDateOfBirth was given, and otherwise the
                // model's own DateOfBirth.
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
                // The creator and creation time are taken from the model, so the caller has to
                // return the stored values for them to stay unchanged.
                objRelation.CreatedUser = relationModel.CreatedUser;
                objRelation.City = relationModel.City;
                objRelation.PostalCity = relationModel.PostalCity;
                objRelation.CreatedAt = relationModel.CreatedAt;
                // Only the update stamp comes from the session user and the current local time.
                objRelation.UpdatedUser = SessionHelper.UserID;
                objRelation.UpdatedAt = DateTime.Now;
                objRelation.DirectDebitCity = relationModel.DirectDebitCity;
                objRelation.DirectDebitEmailAddress = relationModel.DirectDebitEmailAddress;
                objRelation.DirectDebitPhone = relationModel.DirectDebitPhone;
                // As in the other methods, a null IsActive is saved as false.
                if (relationModel.IsActive == null)
                    objRelation.IsActive = false;
                else
                    objRelation.IsActive = relationModel.IsActive;
                objRelation.GenderID = relationModel.GenderID;
                objRelation.LanguageID = relationModel.LanguageID;
                this.Update(objRelation);

                //Reomve all Portal and Relation Cache	
                cacheProvider.Remove("GetAllRelation");
                cacheProvider.Remove("GetAllRelationByRelationType");
                cacheProvider.Remove("GetAllPortalRelationByRelationType");
                cacheProvider.Remove("GetAllQuestionnaireRelationByRelationType");
                cacheProvider.Remove("GetAllSalesRelationByRelationType");
                cacheProvider.Remove("GetAllFenranixPortalRelationByRelationType");
                cacheProvider.Remove("GetAllLeadRelationByRelationType");

                // Clears every existing link before re-adding them, which gives the same
                // replace-all rule as UpdateTestRelation.
                var fromRelationUser = dataContext.RelationUsers.Where(r => r.RelationID == relationModel.RelationID).ToList();
                foreach (var r in fromRelationUser)//Remove all the Relation User who has connected with this Relation
                {
                    dataContext.RelationUsers.Remove(r);
                }

                #region Add New Client to the Project
                // Creates one link row per parsed ID. An entry that cannot be converted throws
                // before SaveChanges, so the deletions above are not written either.
                for (int i = 0; i < clientId.Length; i++)
                {

                    int A = Convert.ToInt32(clientId[i]);

                    var userData = new RelationUser();
                    userData.RelationID = objRelation.RelationID;
                    userData.UserID = A;
                    dataContext.RelationUsers.Add(userData);
                }
                #endregion
                // The relation changes, the removed links and the added links are all saved in
                // this one call.
                dataContext.SaveChanges();
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                string errorList = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    errorList =
                        string.Format(
                            "Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                            eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorList = errorList + Environment.NewLine +
                                    string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                        ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling err = new ErrorLogHandling();
                // Logs under the same label as UpdateTestRelation, so the log entries of the two
                // methods cannot be told apart by that label.
                err.SaveError("", "System", "RelationRepository/UpdateRelation", ex.StackTrace.ToString(), ex.Message.ToString(), errorList);
                return false;
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Like GetUserByRelationId, but each row also carries the user's DisplayName. The name
        /// comes from a per-row subquery that yields null when no User row has that UserID.
        /// </summary>
        public IList<RelationUserModel> GetAllRelationUserByRelationId(int relationid)
        {
            try
            {
                var clientInfoCovsForRelation = from relation in dataContext.RelationUsers
                                                where relation.RelationID == relationid
                                                select new RelationUserModel
                                                {
                                                    RelationID = relation.RelationID,
                                                    UserID = relation.UserID,
                                                    RelationUserID = relation.RelationUserID,
                                                    DisplayName = dataContext.Users.Where(u => u.UserID == relation.UserID).Select(u => u.DisplayName).FirstOrDefault()
                                                };

                // The whole projection, display-name lookup included, runs at ToList. Failures are
                // logged and rethrown to the caller.
                IList<RelationUserModel> clientInfo = clientInfoCovsForRelation.ToList();

                return clientInfo;
            }
            catch (Exception exception)
            {
                ErrorLogHandling handleError = new ErrorLogHandling();
                handleError.SaveError("", "System", "RelationRepository/GetAllRelationUserByRelationId", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get All Relation User By Relation Id");
                throw exception;
            }
        }
    }

}
