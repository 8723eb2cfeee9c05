namespace CalvoVio.Model.Repository
{
    using CalvoVio.DAL;
    using CalvoVio.DAL.Entity;
    using CalvoVio.ErrorHanddling;
    using CalvoVio.Model.DTO;
    using CalvoVio.Model.Helper;
    using CalvoVio.Model.Repository.Interface;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Infrastructure;
    using System.Linq;

    /// <summary>
    /// Repository for QuestionnaireAnswer header rows. Draft saves set StatusDraft and final saves
    /// set StatusSubmit. A header is tied to a relation, a quote or quote version, a lead, or an
    /// assignment with a roadmap. The per-question values are built here and passed on to
    /// QuestionnaireQuestionAnswersRepository.
    /// </summary>
    public class QuestionnaireAnswersRepository : BaseRepository<QuestionnaireAnswer, CalvoVioDBContext>, IQuestionnaireAnswersRepository
    {
        /// <summary>
        /// Get Questionnaire Answer By Id
        /// </summary>
        /// <param name="questionnaireAnswerId"></param>
        /// <returns></returns>
        public QuestionnaireAnswerModel GetQuestionnaireAnswerById(int questionnaireAnswerId)
        {
            // The projection runs inside the query, so only the listed columns come back. Model
            // fields not listed here, such as LeadID, QuoteID or QuoteVersion, keep their default
            // values on the returned object even when the stored row has them set.
            QuestionnaireAnswerModel questionnaireanswer = null;
            ErrorLogHandling errorLogHandling = null;
            try
            {
                // This returns null when no row has that id.
                questionnaireanswer = dataContext.QuestionnaireAnswers.Where(qs => qs.QuestionnaireAnswersID == questionnaireAnswerId).Select(qs => new QuestionnaireAnswerModel
                {
                    QuestionaryID = qs.QuestionaryID,
                    QuestionnaireAnswersID = qs.QuestionnaireAnswersID,
                    RelationID = qs.RelationID,
                    StatusId = qs.StatusId,                    

                    CreatedAt = qs.CreatedAt,
                    CreatedUser = qs.CreatedUser,
                    UpdatedAt = qs.UpdatedAt,
                    UpdatedUser = qs.UpdatedUser
                }).FirstOrDefault();
                return questionnaireanswer;
            }
            catch (Exception ex)
            {
                // Any failure of the query is logged under the key
                // QuestionnaireAnswers/GetQuestionnaireAnswerById with its stack trace and
                // message. The same exception object is then thrown again, so the caller still has
                // to handle it.
                errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireAnswers/GetQuestionnaireAnswerById", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Questionnaire Answer By Id");
                throw ex;
            }
        }

        /// <summary>
        /// Get All Question List
        /// </summary>
        /// <returns></returns>
        public IList<QuestionnaireAnswerModel> GetAllQuestionsAnswer()
        {
            // The query reads the whole table with no filter and no paging, drafts and submitted
            // rows alike, whatever relation, quote, lead or assignment they belong to. The only
            // sort key is QuestionaryID, so rows that share a questionary come back in an order
            // the database chooses.
            List<QuestionnaireAnswerModel> questionnaires = null;
            ErrorLogHandling errorLogHandling = null;
            try
            {
                questionnaires = dataContext.QuestionnaireAnswers.Select(qs => new QuestionnaireAnswerModel
                {
                    QuestionaryID = qs.QuestionaryID,
                    QuestionnaireAnswersID = qs.QuestionnaireAnswersID,
                    RelationID = qs.RelationID,
                    StatusId = qs.StatusId,

                    CreatedAt = qs.CreatedAt,
                    CreatedUser = qs.CreatedUser,
                    UpdatedAt = qs.UpdatedAt,
                    UpdatedUser = qs.UpdatedUser
                })
                  .OrderBy(q => q.QuestionaryID)
                   .ToList();

                // ToList gives an empty list, not null, when the table has no rows, so callers can
                // enumerate the result without checking for null.
                return questionnaires;
            }
            catch (Exception ex)
            {
                // The log entry for this method uses the key QuestionnaireAnswers/GetAllQuestions,
                // not the method's own name. Search the error log for that key when tracing its
                // failures.
                errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireAnswers/GetAllQuestions", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Questions");
                throw ex;
            }
        }

        /// <summary>
        /// Add Questionnaire Answer
        /// </summary>
        /// <param name="questionnaireAnswerModel"></param>
        /// <returns></returns>
        public int AddQuestionnaireAnswer(QuestionnaireAnswerModel questionnaireAnswerModel)
        {
            QuestionnaireAnswer questionnaireAnswer;
            try
            {
                // The new entity is filled from the model with only the id, questionary, relation
                // and creator. Any lead, quote, quote version, assignment or roadmap the model
                // carries is not copied, and SaveCount is left unset, unlike the keyed draft
                // saves, which start it at 1.
                questionnaireAnswer = new QuestionnaireAnswer();

                // The model's id is copied onto the new entity before AddNew, and the method
                // returns the id the entity holds once AddNew has returned.
                questionnaireAnswer.QuestionnaireAnswersID = questionnaireAnswerModel.QuestionnaireAnswersID;
                questionnaireAnswer.QuestionaryID = questionnaireAnswerModel.QuestionaryID;
                questionnaireAnswer.RelationID = questionnaireAnswerModel.RelationID;
                // The status is always draft, whatever StatusId the model carries.
                questionnaireAnswer.StatusId = (int)CalvoVio.Model.Helper.HelperModel.StatuesTypes.StatusDraft;                

                questionnaireAnswer.CreatedUser = questionnaireAnswerModel.CreatedUser;
                // DateTime.Now is the server's local time when the call runs. The model's
                // CreatedAt is ignored, and UpdatedAt and UpdatedUser stay unset on the new row.
                questionnaireAnswer.CreatedAt = DateTime.Now;
                AddNew(questionnaireAnswer);
                return questionnaireAnswer.QuestionnaireAnswersID;

            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // This builds one text for the log from the validation errors: a line naming the
                // entity type and its state, then one line per failing property. For example, one
                // error on CreatedUser of an added QuestionnaireAnswer gives the header line for
                // type QuestionnaireAnswer in state Added, followed by a single "- Property:" line
                // with that property name and its message. Every method below that catches
                // validation errors builds its text with the same block.
                var outputLines = string.Empty;
                foreach (var eve in dbEx.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireAnswers/AddQuestionnaireAnswer", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), outputLines);

                // A validation failure is logged and returns 0 instead of an id. Other exceptions
                // are rethrown.
                return 0;
            }
            catch (Exception ex)
            {
                // An exception other than a validation failure leaves this method without a log
                // entry. The read methods and the delete, by contrast, log before they rethrow.
                throw ex;
            }
        }

        /// <summary>
        /// Final Add Questionnaire Answer
        /// </summary>
        /// <param name="questionnaireAnswerModel"></param>
        /// <returns></returns>
        public int FinalAddQuestionnaireAnswer(QuestionnaireAnswerModel questionnaireAnswerModel)
        {
            // The steps are the same as in AddQuestionnaireAnswer, and only the status written
            // differs, so callers use this method for a final save of a single header and
            // AddQuestionnaireAnswer for a draft. Neither method looks for an existing row, so
            // calling both for the same relation and questionary leaves two rows.
            QuestionnaireAnswer questionnaireAnswer;
            try
            {
                questionnaireAnswer = new QuestionnaireAnswer();

                questionnaireAnswer.QuestionnaireAnswersID = questionnaireAnswerModel.QuestionnaireAnswersID;
                questionnaireAnswer.QuestionaryID = questionnaireAnswerModel.QuestionaryID;
                questionnaireAnswer.RelationID = questionnaireAnswerModel.RelationID;
                // The status is always submit, whatever StatusId the model carries.
                questionnaireAnswer.StatusId = (int)CalvoVio.Model.Helper.HelperModel.StatuesTypes.StatusSubmit;
                
                questionnaireAnswer.CreatedUser = questionnaireAnswerModel.CreatedUser;
                questionnaireAnswer.CreatedAt = DateTime.Now;
                AddNew(questionnaireAnswer);
                return questionnaireAnswer.QuestionnaireAnswersID;

            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var outputLines = string.Empty;
                foreach (var eve in dbEx.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var errorLogHandling = new ErrorLogHandling();
                // This validation log entry uses the QuestionnaireAnswers/AddQuestionnaireAnswer
                // key, the same one the draft add writes, so the two methods cannot be told apart
                // by key in the log.
                errorLogHandling.SaveError("", "System", "QuestionnaireAnswers/AddQuestionnaireAnswer", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), outputLines);

                // A validation failure is reported as 0, and any other exception reaches the
                // caller without being logged, which is the same contract as the draft add.
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update Questionnaire Answer
        /// </summary>
        /// <param name="questionnaireAnswerModel"></param>
        /// <returns></returns>
        public bool UpdateQuestionnaireAnswer(QuestionnaireAnswerModel questionnaireAnswerModel)
        {
            try
            {
                // An unknown id gives null here, and the next line throws NullReferenceException.
                // That exception reaches the caller.
                var questionnaireAnswer = dataContext.QuestionnaireAnswers.FirstOrDefault(questionsObj => questionsObj.QuestionnaireAnswersID == questionnaireAnswerModel.QuestionnaireAnswersID);
                // The id is set back to the value the row was found by, so the key of the tracked
                // row stays the same.
                questionnaireAnswer.QuestionnaireAnswersID = questionnaireAnswerModel.QuestionnaireAnswersID;
                questionnaireAnswer.QuestionaryID = questionnaireAnswerModel.QuestionaryID;
                // Only these header columns are overwritten. The stored lead, quote, quote
                // version, IsQuote, assignment, roadmap and SaveCount are kept, so this update
                // does not count as a save the way the keyed saves do.
                questionnaireAnswer.RelationID = questionnaireAnswerModel.RelationID;
               

                questionnaireAnswer.CreatedUser = questionnaireAnswerModel.CreatedUser;
                // CreatedAt and CreatedUser are overwritten from the model, so the caller must
                // send the original values to keep them.
                questionnaireAnswer.CreatedAt = questionnaireAnswerModel.CreatedAt;
                // UpdatedUser is taken from the model, while UpdatedAt is stamped below with the
                // server's local time. Any UpdatedAt the model carries is therefore ignored.
                questionnaireAnswer.UpdatedUser = questionnaireAnswerModel.UpdatedUser;
                // The status comes from the model, so this method can move a row between draft and
                // submit.
                questionnaireAnswer.StatusId = questionnaireAnswerModel.StatusId;
               
                questionnaireAnswer.UpdatedAt = DateTime.Now;
                // All changes are made on the instance the lookup returned before it is passed to
                // Update, so Update sees the final value of every column in one call.
                Update(questionnaireAnswer);
                // A result of true only means that Update returned without throwing. A validation
                // failure returns false, and every other failure throws.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Validation errors are formatted as in AddQuestionnaireAnswer and logged under
                // the UpdateQuestionnaireAnswer key.
                var outputLines = string.Empty;
                foreach (var eve in dbEx.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireAnswers/UpdateQuestionnaireAnswer", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), outputLines);

                // A validation failure returns false. Any other exception is rethrown.
                return false;
            }
            catch (Exception ex)
            {
                // Other exceptions, including the NullReferenceException from an unknown id, reach
                // the caller without a log entry from this method.
                throw ex;
            }
        }

        /// <summary>
        /// Get All Questionnaire Answer By RelationId
        /// </summary>
        /// <param name="relationId"></param>
        /// <returns></returns>
        public IList<QuestionnaireAnswerModel> GetAllQuestionnaireAnswerByRelationId(int relationId)
        {
            // The query returns every header whose RelationID equals the argument, drafts and
            // submitted alike, sorted by QuestionaryID. FinalAddQuestionnaireAnswerMultiple
            // inserts a new row on each submit, so one questionary can appear several times for
            // the same relation in this list.
            List<QuestionnaireAnswerModel> questionnaires = null;
            ErrorLogHandling errorLogHandling = null;
            try
            {
                questionnaires = dataContext.QuestionnaireAnswers.Where(qs => qs.RelationID == relationId).Select(qs => new QuestionnaireAnswerModel
                {
                    QuestionaryID = qs.QuestionaryID,
                    QuestionnaireAnswersID = qs.QuestionnaireAnswersID,
                    RelationID = qs.RelationID,

                    CreatedAt = qs.CreatedAt,
                    CreatedUser = qs.CreatedUser,
                    UpdatedAt = qs.UpdatedAt,
                    UpdatedUser = qs.UpdatedUser,
                    StatusId = qs.StatusId
                })
                    .OrderBy(q => q.QuestionaryID)
                     .ToList();


                // A relation with no headers gives an empty list rather than null.
                return questionnaires;
            }
            catch (Exception ex)
            {
                // Failures are logged under the GetAllQuestionnaireAnswerByRelationId key and then
                // thrown again to the caller.
                errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireAnswers/GetAllQuestionnaireAnswerByRelationId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Questionnaire Answer By Relation Id");
                throw ex;
            }
        }

        /// <summary>
        /// Update Questionnaire Answer
        /// </summary>
        /// <param name="questionnaireAnswerModel"></param>
        /// <returns></returns>
        public bool UpdateQuestionnaireAnswerMultiple(IList<QuestionnaireAnswerModel> questionnaireAnswerModel)
        {
            // The one entity variable is reused across the loop. Each pass looks up the row for
            // one model, overwrites it and hands it to Update before it moves on to the next
            // model.
            QuestionnaireAnswer questionnaireAnswer;
            try
            {
                // A null list throws as soon as the loop starts, and the general catch logs and
                // rethrows that exception. An empty list makes no database call and returns true.
                foreach (var qam in questionnaireAnswerModel)
                {
                    // Rows are updated one at a time. If a later row fails, the earlier rows have
                    // already gone through Update.
                    questionnaireAnswer = dataContext.QuestionnaireAnswers.FirstOrDefault(questionsObj => questionsObj.QuestionnaireAnswersID == qam.QuestionnaireAnswersID);
                    // As in the single update, an id with no stored row leaves the variable null
                    // and this line throws. The general catch logs and rethrows that failure after
                    // the earlier models in the list have already been handled.
                    questionnaireAnswer.QuestionnaireAnswersID = qam.QuestionnaireAnswersID;
                    questionnaireAnswer.QuestionaryID = qam.QuestionaryID;
                    questionnaireAnswer.RelationID = qam.RelationID;

                    questionnaireAnswer.CreatedUser = qam.CreatedUser;
                    // CreatedUser and CreatedAt are copied from each model, so each model has to
                    // carry the row's original values for them to survive the update.
                    questionnaireAnswer.CreatedAt = qam.CreatedAt;
                    questionnaireAnswer.UpdatedUser = qam.UpdatedUser;
                    questionnaireAnswer.UpdatedAt = DateTime.Now;
                    // StatusId is copied from each model, so one call can leave some rows as
                    // drafts and move others to submit.
                    questionnaireAnswer.StatusId = qam.StatusId;
                    Update(questionnaireAnswer);
                }
                // true is returned only after every model in the list has gone through Update.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Validation errors are formatted as in the other methods and logged under the
                // UpdateQuestionnaireAnswerMultiple key.
                var outputLines = string.Empty;
                foreach (var eve in dbEx.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireAnswers/UpdateQuestionnaireAnswerMultiple", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), outputLines);
                // Unlike the single update, a validation failure here is logged and then rethrown
                // instead of returning false.
                throw dbEx;
            }

            catch (Exception ex)
            {
                // Failures other than validation errors are logged under the same key before they
                // are rethrown.
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireAnswers/UpdateQuestionnaireAnswerMultiple", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Questionnaire Answer Multiple");
                throw ex;
            }
        }



        /// <summary>
        /// Add QuestionnaireAnswer Multiple
        /// </summary>
        /// <param name="QuestionnaireAnswerModel"></param>
        /// <returns></returns>
        public List<int> AddQuestionnaireAnswerMultiple(QuestionnaireAnswerModel questionnaireQuestionAnswerModel)
        {
            // The result holds one id per entry of RelationList, in list order, whether that entry
            // inserted a header or updated one. A caller can therefore line the ids up with the
            // relations it sent.
            List<int> questionnaireQuestionAnswerIds = new List<int>();
            QuestionnaireAnswer questionnaireQuestionAnswerCheck;
            QuestionnaireAnswer questionnaireQuestionAnswer;
            try
            {
                // A null RelationList returns an empty list. Each entry must be a numeric string,
                // otherwise Convert.ToInt32 throws. The general catch then logs it and rethrows.
                if (questionnaireQuestionAnswerModel.RelationList != null)
                {
                    foreach (string relationresult in questionnaireQuestionAnswerModel.RelationList)
                    {
                        // A null entry converts to 0 through Convert.ToInt32, so it is looked up
                        // and saved as relation 0 instead of failing. The branches below convert
                        // relationresult again, which gives the same number as relationid.
                        var relationid = Convert.ToInt32(relationresult);
                        // One header is kept per relation and questionary. A repeat draft save
                        // updates the first match instead of adding a row.
                        questionnaireQuestionAnswerCheck = dataContext.QuestionnaireAnswers.Where(c => c.RelationID == relationid && c.QuestionaryID == questionnaireQuestionAnswerModel.QuestionaryID
                            ).FirstOrDefault();
                        // No header exists yet for this relation and questionary, so a new draft
                        // is inserted with SaveCount 1.
                        if (questionnaireQuestionAnswerCheck == null)
                        {
                            questionnaireQuestionAnswer = new QuestionnaireAnswer();
                            // The model's single QuestionnaireAnswersID is copied onto the row for
                            // every relation in the list, and the check below uses it to choose
                            // how the timestamps are set.
                            questionnaireQuestionAnswer.QuestionnaireAnswersID = questionnaireQuestionAnswerModel.QuestionnaireAnswersID;
                            questionnaireQuestionAnswer.QuestionaryID = questionnaireQuestionAnswerModel.QuestionaryID;
                            questionnaireQuestionAnswer.RelationID = Convert.ToInt32(relationresult);
                            questionnaireQuestionAnswer.CreatedUser = questionnaireQuestionAnswerModel.CreatedUser;
                            questionnaireQuestionAnswer.CreatedAt = DateTime.Now;
                            questionnaireQuestionAnswer.StatusId = (int)CalvoVio.Model.Helper.HelperModel.StatuesTypes.StatusDraft;
                            questionnaireQuestionAnswer.SaveCount = 1;
                            
                                // A non-zero id from the model counts as an existing answer. Its
                                // CreatedAt is kept from the model and UpdatedAt is stamped. An id
                                // of 0 is a fresh row with no UpdatedAt.
                                if (questionnaireQuestionAnswer.QuestionnaireAnswersID == 0)
                                {
                                    questionnaireQuestionAnswer.CreatedAt = DateTime.Now;
                                    questionnaireQuestionAnswer.UpdatedAt = null;
                                }
                                else
                                {
                                    questionnaireQuestionAnswer.CreatedAt = questionnaireQuestionAnswerModel.CreatedAt;
                                    questionnaireQuestionAnswer.UpdatedAt = DateTime.Now;
                                }

                                // This replaces the CreatedUser copied from the model above with
                                // the session user.
                                questionnaireQuestionAnswer.CreatedUser = SessionHelper.UserID;
                            // The id added to the result is read from the entity after AddNew has
                            // run.
                            AddNew(questionnaireQuestionAnswer);
                            questionnaireQuestionAnswerIds.Add(questionnaireQuestionAnswer.QuestionnaireAnswersID);
                        }
                        else
                        {
                            // A header already exists, so it is reused and set back to draft, even
                            // when an earlier final save had submitted it.
                            questionnaireQuestionAnswerCheck.QuestionaryID = questionnaireQuestionAnswerModel.QuestionaryID;
                            questionnaireQuestionAnswerCheck.RelationID = Convert.ToInt32(relationresult);
                            // On this path CreatedUser is taken from the model, while the insert
                            // path writes the session user.
                            questionnaireQuestionAnswerCheck.CreatedUser = questionnaireQuestionAnswerModel.CreatedUser;
                            questionnaireQuestionAnswerCheck.StatusId = (int)CalvoVio.Model.Helper.HelperModel.StatuesTypes.StatusDraft;
                            // SaveCount counts the draft saves, for example 2 becomes 3.
                            questionnaireQuestionAnswerCheck.SaveCount = (questionnaireQuestionAnswerCheck.SaveCount) + 1;
                            
                                // The matched row comes from the database, so its id is its stored
                                // key. This branch takes the else path for any persisted row and
                                // overwrites CreatedAt with the model's value.
                                if (questionnaireQuestionAnswerCheck.QuestionnaireAnswersID == 0)
                                {
                                    questionnaireQuestionAnswerCheck.CreatedAt = DateTime.Now;
                                    questionnaireQuestionAnswerCheck.UpdatedAt = null;
                                }
                                else
                                {
                                    questionnaireQuestionAnswerCheck.CreatedAt = questionnaireQuestionAnswerModel.CreatedAt;
                                    questionnaireQuestionAnswerCheck.UpdatedAt = DateTime.Now;
                                }

                                // UpdatedUser is written only on this path, so a newly inserted
                                // draft carries no UpdatedUser.
                                questionnaireQuestionAnswerCheck.UpdatedUser = questionnaireQuestionAnswerModel.UpdatedUser;
                            Update(questionnaireQuestionAnswerCheck);
                            // An updated row contributes its stored id, so repeated draft saves of
                            // the same relation and questionary return the same id each time.
                            questionnaireQuestionAnswerIds.Add(questionnaireQuestionAnswerCheck.QuestionnaireAnswersID);                           
                        }

                    }
                }
                // A null or empty RelationList returns an empty list, and nothing is saved.
                return questionnaireQuestionAnswerIds;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var outputLines = string.Empty;
                foreach (var eve in dbEx.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines += Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                          ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var errorLogHandling = new ErrorLogHandling();
                // Validation failures are logged under the
                // QuestionnaireQuestionAnswers/AddQuestionnaireQuestionAnswerMultiple key, while
                // other failures use QuestionnaireAnswers/AddQuestionnaireAnswerMultiple below.
                // Search for both keys when tracing this method.
                errorLogHandling.SaveError("", "System", "QuestionnaireQuestionAnswers/AddQuestionnaireQuestionAnswerMultiple", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), outputLines);

                // A validation failure is logged and the partial id list is returned. No exception
                // reaches the caller.
                return questionnaireQuestionAnswerIds;
            }

            catch (Exception ex)
            {
                // throw; rethrows the caught exception with its stack trace intact after the log
                // entry has been written.
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireAnswers/AddQuestionnaireAnswerMultiple", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add Questionnaire Answer Multiple");
                throw;
            }
        }

        /// <summary>
        /// FinalAddQuestionnaireAnswer Multiple
        /// </summary>
        /// <param name="QuestionnaireAnswerModel"></param>
        /// <returns></returns>
        public List<int> FinalAddQuestionnaireAnswerMultiple(QuestionnaireAnswerModel questionnaireQuestionAnswerModel)
        {
            // This is the submit counterpart of AddQuestionnaireAnswerMultiple. It takes the same
            // model with a RelationList but adds one submitted header per entry instead of reusing
            // an existing draft, so a relation that already has a draft ends up with both the
            // draft and the new submitted row.
            List<int> questionnaireQuestionAnswerIds = new List<int>();
            int relationid;
            QuestionnaireAnswer questionnaireQuestionAnswer;
            try
            {
                if (questionnaireQuestionAnswerModel.RelationList != null)
                {
                    // Every relation always gets a new submitted row. There is no lookup, so a
                    // repeat submit adds another row for the same relation and questionary.
                    foreach (string relationresult in questionnaireQuestionAnswerModel.RelationList)
                    {
                        relationid = Convert.ToInt32(relationresult);
                        questionnaireQuestionAnswer = new QuestionnaireAnswer();
                        // Every new row gets the same QuestionnaireAnswersID from the model, as in
                        // the draft method.
                        questionnaireQuestionAnswer.QuestionnaireAnswersID = questionnaireQuestionAnswerModel.QuestionnaireAnswersID;
                        questionnaireQuestionAnswer.QuestionaryID = questionnaireQuestionAnswerModel.QuestionaryID;
                        questionnaireQuestionAnswer.RelationID = Convert.ToInt32(relationresult);
                        questionnaireQuestionAnswer.CreatedUser = questionnaireQuestionAnswerModel.CreatedUser;
                        // No UpdatedAt or UpdatedUser is written, and CreatedAt below is the
                        // current local time, since each row here is a fresh insert.
                        questionnaireQuestionAnswer.StatusId = (int)CalvoVio.Model.Helper.HelperModel.StatuesTypes.StatusSubmit;
                        questionnaireQuestionAnswer.SaveCount = 1;
                        questionnaireQuestionAnswer.CreatedAt = DateTime.Now;
                        AddNew(questionnaireQuestionAnswer);
                        // The id is read from the entity after AddNew, so the result lists the new
                        // rows in RelationList order.
                        questionnaireQuestionAnswerIds.Add(questionnaireQuestionAnswer.QuestionnaireAnswersID);

                    }
                }
                // A null or empty RelationList returns an empty list.
                return questionnaireQuestionAnswerIds;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var outputLines = string.Empty;
                foreach (var eve in dbEx.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var errorLogHandling = new ErrorLogHandling();
                // Both catch blocks log under the same keys as AddQuestionnaireAnswerMultiple, so
                // the draft and final list saves share log keys.
                errorLogHandling.SaveError("", "System", "QuestionnaireQuestionAnswers/AddQuestionnaireQuestionAnswerMultiple", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), outputLines);
                // The ids of rows added before the failing entry are returned. A caller that
                // compares the count with RelationList can tell from this that the save stopped
                // early.
                return questionnaireQuestionAnswerIds;
            }
            catch (Exception ex)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireAnswers/AddQuestionnaireAnswerMultiple", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add Questionnaire Answer Multiple");
                throw;
            }
        }

        /// <summary>
        /// Get All Questionnaire Result
        /// </summary>
        /// <param name="Stdate"></param>
        /// <param name="Etdate"></param>
        /// <returns></returns>
        public IList<QuestionnaireResultModel> GetAllQuestionnaireResult(DateTime? Stdate, DateTime? Etdate)
        {
            // Stdate and Etdate are passed to dbo.GetAllQuestionnaireResultList by position as @p0
            // and @p1, with the start first and the end second, and either of them may be null.
            List<QuestionnaireResultModel> questionnairesresult = null;
            ErrorLogHandling errorLogHandling = null;
            try
            {

                // DateTime.MinValue is treated the same as no value. The stored procedure then
                // gets null for that bound instead of year 1.
                if (Stdate == DateTime.MinValue) { Stdate = null; }
                if (Etdate == DateTime.MinValue) { Etdate = null; }
                // FOR Modified Result LIST USE BELOW STORED PROCEDURE 
                var questionnaires = dataContext.QuestionnaireResultWithOtherDatas.SqlQuery("dbo.GetAllQuestionnaireResultList @p0,@p1", Stdate, Etdate);
                // The procedure returns every relation type. Only rows with RelationTypeID 3 are
                // kept, and this filter runs in memory after the query has been enumerated.
                questionnairesresult = questionnaires.Where(r => r.RelationTypeID == 3).Select(r => new QuestionnaireResultModel
                {
                    QuestionaryID = r.QuestionaryID,
                    QuestionnaireAnswersID = r.QuestionnaireAnswersID,
                    RelationID = r.RelationID,
                    RelationName = r.RelationName,
                    SaveCount = r.SaveCount,
                    StatusId = r.StatusId,

                    UpdatedAt = r.UpdatedAt,
                    UpdatedUser = r.UpdatedUser,
                    CreatedAt = r.CreatedAt,
                    CreatedUser = r.CreatedUser,
                    Title = r.Title,
                    DisplayName = r.DisplayName,
                    RelationTypeID = r.RelationTypeID


                }).ToList();

                // If the procedure returns nothing, or no row has RelationTypeID 3, the result is
                // an empty list. ToList runs both the procedure and the filter before the method
                // returns.
                return questionnairesresult;
            }
            catch (Exception ex)
            {
                // Failures of the procedure call or of the mapping are logged under the
                // GetAllQuestionnaireResult key and rethrown.
                errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireAnswers/GetAllQuestionnaireResult", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Questionnaire Result");
                throw ex;
            }

        }

        /// <summary>
        /// Final Update Questionnaire Answer Multiple
        /// </summary>
        /// <param name="questionnaireQuestionAnswerModel"></param>
        /// <returns></returns>
        public List<int> FinalUpdateQuestionnaireAnswerMultiple(QuestionnaireAnswerModel questionnaireQuestionAnswerModel)
        {
            // This saves one submitted header for the model's RelationID and returns a list
            // holding its id. The id is added only after AddNew or Update, so if validation fails
            // the returned list is empty.
            List<int> questionnaireQuestionAnswerIds = new List<int>();
            int relationid;
            QuestionnaireAnswer questionnaireQuestionAnswerCheck;
            QuestionnaireAnswer questionnaireQuestionAnswer;
            try
            {

                // Only the model's single RelationID is used here. RelationList is ignored.
                relationid = Convert.ToInt32(questionnaireQuestionAnswerModel.RelationID);
                    // The match also requires the answers id, so a model with id 0 matches only a
                    // stored row whose id is 0.
                    questionnaireQuestionAnswerCheck = dataContext.QuestionnaireAnswers.Where(c => c.RelationID == relationid && c.QuestionnaireAnswersID == questionnaireQuestionAnswerModel.QuestionnaireAnswersID
                        && c.QuestionaryID == questionnaireQuestionAnswerModel.QuestionaryID
                        ).FirstOrDefault();
                    // No header matches this relation, id and questionary, so a submitted one is
                    // inserted with SaveCount 1. With a model id of 0 it gets the current time and
                    // no UpdatedAt. With any other id it keeps the model's CreatedAt, and
                    // UpdatedAt is stamped.
                    if (questionnaireQuestionAnswerCheck == null)
                    {
                        questionnaireQuestionAnswer = new QuestionnaireAnswer();
                        questionnaireQuestionAnswer.QuestionnaireAnswersID = questionnaireQuestionAnswerModel.QuestionnaireAnswersID;
                        questionnaireQuestionAnswer.QuestionaryID = questionnaireQuestionAnswerModel.QuestionaryID;
                        questionnaireQuestionAnswer.RelationID = relationid;
                        questionnaireQuestionAnswer.CreatedUser = questionnaireQuestionAnswerModel.CreatedUser;
                        questionnaireQuestionAnswer.StatusId = (int)CalvoVio.Model.Helper.HelperModel.StatuesTypes.StatusSubmit;
                        questionnaireQuestionAnswer.SaveCount = 1;
                        if (questionnaireQuestionAnswer.QuestionnaireAnswersID == 0)
                        {
                            questionnaireQuestionAnswer.CreatedAt = DateTime.Now;
                            questionnaireQuestionAnswer.UpdatedAt = null;
                        }
                        else
                        {
                            questionnaireQuestionAnswer.CreatedAt = questionnaireQuestionAnswerModel.CreatedAt;
                            questionnaireQuestionAnswer.UpdatedAt = DateTime.Now;
                        }
                        // Unlike the list-based adds, the inserted row here also takes UpdatedUser
                        // from the model.
                        questionnaireQuestionAnswer.UpdatedUser = questionnaireQuestionAnswerModel.UpdatedUser;
                        AddNew(questionnaireQuestionAnswer);
                        questionnaireQuestionAnswerIds.Add(questionnaireQuestionAnswer.QuestionnaireAnswersID);

                    }
                    else
                    {
                        // A match moves the row to submit whatever its earlier status and adds one
                        // to SaveCount, for example 1 becomes 2.
                        questionnaireQuestionAnswerCheck.QuestionaryID = questionnaireQuestionAnswerModel.QuestionaryID;
                        questionnaireQuestionAnswerCheck.RelationID = relationid;
                        questionnaireQuestionAnswerCheck.CreatedUser = questionnaireQuestionAnswerModel.CreatedUser;
                        questionnaireQuestionAnswerCheck.StatusId = (int)CalvoVio.Model.Helper.HelperModel.StatuesTypes.StatusSubmit;
                        questionnaireQuestionAnswerCheck.SaveCount = (questionnaireQuestionAnswerCheck.SaveCount) + 1;
                        // The lookup required the stored id to equal the model's id, so this check
                        // sees the model's id, just as the insert branch does.
                        if (questionnaireQuestionAnswerCheck.QuestionnaireAnswersID == 0)
                        {
                            questionnaireQuestionAnswerCheck.CreatedAt = DateTime.Now;
                            questionnaireQuestionAnswerCheck.UpdatedAt = null;
                        }
                        else
                        {
                            questionnaireQuestionAnswerCheck.CreatedAt = questionnaireQuestionAnswerModel.CreatedAt;
                            questionnaireQuestionAnswerCheck.UpdatedAt = DateTime.Now;
                        }
                        questionnaireQuestionAnswerCheck.UpdatedUser = questionnaireQuestionAnswerModel.UpdatedUser;
                        Update(questionnaireQuestionAnswerCheck);
                        // The id added here is the stored key, which equals the model's id because
                        // the lookup matched on it.
                        questionnaireQuestionAnswerIds.Add(questionnaireQuestionAnswerCheck.QuestionnaireAnswersID);
                    }

               
                return questionnaireQuestionAnswerIds;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var outputLines = string.Empty;
                foreach (var eve in dbEx.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var errorLogHandling = new ErrorLogHandling();
                // Both catch blocks in this method reuse the log keys of
                // AddQuestionnaireAnswerMultiple rather than this method's name.
                errorLogHandling.SaveError("", "System", "QuestionnaireQuestionAnswers/AddQuestionnaireQuestionAnswerMultiple", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), outputLines);
                return questionnaireQuestionAnswerIds;
            }
            catch (Exception ex)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireAnswers/AddQuestionnaireAnswerMultiple", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add Questionnaire Answer Multiple");
                throw;
            }
        }
        /// <summary>
        /// Delete Questionnaire Answer
        /// </summary>
        /// <param name="questionnaireAnswerId"></param>
        /// <returns></returns>
        public bool DeleteQuestionnaireAnswer(int questionnaireAnswerId)
        {
            ErrorLogHandling errorLogHandling;
            try
            {
                // A missing id is not an error. Nothing is deleted and true is still returned.
                QuestionnaireAnswer questionnaireanswer = GetBy(wf => wf.QuestionnaireAnswersID == questionnaireAnswerId);

                // GetBy is given the id predicate, and only a non-null result is passed to Delete.
                // A second delete of the same id therefore returns true without calling Delete.
                if (questionnaireanswer != null)
                {
                    Delete(questionnaireanswer);
                }

                return true;
            }
            catch (Exception ex)
            {
                // A failure in the lookup or the delete is logged and rethrown, so this method
                // either returns true or throws and never returns false.
                errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireAnswers/DeleteQuestionnaireAnswer", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Questionnaire Answer");
                throw ex;
            }
        }

        /// <summary>
        /// Add Questionnaire Answer For Quote
        /// </summary>
        /// <param name="questionnaireQuestionAnswerModel"></param>
        /// <returns></returns>
        public int AddQuestionnaireAnswerForQuote(QuestionnaireAnswerModel questionnaireQuestionAnswerModel)
        {
            // This is a draft save for one quote version. When the model itself is null, no
            // database work runs and the return line throws NullReferenceException, which the
            // general catch logs and turns into 0.
            QuestionnaireAnswer questionnaireAnswerCheck;
            QuestionnaireAnswer questionnaireAnswer;
            try
            {
                if (questionnaireQuestionAnswerModel != null)
                {
                    // Quote drafts are matched on quote version and questionary. RelationID is not
                    // set on these rows.
                    questionnaireAnswerCheck = dataContext.QuestionnaireAnswers.Where(c => c.QuoteVersion == questionnaireQuestionAnswerModel.QuoteVersion && c.QuestionaryID == questionnaireQuestionAnswerModel.QuestionaryID
                        ).FirstOrDefault();
                    if (questionnaireAnswerCheck == null)
                    {
                        questionnaireAnswer = new QuestionnaireAnswer();
                        // The model's id goes onto the new row, and it also decides the timestamp
                        // branch below.
                        questionnaireAnswer.QuestionnaireAnswersID = questionnaireQuestionAnswerModel.QuestionnaireAnswersID;
                        questionnaireAnswer.QuestionaryID = questionnaireQuestionAnswerModel.QuestionaryID;
                        questionnaireAnswer.QuoteVersion = questionnaireQuestionAnswerModel.QuoteVersion;
                        questionnaireAnswer.CreatedUser = questionnaireQuestionAnswerModel.CreatedUser;
                        questionnaireAnswer.CreatedAt = DateTime.Now;
                        questionnaireAnswer.StatusId = (int)CalvoVio.Model.Helper.HelperModel.StatuesTypes.StatusDraft;
                        questionnaireAnswer.SaveCount = 1;
                        // A model id of 0 gives the row the current time and no UpdatedAt. Any
                        // other id keeps the model's CreatedAt, and UpdatedAt is stamped.
                        if (questionnaireAnswer.QuestionnaireAnswersID == 0)
                        {
                            questionnaireAnswer.CreatedAt = DateTime.Now;
                            questionnaireAnswer.UpdatedAt = null;
                        }
                        else
                        {
                            questionnaireAnswer.CreatedAt = questionnaireQuestionAnswerModel.CreatedAt;
                            questionnaireAnswer.UpdatedAt = DateTime.Now;
                        }
                        // The session user replaces the model's CreatedUser on the inserted row.
                        questionnaireAnswer.CreatedUser = SessionHelper.UserID;
                        // Only QuoteVersion ties this row to a quote. QuoteID and IsQuote are
                        // written on neither path.
                        AddNew(questionnaireAnswer);

                    }
                    else
                    {

                        // A header already exists for this quote version and questionary, so it is
                        // set back to draft and SaveCount goes up by one, for example 4 becomes 5.
                        questionnaireAnswerCheck.QuestionaryID = questionnaireQuestionAnswerModel.QuestionaryID;
                        questionnaireAnswerCheck.QuoteVersion = questionnaireQuestionAnswerModel.QuoteVersion;
                        // On update the creator comes from the model, while the insert path writes
                        // the session user.
                        questionnaireAnswerCheck.CreatedUser = questionnaireQuestionAnswerModel.CreatedUser;
                        questionnaireAnswerCheck.StatusId = (int)CalvoVio.Model.Helper.HelperModel.StatuesTypes.StatusDraft;
                        questionnaireAnswerCheck.SaveCount = (questionnaireAnswerCheck.SaveCount) + 1;
                        if (questionnaireAnswerCheck.QuestionnaireAnswersID == 0)
                        {
                            questionnaireAnswerCheck.CreatedAt = DateTime.Now;
                            questionnaireAnswerCheck.UpdatedAt = null;
                        }
                        else
                        {
                            questionnaireAnswerCheck.CreatedAt = questionnaireQuestionAnswerModel.CreatedAt;
                            questionnaireAnswerCheck.UpdatedAt = DateTime.Now;
                        }
                        questionnaireAnswerCheck.UpdatedUser = questionnaireQuestionAnswerModel.UpdatedUser;
                        // The updated row keeps its stored id. The value returned below is that id
                        // only if the model sent that same id.
                        Update(questionnaireAnswerCheck);
                    }
                }
                // This returns the id that came in on the model, not the key of the row just
                // inserted. A validation failure or any other error returns 0.
                return questionnaireQuestionAnswerModel.QuestionnaireAnswersID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var outputLines = string.Empty;
                foreach (var eve in dbEx.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireQuestionAnswers/AddQuestionnaireAnswerForQuote", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), outputLines);
                // Both catch blocks return 0 after logging, so callers cannot tell a validation
                // failure from any other failure by the return value.
                return 0;
            }
            catch (Exception ex)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireAnswers/AddQuestionnaireAnswerForQuote", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add Questionnaire Answer For Quote");
                return 0;
            }
        }

        /// <summary>
        /// Final Add Questionnaire Answer Multiple For Quote
        /// </summary>
        /// <param name="questionnaireQuestionAnswerModel"></param>
        /// <returns></returns>
        public List<int> FinalAddQuestionnaireAnswerMultipleForQuote(IList<FillupQuestionsForSalesModel> questionnaireQuestionAnswerModel)

        {
            // This submits a list of sales entries in two passes. The first saves one header per
            // entry, inserting or updating it, and stores the header id in the entry's QuAId. The
            // second turns each entry's QuestionSet into per-question models that carry that
            // QuAId. The second pass reads QuAId, so it has to run after the first.
            List<int> questionnaireQuestionAnswerIds = new List<int>();
            QuestionnaireAnswer questionnaireQuestionAnswersCheck;
            int relationid;
            QuestionnaireAnswer questionnaireQuestionAnswers;
            List<QuestionnaireQuestionAnswerModel> questionnaireQuestionAnswerList;
            QuestionnaireQuestionAnswerModel questionnaireQuestionAnswer;
            try
            {
                // A null list skips both passes and returns an empty list.
                if (questionnaireQuestionAnswerModel != null)
                {

                    foreach (var qam in questionnaireQuestionAnswerModel)
                    {
                        // A row matches when it has the same questionary and quote and either the
                        // same quote version or IsQuote set. This means a quote-level row can be
                        // found and updated by a version save.
                        questionnaireQuestionAnswersCheck = dataContext.QuestionnaireAnswers.Where(c =>
                            (c.QuoteVersion == qam.QuoteVersion || c.IsQuote == true)
                            && c.QuestionaryID == qam.QuestionaryID && c.QuoteID == qam.QuoteID
                            ).FirstOrDefault();

                        if (questionnaireQuestionAnswersCheck == null)
                        {
                            // An entry with QuestionaryID 0 and no matching row gets no header, no
                            // id in the result and no new QuAId. The question pass still sends its
                            // questions with whatever QuAId the entry arrived with.
                            if (qam.QuestionaryID != 0)
                            {
                                // This takes the first non-null RelationID in the Relations table.
                                // It does not depend on qam, so every row saved here gets the same
                                // relation.
                                relationid = dataContext.Relations.Where(c => c.RelationID != null).Select(c => c.RelationID).FirstOrDefault();
                                questionnaireQuestionAnswers = new QuestionnaireAnswer();
                                questionnaireQuestionAnswers.QuestionaryID = qam.QuestionaryID;
                                if (!qam.IsQuote.HasValue)
                                {
                                    if (questionnaireQuestionAnswersCheck != null && qam.QuoteID == questionnaireQuestionAnswersCheck.QuoteID && qam.QuoteVersion == questionnaireQuestionAnswersCheck.QuoteVersion)

                                    {
                                        questionnaireQuestionAnswers.IsQuote = true;
                                    }
                                }
                                else
                                {
                                    if (qam.IsQuote == true)
                                    {
                                        // A quote-level row gets no QuoteVersion, and later
                                        // version saves still find it through the IsQuote part of
                                        // the lookup.
                                        questionnaireQuestionAnswers.IsQuote = true;
                                    }
                                    else
                                    {
                                        // A version-level row stores the entry's QuoteVersion with
                                        // the flag cleared, so a later save for that same version
                                        // finds it again.
                                        questionnaireQuestionAnswers.QuoteVersion = qam.QuoteVersion;
                                        questionnaireQuestionAnswers.IsQuote = false;
                                    }
                                }

                                questionnaireQuestionAnswers.StatusId = (int)CalvoVio.Model.Helper.HelperModel.StatuesTypes.StatusSubmit;
                                questionnaireQuestionAnswers.SaveCount = 1;
                                questionnaireQuestionAnswers.RelationID = relationid;
                                // On insert QuoteID comes from the entry, while the update branch
                                // keeps the stored QuoteID.
                                questionnaireQuestionAnswers.QuoteID = qam.QuoteID;
                                // QuestionnaireAnswersID is never assigned on this new entity, so
                                // it is 0 and the first branch always runs.
                                if (questionnaireQuestionAnswers.QuestionnaireAnswersID == 0)
                                {
                                    questionnaireQuestionAnswers.CreatedAt = DateTime.Now;
                                    questionnaireQuestionAnswers.UpdatedAt = null;
                                }
                                else
                                {
                                    questionnaireQuestionAnswers.CreatedAt = qam.CreatedAt;
                                    questionnaireQuestionAnswers.UpdatedAt = DateTime.Now;
                                }
                                questionnaireQuestionAnswers.UpdatedUser = qam.UpdatedUser;
                                // CreatedAt is set again after the branch above. A new row always
                                // gets the current time, whatever the branch chose.
                                questionnaireQuestionAnswers.CreatedAt = DateTime.Now;
                                // AddNew runs before QuAId is built, so QuAId holds whatever id
                                // the entity has once AddNew returns.
                                AddNew(questionnaireQuestionAnswers);
                                // QuAId holds the id followed by a comma, for example 42 becomes
                                // "42,". It is later passed on as QuestionnaireAnswersIDList for
                                // every question of this entry.
                                qam.QuAId = Convert.ToString(questionnaireQuestionAnswers.QuestionnaireAnswersID) + ",";
                                questionnaireQuestionAnswerIds.Add(questionnaireQuestionAnswers.QuestionnaireAnswersID);
                            }
                        }
                        else
                        {

                            // A row matched, so it is updated in place and moved to submit
                            // whatever its earlier status. Its RelationID is replaced with the
                            // relation picked from the Relations table.
                            relationid = dataContext.Relations.Where(c => c.RelationID != null).Select(c => c.RelationID).FirstOrDefault();
                            questionnaireQuestionAnswersCheck.QuestionaryID = qam.QuestionaryID;
                            // With no IsQuote from the caller, the flag is set only when quote and
                            // version both equal the stored row's values. Otherwise the stored
                            // flag is left as it is. With true the row becomes quote-level. With
                            // false the version is stored and the flag is cleared.
                            if (!qam.IsQuote.HasValue)
                            {
                                if (qam.QuoteID == questionnaireQuestionAnswersCheck.QuoteID && qam.QuoteVersion == questionnaireQuestionAnswersCheck.QuoteVersion)
                                {
                                    questionnaireQuestionAnswersCheck.IsQuote = true;
                                }
                            }
                            else
                            {
                                if (qam.IsQuote == true)
                                {
                                    questionnaireQuestionAnswersCheck.IsQuote = true;
                                }
                                else
                                {
                                    questionnaireQuestionAnswersCheck.QuoteVersion = qam.QuoteVersion;
                                    questionnaireQuestionAnswersCheck.IsQuote = false;
                                }
                            }
                            // On an updated row the creator comes from the entry, not from the
                            // session user.
                            questionnaireQuestionAnswersCheck.CreatedUser = qam.CreatedUser;
                            questionnaireQuestionAnswersCheck.StatusId = (int)CalvoVio.Model.Helper.HelperModel.StatuesTypes.StatusSubmit;
                            questionnaireQuestionAnswersCheck.RelationID = relationid;
                            // This assigns the stored QuoteID to itself, so an update here never
                            // moves a row to another quote.
                            questionnaireQuestionAnswersCheck.QuoteID = questionnaireQuestionAnswersCheck.QuoteID;
                            // SaveCount goes up by one for each submit of the row, for example 2
                            // becomes 3.
                            questionnaireQuestionAnswersCheck.SaveCount = (questionnaireQuestionAnswersCheck.SaveCount) + 1;
                            // A matched row comes from the database with its stored key. For any
                            // row stored with a non-zero id, this check takes the else path, which
                            // copies CreatedAt from the entry and stamps UpdatedAt.
                            if (questionnaireQuestionAnswersCheck.QuestionnaireAnswersID == 0)
                            {
                                questionnaireQuestionAnswersCheck.CreatedAt = DateTime.Now;
                                questionnaireQuestionAnswersCheck.UpdatedAt = null;
                            }
                            else
                            {
                                questionnaireQuestionAnswersCheck.CreatedAt = qam.CreatedAt;
                                questionnaireQuestionAnswersCheck.UpdatedAt = DateTime.Now;
                            }
                            questionnaireQuestionAnswersCheck.UpdatedUser = qam.UpdatedUser;
                            Update(questionnaireQuestionAnswersCheck);
                            // QuAId gets the stored id, so the questions of this entry are sent
                            // with the existing header's id rather than a new one.
                            qam.QuAId = Convert.ToString(questionnaireQuestionAnswersCheck.QuestionnaireAnswersID) + ",";
                            questionnaireQuestionAnswerIds.Add(questionnaireQuestionAnswersCheck.QuestionnaireAnswersID);
                        }
                    }
                    // This joins the ids with commas and trims the last one. For example, ids 5
                    // and 7 give "5,7".
                    var IDstring = string.Empty;
                    foreach (var item in questionnaireQuestionAnswerIds)
                    {
                        IDstring += Convert.ToString(item) + ",";
                    }
                    IDstring = IDstring.TrimEnd(',');

                    //inserting questions.

                    foreach (var qam in questionnaireQuestionAnswerModel)
                    {
                        // A new list is started for each entry, so only that entry's questions are
                        // sent together in one call.
                        questionnaireQuestionAnswerList = new List<QuestionnaireQuestionAnswerModel>();
                        // A null QuestionSet throws here, and the general catch logs and rethrows
                        // it after the first pass has already passed every header to AddNew or
                        // Update.
                        foreach (var m in qam.QuestionSet)
                        {
                            questionnaireQuestionAnswer = new QuestionnaireQuestionAnswerModel();

                            // Every question of the entry gets the same
                            // QuestionnaireAnswersIDList, the header id followed by a comma.
                            questionnaireQuestionAnswer.QuestionnaireAnswersIDList = qam.QuAId;
                            // These two ids are copied from the entry as the caller sent them, not
                            // from the header saved in the first pass.
                            questionnaireQuestionAnswer.QuestionnaireAnswersID = qam.QuestionnaireAnswersID;
                            questionnaireQuestionAnswer.QuestionnaireQuestionsAnswersID = qam.QuestionnaireQuestionsAnswersID;
                            questionnaireQuestionAnswer.QuestionID = m.QuestionID;
                            // The form value filled in for this question becomes its answer data.
                            questionnaireQuestionAnswer.QuestionnaireQuestionAnswerData = m.FormFilledValue;
                            // Each question's creator is the session user and its CreatedAt is the
                            // current local time, whatever the entry carries.
                            questionnaireQuestionAnswer.CreatedUser = SessionHelper.UserID;
                            questionnaireQuestionAnswer.CreatedAt = DateTime.Now;
                            questionnaireQuestionAnswerList.Add(questionnaireQuestionAnswer);
                        }

                        // A new repository is created for each entry, and each call gets only that
                        // entry's questions.
                        QuestionnaireQuestionAnswersRepository questionnaireQuestionAnswersRepository = new QuestionnaireQuestionAnswersRepository();
                        // Per-question storage for this method goes through
                        // AddQuestionnaireQuestionAnswerForQuote. The quote, lead and assignment
                        // variants call AddQuoteQuestionnaireQuestionAnswer instead.
                        questionnaireQuestionAnswersRepository.AddQuestionnaireQuestionAnswerForQuote(questionnaireQuestionAnswerList);

                    }
                }
                // The ids are in entry order and leave out the entries with QuestionaryID 0 that
                // had no matching row.
                return questionnaireQuestionAnswerIds;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var outputLines = string.Empty;
                foreach (var eve in dbEx.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireQuestionAnswers/FinalAddQuestionnaireAnswerMultipleForQuote", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), outputLines);
                // A validation failure returns the header ids collected up to that point instead
                // of throwing.
                return questionnaireQuestionAnswerIds;

            }
            catch (Exception ex)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireAnswers/FinalAddQuestionnaireAnswerMultipleForQuote", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Final Add Questionnaire Answer Multiple For Quote");
                // Other failures, including a null QuestionSet, are logged and rethrown with their
                // stack trace intact.
                throw;
            }
        }

        /// <summary>
        /// Final Add Quote Questionnaire Answer Multiple
        /// </summary>
        /// <param name="questionnaireQuestionAnswerModel"></param>
        /// <returns></returns>
        public List<int> FinalAddQuoteQuestionnaireAnswerMultiple(IList<FillupQuestionsForSalesModel> questionnaireQuestionAnswerModel)
        {
            // This is the quote-level counterpart of FinalAddQuestionnaireAnswerMultipleForQuote
            // with the same two passes. The differences are that every header it saves is set to
            // IsQuote true and the entry's QuoteVersion is never written.
            List<int> questionnaireQuestionAnswerIds = new List<int>();
            QuestionnaireAnswer questionnaireQuestionAnswersCheck;
            int relationid;
            QuestionnaireAnswer questionnaireQuestionAnswers;
            List<QuestionnaireQuestionAnswerModel> questionnaireQuestionAnswerList;
            QuestionnaireQuestionAnswerModel questionnaireQuestionAnswer;
            try
            {
                // A null list returns an empty list, and nothing is saved.
                if (questionnaireQuestionAnswerModel != null)
                {
                    foreach (var qam in questionnaireQuestionAnswerModel)
                    {
                        // A quote-level row is matched on quote and questionary only, whatever its
                        // version. Both insert and update force IsQuote to true.
                        questionnaireQuestionAnswersCheck = dataContext.QuestionnaireAnswers.Where(c =>
                            c.QuoteID == qam.QuoteID
                            && c.QuestionaryID == qam.QuestionaryID
                            ).FirstOrDefault();

                        if (questionnaireQuestionAnswersCheck == null)
                        {
                            // Entries with QuestionaryID 0 and no matching row are skipped. No
                            // header is saved and no id is added for them.
                            if (qam.QuestionaryID != 0)
                            {
                                relationid = dataContext.Relations.Where(c => c.RelationID != null).Select(c => c.RelationID).FirstOrDefault();
                                questionnaireQuestionAnswers = new QuestionnaireAnswer();
                                // New quote-level rows are marked IsQuote true and carry no
                                // QuoteVersion.
                                questionnaireQuestionAnswers.IsQuote = true;
                                questionnaireQuestionAnswers.QuestionaryID = qam.QuestionaryID;
                                questionnaireQuestionAnswers.QuoteID = qam.QuoteID;
                                questionnaireQuestionAnswers.StatusId = (int)CalvoVio.Model.Helper.HelperModel.StatuesTypes.StatusSubmit;
                                questionnaireQuestionAnswers.SaveCount = 1;
                                // The relation is the one picked from the Relations table, not one
                                // from the entry, as in the other sales submits.
                                questionnaireQuestionAnswers.RelationID = relationid;
                                if (questionnaireQuestionAnswers.QuestionnaireAnswersID == 0)
                                {
                                    questionnaireQuestionAnswers.CreatedAt = DateTime.Now;
                                    questionnaireQuestionAnswers.UpdatedAt = null;
                                }
                                else
                                {
                                    questionnaireQuestionAnswers.CreatedAt = qam.CreatedAt;
                                    questionnaireQuestionAnswers.UpdatedAt = DateTime.Now;
                                }
                                questionnaireQuestionAnswers.UpdatedUser = qam.UpdatedUser;
                                questionnaireQuestionAnswers.CreatedAt = DateTime.Now;
                                AddNew(questionnaireQuestionAnswers);
                                qam.QuAId = Convert.ToString(questionnaireQuestionAnswers.QuestionnaireAnswersID) + ",";
                                questionnaireQuestionAnswerIds.Add(questionnaireQuestionAnswers.QuestionnaireAnswersID);
                            }
                        }
                        else
                        {
                            // A row for this quote and questionary exists, and it may be one saved
                            // for a specific version. It becomes quote-level, while its stored
                            // QuoteVersion is left as it was.
                            relationid = dataContext.Relations.Where(c => c.RelationID != null).Select(c => c.RelationID).FirstOrDefault();
                            questionnaireQuestionAnswersCheck.IsQuote = true;
                            questionnaireQuestionAnswersCheck.QuestionaryID = qam.QuestionaryID;
                            // QuoteID is written back from the entry. It equals the stored value
                            // because the lookup matched on it.
                            questionnaireQuestionAnswersCheck.QuoteID = qam.QuoteID;
                            // On update the creator comes from the entry.
                            questionnaireQuestionAnswersCheck.CreatedUser = qam.CreatedUser;
                            questionnaireQuestionAnswersCheck.StatusId = (int)CalvoVio.Model.Helper.HelperModel.StatuesTypes.StatusSubmit;
                            questionnaireQuestionAnswersCheck.RelationID = relationid;
                            // SaveCount goes up by one per submit, for example 1 becomes 2.
                            questionnaireQuestionAnswersCheck.SaveCount = (questionnaireQuestionAnswersCheck.SaveCount) + 1;
                            if (questionnaireQuestionAnswersCheck.QuestionnaireAnswersID == 0)
                            {
                                questionnaireQuestionAnswersCheck.CreatedAt = DateTime.Now;
                                questionnaireQuestionAnswersCheck.UpdatedAt = null;
                            }
                            else
                            {
                                questionnaireQuestionAnswersCheck.CreatedAt = qam.CreatedAt;
                                questionnaireQuestionAnswersCheck.UpdatedAt = DateTime.Now;
                            }
                            questionnaireQuestionAnswersCheck.UpdatedUser = qam.UpdatedUser;
                            Update(questionnaireQuestionAnswersCheck);
                            // QuAId takes the stored id, so this entry's questions are sent with
                            // the existing header's id.
                            qam.QuAId = Convert.ToString(questionnaireQuestionAnswersCheck.QuestionnaireAnswersID) + ",";
                            questionnaireQuestionAnswerIds.Add(questionnaireQuestionAnswersCheck.QuestionnaireAnswersID);
                        }

                    }
                    var IDstring = string.Empty;
                    foreach (var item in questionnaireQuestionAnswerIds)
                    {
                        IDstring += Convert.ToString(item) + ",";
                    }
                    // The guard only matters for an empty list. TrimEnd on an empty string returns
                    // it unchanged.
                    if (!string.IsNullOrEmpty(IDstring))
                    {
                        IDstring = IDstring.TrimEnd(',');
                    }
                    //inserting questions.

                    foreach (var qam in questionnaireQuestionAnswerModel)
                    {
                        questionnaireQuestionAnswerList = new List<QuestionnaireQuestionAnswerModel>();
                        // A null QuestionSet throws here, and the general catch logs and rethrows
                        // it after every header has already gone through AddNew or Update in the
                        // first pass.
                        foreach (var m in qam.QuestionSet)
                        {
                            questionnaireQuestionAnswer = new QuestionnaireQuestionAnswerModel();

                            // Each question carries the header id plus a comma as its
                            // QuestionnaireAnswersIDList, together with the entry's own
                            // QuestionnaireAnswersID and QuestionnaireQuestionsAnswersID.
                            questionnaireQuestionAnswer.QuestionnaireAnswersIDList = qam.QuAId;
                            questionnaireQuestionAnswer.QuestionnaireAnswersID = qam.QuestionnaireAnswersID;
                            questionnaireQuestionAnswer.QuestionnaireQuestionsAnswersID = qam.QuestionnaireQuestionsAnswersID;
                            questionnaireQuestionAnswer.QuestionID = m.QuestionID;
                            questionnaireQuestionAnswer.QuestionnaireQuestionAnswerData = m.FormFilledValue;
                            questionnaireQuestionAnswer.CreatedUser = SessionHelper.UserID;
                            questionnaireQuestionAnswer.CreatedAt = DateTime.Now;
                            questionnaireQuestionAnswerList.Add(questionnaireQuestionAnswer);
                        }

                        QuestionnaireQuestionAnswersRepository questionnaireQuestionAnswersRepository = new QuestionnaireQuestionAnswersRepository();

                        questionnaireQuestionAnswersRepository.AddQuoteQuestionnaireQuestionAnswer(questionnaireQuestionAnswerList);


                    }
                }
                // The ids are in entry order and leave out entries with QuestionaryID 0 that had
                // no matching row.
                return questionnaireQuestionAnswerIds;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var outputLines = string.Empty;
                foreach (var eve in dbEx.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var errorLogHandling = new ErrorLogHandling();
                // Validation failures are logged under this method's name and return the ids
                // gathered so far, while other failures are logged and rethrown.
                errorLogHandling.SaveError("", "System", "QuestionnaireQuestionAnswers/FinalAddQuoteQuestionnaireAnswerMultiple", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), outputLines);
                return questionnaireQuestionAnswerIds;

            }
            catch (Exception ex)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireAnswers/FinalAddQuoteQuestionnaireAnswerMultiple", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Final Add Quote Questionnaire Answer Multiple");
                throw;
            }
        }

        /// <summary>
        /// Final Add Lead Questionnaire Answer Multiplee
        /// </summary>
        /// <param name="questionnaireQuestionAnswerModel"></param>
        /// <returns></returns>
        public List<int> FinalAddLeadQuestionnaireAnswerMultiple(IList<FillupQuestionsForSalesModel> questionnaireQuestionAnswerModel)
        {
            // This is the lead version of the two-pass submit. Headers are keyed on LeadID and
            // questionary, no quote fields are written, and each entry's questions are sent with
            // its QuAId.
            List<int> questionnaireQuestionAnswerIds = new List<int>();
            QuestionnaireAnswer questionnaireQuestionAnswersCheck;
            int relationid;
            QuestionnaireAnswer questionnaireQuestionAnswers;
            List<QuestionnaireQuestionAnswerModel> questionnaireQuestionAnswerList;
            QuestionnaireQuestionAnswerModel questionnaireQuestionAnswer;
            try
            {
                // A null list returns an empty list, and nothing is saved.
                if (questionnaireQuestionAnswerModel != null)
                {
                    foreach (var qam in questionnaireQuestionAnswerModel)
                    {
                        // One header is kept per lead and questionary. A repeat submit updates
                        // that row and increases SaveCount.
                        questionnaireQuestionAnswersCheck = dataContext.QuestionnaireAnswers.Where(c =>
                            c.LeadID == qam.LeadID
                            && c.QuestionaryID == qam.QuestionaryID
                            ).FirstOrDefault();

                        // Unlike the quote variants, this has no QuestionaryID check, so an entry
                        // with 0 still inserts a header.
                        if (questionnaireQuestionAnswersCheck == null)
                        {
                            // The relation for a new lead header is the one picked from the
                            // Relations table, not one from the entry.
                            relationid = dataContext.Relations.Where(c => c.RelationID != null).Select(c => c.RelationID).FirstOrDefault();
                            questionnaireQuestionAnswers = new QuestionnaireAnswer();
                            questionnaireQuestionAnswers.QuestionaryID = qam.QuestionaryID;
                            questionnaireQuestionAnswers.LeadID = qam.LeadID;
                            questionnaireQuestionAnswers.StatusId = (int)CalvoVio.Model.Helper.HelperModel.StatuesTypes.StatusSubmit;
                            questionnaireQuestionAnswers.SaveCount = 1;
                            questionnaireQuestionAnswers.RelationID = relationid;
                            if (questionnaireQuestionAnswers.QuestionnaireAnswersID == 0)
                            {
                                questionnaireQuestionAnswers.CreatedAt = DateTime.Now;
                                questionnaireQuestionAnswers.UpdatedAt = null;
                            }
                            else
                            {
                                questionnaireQuestionAnswers.CreatedAt = qam.CreatedAt;
                                questionnaireQuestionAnswers.UpdatedAt = DateTime.Now;
                            }
                            // UpdatedUser is copied from the entry even though this row is a fresh
                            // insert.
                            questionnaireQuestionAnswers.UpdatedUser = qam.UpdatedUser;
                            questionnaireQuestionAnswers.CreatedAt = DateTime.Now;
                            AddNew(questionnaireQuestionAnswers);
                            // QuAId is the new id followed by a comma, for example 8 becomes "8,".
                            qam.QuAId = Convert.ToString(questionnaireQuestionAnswers.QuestionnaireAnswersID) + ",";
                            questionnaireQuestionAnswerIds.Add(questionnaireQuestionAnswers.QuestionnaireAnswersID);
                        }
                        else
                        {

                            // A row matched, so it is updated in place, moved to submit whatever
                            // its earlier status, and given the relation picked from the Relations
                            // table.
                            relationid = dataContext.Relations.Where(c => c.RelationID != null).Select(c => c.RelationID).FirstOrDefault();
                            questionnaireQuestionAnswersCheck.QuestionaryID = qam.QuestionaryID;
                            // LeadID and QuestionaryID are written back with the values the lookup
                            // matched on, so they stay the same.
                            questionnaireQuestionAnswersCheck.LeadID = qam.LeadID;
                            questionnaireQuestionAnswersCheck.CreatedUser = qam.CreatedUser;
                            questionnaireQuestionAnswersCheck.StatusId = (int)CalvoVio.Model.Helper.HelperModel.StatuesTypes.StatusSubmit;
                            questionnaireQuestionAnswersCheck.RelationID = relationid;
                            // SaveCount goes up by one per submit, for example 5 becomes 6.
                            questionnaireQuestionAnswersCheck.SaveCount = (questionnaireQuestionAnswersCheck.SaveCount) + 1;
                            // For any row stored with a non-zero id, this check takes the else
                            // path, which copies CreatedAt from the entry and stamps UpdatedAt.
                            if (questionnaireQuestionAnswersCheck.QuestionnaireAnswersID == 0)
                            {
                                questionnaireQuestionAnswersCheck.CreatedAt = DateTime.Now;
                                questionnaireQuestionAnswersCheck.UpdatedAt = null;
                            }
                            else
                            {
                                questionnaireQuestionAnswersCheck.CreatedAt = qam.CreatedAt;
                                questionnaireQuestionAnswersCheck.UpdatedAt = DateTime.Now;
                            }
                            questionnaireQuestionAnswersCheck.UpdatedUser = qam.UpdatedUser;
                            Update(questionnaireQuestionAnswersCheck);
                            // QuAId takes the stored id, so the questions go out with the existing
                            // header's id.
                            qam.QuAId = Convert.ToString(questionnaireQuestionAnswersCheck.QuestionnaireAnswersID) + ",";
                            questionnaireQuestionAnswerIds.Add(questionnaireQuestionAnswersCheck.QuestionnaireAnswersID);
                        }

                    }
                    var IDstring = string.Empty;
                    foreach (var item in questionnaireQuestionAnswerIds)
                    {
                        IDstring += Convert.ToString(item) + ",";
                    }
                    IDstring = IDstring.TrimEnd(',');

                    //inserting questions.

                    foreach (var qam in questionnaireQuestionAnswerModel)
                    {
                        questionnaireQuestionAnswerList = new List<QuestionnaireQuestionAnswerModel>();
                        // A null QuestionSet throws here and is logged and rethrown by the general
                        // catch, after the first pass has handled every header.
                        foreach (var m in qam.QuestionSet)
                        {
                            questionnaireQuestionAnswer = new QuestionnaireQuestionAnswerModel();

                            questionnaireQuestionAnswer.QuestionnaireAnswersIDList = qam.QuAId;
                            // The entry's own ids are copied as sent, not the header id saved in
                            // the first pass.
                            questionnaireQuestionAnswer.QuestionnaireAnswersID = qam.QuestionnaireAnswersID;
                            questionnaireQuestionAnswer.QuestionnaireQuestionsAnswersID = qam.QuestionnaireQuestionsAnswersID;
                            questionnaireQuestionAnswer.QuestionID = m.QuestionID;
                            questionnaireQuestionAnswer.QuestionnaireQuestionAnswerData = m.FormFilledValue;
                            // Each question's creator is the session user and its time is the
                            // current local time.
                            questionnaireQuestionAnswer.CreatedUser = SessionHelper.UserID;
                            questionnaireQuestionAnswer.CreatedAt = DateTime.Now;
                            questionnaireQuestionAnswerList.Add(questionnaireQuestionAnswer);
                        }

                        QuestionnaireQuestionAnswersRepository questionnaireQuestionAnswersRepository = new QuestionnaireQuestionAnswersRepository();
                       

                        questionnaireQuestionAnswersRepository.AddQuoteQuestionnaireQuestionAnswer(questionnaireQuestionAnswerList);
                    

                    }
                }
                // This variant skips no entry, so each entry adds exactly one id and the result
                // lines up with the input list.
                return questionnaireQuestionAnswerIds;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var outputLines = string.Empty;
                foreach (var eve in dbEx.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireQuestionAnswers/FinalAddLeadQuestionnaireAnswerMultiple", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), outputLines);
                // A validation failure returns the ids gathered before it, without throwing.
                return questionnaireQuestionAnswerIds;

            }
            catch (Exception ex)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireAnswers/FinalAddLeadQuestionnaireAnswerMultiple", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Final Add Lead Questionnaire Answer Multiple");
                // Other failures are logged under this method's name and rethrown with their stack
                // trace intact.
                throw;
            }
        }

        /// <summary>
        /// Add Lead Questionnaire Answer
        /// </summary>
        /// <param name="questionnaireAnswerModel"></param>
        /// <returns></returns>
        public int AddLeadQuestionnaireAnswer(QuestionnaireAnswerModel questionnaireAnswerModel)
        {
            // This inserts one submitted lead header without looking for an existing one, so
            // repeated calls add rows for the same lead and questionary.
            // FinalAddLeadQuestionnaireAnswerMultiple would update the first match instead.
            QuestionnaireAnswer questionnaireAnswer;
            int relationid;
            try
            {
                questionnaireAnswer = new QuestionnaireAnswer();
                // The relation is the first non-null RelationID in the table, not one taken from
                // the model.
                relationid = dataContext.Relations.Where(c => c.RelationID != null).Select(c => c.RelationID).FirstOrDefault();
                // The model's id is copied onto the new row before AddNew.
                questionnaireAnswer.QuestionnaireAnswersID = questionnaireAnswerModel.QuestionnaireAnswersID;
                questionnaireAnswer.RelationID = relationid;
                questionnaireAnswer.QuestionaryID = questionnaireAnswerModel.QuestionaryID;
                questionnaireAnswer.LeadID = questionnaireAnswerModel.LeadID;
                // SaveCount, UpdatedAt and UpdatedUser are not set on this row.
                questionnaireAnswer.StatusId = (int)CalvoVio.Model.Helper.HelperModel.StatuesTypes.StatusSubmit;

                questionnaireAnswer.CreatedUser = questionnaireAnswerModel.CreatedUser;
                questionnaireAnswer.CreatedAt = DateTime.Now;
                AddNew(questionnaireAnswer);
                // The id returned is the one the entity holds after AddNew.
                return questionnaireAnswer.QuestionnaireAnswersID;

            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var outputLines = string.Empty;
                foreach (var eve in dbEx.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireAnswers/AddLeadQuestionnaireAnswer", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), outputLines);

                // A validation failure is logged and reported as 0.
                return 0;
            }
            catch (Exception ex)
            {
                // Other exceptions reach the caller without a log entry from this method.
                throw ex;
            }
        }

        /// <summary>
        /// Add QuoteQuestionnaireAnswer Screen11
        /// </summary>
        /// <param name="questionnaireAnswerModel"></param>
        /// <returns></returns>
        public int AddQuoteQuestionnaireAnswer(QuestionnaireAnswerModel questionnaireAnswerModel)
        {
            // This inserts one quote-level submitted header without any lookup, so repeated calls
            // add rows for the same quote and questionary.
            QuestionnaireAnswer questionnaireAnswer;
            int relationid;
            try
            {
                questionnaireAnswer = new QuestionnaireAnswer();
                // The relation is the one picked from the Relations table, as in the lead and
                // assignment adds.
                relationid = dataContext.Relations.Where(c => c.RelationID != null).Select(c => c.RelationID).FirstOrDefault();
                questionnaireAnswer.QuestionnaireAnswersID = questionnaireAnswerModel.QuestionnaireAnswersID;
                questionnaireAnswer.RelationID = relationid;
                questionnaireAnswer.QuestionaryID = questionnaireAnswerModel.QuestionaryID;
                // QuoteVersion is not written, so this row is tied only to the quote.
                questionnaireAnswer.QuoteID = questionnaireAnswerModel.QuoteID;
                // IsQuote true marks a quote-level answer. Version-level answers are saved with
                // false by AddQuoteVersionQuestionnaireAnswer.
                questionnaireAnswer.IsQuote = true;
                questionnaireAnswer.StatusId = (int)CalvoVio.Model.Helper.HelperModel.StatuesTypes.StatusSubmit;

                questionnaireAnswer.CreatedUser = questionnaireAnswerModel.CreatedUser;
                questionnaireAnswer.CreatedAt = DateTime.Now;
                AddNew(questionnaireAnswer);
                // The id returned is the one the entity holds after AddNew.
                return questionnaireAnswer.QuestionnaireAnswersID;

            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var outputLines = string.Empty;
                foreach (var eve in dbEx.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireAnswers/AddQuoteQuestionnaireAnswer", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), outputLines);

                // A validation failure gives 0, and other failures reach the caller without a log
                // entry.
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Add QuoteVersion QuestionnaireAnswer Screen11 Summary
        /// </summary>
        /// <param name="questionnaireAnswerModel"></param>
        /// <returns></returns>
        public int AddQuoteVersionQuestionnaireAnswer(QuestionnaireAnswerModel questionnaireAnswerModel)
        {
            // The steps are the same as in AddQuoteQuestionnaireAnswer, except that the row stores
            // the model's QuoteVersion and IsQuote false, which marks it as version-level. This
            // method also inserts without a lookup.
            QuestionnaireAnswer questionnaireAnswer;
            int relationid;
            try
            {
                questionnaireAnswer = new QuestionnaireAnswer();
                relationid = dataContext.Relations.Where(c => c.RelationID != null).Select(c => c.RelationID).FirstOrDefault();
                questionnaireAnswer.QuestionnaireAnswersID = questionnaireAnswerModel.QuestionnaireAnswersID;
                questionnaireAnswer.RelationID = relationid;
                questionnaireAnswer.QuestionaryID = questionnaireAnswerModel.QuestionaryID;
                // The stored version is what FinalAddQuestionnaireAnswerMultipleForQuote compares
                // against when it later looks up a header by QuoteVersion.
                questionnaireAnswer.QuoteVersion = questionnaireAnswerModel.QuoteVersion;
                questionnaireAnswer.QuoteID = questionnaireAnswerModel.QuoteID;
                questionnaireAnswer.IsQuote = false; // for quote version from summary page
                questionnaireAnswer.StatusId = (int)CalvoVio.Model.Helper.HelperModel.StatuesTypes.StatusSubmit;

                questionnaireAnswer.CreatedUser = questionnaireAnswerModel.CreatedUser;
                questionnaireAnswer.CreatedAt = DateTime.Now;
                AddNew(questionnaireAnswer);
                return questionnaireAnswer.QuestionnaireAnswersID;

            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var outputLines = string.Empty;
                foreach (var eve in dbEx.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var errorLogHandling = new ErrorLogHandling();
                // This logs under the AddQuoteQuestionnaireAnswer key, which the quote-level add
                // also uses.
                errorLogHandling.SaveError("", "System", "QuestionnaireAnswers/AddQuoteQuestionnaireAnswer", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), outputLines);

                // A validation failure is reported as 0.
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Final Add Assignemnt Questionnaire Answer Multiple
        /// </summary>
        /// <param name="questionnaireQuestionAnswerModel"></param>
        /// <returns></returns>
        public List<int> FinalAddAssignemntQuestionnaireAnswerMultiple(IList<FillupQuestionsForAssignmentModel> questionnaireQuestionAnswerModel)
        {
            // This is the assignment version of the two-pass submit. Headers are keyed on
            // assignment, roadmap and questionary, and each entry's questions are sent with its
            // QuAId.
            List<int> questionnaireQuestionAnswerIds = new List<int>();
            QuestionnaireAnswer questionnaireQuestionAnswersCheck;
            int relationid;
            QuestionnaireAnswer questionnaireQuestionAnswer;
            List<QuestionnaireQuestionAnswerModel> questionnaireQuestionAnswerList;
            // qam1 holds the per-question model being built, and a new instance is created for
            // each question in the second pass.
            QuestionnaireQuestionAnswerModel qam1;
            try
            {
                // A null list returns an empty list, and nothing is saved.
                if (questionnaireQuestionAnswerModel != null)
                {
                    foreach (var qam in questionnaireQuestionAnswerModel)
                    {
                        // Assignment headers are matched on assignment, roadmap and questionary
                        // together. The same questionary under another roadmap gets its own row.
                        questionnaireQuestionAnswersCheck = dataContext.QuestionnaireAnswers.Where(c =>
                            c.AssignmentID == qam.AssignmentID
                            && c.RoadmapID == qam.RoadmapID
                            && c.QuestionaryID == qam.QuestionaryID
                            ).FirstOrDefault();
                        //If record does not exist.
                        if (questionnaireQuestionAnswersCheck == null)
                        {
                            // The relation for a new assignment header is the one picked from the
                            // Relations table, not one from the entry.
                            relationid = dataContext.Relations.Where(c => c.RelationID != null).Select(c => c.RelationID).FirstOrDefault();
                            questionnaireQuestionAnswer = new QuestionnaireAnswer();
                            questionnaireQuestionAnswer.QuestionaryID = qam.QuestionaryID;
                            questionnaireQuestionAnswer.AssignmentID = qam.AssignmentID;
                            // RoadmapID is stored so that a later submit with the same assignment,
                            // roadmap and questionary finds this row again.
                            questionnaireQuestionAnswer.RoadmapID = qam.RoadmapID;
                            questionnaireQuestionAnswer.StatusId = (int)CalvoVio.Model.Helper.HelperModel.StatuesTypes.StatusSubmit;
                            questionnaireQuestionAnswer.SaveCount = 1;
                            questionnaireQuestionAnswer.RelationID = relationid;
                            if (questionnaireQuestionAnswer.QuestionnaireAnswersID == 0)
                            {
                                questionnaireQuestionAnswer.CreatedAt = DateTime.Now;
                                questionnaireQuestionAnswer.UpdatedAt = null;
                            }
                            else
                            {
                                questionnaireQuestionAnswer.CreatedAt = qam.CreatedAt;
                                questionnaireQuestionAnswer.UpdatedAt = DateTime.Now;
                            }
                            questionnaireQuestionAnswer.UpdatedUser = qam.UpdatedUser;
                            questionnaireQuestionAnswer.CreatedAt = DateTime.Now;
                            AddNew(questionnaireQuestionAnswer);
                            // QuAId is the new id followed by a comma, for example 12 becomes
                            // "12,".
                            qam.QuAId = Convert.ToString(questionnaireQuestionAnswer.QuestionnaireAnswersID) + ",";
                            questionnaireQuestionAnswerIds.Add(questionnaireQuestionAnswer.QuestionnaireAnswersID);
                        }
                        else//if record exist then update previous record
                        {

                            // A row matched, so it is updated in place, moved to submit whatever
                            // its earlier status, and given the relation picked from the Relations
                            // table.
                            relationid = dataContext.Relations.Where(c => c.RelationID != null).Select(c => c.RelationID).FirstOrDefault();
                            questionnaireQuestionAnswersCheck.QuestionaryID = qam.QuestionaryID;
                            // The assignment, roadmap and questionary are written back with the
                            // values the lookup matched on, so they stay the same.
                            questionnaireQuestionAnswersCheck.AssignmentID = qam.AssignmentID;
                            questionnaireQuestionAnswersCheck.RoadmapID = qam.RoadmapID;
                            // On update the creator comes from the entry.
                            questionnaireQuestionAnswersCheck.CreatedUser = qam.CreatedUser;
                            questionnaireQuestionAnswersCheck.StatusId = (int)CalvoVio.Model.Helper.HelperModel.StatuesTypes.StatusSubmit;
                            questionnaireQuestionAnswersCheck.RelationID = relationid;
                            // SaveCount counts the saves of this header, for example 3 becomes 4
                            // here.
                            questionnaireQuestionAnswersCheck.SaveCount = (questionnaireQuestionAnswersCheck.SaveCount) + 1;
                            // For any row stored with a non-zero id, this check takes the else
                            // path, which copies CreatedAt from the entry and stamps UpdatedAt.
                            if (questionnaireQuestionAnswersCheck.QuestionnaireAnswersID == 0)
                            {
                                questionnaireQuestionAnswersCheck.CreatedAt = DateTime.Now;
                                questionnaireQuestionAnswersCheck.UpdatedAt = null;
                            }
                            else
                            {
                                questionnaireQuestionAnswersCheck.CreatedAt = qam.CreatedAt;
                                questionnaireQuestionAnswersCheck.UpdatedAt = DateTime.Now;
                            }
                            questionnaireQuestionAnswersCheck.UpdatedUser = qam.UpdatedUser;
                            Update(questionnaireQuestionAnswersCheck);
                            // QuAId takes the stored id, so this entry's questions go out with the
                            // existing header's id.
                            qam.QuAId = Convert.ToString(questionnaireQuestionAnswersCheck.QuestionnaireAnswersID) + ",";
                            questionnaireQuestionAnswerIds.Add(questionnaireQuestionAnswersCheck.QuestionnaireAnswersID);
                        }
                    }
                    var IDstring = string.Empty;
                    foreach (var item in questionnaireQuestionAnswerIds)
                    {
                        IDstring += Convert.ToString(item) + ",";
                    }
                    if (!string.IsNullOrEmpty(IDstring))
                    {
                        IDstring = IDstring.TrimEnd(',');
                    }

                    //inserting questions.

                    foreach (var qam in questionnaireQuestionAnswerModel)
                    {
                        questionnaireQuestionAnswerList = new List<QuestionnaireQuestionAnswerModel>();
                        // A null QuestionSet throws here and is logged and rethrown by the general
                        // catch, after every header has gone through the first pass.
                        foreach (var m in qam.QuestionSet)
                        {
                            qam1 = new QuestionnaireQuestionAnswerModel();

                            // Every question of the entry carries the header id plus a comma,
                            // while the two ids below are copied from the entry as sent.
                            qam1.QuestionnaireAnswersIDList = qam.QuAId;
                            qam1.QuestionnaireAnswersID = qam.QuestionnaireAnswersID;
                            qam1.QuestionnaireQuestionsAnswersID = qam.QuestionnaireQuestionsAnswersID;
                            qam1.QuestionID = m.QuestionID;
                            qam1.QuestionnaireQuestionAnswerData = m.FormFilledValue;
                            // Each question's creator is the session user and its time is the
                            // current local time.
                            qam1.CreatedUser = SessionHelper.UserID;
                            qam1.CreatedAt = DateTime.Now;
                            questionnaireQuestionAnswerList.Add(qam1);
                        }

                        QuestionnaireQuestionAnswersRepository questionnaireQuestionAnswersRepository = new QuestionnaireQuestionAnswersRepository();
                       



                        //Common Method to Add specific questions for this questionnaire based on roadmap..
                        questionnaireQuestionAnswersRepository.AddQuoteQuestionnaireQuestionAnswer(questionnaireQuestionAnswerList);
                    }
                }
                // No entry is skipped, so the result holds one header id per entry in input order.
                return questionnaireQuestionAnswerIds;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var outputLines = string.Empty;
                foreach (var eve in dbEx.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireQuestionAnswers/FinalAddAssignemntQuestionnaireAnswerMultiple", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), outputLines);
                // A validation failure returns the ids gathered so far instead of throwing.
                return questionnaireQuestionAnswerIds;

            }
            catch (Exception ex)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireAnswers/FinalAddAssignemntQuestionnaireAnswerMultiple", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at FinalAddAssignemntQuestionnaireAnswerMultiple");
                throw;
            }
        }

        /// <summary>
        /// Add Assignment Questionnaire Answer
        /// </summary>
        /// <param name="questionnaireAnswerModel"></param>
        /// <returns></returns>
        public int AddAssignmentQuestionnaireAnswer(QuestionnaireAnswerModel questionnaireAnswerModel)
        {
            // This inserts one submitted assignment header without a lookup. Unlike
            // FinalAddAssignemntQuestionnaireAnswerMultiple, it does not write RoadmapID,
            // SaveCount or UpdatedAt.
            QuestionnaireAnswer questionnaireAnswer;
            int relationid;
            try
            {
                questionnaireAnswer = new QuestionnaireAnswer();
                // As with the lead and quote adds, the relation is the first one found in the
                // table.
                relationid = dataContext.Relations.Where(c => c.RelationID != null).Select(c => c.RelationID).FirstOrDefault();
                questionnaireAnswer.QuestionnaireAnswersID = questionnaireAnswerModel.QuestionnaireAnswersID;
                questionnaireAnswer.RelationID = relationid;
                questionnaireAnswer.QuestionaryID = questionnaireAnswerModel.QuestionaryID;
                // Only AssignmentID links this row to its assignment, and no roadmap is stored
                // with it.
                questionnaireAnswer.AssignmentID = questionnaireAnswerModel.AssignmentID;
                questionnaireAnswer.StatusId = (int)CalvoVio.Model.Helper.HelperModel.StatuesTypes.StatusSubmit;

                questionnaireAnswer.CreatedUser = questionnaireAnswerModel.CreatedUser;
                questionnaireAnswer.CreatedAt = DateTime.Now;
                AddNew(questionnaireAnswer);
                // The id returned is the one the entity holds after AddNew.
                return questionnaireAnswer.QuestionnaireAnswersID;

            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var outputLines = string.Empty;
                foreach (var eve in dbEx.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuestionnaireAnswers/AddAssignmentQuestionnaireAnswer", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), outputLines);

                // A validation failure is logged and reported as 0.
                return 0;
            }
            catch (Exception ex)
            {
                // Other exceptions reach the caller without a log entry from this method.
                throw ex;
            }
        }
    }
}
