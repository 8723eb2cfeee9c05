/*
 * Reads and writes the rows that link questionnaires to a relation type, using the context and the
 * Update, AddNew and Delete helpers inherited from the base repository. Three list reads either
 * call stored procedures through raw SQL or run LINQ over LeadQuestionnairePermissions and
 * Questionnaires, project each row into a model and sort by Title. The writes first look up an
 * existing row, either by questionnaire and relation type or by permission ID, and then hand it to
 * the inherited helpers. Most failures are logged through ErrorLogHandling.SaveError and rethrown.
 * UpdateLeadQuestionnairePermission instead returns false on entity validation errors.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.Helper;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;


namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// The base class is closed over the LeadQuestionnairePermission entity and CalvoVioDBContext,
    /// so dataContext and the Update, AddNew and Delete calls below all act on that entity set.
    /// </summary>
    public class LeadQuestionnairePermissionRepository : BaseRepository<LeadQuestionnairePermission, CalvoVioDBContext>, ILeadQuestionnairePermissionRepository
    {

        #region GetAssignQuestionnaireToLead

        /// <summary>
        ///  API to get Assign Questionnaire to Lead
        /// </summary>
        /// <param name="questionaryID"></param>
        /// <returns></returns>
        public IList<LeadQuestionnairePermissionModel> GetAssignQuestionnaireToLead(int questionaryID)
        {
            try
            {
                // SqlQuery fills each model by matching result column names to property names, and
                // questionaryID binds positionally to @p0. ToList runs the procedure before Select
                // copies every row into a new model, so the Title sort runs in memory. For
                // example, rows titled "B" then "A" come back as "A", "B".
                var data = dataContext.Database.SqlQuery<LeadQuestionnairePermissionModel>("dbo.GetAssignQuestionnaireToLead @p0", questionaryID).ToList().Select(gro => new LeadQuestionnairePermissionModel
                {
                    QuestionaryID = gro.QuestionaryID,
                    Title = gro.Title,
                    RelationTypeID = gro.RelationTypeID,
                    LeadQuestionnairePermissionID = gro.LeadQuestionnairePermissionID,
                    OrderIndex = gro.OrderIndex,
                    CreatedUser = gro.CreatedUser,
                    UpdatedUser = gro.UpdatedUser,
                    CreatedAt = gro.CreatedAt,
                    UpdatedAt = gro.UpdatedAt

                }).OrderBy(g => g.Title).ToList();

                // An empty list is returned when the procedure yields no rows.
                return data;
            }
            catch (Exception ex)
            {
                // The empty first argument and "System" are fixed for every entry, so the method
                // path and the message are what tell the logged entries apart.
                ErrorLogHandling objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "LeadQuestionnairePermissionRepository/GetAssignQuestionnaireToLead", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Assign Questionnaire To Lead");
                // The exception is rethrown after logging, so callers still see the failure.
                throw ex;
            }
        }

        #endregion get  Assign Questionnaire to Lead

        #region GetAssignQuestionnaireToLeadFlow

        /// <summary>
        /// API to get Assign Questionnaire To Lead Flow
        /// </summary>
        /// <param name="questionaryID"></param>
        /// <returns></returns>
        public IList<LeadQuestionnairePermissionModel> GetAssignQuestionnaireToLeadFlow(int questionaryID)
        {
            try
            {
                // The relation type is fixed rather than taken from the caller. The procedure
                // receives questionaryID as @p0 and 9 as @p1, in that order.
                int relationType = 9;
                // The rows are materialized and copied into new models, then ordered by Title in
                // memory, just as in GetAssignQuestionnaireToLead.
                var data = dataContext.Database.SqlQuery<LeadQuestionnairePermissionModel>("dbo.GetAssignQuestionnaireAccordingToRelationType @p0,@p1", questionaryID, relationType).ToList().Select(gro => new LeadQuestionnairePermissionModel
                {
                    QuestionaryID = gro.QuestionaryID,
                    Title = gro.Title,
                    RelationTypeID = gro.RelationTypeID,
                    LeadQuestionnairePermissionID = gro.LeadQuestionnairePermissionID,
                    OrderIndex = gro.OrderIndex,
                    CreatedUser = gro.CreatedUser,
                    UpdatedUser = gro.UpdatedUser,
                    CreatedAt = gro.CreatedAt,
                    UpdatedAt = gro.UpdatedAt

                }).OrderBy(g => g.Title).ToList();

                return data;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErr = new ErrorLogHandling();
                // The source path and message name this method, so its entries can be told apart
                // from GetAssignQuestionnaireToLead's in the log.
                objErr.SaveError("", "System", "LeadQuestionnairePermissionRepository/GetAssignQuestionnaireToLeadFlow", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Assign Questionnaire To LeadFlow");
                throw ex;
            }
        }

        #endregion get  Assign Questionnaire to Lead FLOW

        #region GetQuestionnaireNotAssignToLead

        /// <summary>
        /// API to get Questionnaire Not Assign To Lead
        /// </summary>
        /// <param name="questionaryID"></param>
        /// <returns></returns>
        public IList<QuestionnaireModel> GetQuestionnaireNotAssignToLead(int questionaryID)
        {
            try
            {
                // Relation type 9 is the value GetAssignQuestionnaireToLeadFlow passes to its
                // procedure, so both methods look at the same kind of link. The filter takes every
                // link of that relation type, so the list holds the IDs of all questionnaires
                // already assigned, or nothing if no link exists.
                List<int?> quoteQuestionnaire = dataContext.LeadQuestionnairePermissions.Where(q => q.RelationTypeID == 9).Select(q => q.QuestionaryID).ToList();

                // Contains on the in-memory list is turned into an IN test in the generated SQL.
                // When the list is empty, every questionnaire passes the filter. For example, with
                // questionnaires 1, 2 and 3 and one type 9 link to 2, only 1 and 3 are returned.
                var data = dataContext.Questionnaires.Where(gro => !quoteQuestionnaire.Contains(gro.QuestionaryID)).Select(gro => new QuestionnaireModel
                {
                    QuestionaryID = gro.QuestionaryID,
                    Title = gro.Title,
                    RelationTypeID = gro.RelationTypeID,
                    CreatedUser = gro.CreatedUser,
                    UpdatedUser = gro.UpdatedUser,
                    CreatedAt = gro.CreatedAt,
                    UpdatedAt = gro.UpdatedAt

                });
                // The sort is part of the database query, and ToList is what runs it.
                var datalist = data.OrderBy(g => g.Title).ToList();


                return datalist;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErr = new ErrorLogHandling();
                // Logging and rethrowing follow the same pattern as the other readers.
                objErr.SaveError("", "System", "LeadQuestionnairePermissionRepository/GetQuestionnaireNotAssignToLead", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Questionnaire Not Assign To Lead");
                throw ex;
            }
        }
        #endregion GetQuestionnaireNotAssignToLead

        #region AddLeadQuestionnairePermission

        /// <summary>
        /// API To Add Add Lead Questionnaire Permission
        /// </summary>
        /// <param name="leadQuestionnaireModel"></param>
        /// <returns></returns>
        public bool AddLeadQuestionnairePermission(LeadQuestionnairePermissionModel leadQuestionnaireModel)
        {
            try
            {
                //To check if the record already exist or not
                var leadQuestionnaireRecord = dataContext.LeadQuestionnairePermissions.Where(qv => qv.QuestionaryID == leadQuestionnaireModel.QuestionaryID && qv.RelationTypeID == leadQuestionnaireModel.RelationTypeID).FirstOrDefault();
                // if existing record is not null and has a questionnaire
                if (leadQuestionnaireRecord != null && leadQuestionnaireRecord.QuestionaryID.HasValue)
                {
                    // A row that already matches both the questionnaire and the relation type is
                    // passed to Update as it was loaded, so no second link is inserted for the
                    // same pair.
                    Update(leadQuestionnaireRecord);
                }
                // if no existing record found
                else
                {
                    // In a new row, OrderIndex and UpdatedUser are left at their defaults.
                    // CreatedAt and UpdatedAt come from two separate reads of the clock.
                    var leadQuestionnaire = new LeadQuestionnairePermission();
                    leadQuestionnaire.QuestionaryID = leadQuestionnaireModel.QuestionaryID;
                    leadQuestionnaire.RelationTypeID = leadQuestionnaireModel.RelationTypeID;
                    leadQuestionnaire.CreatedAt = DateTime.Now;
                    leadQuestionnaire.UpdatedAt = DateTime.Now;
                    // The creating user is taken from the session helper, not from the model.
                    leadQuestionnaire.CreatedUser = CalvoVio.Model.Helper.SessionHelper.UserID;
                    AddNew(leadQuestionnaire);
                }
            }
            catch (DbEntityValidationException dbEx)
            {
                // Each failing entity's header replaces the text built so far, and its property
                // errors are appended one per line. Only the last entity's block reaches the log.
                // For example, one entity with two bad properties gives three lines.
                string errorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {

                    errorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {

                        errorMessage = errorMessage + Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "LeadQuestionnairePermissionRepository/AddLeadQuestionnairePermission", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessage);
                // Validation failures are logged here and then rethrown.
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Any other exception is rethrown without being logged in this method.
                throw ex;
            }
            // True is returned whether an existing row was updated or a new one was added. Every
            // failure leaves the method by throwing.
            return true;
        }



        #endregion AddLeadQuestionnairePermission


        #region DeleteQuestionnaireAssignToLead

        /// <summary>
        ///  API To Delete Questionnaire Assign To Lead
        /// </summary>
        /// <param name="questionnaireID"></param>
        /// <param name="relationTypeID"></param>
        public void DeleteQuestionnaireAssignToLead(int questionnaireID, int relationTypeID)
        {
            try
            {
                // Only the first row for the pair is fetched. If nothing matches, the method
                // returns without deleting or throwing.
                var quoteQuestionnaire = dataContext.LeadQuestionnairePermissions.Where(ug => ug.QuestionaryID == questionnaireID && ug.RelationTypeID == relationTypeID).FirstOrDefault();
                if (quoteQuestionnaire != null)
                {
                    // Deletion goes through the inherited helper, which receives the tracked
                    // entity found above.
                    Delete(quoteQuestionnaire);
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "LeadQuestionnairePermissionRepository/DeleteQuestionnaireAssignToLead", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Questionnaire Assign To Lead");
                throw ex;
            }
        }

        #endregion

        #region UpdateLeadQuestionnairePermission

        /// <summary>
        /// API To Update Lead Questionnaire Permission
        /// </summary>
        /// <param name="leadQuestionnaireModel"></param>
        /// <returns></returns>
        public bool UpdateLeadQuestionnairePermission(LeadQuestionnairePermissionModel leadQuestionnaireModel)
        {
            try
            {
                // If no row has this permission ID, quoteQuestionnaire is null. The next
                // assignment then throws a NullReferenceException, which the general handler logs
                // and rethrows.
                var quoteQuestionnaire = dataContext.LeadQuestionnairePermissions.Where(q => q.LeadQuestionnairePermissionID == leadQuestionnaireModel.LeadQuestionnairePermissionID).FirstOrDefault();
                quoteQuestionnaire.LeadQuestionnairePermissionID = leadQuestionnaireModel.LeadQuestionnairePermissionID;
                quoteQuestionnaire.QuestionaryID = leadQuestionnaireModel.QuestionaryID;
                quoteQuestionnaire.RelationTypeID = leadQuestionnaireModel.RelationTypeID;
                quoteQuestionnaire.OrderIndex = leadQuestionnaireModel.OrderIndex;
                quoteQuestionnaire.UpdatedUser = leadQuestionnaireModel.UpdatedUser;
                // The creation fields are left untouched, and only the update stamp and update
                // user change.
                quoteQuestionnaire.UpdatedAt = DateTime.Now;
                // Update runs inside the try, so a DbEntityValidationException it raises is caught
                // by the first handler.
                Update(quoteQuestionnaire);

                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                // The message is built the same way as in AddLeadQuestionnairePermission, so when
                // several entities fail only the last one's block is kept.
                string errorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {

                    errorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {

                        errorMessage = errorMessage + Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "LeadQuestionnairePermissionRepository/UpdateLeadQuestionnairePermission", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessage);
                // Validation failures are reported to the caller as false rather than thrown. Any
                // other failure still throws.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "LeadQuestionnairePermissionRepository/UpdateLeadQuestionnairePermission", ex.StackTrace.ToString(), ex.Message.ToString(), "Update Lead Questionnaire Permission");
                // Non-validation failures are logged with a short fixed message and rethrown.
                throw ex;
            }

        }

        #endregion

        #region GetLeadQuestionnaireByLeadQuestionnaireID

        /// <summary>
        /// API To Get Lead Questionnaire By Lead Questionnaire ID
        /// </summary>
        /// <param name="quoteQuestionnaireID"></param>
        /// <returns></returns>
        public LeadQuestionnairePermissionModel GetLeadQuestionnaireByLeadQuestionnaireID(int quoteQuestionnaireID)
        {
            try
            {
                // The projection runs in SQL. Title is not filled in here, so it keeps its
                // default. FirstOrDefault returns null when no row has the given ID, and callers
                // must handle that.
                var data = dataContext.LeadQuestionnairePermissions.Where(q => q.LeadQuestionnairePermissionID == quoteQuestionnaireID).Select(q => new LeadQuestionnairePermissionModel
                {
                    LeadQuestionnairePermissionID = q.LeadQuestionnairePermissionID,
                    QuestionaryID = q.QuestionaryID,
                    RelationTypeID = q.RelationTypeID,
                    OrderIndex = q.OrderIndex,
                    CreatedAt = q.CreatedAt,
                    CreatedUser = q.CreatedUser,
                    UpdatedAt = q.UpdatedAt,
                    UpdatedUser = q.UpdatedUser
                }).FirstOrDefault();
                // The caller receives either a detached model or null, never the tracked entity.
                return data;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "QuoteQuestionnairePermissionRepository/GetLeadQuestionnaireByLeadQuestionnaireID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetL ead Questionnaire By Lead Questionnaire ID");
                throw ex;
            }

        }
        #endregion GetLeadQuestionnaireByLeadQuestionnaireID

        #region GetLeadFinalizeQuestionnaire

        /// <summary>
        /// API To Get Lead Finalize Questionnaire
        /// </summary>
        /// <returns></returns>
        public IList<LeadQuestionnairePermissionModel> GetLeadFinalizeQuestionnaire()
        {
            try
            {
                // No filter is applied, so rows of every relation type are returned. Each Title
                // comes from a correlated subquery on Questionnaires and is null when no
                // questionnaire has that ID.
                var data = dataContext.LeadQuestionnairePermissions.Select(gro => new LeadQuestionnairePermissionModel
                {
                    QuestionaryID = gro.QuestionaryID,
                    Title = dataContext.Questionnaires.Where(q => q.QuestionaryID == gro.QuestionaryID).Select(q => q.Title).FirstOrDefault(),
                    RelationTypeID = gro.RelationTypeID,
                    LeadQuestionnairePermissionID = gro.LeadQuestionnairePermissionID,
                    OrderIndex = gro.OrderIndex,
                    CreatedUser = gro.CreatedUser,
                    UpdatedUser = gro.UpdatedUser,
                    CreatedAt = gro.CreatedAt,
                    UpdatedAt = gro.UpdatedAt

                });
                // Ordering by the subquery's Title happens in the database before ToList
                // materializes the models.
                var datalist = data.OrderBy(g => g.Title).ToList();
                return datalist;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "LeadQuestionnairePermissionRepository/GetAssignQuestionnaireToLead", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Assign Questionnaire To Lead");
                throw ex;
            }
        }
        #endregion GetLeadFinalizeQuestionnaire
    }

}
