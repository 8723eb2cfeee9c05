/*
 * Reads and writes rows of dataContext.QuestionnaireQuestionAnswers and copies them to and from
 * QuestionnaireQuestionAnswerModel. Each row ties a QuestionID and its answer data to a
 * QuestionnaireAnswersID. The readers build the models inside the query, while the writers fill an
 * entity by hand and pass it to AddNew or Update from BaseRepository, which also supplies
 * dataContext. One batch writer inserts or updates depending on whether
 * QuestionnaireQuestionsAnswersID is 0. Three others repeat the model list for each
 * comma-separated id in the first model's QuestionnaireAnswersIDList, and two of those insert or
 * update keyed on answer set and question. Failures are logged through ErrorLogHandling.SaveError
 * and rethrown, except that the single Add and Update turn validation failures into 0 or false.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
 

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// The class declares no fields of its own. The state it uses is the base class's dataContext,
    /// plus SessionHelper.UserID in the batch writers.
    /// </summary>
    public class QuestionnaireQuestionAnswersRepository : BaseRepository<QuestionnaireQuestionAnswer, CalvoVioDBContext>, IQuestionnaireQuestionAnswersRepository
    {
        /// <summary>
        /// Get Questionnaire Question Answer By Id
        /// </summary>
        /// <param name="questionnaireQuestionAnswerId"></param>
        /// <returns></returns>
        public QuestionnaireQuestionAnswerModel GetQuestionnaireQuestionAnswerById(int questionnaireQuestionAnswerId)
        {
            try
            {
                // The filter is on QuestionnaireQuestionsAnswersID, the same key Update uses. Null
                // is returned when no row matches.
                var query = (from qs in dataContext.QuestionnaireQuestionAnswers.Where(qs => qs.QuestionnaireQuestionsAnswersID == questionnaireQuestionAnswerId)
                             select new QuestionnaireQuestionAnswerModel
                             {
                                 // The model is built inside the query, so only these eight
                                 // columns are read. FormFilledValue and
                                 // QuestionnaireAnswersIDList, which the batch writers read, keep
                                 // the model's defaults on the returned object.
                                 QuestionnaireAnswersID = qs.QuestionnaireAnswersID,
                                 QuestionID = qs.QuestionID,
                                 QuestionnaireQuestionsAnswersID = qs.QuestionnaireQuestionsAnswersID,
                                 QuestionnaireQuestionAnswerData = qs.QuestionnaireQuestionAnswerData,
                                 CreatedAt = qs.CreatedAt,
                                 CreatedUser = qs.CreatedUser,
                                 UpdatedAt = qs.UpdatedAt,
                                 UpdatedUser = qs.UpdatedUser,
                             }).FirstOrDefault();
                return query;
            }
            catch (Exception ex)
            {
                // The readers log with an empty first argument, the fixed value "System", a label
                // naming the method, the stack trace and message, and a text description. They
                // then rethrow, so the caller still sees the failure.
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireQuestionAnswers/GetQuestionnaireQuestionAnswerById", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Questionnaire Question Answer By Id");
                throw ex;
            }
        }

        /// <summary>
        /// Get All Questionnaire Question Answer
        /// </summary>
        /// <returns></returns>
        public IList<QuestionnaireQuestionAnswerModel> GetAllQuestionnaireQuestionAnswer()
        {
            try
            {
                // Reads the whole table with no filter or paging, and an empty table gives an
                // empty list, not null. Ordering by QuestionnaireAnswersID keeps rows of one
                // answer set together but leaves their order within a set to the database.
                var query = (from qs in dataContext.QuestionnaireQuestionAnswers
                             select new QuestionnaireQuestionAnswerModel
                             {
                                 QuestionnaireAnswersID = qs.QuestionnaireAnswersID,
                                 QuestionID = qs.QuestionID,
                                 QuestionnaireQuestionsAnswersID = qs.QuestionnaireQuestionsAnswersID,
                                 QuestionnaireQuestionAnswerData = qs.QuestionnaireQuestionAnswerData,
                                 CreatedAt = qs.CreatedAt,
                                 CreatedUser = qs.CreatedUser,
                                 UpdatedAt = qs.UpdatedAt,
                                 UpdatedUser = qs.UpdatedUser,
                             }).OrderBy(q => q.QuestionnaireAnswersID).ToList();

                return query;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireQuestionAnswers/GetAllQuestionnaireQuestionAnswer", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Questionnaire Question Answer");
                throw ex;
            }
        }

        /// <summary>
        /// Add Questionnaire Question Answer
        /// </summary>
        /// <param name="questionnaireQuestionAnswerModel"></param>
        /// <returns></returns>
        public int AddQuestionnaireQuestionAnswer(QuestionnaireQuestionAnswerModel questionnaireQuestionAnswerModel)
        {
            try
            {
                // Copies both ids, QuestionID, the answer data and CreatedUser from the model.
                // CreatedAt comes from the local clock, and UpdatedAt and UpdatedUser are left
                // unset on the new row.
                var questionnaireQuestionAnswerDM = new QuestionnaireQuestionAnswer();
                questionnaireQuestionAnswerDM.QuestionnaireAnswersID = questionnaireQuestionAnswerModel.QuestionnaireAnswersID;
                questionnaireQuestionAnswerDM.QuestionnaireQuestionsAnswersID = questionnaireQuestionAnswerModel.QuestionnaireQuestionsAnswersID;
                questionnaireQuestionAnswerDM.QuestionID = questionnaireQuestionAnswerModel.QuestionID;
                questionnaireQuestionAnswerDM.QuestionnaireQuestionAnswerData = questionnaireQuestionAnswerModel.QuestionnaireQuestionAnswerData;
                questionnaireQuestionAnswerDM.CreatedUser = questionnaireQuestionAnswerModel.CreatedUser;
                questionnaireQuestionAnswerDM.CreatedAt = DateTime.Now;
                // A DbEntityValidationException raised during AddNew is caught by the first
                // handler below.
                AddNew(questionnaireQuestionAnswerDM);
                // The return value is the parent QuestionnaireAnswersID copied from the model, not
                // the row's own QuestionnaireQuestionsAnswersID. So 0 comes back either from the
                // validation catch or when the model's QuestionnaireAnswersID was 0.
                return questionnaireQuestionAnswerDM.QuestionnaireAnswersID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Builds a readable description from the validation errors. For an entity with two
                // invalid properties, the text is a header naming the entity type and its state,
                // then two lines of the form - Property: "X", Error: "Y", joined by
                // Environment.NewLine.
                string ErrorDesc = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    ErrorDesc = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        ErrorDesc = ErrorDesc + System.Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireQuestionAnswers/AddQuestionnaireQuestionAnswer", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), ErrorDesc);
                // Validation failures are logged and reported as 0 instead of being thrown, so
                // callers must check the result. Any other exception reaches the next catch, which
                // rethrows it without logging.
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update Questionnaire Question Answer
        /// </summary>
        /// <param name="questionnaireQuestionAnswerModel"></param>
        /// <returns></returns>
        public bool UpdateQuestionnaireQuestionAnswer(QuestionnaireQuestionAnswerModel questionnaireQuestionAnswerModel)
        {
            try
            {
                // A matching row must exist. With no match, FirstOrDefault yields null, the next
                // assignment throws a NullReferenceException, and the general catch rethrows it
                // without logging.
                var questionnaireQuestionAnswerDM = dataContext.QuestionnaireQuestionAnswers.FirstOrDefault(questionsObj => questionsObj.QuestionnaireQuestionsAnswersID == questionnaireQuestionAnswerModel.QuestionnaireQuestionsAnswersID);
                questionnaireQuestionAnswerDM.QuestionnaireAnswersID = questionnaireQuestionAnswerModel.QuestionnaireAnswersID;
                questionnaireQuestionAnswerDM.QuestionnaireQuestionsAnswersID = questionnaireQuestionAnswerModel.QuestionnaireQuestionsAnswersID;
                questionnaireQuestionAnswerDM.QuestionID = questionnaireQuestionAnswerModel.QuestionID;
                questionnaireQuestionAnswerDM.QuestionnaireQuestionAnswerData = questionnaireQuestionAnswerModel.QuestionnaireQuestionAnswerData;
                // Every column, CreatedUser and CreatedAt included, is overwritten from the model.
                // A caller must pass back the creation values it read earlier or they are
                // replaced, and only UpdatedAt comes from the clock.
                questionnaireQuestionAnswerDM.CreatedUser = questionnaireQuestionAnswerModel.CreatedUser;
                questionnaireQuestionAnswerDM.CreatedAt = questionnaireQuestionAnswerModel.CreatedAt;
                questionnaireQuestionAnswerDM.UpdatedAt = DateTime.Now;
                questionnaireQuestionAnswerDM.UpdatedUser = questionnaireQuestionAnswerModel.UpdatedUser;
                // Update receives the entity loaded by the lookup above, with all its columns
                // already changed.
                Update(questionnaireQuestionAnswerDM);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string ErrorDesc = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    ErrorDesc = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        ErrorDesc = ErrorDesc + System.Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireQuestionAnswers/UpdateQuestionnaireQuestionAnswer", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), ErrorDesc);
                // As in Add, a validation failure becomes false after logging. True means Update
                // returned without throwing.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get All Questionnaire Question Answer By Questionnaire Answers Id
        /// </summary>
        /// <param name="queationnaireAnswerId"></param>
        /// <returns></returns>
        public IList<QuestionnaireQuestionAnswerModel> GetAllQuestionnaireQuestionAnswerByQuestionnaireAnswersId(int queationnaireAnswerId)
        {
            try
            {
                // Returns every answer stored for one answer set, and an unknown id gives an empty
                // list. Because all rows share the filtered QuestionnaireAnswersID, the OrderBy on
                // that column does not order them among themselves.
                var query = (from qs in dataContext.QuestionnaireQuestionAnswers.Where(qs => qs.QuestionnaireAnswersID == queationnaireAnswerId)
                             select new QuestionnaireQuestionAnswerModel
                             {
                                 QuestionnaireAnswersID = qs.QuestionnaireAnswersID,
                                 QuestionID = qs.QuestionID,
                                 QuestionnaireQuestionsAnswersID = qs.QuestionnaireQuestionsAnswersID,
                                 QuestionnaireQuestionAnswerData = qs.QuestionnaireQuestionAnswerData,
                                 CreatedAt = qs.CreatedAt,
                                 CreatedUser = qs.CreatedUser,
                                 UpdatedAt = qs.UpdatedAt,
                                 UpdatedUser = qs.UpdatedUser,
                             }).OrderBy(q => q.QuestionnaireAnswersID).ToList();
                return query;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireQuestionAnswers/GetAllQuestionnaireQuestionAnswerByQuestionnaireAnswersId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Questionnaire Question Answer By Questionnaire Answers Id");
                throw ex;
            }
        }

        /// <summary>
        /// Update Questionnaire Question Answer Multiple
        /// </summary>
        /// <param name="questionnaireQuestionAnswerModel"></param>
        /// <returns></returns>
        public bool UpdateQuestionnaireQuestionAnswerMultiple(IList<QuestionnaireQuestionAnswerModel> questionnaireQuestionAnswerModel)
        {
            try
            {
                // Models are handled in list order, each either inserted or updated. The loop
                // stops at the first exception, after earlier models have already gone to AddNew
                // or Update. An empty list does nothing and returns true.
                foreach (var qam in questionnaireQuestionAnswerModel)
                {
                    // Zero marks a model with no stored row yet. Any other value must match an
                    // existing row's QuestionnaireQuestionsAnswersID.
                    if (qam.QuestionnaireQuestionsAnswersID == 0)
                    {
                        var questionnaireQuestionAnswerDM = new QuestionnaireQuestionAnswer();
                        questionnaireQuestionAnswerDM.QuestionnaireAnswersID = qam.QuestionnaireAnswersID;
                        questionnaireQuestionAnswerDM.QuestionID = qam.QuestionID;
                        // The answer text comes from FormFilledValue, not
                        // QuestionnaireQuestionAnswerData. Models taken straight from the readers
                        // above, which leave FormFilledValue unset, write that property's default.
                        questionnaireQuestionAnswerDM.QuestionnaireQuestionAnswerData = qam.FormFilledValue;
                        questionnaireQuestionAnswerDM.CreatedUser = qam.CreatedUser;
                        // A new row takes CreatedAt from the model rather than the clock. It is
                        // also given UpdatedAt and UpdatedUser, the latter from the session user
                        // rather than the model.
                        questionnaireQuestionAnswerDM.CreatedAt = qam.CreatedAt;
                        questionnaireQuestionAnswerDM.UpdatedAt = DateTime.Now;
                        questionnaireQuestionAnswerDM.UpdatedUser = SessionHelper.UserID;
                        AddNew(questionnaireQuestionAnswerDM);
                    }
                    else
                    {
                        // The existing row is found by its own id, and QuestionnaireAnswersID is
                        // not reassigned, so this path cannot move a row to another answer set.
                        // With no match, the entity is null and the next assignment throws, which
                        // the general catch logs and rethrows.
                        var questionnaireQuestionAnswerDM = dataContext.QuestionnaireQuestionAnswers.FirstOrDefault(questionsObj => questionsObj.QuestionnaireQuestionsAnswersID == qam.QuestionnaireQuestionsAnswersID);
                        questionnaireQuestionAnswerDM.QuestionID = qam.QuestionID;
                        questionnaireQuestionAnswerDM.QuestionnaireQuestionAnswerData = qam.FormFilledValue;
                        questionnaireQuestionAnswerDM.CreatedUser = qam.CreatedUser;
                        questionnaireQuestionAnswerDM.CreatedAt = qam.CreatedAt;
                        questionnaireQuestionAnswerDM.UpdatedAt = DateTime.Now;
                        questionnaireQuestionAnswerDM.UpdatedUser = SessionHelper.UserID;
                        Update(questionnaireQuestionAnswerDM);
                    }
                }
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string ErrorDesc = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    ErrorDesc = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        ErrorDesc = ErrorDesc + System.Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireQuestionAnswers/UpdateQuestionnaireQuestionAnswerMultiple", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), ErrorDesc);
                // Unlike the single-row methods, both catches here log and rethrow, so the method
                // either returns true or throws.
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireQuestionAnswers/UpdateQuestionnaireQuestionAnswerMultiple", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Questionnaire Question Answer Multiple");
                throw ex;
            }
        }

        /// <summary>
        /// Add Questionnaire Question Answer Multiple
        /// </summary>
        /// <param name="questionnaireQuestionAnswerModel"></param>
        /// <returns></returns>
        public bool AddQuestionnaireQuestionAnswerMultiple(IList<QuestionnaireQuestionAnswerModel> questionnaireQuestionAnswerModel)
        {
            try
            {
                // The answer-set ids come only from the first model's QuestionnaireAnswersIDList,
                // and the other models' lists are ignored. An empty model list makes
                // FirstOrDefault return null, and a null list property fails at Split; both reach
                // the general catch, which logs and rethrows.
                string[] questionnaireValue = questionnaireQuestionAnswerModel.FirstOrDefault().QuestionnaireAnswersIDList.Split(',');

                // Every answer set in the list gets its own copy of every model, so with ids "4,9"
                // and three models six rows are added. Empty entries, such as the one after a
                // trailing comma, are skipped. Entries are not trimmed, so a space or a letter
                // makes Convert.ToInt32 throw a FormatException, which is logged and rethrown.
                foreach (string Values in questionnaireValue)
                {
                    if (string.IsNullOrEmpty(Convert.ToString(Values)))
                    {
                        continue;
                    }
                    int id = Convert.ToInt32(Values);
                    foreach (var qam in questionnaireQuestionAnswerModel)
                    {
                        var questionnaireQuestionAnswerDM = new QuestionnaireQuestionAnswer();
                        // Each copy gets the parsed id as QuestionnaireAnswersID instead of the
                        // model's own. QuestionnaireQuestionsAnswersID is copied from the model,
                        // so all copies of one model carry the same value of it.
                        questionnaireQuestionAnswerDM.QuestionnaireAnswersID = id;
                        questionnaireQuestionAnswerDM.QuestionnaireQuestionsAnswersID = qam.QuestionnaireQuestionsAnswersID;
                        questionnaireQuestionAnswerDM.QuestionID = qam.QuestionID;
                        // The answer text comes from FormFilledValue and CreatedUser from the
                        // session user. The model's CreatedUser and CreatedAt are not used, and
                        // UpdatedAt and UpdatedUser stay unset.
                        questionnaireQuestionAnswerDM.QuestionnaireQuestionAnswerData = qam.FormFilledValue;
                        questionnaireQuestionAnswerDM.CreatedUser = SessionHelper.UserID;
                        questionnaireQuestionAnswerDM.CreatedAt = DateTime.Now;
                        AddNew(questionnaireQuestionAnswerDM);
                    }
                }
                
                // A list with only empty entries, such as a single comma, adds nothing and still
                // returns true.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string ErrorDesc = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    ErrorDesc = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        ErrorDesc = ErrorDesc + System.Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireQuestionAnswers/AddQuestionnaireQuestionAnswerMultiple", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), ErrorDesc);
                // Both catches log and rethrow. The description records entity types and property
                // names but not which id or model was being added.
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireQuestionAnswers/AddQuestionnaireQuestionAnswerMultiple", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add Questionnaire Question Answer Multiple");
                throw ex;
            }
        }

        /// <summary>
        /// Inserts or updates answers for each id in the first model's QuestionnaireAnswersIDList.
        /// For every pair of id and model, it looks for a row with that QuestionnaireAnswersID and
        /// QuestionID, updates it if found and inserts one otherwise. With ids "4,9" and two
        /// models, four lookups run, and each pair ends with one row written.
        /// </summary>
        public bool AddQuestionnaireQuestionAnswerForQuote(IList<QuestionnaireQuestionAnswerModel> questionnaireQuestionAnswerModel)
        {
            try
            {
                string[] questionnaireValue = questionnaireQuestionAnswerModel.FirstOrDefault().QuestionnaireAnswersIDList.Split(',');

                foreach (string Values in questionnaireValue)
                {
                    // Empty entries are skipped by this test. Entries are not trimmed, so any
                    // non-numeric entry, a space included, makes Convert.ToInt32 throw a
                    // FormatException that the general catch logs and rethrows.
                    if (!string.IsNullOrEmpty(Convert.ToString(Values)))
                    {
                        int questionnaireId = Convert.ToInt32(Values);
                        foreach (var qam in questionnaireQuestionAnswerModel)
                        {
                            // Only the first row matching both answer set and question is taken.
                            // If several exist, the others stay unchanged.
                            var questionnaireQuestionAnswer = dataContext.QuestionnaireQuestionAnswers.Where(c => c.QuestionnaireAnswersID == questionnaireId && c.QuestionID == qam.QuestionID).FirstOrDefault();
                            if (questionnaireQuestionAnswer == null)
                            {
                                var questionnaireQuestionAnswerDM = new QuestionnaireQuestionAnswer();
                                questionnaireQuestionAnswerDM.QuestionnaireAnswersID = questionnaireId;
                                questionnaireQuestionAnswerDM.QuestionnaireQuestionsAnswersID = qam.QuestionnaireQuestionsAnswersID;
                                questionnaireQuestionAnswerDM.QuestionID = qam.QuestionID;
                                // Here the answer text comes from QuestionnaireQuestionAnswerData,
                                // not FormFilledValue as in the two batch methods above.
                                // QuestionnaireQuestionsAnswersID is copied from the model as
                                // given.
                                questionnaireQuestionAnswerDM.QuestionnaireQuestionAnswerData = qam.QuestionnaireQuestionAnswerData;
                                questionnaireQuestionAnswerDM.CreatedUser = SessionHelper.UserID;
                                questionnaireQuestionAnswerDM.CreatedAt = DateTime.Now;
                                AddNew(questionnaireQuestionAnswerDM);
                            }
                            else {
                                // QuestionnaireAnswersID and QuestionID are set to the values the
                                // row already matched, so only the data, CreatedUser and UpdatedAt
                                // change. The session user goes into CreatedUser, and UpdatedUser
                                // keeps its stored value.
                                questionnaireQuestionAnswer.QuestionnaireAnswersID = questionnaireId;
                                questionnaireQuestionAnswer.QuestionID = qam.QuestionID;
                                questionnaireQuestionAnswer.QuestionnaireQuestionAnswerData = qam.QuestionnaireQuestionAnswerData;
                                questionnaireQuestionAnswer.CreatedUser = SessionHelper.UserID;
                                questionnaireQuestionAnswer.UpdatedAt = DateTime.Now;
                                Update(questionnaireQuestionAnswer);
                            }
                        }
                    }
                }

                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string ErrorDesc = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    ErrorDesc = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        ErrorDesc = ErrorDesc + System.Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireQuestionAnswers/AddQuestionnaireQuestionAnswerForQuote", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), ErrorDesc);
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireQuestionAnswers/AddQuestionnaireQuestionAnswerForQuote", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add Questionnaire Question Answer Multiple");
                throw ex;
            }
        }

        /// <summary>
        /// Takes the same insert-or-update path as AddQuestionnaireQuestionAnswerForQuote, keyed on
        /// answer set and question and driven by the first model's id list. The one difference in
        /// writing is that an existing row gets the session user in UpdatedUser, and its stored
        /// CreatedUser is kept.
        /// </summary>
        public bool AddQuoteQuestionnaireQuestionAnswer(IList<QuestionnaireQuestionAnswerModel> questionnaireQuestionAnswerModel)
        {
            try
            {
                string[] questionnaireValue = questionnaireQuestionAnswerModel.FirstOrDefault().QuestionnaireAnswersIDList.Split(',');

                foreach (string Values in questionnaireValue)
                {
                    if (!string.IsNullOrEmpty(Convert.ToString(Values)))
                    {
                        int questionnaireId = Convert.ToInt32(Values);
                        foreach (var qam in questionnaireQuestionAnswerModel)
                        {
                            // One query runs for each pair of id and model, so n models over m ids
                            // cost n times m lookups, each followed by one AddNew or Update.
                            var questionnaireQuestionAnswer = dataContext.QuestionnaireQuestionAnswers.Where(c => c.QuestionnaireAnswersID == questionnaireId && c.QuestionID == qam.QuestionID).FirstOrDefault();
                            if (questionnaireQuestionAnswer == null)
                            {
                                var questionnaireQuestionAnswerDM = new QuestionnaireQuestionAnswer();
                                questionnaireQuestionAnswerDM.QuestionnaireAnswersID = questionnaireId;
                                questionnaireQuestionAnswerDM.QuestionnaireQuestionsAnswersID = qam.QuestionnaireQuestionsAnswersID;
                                questionnaireQuestionAnswerDM.QuestionID = qam.QuestionID;
                                questionnaireQuestionAnswerDM.QuestionnaireQuestionAnswerData = qam.QuestionnaireQuestionAnswerData;
                                questionnaireQuestionAnswerDM.CreatedUser = SessionHelper.UserID;
                                questionnaireQuestionAnswerDM.CreatedAt = DateTime.Now;
                                AddNew(questionnaireQuestionAnswerDM);
                            }
                            else
                            {
                                questionnaireQuestionAnswer.QuestionnaireAnswersID = questionnaireId;
                                questionnaireQuestionAnswer.QuestionID = qam.QuestionID;
                                questionnaireQuestionAnswer.QuestionnaireQuestionAnswerData = qam.QuestionnaireQuestionAnswerData;
                                // New rows from this method carry the session user in CreatedUser
                                // and no UpdatedUser, while updated rows gain UpdatedUser and
                                // UpdatedAt.
                                questionnaireQuestionAnswer.UpdatedUser = SessionHelper.UserID;
                                questionnaireQuestionAnswer.UpdatedAt = DateTime.Now;
                                Update(questionnaireQuestionAnswer);
                            }
                        }
                    }
                }

                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string ErrorDesc = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    ErrorDesc = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        ErrorDesc = ErrorDesc + System.Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireQuestionAnswers/AddQuoteQuestionnaireQuestionAnswer", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), ErrorDesc);
                // Both catches log under this method's label and rethrow. True is returned only
                // when every pair of id and model was written without an exception.
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireQuestionAnswers/AddQuoteQuestionnaireQuestionAnswer", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at AddQuoteQuestionnaireQuestionAnswer");
                throw ex;
            }
        }
    }
}
