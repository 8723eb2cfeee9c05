/*
 * Maps questionnaire category rows from the database context to QuestionaryCategoryModel objects
 * and back. It offers lookup by ID, a name-sorted list, add, update, a name-clash check and
 * delete. Reads query dataContext directly and build the model inside the query. Writes copy model
 * fields onto an entity and pass it to the inherited AddNew, Update or Delete helpers. Failures in
 * reads, the existence check and delete are logged through ErrorLogHandling and then rethrown,
 * while entity validation failures on add and update are logged and turned into a 0 or false
 * result instead of an exception.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using System.Linq.Expressions;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Binds the base repository to the QuestionnaireCategory entity and CalvoVioDBContext, so
    /// dataContext and the inherited helpers all work against that context.
    /// </summary>
    public class QuestionaryCategoryRepository : BaseRepository<QuestionnaireCategory, CalvoVioDBContext>, IQuestionaryCategoryRepository
    {
        /// <summary>
        /// Returns the category with the given ID as a model, or null when no row has that ID,
        /// since FirstOrDefault is applied to the filtered projection.
        /// </summary>
        public QuestionaryCategoryModel GetQuestionaryCategoryByQuestionaryCategoryID(int questionarycategoryId)
        {
            QuestionaryCategoryModel questionarycategoryModel;
            ErrorLogHandling objErrorLog;
            try
            {
                //Get DB Query
                var oRet = dataContext.QuestionnaireCategories.Where(questionarycategory => questionarycategory.QuestionnaireCategoryID == questionarycategoryId).Select(questionnairecategory => new QuestionaryCategoryModel()
                {
                    QuestionnaireCategoryID = questionnairecategory.QuestionnaireCategoryID,
                    QuestionnaireCategoryName = questionnairecategory.QuestionnaireCategoryName,
                    Description = questionnairecategory.Description,
                    IsActive = questionnairecategory.IsActive,
                    CreatedUser = questionnairecategory.CreatedUser,
                    UpdatedUser = questionnairecategory.UpdatedUser,
                    CreatedAt = questionnairecategory.CreatedAt,
                    UpdatedAt = questionnairecategory.UpdatedAt
                });
                // The query only runs here, because the filter and projection above just build it,
                // so a database error is raised inside this try and reaches the logging catch.
                return questionarycategoryModel = oRet.FirstOrDefault();
            }
            catch (Exception exObj)
            {
                objErrorLog = new ErrorLogHandling();
                // Logs under the fixed user "System" with the class and method path as the source,
                // then hands the exception on to the caller.
                objErrorLog.SaveError("", "System", "QuestionaryCategoryRepository/GetQuestionaryCategoryByQuestionaryCategoryID", exObj.StackTrace.ToString(), exObj.Message.ToString(), "Error generating at Get Questionary Category By Questionary Category ID");
                throw exObj;
            }
        }

        /// <summary>
        /// Lists every category, active or not, since no IsActive filter is applied.
        /// </summary>
        public IList<QuestionaryCategoryModel> GetAllQuestionaryCategory()
        {
            List<QuestionaryCategoryModel> questionarycategory;
            ErrorLogHandling objErrorLog;
            try
            {
                //Get DB Query
                var oRet = dataContext.QuestionnaireCategories.Select(question => new QuestionaryCategoryModel()
                {
                    QuestionnaireCategoryID = question.QuestionnaireCategoryID,
                    QuestionnaireCategoryName = question.QuestionnaireCategoryName,
                    Description = question.Description,
                    IsActive = question.IsActive,
                    CreatedUser = question.CreatedUser,
                    UpdatedUser = question.UpdatedUser,
                    CreatedAt = question.CreatedAt,
                    UpdatedAt = question.UpdatedAt
                });
                // Ordering before ToList puts the sort into the query itself, so callers get
                // categories ordered by name as the database compares them.
                return questionarycategory = oRet.OrderBy(qc => qc.QuestionnaireCategoryName).ToList();
            }
            catch (Exception exObj)
            {
                objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "QuestionaryCategoryRepository/GetAllQuestionaryCategory", exObj.StackTrace.ToString(), exObj.Message.ToString(), "Error generating at Get All Questionary Category");
                throw exObj;
            }
        }

        /// <summary>
        /// Creates a category from the model and returns its ID, or 0 when entity validation
        /// rejects it; any other exception goes on to the caller.
        /// </summary>
        public int AddQusetionaryCategory(QuestionaryCategoryModel questionarycategoryModel)
        {
            try
            {
                QuestionnaireCategory Questionnairecategory = new QuestionnaireCategory();
                Questionnairecategory.QuestionnaireCategoryID = questionarycategoryModel.QuestionnaireCategoryID;
                Questionnairecategory.QuestionnaireCategoryName = questionarycategoryModel.QuestionnaireCategoryName;
                Questionnairecategory.Description = questionarycategoryModel.Description;
                Questionnairecategory.IsActive = questionarycategoryModel.IsActive;
                Questionnairecategory.CreatedUser = questionarycategoryModel.CreatedUser;
                Questionnairecategory.UpdatedUser = questionarycategoryModel.UpdatedUser;
                // CreatedAt is stamped from the local clock rather than taken from the model, and
                // UpdatedAt is left unset for a new row.
                Questionnairecategory.CreatedAt = DateTime.Now;
                AddNew(Questionnairecategory);

                // Returns whatever ID the entity holds after AddNew; the model's own ID was copied
                // onto it above.
                return Questionnairecategory.QuestionnaireCategoryID;
            }
            catch (DbEntityValidationException dbEx)
            {
                string message = string.Empty;
                // Builds a readable log message for the log entry: the entity type and its state,
                // then one line per failing property with its error text.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        message += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "QuestionaryCategoryRepository/AddQusetionaryCategory", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), message);

                // 0 reports a validation failure instead of throwing, so callers must check for it
                // before treating the result as a real ID.
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Overwrites an existing category's editable fields from the model and returns true, or
        /// false on entity validation failure; CreatedUser and CreatedAt keep the values first
        /// stored.
        /// </summary>
        public bool UpdateQuestionaryCategory(QuestionaryCategoryModel questionarycategoryModel)
        {
            try
            {
                // Loads the stored row by the model's ID so the fields below are written onto the
                // existing entity rather than onto a new one.
                QuestionnaireCategory Questionnairecategory = dataContext.QuestionnaireCategories.Where(questionarycategoryObj => questionarycategoryObj.QuestionnaireCategoryID == questionarycategoryModel.QuestionnaireCategoryID).FirstOrDefault();
                Questionnairecategory.QuestionnaireCategoryID = questionarycategoryModel.QuestionnaireCategoryID;
                Questionnairecategory.QuestionnaireCategoryName = questionarycategoryModel.QuestionnaireCategoryName;
                Questionnairecategory.Description = questionarycategoryModel.Description;
                Questionnairecategory.IsActive = questionarycategoryModel.IsActive;
                Questionnairecategory.UpdatedUser = questionarycategoryModel.UpdatedUser;
                // UpdatedAt is taken from the local clock, not from the model.
                Questionnairecategory.UpdatedAt = DateTime.Now;
                Update(Questionnairecategory);

                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                string message = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        message += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "QuestionaryCategoryRepository/UpdateQuestionaryCategory", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), message);

                // False reports validation failure, in the same way that the add path returns 0.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns true when some other category already uses the name, because the row with
        /// questionarycategoryId is left out of the check. For example, saving category 5 under its
        /// own name is not a clash, but a different row with that name is.
        /// </summary>
        public bool IsQuestionaryCategoryExists(int questionarycategoryId, string questionarycategoryName)
        {
            ErrorLogHandling objErrorLog;
            try
            {
                return GetifAny(qc => qc.QuestionnaireCategoryID != questionarycategoryId && qc.QuestionnaireCategoryName == questionarycategoryName);
            }
            catch (Exception exObj)
            {
                objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "QuestionaryCategoryRepository/IsQuestionaryCategoryExists", exObj.StackTrace.ToString(), exObj.Message.ToString(), "Error generating at Is Questionary Category Exists Or Not");
                throw exObj;
            }
        }

        /// <summary>
        /// Deletes the category with the given ID and returns true whether or not a row was found,
        /// so true does not prove a row was removed.
        /// </summary>
        public bool DeleteQuestionaryCategory(int questionarycategoryId)
        {
            ErrorLogHandling objErrorLog;
            try
            {
                QuestionnaireCategory oQuery = GetBy(qc => qc.QuestionnaireCategoryID == questionarycategoryId);
                // An ID with no matching row is skipped rather than passed to Delete.
                if (oQuery != null)
                {
                    Delete(oQuery);
                }
                return true;
            }
            catch (Exception exObj)
            {
                objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "QuestionaryCategoryRepository/DeleteQuestionaryCategory", exObj.StackTrace.ToString(), exObj.Message.ToString(), "Error generating at Delete Questionary Category");
                throw exObj;
            }
        }
    }
}
