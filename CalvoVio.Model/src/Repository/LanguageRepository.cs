/*
 * Reads and writes language rows through the CalvoVioDBContext inherited from BaseRepository,
 * copying fields between the Language entity and LanguageModel in both directions. Reads return
 * models: either the whole list ordered by description, or one row by ID. Writes take a model,
 * build or load an entity, and pass it to the base AddNew, Update or Delete helpers. Every public
 * method catches failures, records them through ErrorLogHandling with a fixed location tag, and
 * rethrows, except that UpdateLanguage reports validation failures by returning false.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class LanguageRepository : BaseRepository<Language, CalvoVioDBContext>, ILanguageRepository
    {
        #region Public methods     
        public IList<LanguageModel> GetAllLanguage()
        {
          
            try
            {
                // SqlQuery sends the text GetAllLanguage to the database and materializes the rows
                // as Language entities. The projection and ordering after it run in memory on that
                // result rather than in SQL, so the whole result set is loaded before sorting.
                var languageList = dataContext.Languages.SqlQuery("GetAllLanguage").Select(language => new LanguageModel
                {
                    LanguageID = language.LanguageID,
                    LanguageDescription = language.LanguageDescription,
                    LanguageName = language.LanguageName,
                    LanguageCode = language.LanguageCode,
                    IsActive = language.IsActive,
                    CreatedAt = language.CreatedAt,
                    UpdatedAt = language.UpdatedAt,
                    UpdatedUser = language.UpdatedUser,
                    CreatedUser = language.CreatedUser

                }).OrderBy(c => c.LanguageDescription).ToList();

                return languageList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objexec = new ErrorLogHandling();
                // The location string names this class and method so that logged entries can be
                // traced back here; the first two SaveError arguments are the same in every
                // handler.
                objexec.SaveError(string.Empty, "System", "LanguageRepository/GetAllLanguage", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Language");
                throw ex;
            }
        }
        public LanguageModel GetLanguageByLanguageID(int languageID)
        {
            try
            {
                // Unlike GetAllLanguage, this Where and Select are composed on the DbSet, so the
                // filter and projection are translated into one SQL query. FirstOrDefault yields
                // null when no row matches, e.g. asking for ID 999 with no such row returns null
                // rather than throwing.
                return dataContext.Languages.Where(type => type.LanguageID == languageID)
                                                .Select(type => new LanguageModel
                                                {
                                                    LanguageID = type.LanguageID,
                                                    LanguageName = type.LanguageName,
                                                    LanguageCode = type.LanguageCode,
                                                    LanguageDescription = type.LanguageDescription,
                                                    IsActive = type.IsActive,
                                                    CreatedUser = type.CreatedUser,
                                                    UpdatedUser = type.UpdatedUser,
                                                    CreatedAt = type.CreatedAt,
                                                    UpdatedAt = type.UpdatedAt

                }).FirstOrDefault();

            }
            catch (Exception ex)
            {
                ErrorLogHandling objexec = new ErrorLogHandling();

                objexec.SaveError(string.Empty, "System", "LanguageRepository/GetLanguageByLanguageID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Language By LanguageID");

                throw ex;
            }
        }

        public int AddNewLanguage(LanguageModel languageModel)
        {
            try
            {
                // The entity is built field by field from the model. UpdatedAt is left unset and
                // CreatedAt always takes the current local time, ignoring any value on the model.
                Language language = new Language();
                language.LanguageID = languageModel.LanguageID;
                language.LanguageName = languageModel.LanguageName;
                language.IsActive = languageModel.IsActive;
                language.CreatedUser = languageModel.CreatedUser;
                language.UpdatedUser = languageModel.UpdatedUser;
                language.LanguageCode = languageModel.LanguageCode;
                language.LanguageDescription = languageModel.LanguageDescription;  
                language.CreatedAt = DateTime.Now;
                
                AddNew(language);

                // The returned ID is read from the entity after AddNew, so it reflects whatever
                // value AddNew leaves on it rather than necessarily the one copied from the model.
                return language.LanguageID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                string msg = string.Empty;

                // msg is reassigned, not appended, for each failing entity, so with two invalid
                // entities only the second one's header and property errors reach the log.
                foreach (var validationErrors in ex.EntityValidationErrors)

                {

                    msg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",

                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)

                    {

                        msg += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",

                        validationError.PropertyName, validationError.ErrorMessage);

                    }

                }
                ErrorLogHandling objexec = new ErrorLogHandling();

                // The assembled property-level text is passed as the last argument, in place of
                // the fixed description used by the general catch below.
                objexec.SaveError(string.Empty, "System", "LanguageRepository/AddNewLanguage", ex.StackTrace.ToString(), ex.Message.ToString(), msg);

                throw ex;

            }
            catch (Exception ex)
            {
                ErrorLogHandling objexec = new ErrorLogHandling();
                objexec.SaveError(string.Empty, "System", "LanguageRepository/AddNewLanguage", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Language");
                throw ex;
            }
        }
        public bool UpdateLanguage(LanguageModel attachmentTypeModel)
        {
            try
            {
                // The row is loaded through the context so that the existing entity, not a new
                // one, is modified and handed to Update.
                Language docTypeObj = dataContext.Languages.Where(docTypeobj => docTypeobj.LanguageID == attachmentTypeModel.LanguageID).FirstOrDefault();
                if (docTypeObj != null)
                {
                    docTypeObj.LanguageID = attachmentTypeModel.LanguageID;
                    docTypeObj.LanguageName = attachmentTypeModel.LanguageName;
                    docTypeObj.IsActive = attachmentTypeModel.IsActive;
                    docTypeObj.CreatedUser = attachmentTypeModel.CreatedUser;
                    docTypeObj.UpdatedUser = attachmentTypeModel.UpdatedUser;
                    docTypeObj.LanguageCode = attachmentTypeModel.LanguageCode;
                    docTypeObj.LanguageDescription = attachmentTypeModel.LanguageDescription;      
                    // CreatedAt and CreatedUser are written back from the model, so callers must
                    // pass the original values. UpdatedAt is stamped with the current local time.
                    docTypeObj.CreatedAt = attachmentTypeModel.CreatedAt;
                    docTypeObj.UpdatedAt = DateTime.Now;
                    Update(docTypeObj);
                    return true;
                }
                // A missing ID is reported as false rather than as an exception.
                return false;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {

                #region Error Log

                string msg = string.Empty;

                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    msg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        msg += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);

                    }

                }

                ErrorLogHandling objexec = new ErrorLogHandling();
                objexec.SaveError(string.Empty, "System", "LanguageRepository/UpdateLanguage", ex.StackTrace.ToString(), ex.Message.ToString(), msg);

                #endregion

                // Validation failures are logged with their property messages and turned into a
                // false return, so callers cannot tell them apart from a missing row. Other
                // exceptions still propagate.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objexec = new ErrorLogHandling();
                objexec.SaveError(string.Empty, "System", "LanguageRepository/UpdateLanguage", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Language");
                throw ex;
            }
        }

        public bool DeleteLanguage(int languageID)
        {
            try
            {
                // The method returns true whether or not a row matched, so true does not mean a
                // row was removed.
                var languageObj = GetBy(ev => ev.LanguageID == languageID);
                if (languageObj != null)
                {
                    Delete(languageObj);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objexec = new ErrorLogHandling();
                objexec.SaveError(string.Empty, "System", "LanguageRepository/DeleteLanguage", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Language");
                throw ex;
            }
        }
        public bool IsLanguageExists(int languageID, string countryName)
        {
            try
            {
                // The match excludes the row with the given ID, so an edit that keeps its own name
                // is not counted. With languageID 5 and name X, a row 5 named X gives false while
                // a row 7 named X gives true.
                return GetifAny(f => f.LanguageID != languageID && f.LanguageName == countryName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling objexec = new ErrorLogHandling();
                objexec.SaveError(string.Empty, "System", "LanguageRepository/IsLanguageExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Language Exists Or Not");
                throw ex;
            }
        }

        #endregion
    }
}
