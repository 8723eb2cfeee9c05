/*
 * Maps EmailPreference rows in the shared dataContext to EmailPreferenceModel objects and back,
 * and runs add, update, delete and duplicate checks through the inherited BaseRepository helpers
 * AddNew, Update, Delete, GetBy and GetifAny. The read methods build the models inside the query,
 * so only the listed columns are fetched. Writes set UpdateDate and UpdateTime from the local
 * clock rather than taking them from the model. Every method logs failures through
 * ErrorLogHandling.SaveError under an "EmailPreferenceRepository/<method>" location. The read,
 * delete and existence methods then rethrow, while add, update and the stored-procedure lookup
 * return 0, false or null instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// This class is the Repository of Email Prefernce Entity.
    /// </summary>
    public class EmailPreferenceRepository : BaseRepository<EmailPreference, CalvoVioDBContext>, IEmailPreferenceRepository
    {
        /// <summary>
        /// This method will Get All Email Prefences.
        /// </summary>
        public IList<EmailPreferenceModel> GetAllEmailPreferences()
        {
            // Projection and ordering run as part of the database query, so the Email order
            // follows the database collation; an empty table yields an empty list, not null.
            try
            {
                var allPreferenceEmail = dataContext.EmailPreferences.Select(emailPreference => new EmailPreferenceModel
                {
                    EmailPreferenceID = emailPreference.EmailPreferenceID,
                    Email = emailPreference.Email,
                    InfoMail = emailPreference.InfoMail,
                    ProductMail = emailPreference.ProductMail,
                    ActionMail = emailPreference.ActionMail,
                    NewsLetter = emailPreference.NewsLetter,
                    UpdateDate = emailPreference.UpdateDate,
                    UpdateTime = emailPreference.UpdateTime,
                    UpdateSource = emailPreference.UpdateSource
                }).OrderBy(b => b.Email).ToList();

                return allPreferenceEmail;
            }
            catch (Exception ex)
            {
                // The log entry takes a fixed empty first argument and "System" as the second,
                // then the method location, stack trace, message and a short description; the same
                // argument layout repeats in every catch block below.
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "EmailPreferenceRepository/GetAllEmailPreferences", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllEmailPreferences.");
                throw ex;
            }
        }

        /// <summary>
        /// This method will Get Email Prefences By Email PreferenceId.
        /// </summary>
        public EmailPreferenceModel GetEmailPreferenceByEmailPreferenceID(int emailPreferenceId)
        {
            // Filtering on the key and then calling FirstOrDefault returns null when no row has
            // that id rather than throwing, so callers must handle a null model.
            try
            {
                var preferenceEmail = dataContext.EmailPreferences
                                      .Where(emailPreference => emailPreference.EmailPreferenceID == emailPreferenceId)
                                      .Select(emailPreference => new EmailPreferenceModel
                                      {
                                          EmailPreferenceID = emailPreference.EmailPreferenceID,
                                          Email = emailPreference.Email,
                                          InfoMail = emailPreference.InfoMail,
                                          ProductMail = emailPreference.ProductMail,
                                          ActionMail = emailPreference.ActionMail,
                                          NewsLetter = emailPreference.NewsLetter,
                                          UpdateDate = emailPreference.UpdateDate,
                                          UpdateTime = emailPreference.UpdateTime,
                                          UpdateSource = emailPreference.UpdateSource
                                      }).FirstOrDefault();

                return preferenceEmail;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "EmailPreferenceRepository/GetEmailPreferenceByEmailPreferenceID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetEmailPreferenceByEmailPreferenceID.");
                throw ex;
            }
        }

        /// <summary>
        /// This method will Add New Email Preference.
        /// </summary>
        public int AddNewEmailPreference(EmailPreferenceModel emailPreferenceModel)
        {
            try
            {
                //Made an Object of Email Preference Entity.
                EmailPreference emailPreference = new EmailPreference()
                {
                    Email = emailPreferenceModel.Email.Trim(),
                    InfoMail = emailPreferenceModel.InfoMail,
                    ProductMail = emailPreferenceModel.ProductMail,
                    ActionMail = emailPreferenceModel.ActionMail,
                    NewsLetter = emailPreferenceModel.NewsLetter,
                    UpdateDate = DateTime.Now.Date,
                    UpdateTime = ((DateTime.Now.Hour).ToString() + ":" + (DateTime.Now.Minute).ToString() + ":" + (DateTime.Now.Second).ToString()),
                    UpdateSource = emailPreferenceModel.UpdateSource
                };

                //This line will add new email preference
                this.AddNew(emailPreference);
                // The id is read from the entity object after AddNew, so it is whatever key value
                // AddNew leaves on it; both catch blocks return 0 instead of throwing.
                return emailPreference.EmailPreferenceID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                // Builds a readable description from the validation exception: a header with the
                // entity's type name and state, then each failing property appended on a new line
                // as - Property: "Name", Error: "message".
                string exceptionMessage = string.Empty;
                foreach (System.Data.Entity.Validation.DbEntityValidationResult validationError in ex.EntityValidationErrors)
                {
                    exceptionMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationError.Entry.Entity.GetType().Name, validationError.Entry.State);
                    foreach (System.Data.Entity.Validation.DbValidationError error in validationError.ValidationErrors)
                    {
                        exceptionMessage += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "EmailPreferenceRepository/AddNewEmailPreference", ex.StackTrace.ToString(), ex.Message.ToString(), exceptionMessage);
                // Validation failures are logged with the built description and reported as 0
                // rather than rethrown.
                return 0;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "EmailPreferenceRepository/AddNewEmailPreference", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at AddNewEmailPreference.");
                return 0;
            }
        }

        /// <summary>
        /// This method will Update Email Preferences.
        /// </summary>
        public bool UpdateEmailPreference(EmailPreferenceModel emailPreferenceModel)
        {
            // The stored row is loaded by id from dataContext and its fields are overwritten in
            // place before Update. If no row matches, FirstOrDefault returns null, the first
            // assignment throws NullReferenceException, and the general catch returns false.
            try
            {
                var emailPreference =
                    dataContext.EmailPreferences.FirstOrDefault(
                        emailPreferenceObj => emailPreferenceObj.EmailPreferenceID == emailPreferenceModel.EmailPreferenceID);

                // Email is copied as given, without the Trim that AddNewEmailPreference applies.
                emailPreference.Email = emailPreferenceModel.Email;
                emailPreference.InfoMail = emailPreferenceModel.InfoMail;
                emailPreference.ProductMail = emailPreferenceModel.ProductMail;
                emailPreference.ActionMail = emailPreferenceModel.ActionMail;
                emailPreference.NewsLetter = emailPreferenceModel.NewsLetter;
                // UpdateDate and UpdateTime come from the local clock, not the model, using the
                // same unpadded H:M:S string as on insert.
                emailPreference.UpdateDate = DateTime.Now.Date;
                emailPreference.UpdateTime = ((DateTime.Now.Hour).ToString() + ":" + (DateTime.Now.Minute).ToString() + ":" + (DateTime.Now.Second).ToString());
                emailPreference.UpdateSource = emailPreferenceModel.UpdateSource;

                Update(emailPreference);
                // A true result only means that Update returned without an exception.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                string exceptionMessage = string.Empty;
                foreach (System.Data.Entity.Validation.DbEntityValidationResult validationError in ex.EntityValidationErrors)
                {
                    exceptionMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationError.Entry.Entity.GetType().Name, validationError.Entry.State);
                    foreach (System.Data.Entity.Validation.DbValidationError error in validationError.ValidationErrors)
                    {
                        exceptionMessage += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "EmailPreferenceRepository/UpdateEmailPreference", ex.StackTrace.ToString(), ex.Message.ToString(), exceptionMessage);
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "EmailPreferenceRepository/UpdateEmailPreference", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateEmailPreference.");
                // Any other failure, including a missing row, is logged and reported as false.
                return false;
            }
        }

        /// <summary>
        /// This method Deletes Email Preference Entity.
        /// </summary>
        public bool DeleteEmailPreference(int emailPreferenceId)
        {
            try
            {
                // A missing id is not treated as an error: nothing is deleted and the method still
                // returns true, so the result does not tell deletion apart from absence.
                EmailPreference emailPreference = GetBy(cp => cp.EmailPreferenceID == emailPreferenceId);
                if (emailPreference != null)
                {
                    this.Delete(emailPreference);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "EmailPreferenceRepository/DeleteEmailPreference", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at DeleteEmailPreference");
                throw ex;
            }
        }

        /// <summary>
        /// This method checks against Email Preferences It exists Or Not
        /// </summary>
        public bool IsEmailPreferenceExists(int emailPreferenceId, string emailAddress)
        {
            try
            {
                bool hasValue = GetifAny(f => (f.EmailPreferenceID != emailPreferenceId) && (f.Email == emailAddress));
                return hasValue;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "EmailPreferenceRepository/IsEmailPreferenceExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsEmailPreferenceExists");
                throw ex;
            }
        }

        /// <summary>
        /// This method will Get Email Prefences By Email Address.
        /// </summary>
        public EmailPreferenceModel GetEmailPreferenceByEmailAddress(string email)
        {
            try
            {
                // Uses the same projection as the id lookup but matches Email exactly as passed,
                // with no Trim. If several rows share the address, FirstOrDefault returns one of
                // them with no ordering applied; no match gives null.
                var preferenceEmail = dataContext.EmailPreferences
                                      .Where(emailPreference => emailPreference.Email == email)
                                      .Select(emailPreference => new EmailPreferenceModel
                                      {
                                          EmailPreferenceID = emailPreference.EmailPreferenceID,
                                          Email = emailPreference.Email,
                                          InfoMail = emailPreference.InfoMail,
                                          ProductMail = emailPreference.ProductMail,
                                          ActionMail = emailPreference.ActionMail,
                                          NewsLetter = emailPreference.NewsLetter,
                                          UpdateDate = emailPreference.UpdateDate,
                                          UpdateTime = emailPreference.UpdateTime,
                                          UpdateSource = emailPreference.UpdateSource
                                      }).FirstOrDefault();

                return preferenceEmail;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "EmailPreferenceRepository/GetEmailPreferenceByEmailAddress", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetEmailPreferenceByEmailAddressl.");
                throw ex;
            }
        }
        
        /// <summary>
        /// This method will Get Email Id against Email Preference.
        /// </summary>
        public string GetEncrpytedAndDecryptedEmailPreferenceTokenByEmailAddress(string email, string flag)
        {
            try
            {
                // Runs the stored procedure dbo.GetEmailPreferenceEmailAddress with email bound to
                // @p0 and flag bound to @p1, and takes the first returned string; no rows give
                // null.
                string userName = dataContext.Database.SqlQuery<String>("exec dbo.GetEmailPreferenceEmailAddress @p0,@p1", email, flag).FirstOrDefault(); ;
                return userName;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "EmailPreferenceRepository/GetEncrpytedAndDecryptedEmailPreferenceTokenByEmailAddress", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetEncrpytedAndDecryptedEmailPreferenceTokenByEmailAddress.");
                // Unlike the other read methods, this one logs errors and turns them into null, so
                // a null result can mean either no match or a failed call.
                return null;
            }
        }
    }
}
