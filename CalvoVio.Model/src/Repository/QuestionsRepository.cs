/*
 * Reads and writes question records and their lookup lists (questionnaire categories, question
 * controls and question data types) through the Entity Framework context inherited from the base
 * repository. Reads project entity rows into model objects with Select. Writes copy a model onto a
 * Question entity and hand it to the inherited AddNew, Update or Delete. Nine of the methods log a
 * failure through ErrorLogHandling under a "QuestionsRepository/..." location and then rethrow it.
 * AddQuestions and UpdateQuestions instead log entity validation failures and return 0 or false.
 * The class declares no fields; dataContext and the helper methods come from BaseRepository.
 */
#region NameSpaces Using

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Validation;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;

#endregion

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// The inherited helpers called below (GetBy, GetifAny, AddNew, Update, Delete) take Question
    /// entities or predicates over Question, which matches the first generic argument of the base
    /// class.
    /// </summary>
    public class QuestionsRepository : BaseRepository<Question, CalvoVioDBContext>, IQuestionsRepository
    {
        /// <summary>
        /// This method is used to get the question by id.
        /// </summary>
        /// <param name="questionId">Question Identifier</param>
        /// <returns>Get Question By QuestionId</returns>
        public QuestionsModel GetQuestionByQuestionId(int questionId)
        {
            try
            {
                // Where, Select and FirstOrDefault are composed on the query before it runs, so
                // only the matching row is projected into a QuestionsModel. The result is null
                // when no question has questionId.
                var questionsDetail = (dataContext.Questions
                    .Where(qs => qs.QuestionID == questionId))
                    .Select(qs => new QuestionsModel
                    {
                        QuestionID = qs.QuestionID,
                        QuestionDataTypeID = qs.QuestionDataTypeID,
                        QuestionControlsID = qs.QuestionControlsID,
                        Label = qs.Label,
                        Options = qs.Options,
                        Description = qs.Description,
                        Required = qs.Required,
                        QuestionnaireCategoryID = qs.QuestionnaireCategoryID
                    })
                    .FirstOrDefault();
                return questionsDetail;
            }
            catch (Exception exception)
            {
                // Logs the method location, the stack trace and the message, then rethrows so the
                // caller still sees the failure.
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionsRepository/GetQuestionByQuestionId", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get Question By Question Id");
                throw exception;
            }
        }

        public IList<QuestionWithOtherDataModel> GetAllQuestions()
        {
            try
            {
                // SqlQuery runs the given SQL text against the QuestionWithOtherDatas set, so the
                // rows it returns must supply a column for each property read below, including the
                // category, control and data type names. The Select and OrderBy that follow are
                // applied to the materialized rows in memory, not sent to the database.
                var queryQuestionsModels = dataContext.QuestionWithOtherDatas.SqlQuery("dbo.getAllQuestions")
                        .Select(qs => new QuestionWithOtherDataModel
                        {
                            QuestionID = qs.QuestionID,
                            QuestionDataTypeID = qs.QuestionDataTypeID,
                            QuestionControlsID = qs.QuestionControlsID,
                            Label = qs.Label,
                            Options = qs.Options,
                            Description = qs.Description,
                            Required = qs.Required,
                            QuestionnaireCategoryID = qs.QuestionnaireCategoryID,
                            QuestionnaireCategoryName = qs.QuestionnaireCategoryName,
                            QuestionControlsName = qs.QuestionControlsName,
                            QuestionDataTypeName = qs.QuestionDataTypeName
                        }).OrderBy(q => q.Label)
                        .ToList();

                return queryQuestionsModels;
            }
            catch (Exception exception)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionsRepository/GetAllQuestions", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get All Questions");
                throw exception;
            }
        }


        /// <summary>
        /// This method is used for to save the questions
        /// </summary>
        /// <param name="questionModel"></param>
        public int AddQuestions(QuestionsModel questionModel)
        {
            try
            {

                // Builds a new Question from the model and stamps CreatedAt with the local time of
                // this call. Created fields are set only here; UpdateQuestions never touches them.
                var questionsObj = new Question
                {
                    QuestionID = questionModel.QuestionID,
                    QuestionDataTypeID = questionModel.QuestionDataTypeID,
                    QuestionControlsID = questionModel.QuestionControlsID,
                    Label = questionModel.Label,
                    Options = questionModel.Options,
                    Description = questionModel.Description,
                    Required = questionModel.Required,
                    QuestionnaireCategoryID = questionModel.QuestionnaireCategoryID,
                    CreatedUser = questionModel.CreatedUser,
                    CreatedAt = DateTime.Now,
                };

                AddNew(questionsObj);

                // Returns the QuestionID held by the entity once AddNew has returned. This is
                // either a key set during AddNew or the value copied from the model.
                return (questionsObj.QuestionID);

            }
            catch (DbEntityValidationException ex)
            {
                // Turns the validation exception into readable text. For example, one entity with
                // two failing properties gives a header line followed by two "- Property: ...,
                // Error: ..." lines. Each entity's header replaces the text built so far, so the
                // logged text holds the header and errors of the last entry in
                // EntityValidationErrors.
                string sttrace = string.Empty;
                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    sttrace = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        sttrace = sttrace + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var infoLog = new ErrorLogHandling();
                infoLog.SaveError("", "System", "QuestionsRepository/AddQuestions", ex.StackTrace.ToString(),
                    ex.Message.ToString(), sttrace);
                // A return of 0 tells the caller the question was not saved; the details are only
                // in the error log.
                return 0;

            }
            catch (Exception ex)
            {
                // Any exception other than a validation failure is rethrown without being logged
                // here.
                throw ex;
            }
        }
        /// <summary>
        /// This method is used for to update the questions
        /// </summary>
        /// <param name="questionModel"></param>
        public bool UpdateQuestions(QuestionsModel questionModel)
        {
            try
            {


                // Loads the existing question by id through the context. The properties below are
                // then overwritten from the model before the entity is handed to Update.
                var questionObj = dataContext.Questions.FirstOrDefault(questionsObj => questionsObj.QuestionID == questionModel.QuestionID);
                questionObj.QuestionID = questionModel.QuestionID;
                questionObj.QuestionDataTypeID = questionModel.QuestionDataTypeID;
                questionObj.QuestionControlsID = questionModel.QuestionControlsID;
                questionObj.QuestionnaireCategoryID = questionModel.QuestionnaireCategoryID;
                questionObj.Label = questionModel.Label;
                questionObj.Options = questionModel.Options;
                questionObj.Description = questionModel.Description;
                questionObj.Required = questionModel.Required;
                // Only the Updated fields are stamped here; CreatedUser and CreatedAt keep the
                // values loaded from the store.
                questionObj.UpdatedUser = questionModel.UpdatedUser;
                questionObj.UpdatedAt = DateTime.Now;

                Update(questionObj);

                // true only means Update returned without throwing.
                return true;

            }
            catch (DbEntityValidationException ex)
            {
                // Uses the same validation-text building as AddQuestions. The false return is the
                // caller's only sign that the update failed validation.
                string sttrace = string.Empty;
                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    sttrace = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        sttrace = sttrace + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var infoLog = new ErrorLogHandling();
                infoLog.SaveError("", "System", "QuestionsRepository/UpdateQuestions", ex.StackTrace.ToString(),
                    ex.Message.ToString(), sttrace);
                return false;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// This method is used for to delete the questions
        /// </summary>
        /// <param name="questionId">Question Identifier</param>
        /// <returns>Delete Questions</returns>
        public bool DeleteQuestions(int questionId)
        {
            try
            {
                // Delete is called only when GetBy finds a matching question. The method returns
                // true whether or not a row matched, so true means no exception was thrown, not
                // that a row was removed.
                var questionObj = GetBy(qs => qs.QuestionID == questionId);
                if (questionObj != null)
                {
                    Delete(questionObj);
                }
                return true;
            }
            catch (Exception exception)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionsRepository/DeleteQuestions", exception.StackTrace.ToString(), exception.Message.ToString(), "Error Genereating At Delete Questions");
                throw exception;
            }
        }

        public IList<QuestionaryCategoryModel> GetAllQuestionnaryCategory()
        {
            try
            {
                // The OrderBy comes after the projection but still on the query, so categories
                // come back sorted by QuestionnaireCategoryName.
                var queryQuestionCategoryModels = (dataContext.QuestionnaireCategories
                    .Select(qs => new QuestionaryCategoryModel
                    {
                        QuestionnaireCategoryID = qs.QuestionnaireCategoryID,
                        Description = qs.Description,
                        QuestionnaireCategoryName = qs.QuestionnaireCategoryName
                    })).OrderBy(qc => qc.QuestionnaireCategoryName).ToList();

                return queryQuestionCategoryModels;
            }
            catch (Exception exception)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionsRepository/GetAllQuestionnaryCategory", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at GetAll Questionnary Category");
                throw exception;
            }
        }

        public IList<QuestionControlModel> GetAllQuestionControl()
        {
            try
            {
                // Lists every question control as an id and name pair, sorted by name.
                var allQuestionControls = (dataContext.QuestionControls
                    .Select(qs => new QuestionControlModel
                    {
                        QuestionControlsID = qs.QuestionControlsID,
                        QuestionControlsName = qs.QuestionControlsName
                    })).OrderBy(qc => qc.QuestionControlsName).ToList();

                return allQuestionControls;
            }
            catch (Exception exception)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionsRepository/GetAllQuestionControl", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get All Question Control");
                throw exception;
            }
        }

        public IList<QuestionDataTypeModel> GetAllQuestionDataTypeByControlId(int controlId)
        {
            try
            {
                List<QuestionDataTypeModel> allQuestionDataTypes;

                // Filters by control id in the query, then materializes the rows so the
                // de-duplication below runs in memory.
                allQuestionDataTypes = dataContext.QuestionDataTypes
                    .Where(qs => qs.QuestionControlsID == controlId)
                    .Select(qs => new QuestionDataTypeModel
                    {
                        QuestionDataTypeID = qs.QuestionDataTypeID,
                        QuestionDataTypeName = qs.QuestionDataTypeName,
                        QuestionControlsID = qs.QuestionControlsID
                    }).ToList();

                // Keeps one data type per name: the first row met for that name in the order the
                // query returned them. For example, rows (1, "Text"), (4, "Text") and (2,
                // "Number") become (1, "Text") and (2, "Number"). The query has no ordering, so
                // which id survives depends on the row order the database returns. No match yields
                // an empty list.
                allQuestionDataTypes = allQuestionDataTypes.GroupBy(i => i.QuestionDataTypeName).Select(i => i.First()).ToList();


                return allQuestionDataTypes;
            }
            catch (Exception exception)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionsRepository/GetAllQuestionDataTypeByControlId", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get All Question Data Type By Control Id");
                throw exception;
            }
        }

        public IList<QuestionsModel> GetAllQuestionsByCategory()
        {
            try
            {
                // Builds one QuestionsModel per category that carries only the category id and
                // name; it acts as a container whose Questions list is filled in the loop below.
                var allQuestionCategory = (dataContext.QuestionnaireCategories
                    .Select(questioncategory => new QuestionsModel()
                    {
                        QuestionnaireCategoryID = questioncategory.QuestionnaireCategoryID,
                        QuestionnaireCategoryName = questioncategory.QuestionnaireCategoryName
                    })
                    .ToList());

                foreach (var questioncategory in allQuestionCategory)
                {
                    // Runs one query per category to fetch its questions. The nested lookup sets
                    // QuestionDataTypeName to the first matching data type's name, or null when no
                    // data type has that id. A category with no questions gets an empty list.
                    var questions = (dataContext.Questions
                        .Where(qs => qs.QuestionnaireCategoryID == questioncategory.QuestionnaireCategoryID))
                        .Select(qs => new QuestionsModel
                        {
                            QuestionID = qs.QuestionID,
                            QuestionnaireCategoryID = qs.QuestionnaireCategoryID,
                            Label = qs.Label,
                            QuestionDataTypeID = qs.QuestionDataTypeID,
                            QuestionDataTypeName = dataContext.QuestionDataTypes.Where(qt => qt.QuestionDataTypeID == qs.QuestionDataTypeID).Select(nm => nm.QuestionDataTypeName).FirstOrDefault()
                        })
                        .ToList();
                    questioncategory.Questions = questions;


                }

                return allQuestionCategory;
            }
            catch (Exception exception)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionsRepository/GetAllQuestionsByCategoryID", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get All Questions By CategoryID");
                throw exception;
            }
        }


        /// <summary>
        /// This method is used to get all question data types, one per name.
        /// </summary>
        /// <returns>Get the QuestionsDataType</returns>
        public IList<QuestionDataTypeModel> GetAllQuestionDataType()
        {
            try
            {
                List<QuestionDataTypeModel> allQuestionDataTypes;

                    // Reads every data type row without a control filter and materializes them
                    // before the name grouping.
                    allQuestionDataTypes = (dataContext.QuestionDataTypes)
                        .Select(qs => new QuestionDataTypeModel
                        {
                            QuestionDataTypeID = qs.QuestionDataTypeID,
                            QuestionDataTypeName = qs.QuestionDataTypeName,
                            QuestionControlsID = qs.QuestionControlsID
                        }).ToList();

                // Because all controls are included, a name used by several controls keeps only
                // the first row met. The returned QuestionControlsID is that row's control id.
                allQuestionDataTypes = allQuestionDataTypes.GroupBy(i => i.QuestionDataTypeName).Select(i => i.First()).ToList();

                return allQuestionDataTypes;
            }
            catch (Exception exception)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionsRepository/GetAllQuestionDataType", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get All Question Data Type");
                throw exception;
            }
        }


        public bool IsQuestionAttachmmentExists(int questionID, int questionControlsID)
        {
            try
            {
                // The predicate matches questions other than questionID that use
                // questionControlsID. For example, with questionID 7 and questionControlsID 3,
                // question 9 on control 3 matches, but question 7 on control 3 does not. Excluding
                // the question's own id means the question being checked never matches itself.
                return GetifAny(q => q.QuestionID != questionID && q.QuestionControlsID == questionControlsID);

            }
            catch (Exception exception)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionsRepository/IsQuestionAttachmmentExists", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Is Questions Attachmment Exists Or Not");
                throw exception;
            }
        }
    }
}
