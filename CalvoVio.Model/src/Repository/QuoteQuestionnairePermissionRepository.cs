/*
 * Reads and writes permission rows that tie a questionnaire to a relation type, using the entity
 * context and the Update, AddNew and Delete helpers inherited from BaseRepository. Reads either
 * call a stored procedure or run LINQ over the context, and each row is copied into a model
 * object. Writes first find an existing row, either by the questionnaire and relation type pair or
 * by permission ID. Most failures are logged through ErrorLogHandling under a "Repository/Method"
 * location string and then rethrown. UpdateQuoteQuestionnairePermission instead reports a
 * validation failure as false.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
namespace CalvoVio.Model.Repository
{
    public class QuoteQuestionnairePermissionRepository : BaseRepository<QuoteQuestionnairePermission, CalvoVioDBContext>, IQuoteQuestionnairePermissionRepository
    {
        public IList<QuoteQuestionnairePermissionModel> GetAssignQuestionnaireToQuote(int questionaryID)
        {
            try
            {
                // SqlQuery only builds the raw query. The procedure runs when the Select below
                // enumerates it through ToList, still inside this try, so database errors reach
                // the catch.
                var repos = dataContext.Database.SqlQuery<QuoteQuestionnairePermissionModel>
                    (
                    "dbo.GetAssignQuestionnaireToQuote @p0", new object[] { questionaryID }
                    );
                // The raw query result is not IQueryable, so both the copy and the OrderBy on
                // Title run in memory on the rows the procedure returned.
                return repos.Select(gro =>
               new QuoteQuestionnairePermissionModel()
               {
                   QuestionaryID = gro.QuestionaryID,
                   Title = gro.Title,
                   RelationTypeID = gro.RelationTypeID,
                   QuoteQuestionnairePermissionID = gro.QuoteQuestionnairePermissionID,
                   OrderIndex = gro.OrderIndex,
                   CreatedUser = gro.CreatedUser,
                   UpdatedUser = gro.UpdatedUser,
                   CreatedAt = gro.CreatedAt,
                   UpdatedAt = gro.UpdatedAt
               }).OrderBy(g => g.Title).ToList(); ;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // The first two arguments are fixed as an empty string and "System". The location
                // string tells which method logged the entry.
                errorLogHandling.SaveError("", "System", "QuoteQuestionnairePermissionRepository/GetAssignQuestionnaireToQuote", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Assign Questionnaire To Quote");
                throw ex;
            }
        }

        /// <summary>
        /// Returns every questionnaire as a model sorted by Title, leaving out those the type-7
        /// filter below excludes. The questionaryID argument plays no part in either query.
        /// </summary>
        public IList<QuestionnaireModel> GetQuestionnaireNotAssignToQuote(int questionaryID)
        {
            IList<QuestionnaireModel> response;
            try
            {
                // The excluded IDs are loaded into a list first. Contains on that list is then
                // translated into an IN condition in the SQL of the second query.
                var quoteQuestionnaire = dataContext.QuoteQuestionnairePermissions.Where(q => q.RelationTypeID == 7).Select(q => q.QuestionaryID).ToList();
                // Every questionnaire with a permission row of relation type 7 is excluded; when
                // none exist, every questionnaire is returned.
                var repos = dataContext.Questionnaires.Where(gro => !quoteQuestionnaire.Contains(gro.QuestionaryID)).Select(gro =>
               new QuestionnaireModel()
               {
                   QuestionaryID = gro.QuestionaryID,
                   Title = gro.Title,
                   RelationTypeID = gro.RelationTypeID,
                   CreatedUser = gro.CreatedUser,
                   UpdatedUser = gro.UpdatedUser,
                   CreatedAt = gro.CreatedAt,
                   UpdatedAt = gro.UpdatedAt
               }).OrderBy(g => g.Title); ;

                // ToList runs the query here, inside the try, so a failure is logged before it
                // propagates.
                var result = repos.ToList();
                response = result;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuoteQuestionnairePermissionRepository/GetQuestionnaireNotAssignToQuote", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Get Questionnaire Not Assign To Quote");
                throw ex;
            }

            return response;
        }

        /// <summary>
        /// Works as an insert-if-absent keyed on the questionnaire and relation type pair, and
        /// returns true on both paths. When a row exists, it goes to Update unchanged and nothing
        /// is copied from the model. A new row gets CreatedAt and UpdatedAt set to the same moment,
        /// with CreatedUser taken from the session. OrderIndex and UpdatedUser stay unset on a new
        /// row.
        /// </summary>
        public bool AddQuoteQuestionnairePermission(QuoteQuestionnairePermissionModel quoteQuestionnaireModel)
        {
            try
            {
                var repo = dataContext.QuoteQuestionnairePermissions.Where(qv => qv.QuestionaryID == quoteQuestionnaireModel.QuestionaryID && qv.RelationTypeID == quoteQuestionnaireModel.RelationTypeID).FirstOrDefault();
                // A row only counts as existing when it is found and its QuestionaryID is
                // non-null. Otherwise the insert branch runs.
                if (repo != null && repo.QuestionaryID != null)
                {
                    Update(repo);
                }
                else
                {
                    QuoteQuestionnairePermission quoteQuestionnairePermission = new QuoteQuestionnairePermission();
                    quoteQuestionnairePermission.QuestionaryID = quoteQuestionnaireModel.QuestionaryID;
                    quoteQuestionnairePermission.RelationTypeID = quoteQuestionnaireModel.RelationTypeID;
                    quoteQuestionnairePermission.CreatedAt = DateTime.Now;
                    quoteQuestionnairePermission.UpdatedAt = DateTime.Now;
                    quoteQuestionnairePermission.CreatedUser = SessionHelper.UserID;
                    AddNew(quoteQuestionnairePermission);
                }
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbe)
            {
                // Builds the detail text for the log entry: a header naming the entity type and
                // its tracking state, then one line per failing property with that property's
                // message.
                string error = string.Empty;
                foreach (var eve in dbe.EntityValidationErrors)
                {
                    error = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        error = error + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuoteQuestionnairePermissionRepository/AddQuoteQuestionnairePermission", dbe.StackTrace.ToString(), dbe.Message.ToString(), error);
                // Validation failures are logged and then rethrown, so the caller never sees false
                // from this method.
                throw dbe;
            }
            catch (Exception ex)
            {
                // Any other exception is rethrown without a log entry, unlike the other methods
                // here.
                throw ex;
            }
        }

        /// <summary>
        /// Removes the first row matching the questionnaire and relation type. When no row matches,
        /// nothing happens and no error is raised.
        /// </summary>
        public void DeleteQuestionnaireAssignToQuote(int questionnaireID, int relationTypeID)
        {
            try
            {
                var quoteQuestionnaire = dataContext.QuoteQuestionnairePermissions.Where(ug => ug.QuestionaryID == questionnaireID && ug.RelationTypeID == relationTypeID).FirstOrDefault();
                if (quoteQuestionnaire != null)
                {
                    Delete(quoteQuestionnaire);
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuoteQuestionnairePermissionRepository/DeleteQuestionnaireAssignToQuote", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Questionnaire Assign To Quote");
                throw ex;
            }
        }

        /// <summary>
        /// Loads the row by permission ID and overwrites its questionnaire, relation type, order
        /// index and updated user from the model. UpdatedAt is stamped with the current time, while
        /// CreatedAt and CreatedUser are left as they were.
        /// </summary>
        public bool UpdateQuoteQuestionnairePermission(QuoteQuestionnairePermissionModel quoteQuestionnaireModel)
        {
            try
            {
                var repos = dataContext.QuoteQuestionnairePermissions.Where(q => q.QuoteQuestionnairePermissionID == quoteQuestionnaireModel.QuoteQuestionnairePermissionID).FirstOrDefault();
                // If no row has that ID, repos is null and this assignment throws
                // NullReferenceException. The generic catch then logs it and rethrows.
                repos.QuoteQuestionnairePermissionID = quoteQuestionnaireModel.QuoteQuestionnairePermissionID;
                repos.QuestionaryID = quoteQuestionnaireModel.QuestionaryID;
                repos.RelationTypeID = quoteQuestionnaireModel.RelationTypeID;
                repos.OrderIndex = quoteQuestionnaireModel.OrderIndex;
                repos.UpdatedUser = quoteQuestionnaireModel.UpdatedUser;
                repos.UpdatedAt = DateTime.Now;
                Update(repos);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbe)
            {
                string error = string.Empty;
                foreach (var eve in dbe.EntityValidationErrors)
                {
                    error = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        error = error + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuoteQuestionnairePermissionRepository/UpdateQuoteQuestionnairePermission", dbe.StackTrace.ToString(), dbe.Message.ToString(), error);
                // Here a validation failure is logged and reported as false instead of being
                // thrown. Callers have to check the return value to see it.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuoteQuestionnairePermissionRepository/UpdateQuoteQuestionnairePermission", ex.StackTrace.ToString(), ex.Message.ToString(), "Update Quote Questionnaire Permission");
                throw ex;
            }
        }

        /// <summary>
        /// The projection runs inside the query, so only the listed columns are read and Title
        /// stays unset. Returns null when no row has the given ID.
        /// </summary>
        public QuoteQuestionnairePermissionModel GetQuoteQuestionnaireByQuoteQuestionnaireID(int quoteQuestionnaireID)
        {
            try
            {
                var repos = dataContext.QuoteQuestionnairePermissions.Where(q => q.QuoteQuestionnairePermissionID == quoteQuestionnaireID).Select(q =>
                new QuoteQuestionnairePermissionModel()
                {
                    QuoteQuestionnairePermissionID = q.QuoteQuestionnairePermissionID,
                    QuestionaryID = q.QuestionaryID,
                    RelationTypeID = q.RelationTypeID,
                    OrderIndex = q.OrderIndex,
                    CreatedAt = q.CreatedAt,
                    CreatedUser = q.CreatedUser,
                    UpdatedAt = q.UpdatedAt,
                    UpdatedUser = q.UpdatedUser
                }).FirstOrDefault();
                return repos;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuoteQuestionnairePermissionRepository/GetQuoteQuestionnaireByQuoteQuestionnaireID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Quote Questionnaire By Quote Questionnaire ID");
                throw ex;
            }
        }
    }
}
