/*
 * Reads and maintains the links between questionnaires and a quote questionnaire setting, stored
 * as QuoteVersionQuestionnairePermission rows, through the inherited dataContext. Assigned
 * questionnaires come from a stored procedure. Unassigned ones are found by removing the setting's
 * linked questionnaire IDs from the whole questionnaire table. The add and delete methods find a
 * link by its pair of setting ID and questionnaire ID, while the update and single-item read use
 * the link's own permission ID. Failures are usually logged through ErrorLogHandling and rethrown,
 * with the differences noted at each method.
 */
using System;
using System.Collections.Generic;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using System.Linq;
using CalvoVio.Model.DTO;
using System.Data.SqlClient;
using CalvoVio.ErrorHanddling;
using System.Data;
using System.Data.Entity.Validation;
using CalvoVio.Model.Helper;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Inherits dataContext and the Update, AddNew and Delete helpers from BaseRepository over
    /// CalvoVioDBContext, so every query and change in this class goes through that one context.
    /// </summary>
    public class QuoteVersionQuestionnairePermissionRepository : BaseRepository<QuoteVersionQuestionnairePermission, CalvoVio.DAL.CalvoVioDBContext>, IQuoteVersionQuestionnairePermissionRepository
    {
        #region Quote Version Questionnaire Permission

        /// <summary>
        /// Method for Get Assign Questionnaire To Quote Version
        /// </summary>
        /// <param name="questionarysettingID">questionary settingID</param>
        /// <returns>Method for Get Assign Questionnaire To Quote Version</returns>
        public IList<QuoteVersionQuestionnairePermissionModel> GetAssignQuestionnaireToQuoteVersion(int questionarysettingID)
        {
            try
            {

                // The stored procedure gets the setting ID as its single positional parameter @p0
                // and returns rows mapped by column name onto the model. Each row is then copied
                // field by field into a fresh model, and the list is sorted by Title in memory
                // after the procedure returns, so any order the procedure itself applies is
                // replaced.
                IList<QuoteVersionQuestionnairePermissionModel> quoteQuestionnaire = dataContext.Database.SqlQuery<QuoteVersionQuestionnairePermissionModel>("dbo.GetAssignQuestionnaireToQuoteVersion @p0", questionarysettingID)
                .Select
                (
                     gro => new QuoteVersionQuestionnairePermissionModel
                     {
                         QuestionaryID = gro.QuestionaryID,
                         Title = gro.Title,
                         QuoteVersionQuestionnairePermissionID=gro.QuoteVersionQuestionnairePermissionID,
                         QuoteQuestionnaireSettingID=gro.QuoteQuestionnaireSettingID,
                         OrderIndex = gro.OrderIndex,
                         CreatedUser = gro.CreatedUser,
                         UpdatedUser = gro.UpdatedUser,
                         CreatedAt = gro.CreatedAt,
                         UpdatedAt = gro.UpdatedAt
                     }

                ).OrderBy(g => g.Title).ToList();

                // An unknown setting ID gives an empty list, not null.
                return quoteQuestionnaire;
            }
            catch (Exception ee)
            {
                // Logs the stack trace and message under a fixed "System" user and a method tag,
                // then rethrows, so callers still see the failure.
                var objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError(string.Empty, "System", "QuoteVersionQuestionnairePermissionRepository/GetAssignQuestionnaireToQuoteVersion", ee.StackTrace.ToString(), ee.Message.ToString(), "Error generating at Get Assign Questionnaire To Quote Version");
                throw ee;
            }
        }

        /// <summary>
        /// Method for Get Questionnaire Not Assign To Quote Version
        /// </summary>
        /// <param name="questionarysettingID">questionary settingID</param>
        /// <returns>Method for Get Questionnaire Not Assign To Quote Version</returns>
        public IList<QuestionnaireModel> GetQuestionnaireNotAssignToQuoteVersion(int questionarysettingID)
        {
            try
            {
                // Runs first as its own query and pulls the IDs of questionnaires already linked
                // to this setting into a local list. For example, setting 5 linked to
                // questionnaires 3 and 8 gives [3, 8].
                var quoteVersionQuestionnaire = dataContext.QuoteVersionQuestionnairePermissions.Where(q => q.QuoteQuestionnaireSettingID == questionarysettingID).Select(q => q.QuestionaryID).ToList();

                // Entity Framework turns Contains on the local list into a SQL NOT IN filter, so
                // with [3, 8] every questionnaire except 3 and 8 is returned. An empty list
                // excludes nothing and returns all questionnaires. This query is deferred until
                // the ToList below.
                var quoteVersion = dataContext.Questionnaires.Where(gro => !quoteVersionQuestionnaire.Contains(gro.QuestionaryID)).Select(gro => new QuestionnaireModel
                {
                    QuestionaryID = gro.QuestionaryID,
                    Title = gro.Title,
                    CreatedUser = gro.CreatedUser,
                    UpdatedUser = gro.UpdatedUser,
                    CreatedAt = gro.CreatedAt,
                    UpdatedAt = gro.UpdatedAt
                });

                // The query runs here, sorted by Title in the database.
                List<QuestionnaireModel> quoteVersionQuestionnaireResult = quoteVersion.OrderBy(g => g.Title).ToList();

                return quoteVersionQuestionnaireResult;
            }
            catch (Exception ee)
            {
                // Logged and rethrown in the same way as the other read methods.
                var objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError(string.Empty, "System", "QuoteVersionQuestionnairePermissionRepository/GetQuestionnaireNotAssignToQuoteVersion", ee.StackTrace.ToString(), ee.Message.ToString(), "Error generating at Get Questionnaire Not Assign To Quote Version");
                throw ee;
            }
        }

        /// <summary>
        /// Method for Add QuoteVersionQuestionnaire Permission
        /// </summary>
        /// <param name="quoteVersionQuestionnaireModel">QuoteVersionQuestionnaire Model</param>
        /// <returns>Method for Add QuoteVersionQuestionnaire Permission</returns>
        public bool AddQuoteVersionQuestionnairePermission(QuoteVersionQuestionnairePermissionModel quoteVersionQuestionnaireModel)
        {
            // Returns true on both paths. Failure is reported only by an exception, never by
            // false.
            try
            {

                // Looks the link up by its setting and questionnaire pair rather than by
                // permission ID, so at most the first matching row is used.
                var quoteVersionQuestionnairePermissionModel = dataContext.QuoteVersionQuestionnairePermissions
                    .Where(qv => qv.QuoteQuestionnaireSettingID == quoteVersionQuestionnaireModel.QuoteQuestionnaireSettingID &&
                        qv.QuestionaryID == quoteVersionQuestionnaireModel.QuestionaryID).FirstOrDefault();

                // if exist and has value update, else add new
                if (quoteVersionQuestionnairePermissionModel != null && quoteVersionQuestionnaireModel.QuoteQuestionnaireSettingID != null)
                {
                    // The loaded entity is passed to Update exactly as it was read. No values from
                    // the incoming model, such as OrderIndex or UpdatedUser, are copied onto it on
                    // this path.
                    Update(quoteVersionQuestionnairePermissionModel);
                }
                else
                {
                    // otherwise add new
                    var quoteQuestionnairePermissionModel = new QuoteVersionQuestionnairePermission
                    {
                        QuestionaryID = quoteVersionQuestionnaireModel.QuestionaryID,
                        QuoteQuestionnaireSettingID = quoteVersionQuestionnaireModel.QuoteQuestionnaireSettingID,
                        CreatedAt = DateTime.Now,
                        UpdatedAt = DateTime.Now,
                        CreatedUser = SessionHelper.UserID
                    };
                    // The new row gets CreatedUser from the session and both timestamps from the
                    // local clock. OrderIndex and UpdatedUser are left at their defaults. A model
                    // whose QuoteQuestionnaireSettingID is null always takes this branch, even if
                    // a matching row exists.
                    AddNew(quoteQuestionnairePermissionModel);
                }
                return true;
            }

            catch (DbEntityValidationException dbEx)
            {
                // Builds one text from the validation results. Each entity resets it, so the
                // logged detail holds the last entity's header followed by that entity's property
                // errors.
                string somedetail = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    somedetail = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name,
                        validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        somedetail = somedetail + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName,
                            validationError.ErrorMessage);
                    }
                }
                // Validation failures are logged with that detail and then rethrown. This differs
                // from UpdateQuoteVersionQuestionnairePermission, which returns false in the same
                // case.
                var objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError(string.Empty, "System", "QuoteVersionQuestionnairePermissionRepository/AddQuoteVersionQuestionnairePermission", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), somedetail);
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Any other exception is rethrown without being logged here.
                throw ex;
            }
        }

        /// <summary>
        /// Method for Delete Questionnaire Assign To Quote Version
        /// </summary>
        /// <param name="quoteQuestionnaireSettingID">quoteQuestionnaireSetting ID</param>
        /// <param name="questionaryID">questionary ID</param>
        public void DeleteQuestionnaireAssignToQuoteVersion(int quoteQuestionnaireSettingID, int questionaryID)
        {
            // Removes the single link for the given setting and questionnaire pair.
            try
            {
                var deleteEntity = dataContext.QuoteVersionQuestionnairePermissions.Where(ug => ug.QuoteQuestionnaireSettingID == quoteQuestionnaireSettingID && ug.QuestionaryID == questionaryID).FirstOrDefault();
                // Deleting a pair that has no row is a silent no-op, so repeating a delete does
                // not fail.
                if (deleteEntity != null)
                {
                    Delete(deleteEntity);
                }
            }
            catch (Exception ee)
            {
                // Errors from the lookup or from the base Delete are logged and rethrown.
                var objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError(string.Empty, "System", "QuoteVersionQuestionnairePermissionRepository/DeleteQuestionnaireAssignToQuoteVersion", ee.StackTrace.ToString(), ee.Message.ToString(), "Error generating at Delete Questionnaire Assign To Quote Version");
                throw ee;
            }
        }

        /// <summary>
        /// Method for Update QuoteVersion Questionnaire Permission
        /// </summary>
        /// <param name="quoteVersionQuestionnaireModel">Q Model</param>
        /// <returns>Method for Update Quote Version  Questionnaire Permission</returns>
        public bool UpdateQuoteVersionQuestionnairePermission(QuoteVersionQuestionnairePermissionModel quoteVersionQuestionnaireModel)
        {
            try
            {

                // Looks the row up by permission ID. If no row matches, updateEntity is null, the
                // next assignment throws NullReferenceException, and the general catch below logs
                // and rethrows it.
                var updateEntity = dataContext.QuoteVersionQuestionnairePermissions.FirstOrDefault(q => q.QuoteVersionQuestionnairePermissionID == quoteVersionQuestionnaireModel.QuoteVersionQuestionnairePermissionID);
                // Copies the setting, questionnaire, order and updating user from the model onto
                // the tracked entity. Changing the setting or questionnaire this way moves the
                // link to a different pair. The check for an existing pair that
                // AddQuoteVersionQuestionnairePermission performs is not done here.
                updateEntity.QuoteQuestionnaireSettingID = quoteVersionQuestionnaireModel.QuoteQuestionnaireSettingID;
                updateEntity.QuestionaryID = quoteVersionQuestionnaireModel.QuestionaryID;
                updateEntity.OrderIndex = quoteVersionQuestionnaireModel.OrderIndex;
                updateEntity.UpdatedUser = quoteVersionQuestionnaireModel.UpdatedUser;
                // UpdatedAt comes from the local clock, and any UpdatedAt value in the model is
                // ignored.
                updateEntity.UpdatedAt = DateTime.Now;
                Update(updateEntity);
                return true;
            }

            catch (DbEntityValidationException dbEx)
            {
                // Builds the same last-entity detail text as in
                // AddQuoteVersionQuestionnairePermission.
                string somedetail = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    somedetail = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name,
                        validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        somedetail = somedetail + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName,
                            validationError.ErrorMessage);
                    }
                }
                var objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError(string.Empty, "System", "QuoteVersionQuestionnairePermissionRepository/UpdateQuoteVersionQuestionnairePermission", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), somedetail);
                // Here a validation failure is logged and reported as false instead of being
                // rethrown, so callers must check the return value.
                return false;
            }

            catch (Exception ee)
            {
                // Every other failure, including the missing-row case above, is logged and
                // rethrown.
                var objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError(string.Empty, "System", "QuoteVersionQuestionnairePermissionRepository/UpdateQuoteVersionQuestionnairePermission", ee.StackTrace.ToString(), ee.Message.ToString(), "Update QuoteVersion Questionnaire Permission");
                throw ee;
            }
        }

        /// <summary>
        /// Method for Get QuoteVersion Questionnaire By QuoteVersion Questionnaire ID
        /// </summary>
        /// <param name="quoteVersionQuestionnaireID">quote version questionnaire ID</param>
        /// <returns>Method for Get QuoteVersion Questionnaire By QuoteVersion Questionnaire ID</returns>
        public QuoteVersionQuestionnairePermissionModel GetQuoteVersionQuestionnaireByQuoteVersionQuestionnaireID(int quoteVersionQuestionnaireID)
        {
            // Assigned only inside the try block. The catch always throws, so the return after it
            // is reached only on success.
            QuoteVersionQuestionnairePermissionModel quoteVersionQuestionnaireModel;
            try
            {
                // Filters and projects in the database. FirstOrDefault yields null when no
                // permission has this ID. The Title is not filled on this path, unlike in
                // GetAssignQuestionnaireToQuoteVersion.
                var quoteVersionQuestionnaire = dataContext.QuoteVersionQuestionnairePermissions.Where(q => q.QuoteVersionQuestionnairePermissionID == quoteVersionQuestionnaireID).
                    Select(q => new QuoteVersionQuestionnairePermissionModel
                    {
                        QuoteQuestionnaireSettingID = q.QuoteQuestionnaireSettingID,
                        QuestionaryID = q.QuestionaryID,
                        QuoteVersionQuestionnairePermissionID = q.QuoteVersionQuestionnairePermissionID,
                        OrderIndex = q.OrderIndex,
                        CreatedAt = q.CreatedAt,
                        CreatedUser = q.CreatedUser,
                        UpdatedAt = q.UpdatedAt,
                        UpdatedUser = q.UpdatedUser
                    }).FirstOrDefault();
                quoteVersionQuestionnaireModel = quoteVersionQuestionnaire;
            }

            catch (Exception ee)
            {
                // Lookup errors are logged and rethrown. A missing row is not an error and comes
                // back as null.
                var objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError(string.Empty, "System", "QuoteVersionQuestionnairePermissionRepository/GetQuoteVersionQuestionnaireByQuoteVersionQuestionnaireID", ee.StackTrace.ToString(), ee.Message.ToString(), "Error generating at Get Quote Version Questionnaire By Quote Version Questionnaire ID");
                throw ee;
            }
            // Null when no row matched, so callers must check for null before using the result.
            return quoteVersionQuestionnaireModel;
        }

        #endregion
    }
}
