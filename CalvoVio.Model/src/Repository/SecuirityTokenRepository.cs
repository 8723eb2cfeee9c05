/*
 * Reads and writes rows of the SecurityTokens set, projecting them into SecuirityTokenModel
 * objects in which a null Id, IsActive or TemplateID becomes 0, false or 0. Each add and update
 * method follows one pattern: it looks up an existing row by its key text and then either
 * overwrites that row's editable fields from the model, keeping Token, Id and CreatedAt, or builds
 * a new row with a token from CommonRepository.GetSecuirityToken. It then passes the row to the
 * base class's AddNew or Update. Questionnaire saves repeat this once for each relation mapped to
 * the questionnaire, and quote-version saves also write status, reminder date and UpdatedAt on the
 * matching quote and call SaveChanges. Dates that arrive as dash-separated text are parsed into
 * the model before any row is built, and SessionHelper.UserID fills the created or updated user
 * depending on the branch.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository over the SecurityTokens set of CalvoVioDBContext. A token points at the object it
    /// opens through the KeyField name and the KeyValue text, plus the owning Id. Questionnaire
    /// tokens keep a relation ID in KeyValue, quote tokens a quote version ID, roadmap tokens a
    /// roadmap ID, and document tokens a document ID. Read failures are logged and rethrown. The
    /// save methods log entity validation failures and return what they have built instead of
    /// throwing.
    /// </summary>
    public class SecuirityTokenRepository : BaseRepository<CalvoVio.DAL.Entity.SecurityToken, CalvoVioDBContext>, ISecuirityTokenRepository
    {
        #region Get Methods

        /// <summary>
        /// Retrieves the Secuirity Token by Unique ID.
        /// </summary>
        /// <param name="UniqueID">The Secuirity Token Unique ID.</param>
        public SecuirityTokenModel GetSecuirityTokenByUniqueID(int UniqueID)
        {
            // The query is translated to SQL when FirstOrDefault runs. It returns null when no row
            // has this UniqueID, so callers must check for null before reading any field.
            try
            {
                SecuirityTokenModel model = (from secuirityToken in dataContext.SecurityTokens 
                                             where secuirityToken.UniqueID == UniqueID 
                                             select new SecuirityTokenModel() 
                                             { 
                                                 // A stored null Id, IsActive or TemplateID is
                                                 // projected as 0, false or 0, so a caller cannot
                                                 // tell a stored null from a stored zero or false.
                                                 UniqueID = secuirityToken.UniqueID, 
                                                 Token = secuirityToken.Token, 
                                                 KeyField = secuirityToken.KeyField, 
                                                 KeyValue = secuirityToken.KeyValue, 
                                                 Type = secuirityToken.Type, 
                                                 Id = secuirityToken.Id ?? 0, 
                                                 DateValid = secuirityToken.DateValid, 
                                                 BaseURL = secuirityToken.BaseURL, 
                                                 Email = secuirityToken.Email, 
                                                 IsActive = secuirityToken.IsActive ?? false, 
                                                 TemplateID = secuirityToken.TemplateID ?? 0, 
                                                 ExtendedProperties = secuirityToken.ExtendedProperties, 
                                                 RequestCount = secuirityToken.RequestCount, 
                                                 CreatedUser = secuirityToken.CreatedUser, 
                                                 UpdatedUser = secuirityToken.UpdatedUser, 
                                                 CreatedAt = secuirityToken.CreatedAt, 
                                                 UpdatedAt = secuirityToken.UpdatedAt 
                                             })
                                                   .FirstOrDefault();


                return model;
            }
            catch (Exception ex)
            {
                // Any failure is written through ErrorLogHandling.SaveError with a method path,
                // stack trace and message, then rethrown, so the caller still receives the
                // exception.
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "SecuirityTokenRepository/GetSecuirityTokenByUniqueID", ex.StackTrace.ToString(), ex.Message.ToString(), "Get Secuirity Token By UniqueID");
                throw ex;
            }
        }

        /// <summary>
        /// Retrieves the Secuirity Token by Questionnaire ID.
        /// </summary>
        /// <param name="QuestionnariID">The Questionnaire ID.</param>
        public SecuirityTokenModel GetSecuirityTokenByQuestionnariesID(int QuestionnariID)
        {
            try
            {
                // All relation mappings of the questionnaire are loaded into memory first, and
                // then one answer query runs for each mapping, so the number of round trips grows
                // with the number of relations.
                var relationsData = dataContext.QuestionnaireRelationMappingDatas.Where(c => c.QuestionaryID == QuestionnariID).ToList();
                string keyValue = string.Empty;
                foreach (var item in relationsData)
                {
                    // Takes the first answer ID for this questionnaire and relation. When the
                    // relation has no answer, FirstOrDefault yields the type's default, and the
                    // next check skips a value of 0 so that no entry is added for that relation.
                    var questionnaireAnswersID = dataContext.QuestionnaireAnswers.Where(c => c.QuestionaryID == QuestionnariID && c.RelationID == item.RelationID).Select(c => c.QuestionnaireAnswersID).FirstOrDefault();
                    if(questionnaireAnswersID != 0)
                    {
                        // Each answer ID is appended followed by a comma. For relations with
                        // answers 7, none and 9, the string grows from "" to "7," and then to
                        // "7,9,".
                        keyValue = keyValue + Convert.ToString(questionnaireAnswersID) + ",";
                    }
                }

                // Every appended piece ends in a comma, so any non-empty string has one to drop.
                // Continuing the trace, "7,9," becomes "7,9", and an empty string is left as it
                // is.
                if (!string.IsNullOrEmpty(keyValue) && keyValue.LastIndexOf(",") > -1)
                {
                    keyValue = keyValue.Substring(0, keyValue.Length - 1);
                }

                // The token is matched on Id equal to the questionnaire ID, not on KeyValue. The
                // returned KeyValue is the joined answer-ID list built above rather than the
                // stored column. No ordering is applied, so when several rows share the Id, the
                // database decides which comes first. The result is null when none matches.
                SecuirityTokenModel model = (from secuirityToken in dataContext.SecurityTokens
                                             where secuirityToken.Id == QuestionnariID
                                             select new SecuirityTokenModel()
                                             {
                                                 UniqueID = secuirityToken.UniqueID,
                                                 Token = secuirityToken.Token,
                                                 KeyField = secuirityToken.KeyField,
                                                 KeyValue = keyValue,
                                                 Type = secuirityToken.Type,
                                                 Id = secuirityToken.Id ?? 0,
                                                 DateValid = secuirityToken.DateValid,
                                                 BaseURL = secuirityToken.BaseURL,
                                                 Email = secuirityToken.Email,
                                                 IsActive = secuirityToken.IsActive ?? false,
                                                 TemplateID = secuirityToken.TemplateID ?? 0,
                                                 ExtendedProperties = secuirityToken.ExtendedProperties,
                                                 RequestCount = secuirityToken.RequestCount,
                                                 CreatedUser = secuirityToken.CreatedUser,
                                                 UpdatedUser = secuirityToken.UpdatedUser,
                                                 CreatedAt = secuirityToken.CreatedAt,
                                                 UpdatedAt = secuirityToken.UpdatedAt
                                             })
                                                   .FirstOrDefault();
                return model;
            }
            catch (Exception ex)
            {
                // Failures are logged and rethrown in the same way as in the other read methods.
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "SecuirityTokenRepository/GetSecuirityTokenByUniqueID", ex.StackTrace.ToString(), ex.Message.ToString(), "Get Secuirity Token By UniqueID");
                throw ex;
            }
        }

        /// <summary>
        /// Retrieves all Secuirity Tokens.
        /// </summary>
        public IList<SecuirityTokenModel> GetAllSecuirityToken()
        {
            try
            {
                // Every row is projected and sorted by UniqueID in ascending order, then
                // materialized by ToList. An empty table gives an empty list, never null.
                var listOfSecuirityTokens = (from secuirityToken in dataContext.SecurityTokens
                                             select new SecuirityTokenModel()
                                             {
                                                 UniqueID = secuirityToken.UniqueID,
                                                 Token = secuirityToken.Token,
                                                 KeyField = secuirityToken.KeyField,
                                                 KeyValue = secuirityToken.KeyValue,
                                                 Type = secuirityToken.Type,
                                                 Id = secuirityToken.Id ?? 0,
                                                 DateValid = secuirityToken.DateValid,
                                                 BaseURL = secuirityToken.BaseURL,
                                                 Email = secuirityToken.Email,
                                                 IsActive = secuirityToken.IsActive ?? false,
                                                 TemplateID = secuirityToken.TemplateID ?? 0,
                                                 ExtendedProperties = secuirityToken.ExtendedProperties,
                                                 RequestCount = secuirityToken.RequestCount,
                                                 CreatedUser = secuirityToken.CreatedUser,
                                                 UpdatedUser = secuirityToken.UpdatedUser,
                                                 CreatedAt = secuirityToken.CreatedAt,
                                                 UpdatedAt = secuirityToken.UpdatedAt
                                             })
                                                   .OrderBy(p => p.UniqueID).ToList();

                return listOfSecuirityTokens;
            }
            catch (Exception ex)
            {
                // Errors are logged with the GetAllSecuirityToken path and then rethrown to the
                // caller.
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "SecuirityTokenRepository/GetAllSecuirityToken", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Secuirity Token");
                throw ex;
            }
        }


        #endregion Get Methods

        #region Save, Update & Delete Methods

        /// <summary>
        /// add new a Secuirity Token.
        /// </summary>
        /// <param name="SecuirityTokenModel">The Secuirity Token Model.</param>
        public List<SecurityToken> AddNewSecuirityToken(SecuirityTokenModel SecuirityTokenModel)
        {
            // The result list is created outside the try block so that the validation handler
            // below can return whatever has been collected before the failure.
            List<SecurityToken> lstSecurityToken = new List<SecurityToken>();
            try
            {
                // Loads every relation mapped to the questionnaire whose ID is the model's Id.
                // When none exist, the loop never runs, nothing is written, and an empty list is
                // returned.
                var relationsData = dataContext.QuestionnaireRelationMappingDatas.Where(c => c.QuestionaryID == SecuirityTokenModel.Id).ToList();
                foreach (var data in relationsData)
                {
                    // KeyValue is compared as text, so the relation ID is turned into its string
                    // form first. A relation ID of 42 must match a stored KeyValue of exactly
                    // "42".
                    var relationID = Convert.ToString(data.RelationID);
                    // The pair of Id and relation text identifies one questionnaire token per
                    // relation. Once a row for that pair is stored, later calls take the update
                    // branch instead of inserting a second row.
                    var dbObject = dataContext.SecurityTokens.Where(c => c.Id == SecuirityTokenModel.Id && c.KeyValue == relationID).FirstOrDefault();
                    if (dbObject == null)
                    {
                        var obj = new SecurityToken();
                        // A new token string is generated only on insert. The update branch
                        // reassigns the stored Token to itself, so an existing token string is
                        // never replaced here.
                        obj.Token = new CommonRepository().GetSecuirityToken();
                        obj.KeyField = SecuirityTokenModel.KeyField;
                        obj.KeyValue = relationID;
                        obj.Type = SecuirityTokenModel.Type;
                        obj.Id = SecuirityTokenModel.Id;
                        obj.DateValid = SecuirityTokenModel.DateValid;
                        obj.BaseURL = SecuirityTokenModel.BaseURL;
                        // The email is read from the Relations table for this relation and not
                        // taken from the model. It is null when the relation has no row.
                        obj.Email = dataContext.Relations.Where(c => c.RelationID == data.RelationID).Select(c => c.EmailAddress).FirstOrDefault();
                        obj.IsActive = SecuirityTokenModel.IsActive;
                        obj.TemplateID = SecuirityTokenModel.TemplateID;
                        obj.ExtendedProperties = SecuirityTokenModel.ExtendedProperties;
                        // New rows start with RequestCount 0. CreatedUser is the session user and
                        // CreatedAt is the server's local time, while UpdatedUser and UpdatedAt
                        // are copied from the model.
                        obj.RequestCount = 0;
                        obj.CreatedUser = CalvoVio.Model.Helper.SessionHelper.UserID;
                        obj.UpdatedUser = SecuirityTokenModel.UpdatedUser;
                        obj.CreatedAt = System.DateTime.Now;
                        obj.UpdatedAt = SecuirityTokenModel.UpdatedAt;
                        // The row is handed to the base class's AddNew and enters the result list
                        // only after that call returns, so a row whose AddNew throws is not in the
                        // returned list.
                        AddNew(obj);
                        lstSecurityToken.Add(obj);
                    }
                    else
                    {
                        // In the update branch, Token, Type, Id and CreatedAt are assigned to
                        // themselves and so keep their stored values. All other fields are
                        // overwritten from the model, including RequestCount and CreatedUser, so a
                        // model carrying RequestCount 0 resets the stored count.
                        var Obj = dbObject;
                        Obj.Token = Obj.Token;
                        Obj.KeyField = SecuirityTokenModel.KeyField;
                        Obj.KeyValue = relationID;
                        Obj.Type = Obj.Type;
                        Obj.Id = Obj.Id;
                        Obj.DateValid = SecuirityTokenModel.DateValid;
                        Obj.BaseURL = SecuirityTokenModel.BaseURL;
                        // The email is refreshed from the relation on every update, so a changed
                        // relation address replaces the one stored on the token.
                        Obj.Email = dataContext.Relations.Where(c => c.RelationID == data.RelationID).Select(c => c.EmailAddress).FirstOrDefault();
                        Obj.IsActive = SecuirityTokenModel.IsActive;
                        Obj.TemplateID = SecuirityTokenModel.TemplateID;
                        Obj.ExtendedProperties = SecuirityTokenModel.ExtendedProperties;
                        Obj.RequestCount = SecuirityTokenModel.RequestCount;
                        Obj.CreatedUser = SecuirityTokenModel.CreatedUser;
                        // The update branch stamps the session user and the current local time,
                        // whatever UpdatedUser and UpdatedAt the model carries.
                        Obj.UpdatedUser = CalvoVio.Model.Helper.SessionHelper.UserID;
                        Obj.CreatedAt = Obj.CreatedAt;
                        Obj.UpdatedAt = System.DateTime.Now;
                        Update(Obj);
                        lstSecurityToken.Add(Obj);
                    }

                }
                return lstSecurityToken;


            }
            catch (DbEntityValidationException ex)
            {
                // Entity validation failures are turned into text and logged rather than thrown.
                // The method then returns the list built so far, so the caller receives a normal
                // return value with no exception.
                String errorMessages = string.Empty;

                foreach (DbEntityValidationResult validationResult in ex.EntityValidationErrors)
                {
                    // The header names the entity type and its tracking state, for example Entity
                    // of type "SecurityToken" in state "Added" has the following validation
                    // errors:, and each property error is appended on its own line below it.
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);

                    foreach (DbValidationError validationError in validationResult.ValidationErrors)
                    {
                        // Each line has the form - Property: "Email", Error: "..." and holds the
                        // property name and the validation message that Entity Framework reported.
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "SecuirityTokenRepository/AddNewSecuirityToken", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);

                return lstSecurityToken;
            }
            catch (Exception ex)
            {
                // Exceptions other than validation failures are rethrown without being logged
                // here, unlike in the read methods.
                throw ex;
            }

        }

        /// <summary>
        /// Update a Secuirity Token.
        /// </summary>
        /// <param name="SecuirityTokenModel">The Secuirity Token Model.</param>
        public List<SecurityToken> UpdateSecuirityToken(SecuirityTokenModel SecuirityTokenModel)
        {
            // Runs the same per-relation insert-or-update as AddNewSecuirityToken. The only
            // difference is that new rows take CreatedUser from the model instead of from the
            // session.
            List<SecurityToken> lstSecurityToken = new List<SecurityToken>();
            try
            {
                // Relations are matched on the model's Id as the questionnaire ID. An empty
                // mapping set yields an empty list and no writes.
                var relationsData = dataContext.QuestionnaireRelationMappingDatas.Where(c => c.QuestionaryID == SecuirityTokenModel.Id).ToList();
                foreach (var data in relationsData)
                {
                    var relationID = Convert.ToString(data.RelationID);
                    // The lookup uses Id and relation text only, without KeyField, so a row with
                    // the same pair that was written by another method is also picked up and
                    // updated.
                    var dbObject = dataContext.SecurityTokens.Where(c => c.Id == SecuirityTokenModel.Id && c.KeyValue == relationID).FirstOrDefault();
                    if (dbObject == null)
                    {
                        var obj = new SecurityToken();
                        obj.Token = new CommonRepository().GetSecuirityToken();
                        obj.KeyField = SecuirityTokenModel.KeyField;
                        obj.KeyValue = relationID;
                        obj.Type = SecuirityTokenModel.Type;
                        obj.Id = SecuirityTokenModel.Id;
                        obj.DateValid = SecuirityTokenModel.DateValid;
                        obj.BaseURL = SecuirityTokenModel.BaseURL;
                        obj.Email = dataContext.Relations.Where(c => c.RelationID == data.RelationID).Select(c => c.EmailAddress).FirstOrDefault();
                        obj.IsActive = SecuirityTokenModel.IsActive;
                        obj.TemplateID = SecuirityTokenModel.TemplateID;
                        obj.ExtendedProperties = SecuirityTokenModel.ExtendedProperties;
                        obj.RequestCount = 0;
                        // Unlike the add method, the creator recorded on a new row is whatever
                        // CreatedUser the model carries, which may be null.
                        obj.CreatedUser = SecuirityTokenModel.CreatedUser;
                        obj.UpdatedUser = SecuirityTokenModel.UpdatedUser;
                        obj.CreatedAt = System.DateTime.Now;
                        obj.UpdatedAt = SecuirityTokenModel.UpdatedAt;
                        AddNew(obj);
                        lstSecurityToken.Add(obj);
                    }
                    else
                    {
                        // Token, Type, Id and CreatedAt are kept, and the remaining fields,
                        // including RequestCount and CreatedUser, come from the model.
                        var Obj = dbObject;
                        Obj.Token = Obj.Token;
                        Obj.KeyField = SecuirityTokenModel.KeyField;
                        Obj.KeyValue = relationID;
                        Obj.Type = Obj.Type;
                        Obj.Id = Obj.Id;
                        Obj.DateValid = SecuirityTokenModel.DateValid;
                        Obj.BaseURL = SecuirityTokenModel.BaseURL;
                        Obj.Email = dataContext.Relations.Where(c => c.RelationID == data.RelationID).Select(c => c.EmailAddress).FirstOrDefault();
                        Obj.IsActive = SecuirityTokenModel.IsActive;
                        Obj.TemplateID = SecuirityTokenModel.TemplateID;
                        Obj.ExtendedProperties = SecuirityTokenModel.ExtendedProperties;
                        Obj.RequestCount = SecuirityTokenModel.RequestCount;
                        Obj.CreatedUser = SecuirityTokenModel.CreatedUser;
                        // Updated rows always record the session user and the current time as the
                        // last editor and edit time.
                        Obj.UpdatedUser = CalvoVio.Model.Helper.SessionHelper.UserID;
                        Obj.CreatedAt = Obj.CreatedAt;
                        Obj.UpdatedAt = System.DateTime.Now;
                        Update(Obj);
                        lstSecurityToken.Add(Obj);
                    }

                }
                return lstSecurityToken;


            }
            catch (DbEntityValidationException ex)
            {
                // Validation failures are logged with the UpdateSecuirityToken path, and the
                // partial list is returned instead of throwing.
                String errorMessages = string.Empty;

                foreach (DbEntityValidationResult validationResult in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);

                    foreach (DbValidationError validationError in validationResult.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "SecuirityTokenRepository/UpdateSecuirityToken", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);

                return lstSecurityToken;
            }
            catch (Exception ex)
            {
                // Other exceptions go back to the caller unlogged.
                throw ex;
            }
        }

        /// <summary>
        /// Deletes a Secuirity Token.
        /// </summary>
        /// <param name="UniqueID">The Secuirity Token Unique ID.</param>
        public bool DeleteSecuirityToken(int UniqueID)
        {
            try
            {
                // GetBy receives a predicate on UniqueID, and Delete runs only when a row was
                // found. True is returned in both cases, so true does not mean that a row was
                // removed.
                var entity = GetBy(wf => wf.UniqueID == UniqueID);
                if (entity != null)
                {
                    Delete(entity);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Failures from the lookup or the delete are logged and rethrown, so false is
                // never returned.
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "SecuirityTokenRepository/DeleteSecuirityToken", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete SecuirityToken");
                throw ex;
            }
        }

        /// <summary>
        /// Checks whether a Secuirity Token other than the given one exists.
        /// </summary>
        /// <param name="UniqueID">The Secuirity Token Unique ID.</param>
        public bool IsSecuirityTokenExists(int UniqueID)
        {
            try
            {
                // The predicate matches every token whose UniqueID differs from the argument, so
                // the answer depends on whether other rows exist and not on the given token
                // itself.
                return GetifAny(p => p.UniqueID != UniqueID);
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "SecuirityTokenRepository/IsSecuirityTokenExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Secuirity Token Exists");
                throw ex;
            }
        }



        #endregion Save, Update & Delete Methods

        #region Quote Make a new Project 
        /// <summary>
        /// Retrieves the Secuirity Token by Quote Version ID.
        /// </summary>
        /// <param name="quoteVersionID">The Quote Version ID.</param>
        public SecuirityTokenModel GetSecurityKeyTokenByQuoteVersionID(int quoteVersionID)
        {
            try
            {
                // KeyValue is stored as text, so the quote version ID is converted before
                // comparing; for example, 15 becomes "15".
                var newquoteversionID = Convert.ToString(quoteVersionID);
                // Only rows whose KeyField is exactly "QuoteVersionID" match, so tokens of another
                // kind with the same key text are not returned.
                SecuirityTokenModel model = (from secuirityToken in dataContext.SecurityTokens
                                             where secuirityToken.KeyValue == newquoteversionID && secuirityToken.KeyField == "QuoteVersionID"
                                             select new SecuirityTokenModel()
                                             {
                                                 // The where clause already requires the stored
                                                 // KeyValue to equal this text, so filling KeyValue
                                                 // from the argument gives the same value as the
                                                 // column.
                                                 UniqueID = secuirityToken.UniqueID,
                                                 Token = secuirityToken.Token,
                                                 KeyField = secuirityToken.KeyField,
                                                 KeyValue = newquoteversionID,
                                                 Type = secuirityToken.Type,
                                                 Id = secuirityToken.Id ?? 0,
                                                 DateValid = secuirityToken.DateValid,
                                                 BaseURL = secuirityToken.BaseURL,
                                                 Email = secuirityToken.Email,
                                                 IsActive = secuirityToken.IsActive ?? false,
                                                 TemplateID = secuirityToken.TemplateID ?? 0,
                                                 ExtendedProperties = secuirityToken.ExtendedProperties,
                                                 RequestCount = secuirityToken.RequestCount,
                                                 CreatedUser = secuirityToken.CreatedUser,
                                                 UpdatedUser = secuirityToken.UpdatedUser,
                                                 CreatedAt = secuirityToken.CreatedAt,
                                                 UpdatedAt = secuirityToken.UpdatedAt
                                             })
                                                   .FirstOrDefault();
                // Returns null when no token is stored for this quote version under the
                // "QuoteVersionID" key field.
                return model;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "SecuirityTokenRepository/GetSecurityKeyTokenByQuoteVersionID", ex.StackTrace.ToString(), ex.Message.ToString(), "Get Security Key Token By Quote Version ID");
                throw ex;
            }
        }

        /// <summary>
        /// add new a External Page Security Tokens.
        /// </summary>
        /// <param name="securityTokensModel">The Secuirity Token Model.</param>
        public List<SecurityToken> AddNewExternalPageSecurityTokens(SecuirityTokenModel securityTokensModel)
        {
            // Creates or updates the token for one quote version and, in the same call, updates
            // the quote it belongs to. The list holds at most one token.
            List<SecurityToken> lstSecurityToken = new List<SecurityToken>();
            try
            {
                // The model's QuoteVersionID is converted to int before it is used in the query,
                // so the comparison runs on integers.
                int newQuoteVersionID = Convert.ToInt32(securityTokensModel.QuoteVersionID);
                // Confirms that the quote version exists by reading back its own ID. When no quote
                // version matches, FirstOrDefault gives the default value, and that default's text
                // becomes the key used below.
                var oldQuoteVersionID = dataContext.QuoteVersions.Where(c => c.QuoteVersionID == newQuoteVersionID).Select(c => c.QuoteVersionID).FirstOrDefault();
                var quoteversionID = Convert.ToString(oldQuoteVersionID);
                // The existing token is found by Id and key text only. KeyField is not filtered,
                // so any row with this Id and the same text is treated as the quote version's
                // token.
                var dbObject = dataContext.SecurityTokens.Where(c => c.Id == securityTokensModel.Id && c.KeyValue == quoteversionID).FirstOrDefault();
                // A date sent as text replaces the model's DateValid before the row is built, and
                // an empty or null string leaves DateValid as passed in.
                if(!string.IsNullOrEmpty(securityTokensModel.stringDateValid))
                {
                    try
                    {
                        // The first attempt keeps the first three dash-separated parts in their
                        // given order and parses them with DateTime.Parse under the current
                        // culture. Any part after the third is dropped.
                        var newDate = securityTokensModel.stringDateValid.Split('-');
                        var newDate2 = newDate[0] + "-" + newDate[1] + "-" + newDate[2];
                        securityTokensModel.DateValid = DateTime.Parse(newDate2);
                    }
                    catch
                    {
                        // If the first parse throws, the first two parts are swapped, so A-B-C is
                        // retried as B-A-C. This accepts day and month in either order. If both
                        // attempts fail, or the text has fewer than three parts, the exception
                        // reaches the outer handler, which logs it and rethrows.
                        var newDate = securityTokensModel.stringDateValid.Split('-');
                        var newDate2 = newDate[1] + "-" + newDate[0] + "-" + newDate[2];
                        securityTokensModel.DateValid = DateTime.Parse(newDate2);
                    }
                }
                
                // The reminder date is parsed in the same two-step way and written only to the
                // model. From there it is copied to the quote further down.
                if (!string.IsNullOrEmpty(securityTokensModel.stringReminderDate))
                {
                    try
                    {
                        var reminderDate = securityTokensModel.stringReminderDate.Split('-');
                        var reminderDate2 = reminderDate[0] + "-" + reminderDate[1] + "-" + reminderDate[2];
                        securityTokensModel.ReminderDate = DateTime.Parse(reminderDate2);
                    }catch
                    {
                        var reminderDate = securityTokensModel.stringReminderDate.Split('-');
                        var reminderDate2 = reminderDate[1] + "-" + reminderDate[0] + "-" + reminderDate[2];
                        securityTokensModel.ReminderDate = DateTime.Parse(reminderDate2);
                    }
                    
                }

                // Insert path: a new token is built and the quote is updated before SaveChanges is
                // called.
                if (dbObject == null)
                {
                    var obj = new SecurityToken();
                    obj.Token = new CommonRepository().GetSecuirityToken();
                    obj.KeyValue = quoteversionID;
                    obj.Id = securityTokensModel.Id;
                    obj.DateValid = securityTokensModel.DateValid;
                    // A null Type becomes "ExternalPage" and a null KeyField becomes
                    // "QuoteVersionID". These are the values that
                    // GetSecurityKeyTokenByQuoteVersionID filters on.
                    if (securityTokensModel.Type == null){ obj.Type = "ExternalPage"; }else { obj.Type = securityTokensModel.Type; }
                    if (securityTokensModel.KeyField == null) { obj.KeyField = "QuoteVersionID";  } else { obj.KeyField = securityTokensModel.KeyField; }
                    // A null BaseURL takes the ExternalPageBaseUrl app setting, which
                    // ConfigurationManager returns as null when the key is missing.
                    if (securityTokensModel.BaseURL == null) { obj.BaseURL = System.Configuration.ConfigurationManager.AppSettings["ExternalPageBaseUrl"]; } else { obj.BaseURL = securityTokensModel.BaseURL; }
                    obj.Email = securityTokensModel.Email;
                    obj.IsActive = securityTokensModel.IsActive;
                    obj.TemplateID = securityTokensModel.TemplateID;
                    obj.ExtendedProperties = securityTokensModel.ExtendedProperties;
                    obj.RequestCount = 0;
                    obj.CreatedUser = CalvoVio.Model.Helper.SessionHelper.UserID;
                    obj.UpdatedUser = securityTokensModel.UpdatedUser;
                    obj.CreatedAt = System.DateTime.Now;
                    obj.UpdatedAt = securityTokensModel.UpdatedAt;
                    AddNew(obj);

                    // The quote is found by the model's QuoteID, and only its status, reminder
                    // date and UpdatedAt are changed. QuoteID is assigned the same value it was
                    // matched on.
                    var quoteobj = dataContext.Quotes.Where(c => c.QuoteID == securityTokensModel.QuoteID).FirstOrDefault();
                    quoteobj.QuoteID = securityTokensModel.QuoteID;

                    // Only a non-zero Status reaches StatusID. A null Status never enters the
                    // outer block, and a Status of 0 fails the inner test, so in both cases the
                    // stored status stays as it is.
                    if (securityTokensModel.Status.HasValue)
                    {
                        if (securityTokensModel.Status != 0 || securityTokensModel.Status == null)
                            quoteobj.StatusID = securityTokensModel.Status;
                    }
                    // The reminder date is copied only when one was supplied or parsed, so a
                    // missing reminder never clears the stored one.
                    if (securityTokensModel.ReminderDate.HasValue)
                    {
                        quoteobj.ReminderDate = securityTokensModel.ReminderDate;    
                    }
                    quoteobj.UpdatedAt = System.DateTime.Now;
                    // SaveChanges writes everything the context tracks. The token enters the
                    // result list only after this call, so a validation failure here returns an
                    // empty list.
                    dataContext.SaveChanges();
                    lstSecurityToken.Add(obj);

                }
                else
                {
                    // Update path: Token, Id and CreatedAt keep their stored values, and the date,
                    // email, flags, template, extended properties, request count and creator come
                    // from the model.
                    var Obj = dbObject;
                    Obj.Token = Obj.Token;
                    Obj.KeyValue = quoteversionID;
                    Obj.Id = Obj.Id;
                    Obj.DateValid = securityTokensModel.DateValid;
                    // Type is set to "ExternalPage" only when the model's Type is null. A non-null
                    // model Type leaves the stored Type unchanged rather than copying it.
                    if (securityTokensModel.Type == null) { Obj.Type = "ExternalPage"; } else { Obj.Type = Obj.Type; }
                    // A null model KeyField resets the stored KeyField to "QuoteVersionID", and
                    // otherwise the model's value is written.
                    if (securityTokensModel.KeyField == null) { Obj.KeyField = "QuoteVersionID"; } else { Obj.KeyField = securityTokensModel.KeyField; }
                    // A null model BaseURL is replaced by the ExternalPageBaseUrl setting.
                    // Otherwise the model's BaseURL is written.
                    if (securityTokensModel.BaseURL == null) { Obj.BaseURL = System.Configuration.ConfigurationManager.AppSettings["ExternalPageBaseUrl"]; } else { Obj.BaseURL = securityTokensModel.BaseURL; }
                    Obj.Email = securityTokensModel.Email;
                    Obj.IsActive = securityTokensModel.IsActive;
                    Obj.TemplateID = securityTokensModel.TemplateID;
                    Obj.ExtendedProperties = securityTokensModel.ExtendedProperties;
                    // RequestCount is taken from the model, so a caller must carry the current
                    // count forward to keep it.
                    Obj.RequestCount = securityTokensModel.RequestCount;
                    Obj.CreatedUser = securityTokensModel.CreatedUser;
                    Obj.UpdatedUser = CalvoVio.Model.Helper.SessionHelper.UserID;
                    Obj.CreatedAt = Obj.CreatedAt;
                    Obj.UpdatedAt = System.DateTime.Now;
                    Update(Obj);

                    // The quote is changed in exactly the same way as in the insert path, then
                    // saved together with the token.
                    var quoteobj = dataContext.Quotes.Where(c => c.QuoteID == securityTokensModel.QuoteID).FirstOrDefault();
                    quoteobj.QuoteID = securityTokensModel.QuoteID;

                    if (securityTokensModel.Status.HasValue)
                    {
                        if (securityTokensModel.Status != 0 || securityTokensModel.Status == null)
                            quoteobj.StatusID = securityTokensModel.Status;
                    }
                    if (securityTokensModel.ReminderDate.HasValue)
                    {
                        quoteobj.ReminderDate = securityTokensModel.ReminderDate;
                    }
                    quoteobj.UpdatedAt = System.DateTime.Now;
                    dataContext.SaveChanges();
                    lstSecurityToken.Add(Obj);

                }
                return lstSecurityToken;
            }
            catch (DbEntityValidationException ex)
            {
                // Validation failures are logged with this method's path and the list is returned.
                // The list is empty whenever the failure came from the SaveChanges above.
                String errorMessages = string.Empty;

                foreach (DbEntityValidationResult validationResult in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);

                    foreach (DbValidationError validationError in validationResult.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "SecuirityTokenRepository/AddNewExternalPageSecurityTokens", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);

                return lstSecurityToken;
            }
            catch (Exception ex)
            {
                // Other failures, such as an invalid date string, are logged and rethrown.
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "SecuirityTokenRepository/AddNewExternalPageSecurityTokens", ex.StackTrace.ToString(), ex.Message.ToString(), "Add New External Page Security Tokens");
                throw ex;
            }

        }

        /// <summary>
        /// Update a External Page Security Tokens.
        /// </summary>
        /// <param name="securityTokensModel">The Secuirity Token Model.</param>
        public List<SecurityToken> UpdateExternalPageSecurityTokens(SecuirityTokenModel securityTokensModel)
        {
            // Uses the same version lookup, date parsing and quote update as
            // AddNewExternalPageSecurityTokens, but applies no defaults. Null Type, KeyField or
            // BaseURL values are written as null.
            List<SecurityToken> lstSecurityToken = new List<SecurityToken>();
            try
            {
                // Converted in the same way as in the add method, so both methods compute the same
                // key text for a given quote version.
                int newQuoteVersionID = Convert.ToInt32(securityTokensModel.QuoteVersionID);
                var oldQuoteVersionID = dataContext.QuoteVersions.Where(c => c.QuoteVersionID == newQuoteVersionID).Select(c => c.QuoteVersionID).FirstOrDefault();
                var quoteversionID = Convert.ToString(oldQuoteVersionID);
                // The existing row is matched on Id and key text without KeyField, as in the add
                // method.
                var dbObject = dataContext.SecurityTokens.Where(c => c.Id == securityTokensModel.Id && c.KeyValue == quoteversionID).FirstOrDefault();
                // The date string is split on dashes, parsed in the given order first and then
                // with the first two parts swapped.
                if (!string.IsNullOrEmpty(securityTokensModel.stringDateValid))
                {
                    try
                    {
                        var newDate = securityTokensModel.stringDateValid.Split('-');
                        var newDate2 = newDate[0] + "-" + newDate[1] + "-" + newDate[2];
                        securityTokensModel.DateValid = DateTime.Parse(newDate2);
                    }
                    catch
                    {
                        var newDate = securityTokensModel.stringDateValid.Split('-');
                        var newDate2 = newDate[1] + "-" + newDate[0] + "-" + newDate[2];
                        securityTokensModel.DateValid = DateTime.Parse(newDate2);
                    }
                }

                // The reminder follows the same two-attempt parsing and is applied to the quote
                // only when it results in a value.
                if (!string.IsNullOrEmpty(securityTokensModel.stringReminderDate))
                {
                    try
                    {
                        var reminderDate = securityTokensModel.stringReminderDate.Split('-');
                        var reminderDate2 = reminderDate[0] + "-" + reminderDate[1] + "-" + reminderDate[2];
                        securityTokensModel.ReminderDate = DateTime.Parse(reminderDate2);
                    }
                    catch
                    {
                        var reminderDate = securityTokensModel.stringReminderDate.Split('-');
                        var reminderDate2 = reminderDate[1] + "-" + reminderDate[0] + "-" + reminderDate[2];
                        securityTokensModel.ReminderDate = DateTime.Parse(reminderDate2);
                    }

                }

                if (dbObject == null)
                {
                    var obj = new SecurityToken();
                    obj.Token = new CommonRepository().GetSecuirityToken();
                    // New rows take KeyField, Type, BaseURL and CreatedUser straight from the
                    // model, so a model without them produces a row whose KeyField does not match
                    // the "QuoteVersionID" lookup.
                    obj.KeyField = securityTokensModel.KeyField;
                    obj.KeyValue = quoteversionID;
                    obj.Type = securityTokensModel.Type;
                    obj.Id = securityTokensModel.Id;
                    obj.DateValid = securityTokensModel.DateValid;
                    obj.BaseURL = securityTokensModel.BaseURL;
                    obj.Email = securityTokensModel.Email;
                    obj.IsActive = securityTokensModel.IsActive;
                    obj.TemplateID = securityTokensModel.TemplateID;
                    obj.ExtendedProperties = securityTokensModel.ExtendedProperties;
                    obj.RequestCount = 0;
                    obj.CreatedUser = securityTokensModel.CreatedUser;
                    obj.UpdatedUser = securityTokensModel.UpdatedUser;
                    obj.CreatedAt = System.DateTime.Now;
                    obj.UpdatedAt = securityTokensModel.UpdatedAt;
                    AddNew(obj);

                    // The quote gets the non-zero status, any reminder and the current time, then
                    // SaveChanges persists it together with the token.
                    var quoteobj = dataContext.Quotes.Where(c => c.QuoteID == securityTokensModel.QuoteID).FirstOrDefault();
                    quoteobj.QuoteID = securityTokensModel.QuoteID;

                    if (securityTokensModel.Status.HasValue)
                    {
                        if (securityTokensModel.Status != 0 || securityTokensModel.Status == null)
                            quoteobj.StatusID = securityTokensModel.Status;
                    }
                    if (securityTokensModel.ReminderDate.HasValue)
                    {
                        quoteobj.ReminderDate = securityTokensModel.ReminderDate;
                    }
                    quoteobj.UpdatedAt = System.DateTime.Now;
                    dataContext.SaveChanges();
                    lstSecurityToken.Add(obj);

                }
                else
                {
                    var Obj = dbObject;
                    Obj.Token = Obj.Token;
                    // KeyField and BaseURL are overwritten from the model even when the model's
                    // values are null. Type, Token, Id and CreatedAt keep their stored values.
                    Obj.KeyField = securityTokensModel.KeyField;
                    Obj.KeyValue = quoteversionID;
                    Obj.Type = Obj.Type;
                    Obj.Id = Obj.Id;
                    Obj.DateValid = securityTokensModel.DateValid;
                    Obj.BaseURL = securityTokensModel.BaseURL;
                    Obj.Email = securityTokensModel.Email;
                    Obj.IsActive = securityTokensModel.IsActive;
                    Obj.TemplateID = securityTokensModel.TemplateID;
                    Obj.ExtendedProperties = securityTokensModel.ExtendedProperties;
                    Obj.RequestCount = securityTokensModel.RequestCount;
                    Obj.CreatedUser = securityTokensModel.CreatedUser;
                    Obj.UpdatedUser = SessionHelper.UserID;
                    Obj.CreatedAt = Obj.CreatedAt;
                    Obj.UpdatedAt = System.DateTime.Now;
                    Update(Obj);

                    // The quote update and save repeat those of the insert path, and the token
                    // joins the list only after a successful save.
                    var quoteobj = dataContext.Quotes.Where(c => c.QuoteID == securityTokensModel.QuoteID).FirstOrDefault();
                    quoteobj.QuoteID = securityTokensModel.QuoteID;

                    if (securityTokensModel.Status.HasValue)
                    {
                        if (securityTokensModel.Status != 0 || securityTokensModel.Status == null)
                            quoteobj.StatusID = securityTokensModel.Status;
                    }

                    if (securityTokensModel.ReminderDate.HasValue)
                    {
                        quoteobj.ReminderDate = securityTokensModel.ReminderDate;
                    }
                    quoteobj.UpdatedAt = System.DateTime.Now;
                    dataContext.SaveChanges();
                    lstSecurityToken.Add(Obj);

                }
                return lstSecurityToken;
            }
            catch (DbEntityValidationException ex)
            {
                // Validation failures are logged under UpdateExternalPageSecurityTokens and the
                // possibly empty list is returned.
                String errorMessages = string.Empty;

                foreach (DbEntityValidationResult validationResult in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);

                    foreach (DbValidationError validationError in validationResult.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "SecuirityTokenRepository/UpdateExternalPageSecurityTokens", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);

                return lstSecurityToken;
            }
            catch (Exception ex)
            {
                // Other failures are logged and rethrown.
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "SecuirityTokenRepository/UpdateExternalPageSecurityTokens", ex.StackTrace.ToString(), ex.Message.ToString(), "Update External Page Security Tokens");
                throw ex;
            }
        }
        #endregion Quote Make a new Project 

        #region Roadmap Make a new Project 
        /// <summary>
        /// add new a Roadmap External Page Security Token.
        /// </summary>
        /// <param name="securityTokensModel">The Secuirity Token Model.</param>
        public SecurityToken AddNewRoadmapExternalPageSecurityTokens(SecuirityTokenModel securityTokensModel)
        {
            // The result starts as a blank SecurityToken, so the validation handler returns that
            // blank object when no row was built or updated.
            SecurityToken securityToken = new SecurityToken();
            try
            {
                // Roadmap tokens are found by KeyField and KeyValue, not by Id. A null model
                // KeyField is looked up as "RoadmapID", the value such rows are stored under.
                var keyField = securityTokensModel.KeyField ?? "RoadmapID";
                // Id plays no part in the match. One roadmap token exists for each pair of
                // KeyField and KeyValue text.
                var dbObject = dataContext.SecurityTokens.Where(c => c.KeyField == keyField && c.KeyValue == securityTokensModel.KeyValue).FirstOrDefault();
                if (dbObject == null)
                {
                    var obj = new SecurityToken();
                    // The date string is parsed only in this insert branch. The update branch
                    // below writes the model's DateValid as it was passed in.
                    if (!string.IsNullOrEmpty(securityTokensModel.stringDateValid))
                    {
                        try
                        {
                            var newDate = securityTokensModel.stringDateValid.Split('-');
                            var newDate2 = newDate[0] + "-" + newDate[1] + "-" + newDate[2];
                            securityTokensModel.DateValid = DateTime.Parse(newDate2);
                        }
                        catch
                        {
                            var newDate = securityTokensModel.stringDateValid.Split('-');
                            var newDate2 = newDate[1] + "-" + newDate[0] + "-" + newDate[2];
                            securityTokensModel.DateValid = DateTime.Parse(newDate2);
                        }
                    }

                    obj.Token = new CommonRepository().GetSecuirityToken();
                    obj.KeyValue = securityTokensModel.KeyValue;
                    obj.Id = securityTokensModel.Id;
                    obj.DateValid = securityTokensModel.DateValid;
                    // A null Type becomes "RoadmapExternalPage" and a null KeyField becomes
                    // "RoadmapID", which matches the key field that GetSecurityKeyTokenByRoadMapID
                    // filters on.
                    if (securityTokensModel.Type == null) { obj.Type = "RoadmapExternalPage"; } else { obj.Type = securityTokensModel.Type; }
                    if (securityTokensModel.KeyField == null) { obj.KeyField = "RoadmapID"; } else { obj.KeyField = securityTokensModel.KeyField; }
                    // BaseURL always comes from the ExternalPageBaseUrl app setting, and any
                    // BaseURL on the model is ignored.
                    obj.BaseURL = System.Configuration.ConfigurationManager.AppSettings["ExternalPageBaseUrl"];
                    obj.Email = securityTokensModel.Email;
                    obj.IsActive = securityTokensModel.IsActive;
                    obj.TemplateID = securityTokensModel.TemplateID;
                    obj.ExtendedProperties = securityTokensModel.ExtendedProperties;
                    obj.RequestCount = 0;
                    obj.CreatedUser = CalvoVio.Model.Helper.SessionHelper.UserID;
                    obj.UpdatedUser = securityTokensModel.UpdatedUser;
                    obj.CreatedAt = System.DateTime.Now;
                    obj.UpdatedAt = securityTokensModel.UpdatedAt;
                    // The new row is passed to AddNew and becomes the return value once that call
                    // returns.
                    AddNew(obj);
                    securityToken = obj;
                }
                else
                {
                    // Update path: Token, Id and CreatedAt are kept, and the roadmap's DateValid,
                    // email, flags and counts are overwritten from the model.
                    var Obj = dbObject;
                    Obj.Token = Obj.Token;
                    Obj.KeyValue = securityTokensModel.KeyValue;
                    Obj.Id = Obj.Id;
                    Obj.DateValid = securityTokensModel.DateValid;
                    // Type is reset to "RoadmapExternalPage" only when the model's Type is null,
                    // and otherwise the stored Type stays.
                    if (securityTokensModel.Type == null) { Obj.Type = "RoadmapExternalPage"; } else { Obj.Type = Obj.Type; }
                    if (securityTokensModel.KeyField == null) { Obj.KeyField = "RoadmapID"; } else { Obj.KeyField = securityTokensModel.KeyField; }
                    // As on insert, the base URL is refreshed from the app setting and never taken
                    // from the model.
                    Obj.BaseURL = System.Configuration.ConfigurationManager.AppSettings["ExternalPageBaseUrl"];
                    Obj.Email = securityTokensModel.Email;
                    Obj.IsActive = securityTokensModel.IsActive;
                    Obj.TemplateID = securityTokensModel.TemplateID;
                    Obj.ExtendedProperties = securityTokensModel.ExtendedProperties;
                    Obj.RequestCount = securityTokensModel.RequestCount;
                    Obj.CreatedUser = securityTokensModel.CreatedUser;
                    Obj.UpdatedUser = SessionHelper.UserID;
                    Obj.CreatedAt = Obj.CreatedAt;
                    Obj.UpdatedAt = System.DateTime.Now;
                    Update(Obj);
                    securityToken = Obj;
                }
                return securityToken;
            }
            catch (DbEntityValidationException ex)
            {
                String errorMessages = string.Empty;

                foreach (DbEntityValidationResult validationResult in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);

                    foreach (DbValidationError validationError in validationResult.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                // Validation failures are logged and the token built so far, or the blank one, is
                // returned.
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "SecuirityTokenRepository/AddNewRoadmapExternalPageSecurityTokens", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);

                return securityToken;
            }
            catch (Exception ex)
            {
                // Other exceptions are logged with this method's path and rethrown.
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "SecuirityTokenRepository/AddNewRoadmapExternalPageSecurityTokens", ex.StackTrace.ToString(), ex.Message.ToString(), "AddNewRoadmapExternalPageSecurityTokens");
                throw ex;
            }

        }

        /// <summary>
        /// Update a Roadmap External Page Security Token.
        /// </summary>
        /// <param name="securityTokensModel">The Secuirity Token Model.</param>
        public SecurityToken UpdateRoadmapExternalPageSecurityTokens(SecuirityTokenModel securityTokensModel)
        {
            // The result starts as a blank SecurityToken, which is what the validation handler
            // returns if nothing was built.
            SecurityToken securityToken = new SecurityToken();
            try
            {
                // The lookup uses the model's KeyField as given, with no "RoadmapID" default, so a
                // caller must pass the same key field that the row was stored under.
                var dbObject = dataContext.SecurityTokens.Where(c => c.KeyField == securityTokensModel.KeyField && c.KeyValue == securityTokensModel.KeyValue).FirstOrDefault();

                // Here the date is parsed before the branch, so both insert and update see the
                // parsed DateValid.
                if (!string.IsNullOrEmpty(securityTokensModel.stringDateValid))
                {
                    try
                    {
                        var newDate = securityTokensModel.stringDateValid.Split('-');
                        var newDate2 = newDate[0] + "-" + newDate[1] + "-" + newDate[2];
                        securityTokensModel.DateValid = DateTime.Parse(newDate2);
                    }
                    catch
                    {
                        var newDate = securityTokensModel.stringDateValid.Split('-');
                        var newDate2 = newDate[1] + "-" + newDate[0] + "-" + newDate[2];
                        securityTokensModel.DateValid = DateTime.Parse(newDate2);
                    }
                }

                if (dbObject == null)
                {
                    // New rows take every field from the model as given, with no Type, KeyField or
                    // BaseURL defaults. Token, RequestCount and CreatedAt are set here.
                    var obj = new SecurityToken();
                    obj.Token = new CommonRepository().GetSecuirityToken();
                    obj.KeyField = securityTokensModel.KeyField;
                    obj.KeyValue = securityTokensModel.KeyValue;
                    obj.Type = securityTokensModel.Type;
                    obj.Id = securityTokensModel.Id;
                    obj.DateValid = securityTokensModel.DateValid;
                    obj.BaseURL = securityTokensModel.BaseURL;
                    obj.Email = securityTokensModel.Email;
                    obj.IsActive = securityTokensModel.IsActive;
                    obj.TemplateID = securityTokensModel.TemplateID;
                    obj.ExtendedProperties = securityTokensModel.ExtendedProperties;
                    obj.RequestCount = 0;
                    obj.CreatedUser = securityTokensModel.CreatedUser;
                    obj.UpdatedUser = securityTokensModel.UpdatedUser;
                    obj.CreatedAt = System.DateTime.Now;
                    obj.UpdatedAt = securityTokensModel.UpdatedAt;
                    AddNew(obj);
                    securityToken = obj;
                }
                else
                {
                    // Update path: Token, Type, Id and CreatedAt keep their stored values, and
                    // KeyField, KeyValue, BaseURL and the remaining fields are overwritten from
                    // the model, nulls included.
                    var Obj = dbObject;
                    Obj.Token = Obj.Token;
                    Obj.KeyField = securityTokensModel.KeyField;
                    Obj.KeyValue = securityTokensModel.KeyValue;
                    Obj.Type = Obj.Type;
                    Obj.Id = Obj.Id;
                    Obj.DateValid = securityTokensModel.DateValid;
                    Obj.BaseURL = securityTokensModel.BaseURL;
                    Obj.Email = securityTokensModel.Email;
                    Obj.IsActive = securityTokensModel.IsActive;
                    Obj.TemplateID = securityTokensModel.TemplateID;
                    Obj.ExtendedProperties = securityTokensModel.ExtendedProperties;
                    Obj.RequestCount = securityTokensModel.RequestCount;
                    Obj.CreatedUser = securityTokensModel.CreatedUser;
                    Obj.UpdatedUser = SessionHelper.UserID;
                    Obj.CreatedAt = Obj.CreatedAt;
                    Obj.UpdatedAt = System.DateTime.Now;
                    Update(Obj);
                    securityToken = Obj;
                }
                return securityToken;
            }
            catch (DbEntityValidationException ex)
            {
                String errorMessages = string.Empty;

                foreach (DbEntityValidationResult validationResult in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);

                    foreach (DbValidationError validationError in validationResult.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                // Validation failures are logged with the UpdateRoadmapExternalPageSecurityTokens
                // path instead of being thrown.
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "SecuirityTokenRepository/UpdateRoadmapExternalPageSecurityTokens", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);

                return securityToken;
            }
            catch (Exception ex)
            {
                // Other failures are logged and rethrown.
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "SecuirityTokenRepository/UpdateRoadmapExternalPageSecurityTokens", ex.StackTrace.ToString(), ex.Message.ToString(), "UpdateRoadmapExternalPageSecurityTokens");
                throw ex;
            }
        }
        /// <summary>
        /// Retrieves the Secuirity Token by Roadmap ID.
        /// </summary>
        /// <param name="roadmapId">The Roadmap ID.</param>
        public SecuirityTokenModel GetSecurityKeyTokenByRoadMapID(int roadmapId)
        {
            try
            {
                // The roadmap ID is compared as text, so 8 matches only a stored KeyValue of "8".
                var newquoteversionID = Convert.ToString(roadmapId);
                SecuirityTokenModel model = (from secuirityToken in dataContext.SecurityTokens
                                             where secuirityToken.KeyValue == newquoteversionID && secuirityToken.KeyField == "RoadmapID"
                                             select new SecuirityTokenModel()
                                             {
                                                 UniqueID = secuirityToken.UniqueID,
                                                 Token = secuirityToken.Token,
                                                 KeyField = secuirityToken.KeyField,
                                                 KeyValue = newquoteversionID,
                                                 Type = secuirityToken.Type,
                                                 Id = secuirityToken.Id ?? 0,
                                                 DateValid = secuirityToken.DateValid,
                                                 BaseURL = secuirityToken.BaseURL,
                                                 Email = secuirityToken.Email,
                                                 IsActive = secuirityToken.IsActive ?? false,
                                                 TemplateID = secuirityToken.TemplateID ?? 0,
                                                 ExtendedProperties = secuirityToken.ExtendedProperties,
                                                 RequestCount = secuirityToken.RequestCount,
                                                 CreatedUser = secuirityToken.CreatedUser,
                                                 UpdatedUser = secuirityToken.UpdatedUser,
                                                 CreatedAt = secuirityToken.CreatedAt,
                                                 UpdatedAt = secuirityToken.UpdatedAt
                                             })
                                                   .FirstOrDefault();
                // Returns null when no row pairs this key text with the "RoadmapID" key field.
                return model;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "SecuirityTokenRepository/GetSecurityKeyTokenByRoadMapID", ex.StackTrace.ToString(), ex.Message.ToString(), "GetSecurityKeyTokenByRoadMapID");
                throw ex;
            }
        }

        /// <summary>
        /// Matches both columns exactly as given, with no defaults or conversion. It returns the
        /// first matching token or null.
        /// </summary>
        public SecuirityTokenModel GetSecurityKeyTokenByKeyFieldAndKeyValue(string keyField,string keyValue)
        {
            try
            {
                SecuirityTokenModel model = (from secuirityToken in dataContext.SecurityTokens
                                             where secuirityToken.KeyValue == keyValue && secuirityToken.KeyField == keyField
                                             select new SecuirityTokenModel()
                                             {
                                                 UniqueID = secuirityToken.UniqueID,
                                                 Token = secuirityToken.Token,
                                                 KeyField = secuirityToken.KeyField,
                                                 KeyValue = secuirityToken.KeyValue,
                                                 Type = secuirityToken.Type,
                                                 Id = secuirityToken.Id ?? 0,
                                                 DateValid = secuirityToken.DateValid,
                                                 BaseURL = secuirityToken.BaseURL,
                                                 Email = secuirityToken.Email,
                                                 IsActive = secuirityToken.IsActive ?? false,
                                                 TemplateID = secuirityToken.TemplateID ?? 0,
                                                 ExtendedProperties = secuirityToken.ExtendedProperties,
                                                 RequestCount = secuirityToken.RequestCount,
                                                 CreatedUser = secuirityToken.CreatedUser,
                                                 UpdatedUser = secuirityToken.UpdatedUser,
                                                 CreatedAt = secuirityToken.CreatedAt,
                                                 UpdatedAt = secuirityToken.UpdatedAt
                                             })
                                                   .FirstOrDefault();
                return model;
            }
            catch (Exception ex)
            {
                // Failures are logged under this method's path and rethrown.
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "SecuirityTokenRepository/GetSecurityKeyTokenByKeyFieldAndKeyValue", ex.StackTrace.ToString(), ex.Message.ToString(), "Get SecurityKey Token By KeyField And KeyValue");
                throw ex;
            }
        }
        #endregion Roadmap Make a new Project 

        /// <summary>
        /// Creates or updates the token for one portal document, in the same way as the
        /// quote-version add but without touching any other record or calling SaveChanges here.
        /// </summary>
        public SecurityToken AddNewDocumentExternalPageSecurityTokens(SecuirityTokenModel securityTokensModel)
        {
            SecurityToken securityToken = new SecurityToken();
            try
            {
                // The model's DocumentID is converted to int, then confirmed against
                // SynergyPortalDocuments. A missing document yields the default ID, and its text
                // becomes the key.
                int newDocumentID = Convert.ToInt32(securityTokensModel.DocumentID);
                var oldDocumentID = dataContext.SynergyPortalDocuments.Where(c => c.SynergyPortalDocumentID == newDocumentID).Select(c => c.SynergyPortalDocumentID).FirstOrDefault();
                var doucumentID = Convert.ToString(oldDocumentID);
                // The existing row is found by Id and document text, without a KeyField filter.
                var dbObject = dataContext.SecurityTokens.Where(c => c.Id == securityTokensModel.Id && c.KeyValue == doucumentID).FirstOrDefault();
                // The date string is parsed in the given order first and retried with the first
                // two dash parts swapped, and it replaces DateValid on the model.
                if (!string.IsNullOrEmpty(securityTokensModel.stringDateValid))
                {
                    try
                    {
                        var newDate = securityTokensModel.stringDateValid.Split('-');
                        var newDate2 = newDate[0] + "-" + newDate[1] + "-" + newDate[2];
                        securityTokensModel.DateValid = DateTime.Parse(newDate2);
                    }
                    catch
                    {
                        var newDate = securityTokensModel.stringDateValid.Split('-');
                        var newDate2 = newDate[1] + "-" + newDate[0] + "-" + newDate[2];
                        securityTokensModel.DateValid = DateTime.Parse(newDate2);
                    }
                }

                if (dbObject == null)
                {
                    var obj = new SecurityToken();
                    obj.Token = new CommonRepository().GetSecuirityToken();
                    obj.KeyValue = doucumentID;
                    obj.Id = securityTokensModel.Id;
                    obj.DateValid = securityTokensModel.DateValid;
                    // A null Type becomes "DocumentSharePage" and a null KeyField becomes
                    // "DoucumentID", spelled exactly as stored and as a key-field lookup must use
                    // it.
                    if (securityTokensModel.Type == null) { obj.Type = "DocumentSharePage"; } else { obj.Type = securityTokensModel.Type; }
                    if (securityTokensModel.KeyField == null) { obj.KeyField = "DoucumentID"; } else { obj.KeyField = securityTokensModel.KeyField; }
                    // A null BaseURL takes the DocumentSharingPageBaseUrl app setting, which is
                    // separate from the setting used for quote and roadmap pages.
                    if (securityTokensModel.BaseURL == null) { obj.BaseURL = System.Configuration.ConfigurationManager.AppSettings["DocumentSharingPageBaseUrl"]; } else { obj.BaseURL = securityTokensModel.BaseURL; }
                    obj.Email = securityTokensModel.Email;
                    obj.IsActive = securityTokensModel.IsActive;
                    obj.TemplateID = securityTokensModel.TemplateID;
                    obj.ExtendedProperties = securityTokensModel.ExtendedProperties;
                    // New rows start with a request count of 0, the session user as creator and
                    // the current local time as CreatedAt.
                    obj.RequestCount = 0;
                    obj.CreatedUser = CalvoVio.Model.Helper.SessionHelper.UserID;
                    obj.UpdatedUser = securityTokensModel.UpdatedUser;
                    obj.CreatedAt = System.DateTime.Now;
                    obj.UpdatedAt = securityTokensModel.UpdatedAt;
                    AddNew(obj);
                    securityToken = obj;

                }
                else
                {
                    // Update path: Token, Id and CreatedAt keep their stored values, and the date,
                    // email, flags, template, extended properties, request count and creator come
                    // from the model.
                    var Obj = dbObject;
                    Obj.Token = Obj.Token;
                    Obj.KeyValue = doucumentID;
                    Obj.Id = Obj.Id;
                    Obj.DateValid = securityTokensModel.DateValid;
                    // Type is set to "DocumentSharePage" only when the model's Type is null, and
                    // otherwise the stored Type is kept.
                    if (securityTokensModel.Type == null) { Obj.Type = "DocumentSharePage"; } else { Obj.Type = Obj.Type; }
                    if (securityTokensModel.KeyField == null) { Obj.KeyField = "DoucumentID"; } else { Obj.KeyField = securityTokensModel.KeyField; }
                    // A null model BaseURL takes the DocumentSharingPageBaseUrl setting, and
                    // otherwise the model's BaseURL is written.
                    if (securityTokensModel.BaseURL == null) { Obj.BaseURL = System.Configuration.ConfigurationManager.AppSettings["DocumentSharingPageBaseUrl"]; } else { Obj.BaseURL = securityTokensModel.BaseURL; }
                    Obj.Email = securityTokensModel.Email;
                    Obj.IsActive = securityTokensModel.IsActive;
                    Obj.TemplateID = securityTokensModel.TemplateID;
                    Obj.ExtendedProperties = securityTokensModel.ExtendedProperties;
                    Obj.RequestCount = securityTokensModel.RequestCount;
                    Obj.CreatedUser = securityTokensModel.CreatedUser;
                    Obj.UpdatedUser = SessionHelper.UserID;
                    Obj.CreatedAt = Obj.CreatedAt;
                    Obj.UpdatedAt = System.DateTime.Now;
                    Update(Obj);
                    securityToken = Obj;

                }
                return securityToken;
            }
            catch (DbEntityValidationException ex)
            {
                // Validation failures are logged with this method's path, and the token built so
                // far, or the blank initial one, is returned.
                String errorMessages = string.Empty;

                foreach (DbEntityValidationResult validationResult in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);

                    foreach (DbValidationError validationError in validationResult.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "SecuirityTokenRepository/AddNewDocumentExternalPageSecurityTokens", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);

                return securityToken;
            }
            catch (Exception ex)
            {
                // Other failures, including a date string that neither parse accepts, are logged
                // and rethrown.
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "SecuirityTokenRepository/AddNewDocumentExternalPageSecurityTokens", ex.StackTrace.ToString(), ex.Message.ToString(), "Add New Document External Page Security Tokens");
                throw ex;
            }

        }
    }
}
