/*
 * Reads and writes the rows that link questionnaires to assignments, using the inherited
 * dataContext and the base repository's AddNew, Update and Delete. The read methods project
 * entities, or rows from a stored procedure, into model objects, often ordered by Title. One read
 * method instead packs the IDs of the active linked questionnaires into a single comma-separated
 * string. The write methods first find the existing row, either by questionnaire, relation type
 * and assignment or by the row's own ID, and then change it. Most methods log a failure through
 * ErrorLogHandling, tagged with the method name, and rethrow; the update method returns false on
 * entity validation errors instead.
 */
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL; 
using CalvoVio.DAL.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Gets dataContext and the AddNew, Update and Delete helpers from BaseRepository, which is
    /// closed over this entity type and CalvoVioDBContext; every query below goes through that one
    /// context.
    /// </summary>
    public class AssignmentQuestionnairePermissionRepository : BaseRepository<AssignmentQuestionnairePermission, CalvoVioDBContext>, IAssignmentQuestionnairePermissionRepository
    {
        /// <summary>
        /// For getting  Questionnaires of Assignment
        /// </summary>
        /// <param name="questionaryID"></param>
        /// <returns></returns>
        public IList<AssignmentQuestionnairePermissionModel> GetAssignQuestionnaireToAssignment(int questionaryID, int assignmentID)
        {
            // Any failure in the procedure call or the mapping is logged with this method's tag
            // and then rethrown to the caller.
            try
            {
                // The two ints are passed in order as @p0 and @p1 to the stored procedure, and
                // SqlQuery maps the result columns to model properties by name. ToList runs the
                // procedure right away, so the sort below happens in memory.
                var list0 = this.dataContext.Database.SqlQuery<AssignmentQuestionnairePermissionModel>("dbo.GetAssignQuestionnaireToAssignment @p0,@p1", questionaryID, assignmentID).ToList();

                // Copies each row into a fresh model and orders by Title with LINQ to Objects.
                // Equal titles keep the order the procedure returned them in, because OrderBy is a
                // stable sort.
                List<AssignmentQuestionnairePermissionModel> list = list0.Select(asssignmentQuestionnairePermission => new AssignmentQuestionnairePermissionModel()
                {
                    QuestionaryID = asssignmentQuestionnairePermission.QuestionaryID,
                    Title = asssignmentQuestionnairePermission.Title,
                    RelationTypeID = asssignmentQuestionnairePermission.RelationTypeID,
                    AssignmentQuestionnairePermissionID = asssignmentQuestionnairePermission.AssignmentQuestionnairePermissionID,
                    OrderIndex = asssignmentQuestionnairePermission.OrderIndex,
                    CreatedUser = asssignmentQuestionnairePermission.CreatedUser,
                    UpdatedUser = asssignmentQuestionnairePermission.UpdatedUser,
                    CreatedAt = asssignmentQuestionnairePermission.CreatedAt,
                    UpdatedAt = asssignmentQuestionnairePermission.UpdatedAt,
                    AssignmentID = asssignmentQuestionnairePermission.AssignmentID,
                })
                .OrderBy(g => g.Title)
                .ToList();

                // When the procedure returns no rows, this is an empty list, not null.
                return list;
            }
            catch (Exception ex)
            {
                // Logs with an empty first argument and "System" as the user, plus the stack trace
                // and message, before the exception goes back up.
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "AssignmentQuestionnairePermissionRepository/GetAssignQuestionnaireToAssignment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAssignQuestionnaireToAssignment");
                throw ex;
            }
        }
        /// <summary>
        /// For getting not assigned Questionnaires to a assignment
        /// </summary>
        /// <param name="questionaryID"></param>
        /// <returns>IList of Questionnaires </returns>
        public IList<QuestionnaireModel> GetQuestionnaireNotAssignToAssignment(int questionaryID)
        {
            // The exclusion ID list is fetched first, with ToList, so that the second query can
            // send it to the database as a fixed set of values.
            try
            {
                //Get Data for filter query above list

                var assignmentQuestionnaireData = this.dataContext.AssignmentQuestionnairePermissions.Where(asssignmentQuestionnairePermission => asssignmentQuestionnairePermission.AssignmentID == questionaryID && asssignmentQuestionnairePermission.RelationTypeID == 2002).Select(asssignmentQuestionnairePermission => asssignmentQuestionnairePermission.QuestionaryID).ToList();

                // questionaryID is matched against AssignmentID, so it names the assignment. A
                // questionnaire is excluded only when it has a 2002 link to that assignment.
                // Every other questionnaire is always returned.
                var list = this.dataContext.Questionnaires.Where(questionnaire=> !assignmentQuestionnaireData.Contains(questionnaire.QuestionaryID)).Select(questionnaire => new QuestionnaireModel()
                {
                    QuestionaryID = questionnaire.QuestionaryID,
                    Title = questionnaire.Title,
                    RelationTypeID = questionnaire.RelationTypeID,
                    CreatedUser = questionnaire.CreatedUser,
                    UpdatedUser = questionnaire.UpdatedUser,
                    CreatedAt = questionnaire.CreatedAt,
                    UpdatedAt = questionnaire.UpdatedAt,
                })
                .OrderBy(g => g.Title)
                .ToList();

                // Each QuestionnaireModel carries only the seven copied columns; its other
                // properties keep their defaults.
                return list;
            }
            catch (Exception ex)
            {
                // Same logging pattern as the other reads, tagged with this method's name.
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "AssignmentQuestionnairePermissionRepository/GetQuestionnaireNotAssignToAssignment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetQuestionnaireNotAssignToAssignment");
                throw ex;
            }
        }

        /// <summary>
        /// For Adding Assignment Questionnaire permission
        /// </summary>
        /// <param name="assignmentQuestionnairePermissionModel"></param>
        /// <returns></returns>
        public bool AddAssignmentQuestionnairePermission(AssignmentQuestionnairePermissionModel assignmentQuestionnairePermissionModel)
        {
            // Returns true whether a row was found or added. Entity validation errors are logged
            // and rethrown; any other exception is rethrown without logging here.
            try
            {
                // An existing link counts as the same when questionnaire, relation type and
                // assignment all match. With two such rows, FirstOrDefault picks one of them.
                AssignmentQuestionnairePermission po = dataContext.AssignmentQuestionnairePermissions.Where(qv => qv.QuestionaryID == assignmentQuestionnairePermissionModel.QuestionaryID && qv.RelationTypeID == assignmentQuestionnairePermissionModel.RelationTypeID && qv.AssignmentID == assignmentQuestionnairePermissionModel.AssignmentID).FirstOrDefault();

                // The QuestionaryID check suggests that column is nullable. A found row is passed
                // to Update as loaded, so nothing from the model is copied onto it and no second
                // row is added.
                if (po != null && po.QuestionaryID != null)
                {
                    Update(po);
                }
                else
                {
                    // Copies only the three key values from the model; OrderIndex and UpdatedUser
                    // are not set here.
                    AssignmentQuestionnairePermission newAssignmentQuestionnairePermission = new AssignmentQuestionnairePermission();
                    newAssignmentQuestionnairePermission.QuestionaryID = assignmentQuestionnairePermissionModel.QuestionaryID;
                    newAssignmentQuestionnairePermission.RelationTypeID = assignmentQuestionnairePermissionModel.RelationTypeID;
                    newAssignmentQuestionnairePermission.AssignmentID = assignmentQuestionnairePermissionModel.AssignmentID;
                    // CreatedAt and UpdatedAt each come from a separate DateTime.Now call in local
                    // time, so the two can differ by a tick.
                    newAssignmentQuestionnairePermission.CreatedAt = System.DateTime.Now;
                    newAssignmentQuestionnairePermission.UpdatedAt = System.DateTime.Now;
                    // The creator comes from SessionHelper.UserID rather than from the model's
                    // CreatedUser.
                    newAssignmentQuestionnairePermission.CreatedUser = SessionHelper.UserID;
                    AddNew(newAssignmentQuestionnairePermission);
                }

                // True only means no exception was thrown; callers cannot tell an insert from a
                // match.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Builds a readable list of validation errors for the log, because the exception's
                // own Message does not include them.
                string message = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // message is reassigned on each outer loop, so when several entities fail, the
                    // logged text holds the header and errors of the last entity only.
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        // Each failed property adds one line to the message, for example a line
                        // giving the property name and its error text.
                        message += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errlog = new ErrorLogHandling();
                errlog.SaveError("", "System", "AssignmentQuestionnairePermissionRepository/AddAssignmentQuestionnairePermission", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), message);

                // Rethrows after logging, so the caller sees the validation exception instead of a
                // false result.
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Unlike the other catch blocks in this class, this one does not log before
                // rethrowing.
                throw ex;
            }
        }
        /// <summary>
        /// For delete questionnaire assign from assignment
        /// </summary>
        /// <param name="questionnaireID"></param>
        /// <param name="relationTypeID"></param>
        /// <param name="assignmentID"></param>
        public bool DeleteQuestionnaireAssignToAssignment(int questionnaireID, int relationTypeID, int assignmentID)
        {
            try
            {

                // Stays false when no row matches, so the caller can tell "nothing to delete"
                // apart from a real delete.
                bool isDeleted = false;
                // Matches on all three values. Only the first matching row is deleted, even if
                // there are duplicates.
                var questionnaireAssignment = dataContext.AssignmentQuestionnairePermissions.Where(ug => ug.QuestionaryID == questionnaireID && ug.RelationTypeID == relationTypeID && ug.AssignmentID == assignmentID).FirstOrDefault();

                if (questionnaireAssignment != null)
                {
                    // The delete goes through the base repository's Delete.
                    Delete(questionnaireAssignment);
                    isDeleted = true;
                }
                // Returns true only when a row was found and Delete returned without throwing.
                return isDeleted;
            }
            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                // Failures in the lookup or in Delete are logged with this method's tag and
                // rethrown.
                err.SaveError("", "System", "AssignmentQuestionnairePermissionRepository/DeleteQuestionnaireAssignToAssignment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at DeleteQuestionnaireAssignToAssignment");
                throw ex;
            }
        }

        /// <summary>
        /// For Update Questionnaire In Assignment
        /// </summary>
        /// <param name="assignmentQuestionnairePermissionModel"></param>
        /// <returns></returns>
        public bool UpdateAssignmentQuestionnairePermission(AssignmentQuestionnairePermissionModel assignmentQuestionnairePermissionModel)
        {
            // Validation failures return false after logging. Every other exception is logged and
            // rethrown, so the result is never false for other errors.
            try
            {
                // The row must exist. If no row has this ID, po is null, the assignments below
                // throw, and the general catch logs and rethrows.
                var po = dataContext.AssignmentQuestionnairePermissions.Where(q => q.AssignmentQuestionnairePermissionID == assignmentQuestionnairePermissionModel.AssignmentQuestionnairePermissionID).FirstOrDefault();

                // Writes back the same key that was used for the lookup, so the ID itself does not
                // change.
                po.AssignmentQuestionnairePermissionID = assignmentQuestionnairePermissionModel.AssignmentQuestionnairePermissionID;
                // The questionnaire, relation type, order and assignment are all overwritten from
                // the model, so a caller must send every field, not just the ones it changed.
                po.QuestionaryID = assignmentQuestionnairePermissionModel.QuestionaryID;
                po.RelationTypeID = assignmentQuestionnairePermissionModel.RelationTypeID;
                po.OrderIndex = assignmentQuestionnairePermissionModel.OrderIndex;
                po.AssignmentID = assignmentQuestionnairePermissionModel.AssignmentID;
                po.UpdatedUser = assignmentQuestionnairePermissionModel.UpdatedUser;
                // UpdatedAt is set to the server's local time and ignores any value in the model.
                // CreatedAt and CreatedUser are left as they are.
                po.UpdatedAt = System.DateTime.Now;
                Update(po);

                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Builds the same per-entity validation message as
                // AddAssignmentQuestionnairePermission.
                string message = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        message += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errlog = new ErrorLogHandling();
                errlog.SaveError("", "System", "AssignmentQuestionnairePermissionRepository/UpdateAssignmentQuestionnairePermission", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), message);

                // Here a validation failure becomes a false result, not an exception.
                return false;
            }

            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "AssignmentQuestionnairePermissionRepository/UpdateAssignmentQuestionnairePermission", ex.StackTrace.ToString(), ex.Message.ToString(), "UpdateAssignmentQuestionnairePermission");
                throw ex;
            }
        }

        /// <summary>
        /// For getting Assignment Questionnaire by AssignmentQuestionnaireID
        /// </summary>
        /// <param name="assignmentQuestionnaireID"></param>
        /// <returns></returns>

        public AssignmentQuestionnairePermissionModel GetAssignmentQuestionnaireByAssignmentQuestionnaireID(int assignmentQuestionnaireID)
        {
            try
            {
                // The projection runs in the database. FirstOrDefault returns null when no row has
                // this ID, so callers must check for null.
                var assignmentQuestionnairePermission = dataContext.AssignmentQuestionnairePermissions.Where(assignmentQuestionnairePermission => assignmentQuestionnairePermission.AssignmentQuestionnairePermissionID == assignmentQuestionnaireID).Select(assignmentQuestionnairePermission => new AssignmentQuestionnairePermissionModel()
                {
                    AssignmentQuestionnairePermissionID = assignmentQuestionnairePermission.AssignmentQuestionnairePermissionID,
                    QuestionaryID = assignmentQuestionnairePermission.QuestionaryID,
                    RelationTypeID = assignmentQuestionnairePermission.RelationTypeID,
                    OrderIndex = assignmentQuestionnairePermission.OrderIndex,
                    CreatedAt = assignmentQuestionnairePermission.CreatedAt,
                    CreatedUser = assignmentQuestionnairePermission.CreatedUser,
                    UpdatedAt = assignmentQuestionnairePermission.UpdatedAt,
                    UpdatedUser = assignmentQuestionnairePermission.UpdatedUser,
                    AssignmentID = assignmentQuestionnairePermission.AssignmentID
                }).FirstOrDefault();

                // The model has all nine copied columns, but Title stays unset because it is not
                // part of the entity projection.
                return assignmentQuestionnairePermission;
            }
            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "AssignmentQuestionnairePermissionRepository/GetAssignmentQuestionnaireByAssignmentQuestionnaireID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAssignmentQuestionnaireByAssignmentQuestionnaireID");
                throw ex;
            }
        }

        /// <summary>
        /// For getting AssignmentQuestionnaire Setting By AssignmentID
        /// </summary>
        /// <param name="assignmentID"></param>
        /// <returns></returns>
        public AssignmentQuestionnairePermissionModel GetAssignmentQuestionnaireSettingByAssignmentID(int assignmentID)
        {
            try
            {
                // Only QuestionaryIDs is ever set on this model. Its other properties keep their
                // defaults, whatever rows are found.
                var assignmentQuestionnairePermissionModel = new AssignmentQuestionnairePermissionModel();

                IList<AssignmentQuestionnairePermissionModel> assignmentQuestionnairePermissionList = new List<AssignmentQuestionnairePermissionModel>();

                // The query is deferred and runs only at the ToList below.
                var assignmentQuestionnairePermissions = dataContext.AssignmentQuestionnairePermissions.Where(assignmentQuestionnairePermission => assignmentQuestionnairePermission.AssignmentID == assignmentID).Select(assignmentQuestionnairePermission => new AssignmentQuestionnairePermissionModel()
                {
                    AssignmentQuestionnairePermissionID = assignmentQuestionnairePermission.AssignmentQuestionnairePermissionID,
                    QuestionaryID = assignmentQuestionnairePermission.QuestionaryID,
                    RelationTypeID = assignmentQuestionnairePermission.RelationTypeID,
                    AssignmentID = assignmentQuestionnairePermission.AssignmentID,
                    OrderIndex = assignmentQuestionnairePermission.OrderIndex,
                });

                // ToList never returns null, so the null check that follows always passes.
                assignmentQuestionnairePermissionList = assignmentQuestionnairePermissions.ToList();

                if (assignmentQuestionnairePermissionList != null && assignmentQuestionnairePermissionList.Count > 0)
                {
                    foreach (var question in assignmentQuestionnairePermissionList)
                    {

                        // Runs one query for each linked row and keeps a questionnaire only if it
                        // exists and IsActive is true.
                        var questionaryID = dataContext.Questionnaires.Where(a => a.QuestionaryID == question.QuestionaryID && a.IsActive == true).FirstOrDefault();

                        if (questionaryID != null)
                        {
                            // Appending to a null string works like appending to an empty one. For
                            // example, links to questionnaires 5 (active), 7 (inactive) and 9
                            // (active) build "5,9,". A questionnaire linked twice appears twice.
                            assignmentQuestionnairePermissionModel.QuestionaryIDs = assignmentQuestionnairePermissionModel.QuestionaryIDs + Convert.ToString(questionaryID.QuestionaryID) + ",";

                        }
                    }
                }

                // Continuing the example, "5,9," is trimmed to "5,9". When no active questionnaire
                // was found, the result is null rather than an empty string.
                if (assignmentQuestionnairePermissionModel.QuestionaryIDs != null && assignmentQuestionnairePermissionModel.QuestionaryIDs != "")
                {
                    assignmentQuestionnairePermissionModel.QuestionaryIDs = assignmentQuestionnairePermissionModel.QuestionaryIDs.TrimEnd(',');
                }
                else
                {
                    assignmentQuestionnairePermissionModel.QuestionaryIDs = null;
                }
                // The caller always gets a model, never null; with no active links, only
                // QuestionaryIDs is null.
                return assignmentQuestionnairePermissionModel;
            }
            catch (Exception ex)
            {
                // Logs failures from any of the queries and rethrows.
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "AssignmentQuestionnairePermissionRepository/GetAssignmentQuestionnaireByAssignmentQuestionnaireID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAssignmentQuestionnaireByAssignmentQuestionnaireID");
                throw ex;
            }
        }

    }
}
