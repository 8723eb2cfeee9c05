/*
 * Reads and writes questionnaire records through the inherited Entity Framework context
 * `dataContext` and the base helpers `AddNew`, `Update`, `GetBy` and `GetifAny`. It also keeps the
 * questionnaire-to-relation mapping rows in step, expanding a comma-separated `RelationID` string
 * into one mapping row per id. The fill-up readers first find one saved answer set, keyed by
 * questionnaire alone, by relation, by quote version or by assignment roadmap.
 * `GetQuestionSetWithAnswers` then walks the questionnaire's mapping rows in `DisplayOrder` and
 * attaches each saved answer and the answer set's attachments. Most methods log failures through
 * `ErrorLogHandling` and rethrow, while add and update log entity validation failures and return 0
 * or false instead.
 */
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using System.Collections;
using System;
using Newtonsoft.Json;
using System.Xml.Linq;
using CalvoVio.DAL;
using System.Data.SqlClient;
using System.Data;
using CalvoVio.DAL.Entity;

namespace CalvoVio.Model.Repository
{
    public partial class QuestionnaireRepository : BaseRepository<DAL.Entity.Questionnaire, CalvoVioDBContext>, IQuestionnaireRepository
    {
        /// <summary>
        /// Get the Questionnaire By questionaryId
        /// </summary>
        /// <param name="questionaryId"></param>
        /// <returns></returns>
        public QuestionnaireModel GetQuestionnaireByQuestionaryId(int questionaryId)
        {
            // The projection runs as a single database query. `FirstOrDefault` gives null when no
            // row has this id. Only the five projected fields are filled, so fields such as
            // `RelationID` and the created or updated user stay at their defaults in the returned
            // model.
            try
            {

                return dataContext.Questionnaires.Where(questionary => questionary.QuestionaryID == questionaryId).Select(questionary => new QuestionnaireModel
                {
                    QuestionaryID = questionary.QuestionaryID,
                    Title = questionary.Title,
                    IsActive = questionary.IsActive,
                    RelationTypeID = questionary.RelationTypeID,
                    IsExternal = questionary.IsExternal
                }).FirstOrDefault();

            }
            catch (Exception ex)
            {
                //log exception start
                ErrorLogHandling Erhandling = new ErrorLogHandling();
                // Logs with an empty first argument, the fixed user "System", the method path, the
                // stack trace, the message and a description, then rethrows so the caller still
                // sees the failure.
                Erhandling.SaveError("", "System", "QuestionnaireRepository/GetQuestionnaireByQuestionaryId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Questionnaire By Questionary Id");
                //log exception End
                throw ex;
            }

        }

        /// <summary>
        /// Get All Questionnaire
        /// </summary>
        /// <returns></returns>
        public IList<QuestionaryWithOtherDataModel> GetAllQuestionnaire()
        {
            try
            {
                // The stored procedure `dbo.GetAllQuestionnaire` supplies the rows. The `Select`
                // and `OrderBy` then run in memory on what it returns, so the Title sort uses the
                // default culture-aware string comparer rather than the database collation.
                var getAllQuestionnaireQuestions = dataContext.QuestionaryWithOtherDatas.SqlQuery("dbo.GetAllQuestionnaire").Select(q => new QuestionaryWithOtherDataModel
                {
                    QuestionaryID = q.QuestionaryID,
                    Title = q.Title,
                    IsActive = q.IsActive,
                    RelationTypeID = q.RelationTypeID,
                    IsExternal = q.IsExternal
                }).OrderBy(q => q.Title).ToList();

                return getAllQuestionnaireQuestions;

            }
            catch (Exception ex)
            {
                //log exception start
                ErrorLogHandling Erhandling = new ErrorLogHandling();
                Erhandling.SaveError("", "System", "QuestionnaireRepository/GetAllQuestionnaire", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Questionnaire");
                //log exception End
                throw ex;
            }
        }

        /// <summary>
        /// Add Questionnaire
        /// </summary>
        /// <param name="questionnaireModel"></param>
        /// <returns></returns>
        public int AddQuestionnaire(QuestionnaireModel questionnaireModel)
        {
            // Creates the questionnaire and its relation mapping rows, then saves the mappings
            // with one `SaveChanges` and returns the id. An entity validation failure is logged
            // and returns 0, so callers must treat 0 as failure. Any other exception is rethrown
            // without being logged here.
            try
            {

                // The empty default means a null `RelationID` adds no mapping rows.
                string[] RelationIDArray = new string[] { };

                if (questionnaireModel.RelationID != null)
                {
                    // `TrimEnd` removes every trailing comma: "3,5," and "3,5,," both become
                    // "3,5". The trimmed text is written back into the caller's model object.
                    questionnaireModel.RelationID = questionnaireModel.RelationID.TrimEnd(',');
                    // `Split` keeps empty entries, so "3,5" gives ["3","5"] but "3,,5" gives
                    // ["3","","5"]. An empty `RelationID` gives [""], and `Convert.ToInt32("")` in
                    // the loop throws `FormatException`, which the general catch rethrows.
                    RelationIDArray = questionnaireModel.RelationID.Split(',');
                }


                var QuestionnaireObj = new DAL.Entity.Questionnaire();

                QuestionnaireObj.QuestionaryID = questionnaireModel.QuestionaryID;
                QuestionnaireObj.Title = questionnaireModel.Title;
                QuestionnaireObj.IsActive = questionnaireModel.IsActive;
                QuestionnaireObj.RelationTypeID = questionnaireModel.RelationTypeID;
                // Both the creating and the updating user come from the model. `UpdatedAt` is not
                // set on creation.
                QuestionnaireObj.CreatedUser = questionnaireModel.CreatedUser;
                QuestionnaireObj.UpdatedUser = questionnaireModel.UpdatedUser;
                QuestionnaireObj.IsExternal = questionnaireModel.IsExternal;
                // `DateTime.Now` is local server time, not UTC. `UpdateQuestionnaire` stamps
                // `UpdatedAt` the same way.
                QuestionnaireObj.CreatedAt = DateTime.Now;

                // Each mapping row below copies `QuestionnaireObj.QuestionaryID` as it stands
                // after this call, and that same value is returned at the end.
                AddNew(QuestionnaireObj);

                foreach (string RelationID in RelationIDArray)
                {
                    DAL.Entity.QuestionnaireRelationMappingData RelationMapping = new DAL.Entity.QuestionnaireRelationMappingData();
                    RelationMapping.QuestionaryID = QuestionnaireObj.QuestionaryID;
                    // Each part must parse as a whole Int32. Non-numeric text throws
                    // `FormatException` and values beyond the Int32 range throw
                    // `OverflowException`.
                    RelationMapping.RelationID = Convert.ToInt32(RelationID);
                    dataContext.QuestionnaireRelationMappingDatas.Add(RelationMapping);
                }

                // One save writes all the queued mapping rows together.
                dataContext.SaveChanges();

                return QuestionnaireObj.QuestionaryID;

            }

            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {

                // The description text is built from the entity type name, its tracking state and
                // one "- Property/Error" line per failed property.
                string fullErrorMessage = string.Empty;

                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {

                    fullErrorMessage = $"Entity of type \"{validationErrors.Entry.Entity.GetType().Name}\" in state \"{validationErrors.Entry.State}\" has the following validation errors:";

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {

                        fullErrorMessage = fullErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);

                    }

                }

                //log exception start
                ErrorLogHandling Erhandling = new ErrorLogHandling();
                Erhandling.SaveError("", "System", "QuestionnaireRepository/AddQuestionnaire", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                //log exception End

                return 0;
            }

            catch (Exception ex)
            {

                // Only validation failures are logged in this method. Everything else reaches the
                // caller unlogged.
                throw ex;

            }
        }

        /// <summary>
        /// Update Questionnaire
        /// </summary>
        /// <param name="questionnaireModel"></param>
        /// <returns></returns>
        public bool UpdateQuestionnaire(QuestionnaireModel questionnaireModel)
        {
            // Overwrites the editable questionnaire fields and replaces the whole relation mapping
            // set with the parsed `RelationID` list. Returns false after a logged validation
            // failure.
            try
            {


                string[] RelationIDArray = new string[] { };

                // Parsing follows the same rules as in `AddQuestionnaire`: trailing commas are
                // trimmed, empty parts fail conversion, and a null value yields no ids.
                if (questionnaireModel.RelationID != null)
                {

                    questionnaireModel.RelationID = questionnaireModel.RelationID.TrimEnd(',');
                    RelationIDArray = questionnaireModel.RelationID.Split(',');

                }

                // The questionnaire must already exist. When none matches, the next assignment
                // throws `NullReferenceException`, which the general catch rethrows.
                var QuestionnaireObj = dataContext.Questionnaires.Where(questionaryObj => questionaryObj.QuestionaryID == questionnaireModel.QuestionaryID).FirstOrDefault();

                // Writing back the key the row was found by leaves it unchanged. `CreatedUser` and
                // `CreatedAt` keep their stored values.
                QuestionnaireObj.QuestionaryID = questionnaireModel.QuestionaryID;
                QuestionnaireObj.Title = questionnaireModel.Title;
                QuestionnaireObj.IsActive = questionnaireModel.IsActive;
                QuestionnaireObj.RelationTypeID = questionnaireModel.RelationTypeID;
                QuestionnaireObj.UpdatedUser = questionnaireModel.UpdatedUser;
                QuestionnaireObj.IsExternal = questionnaireModel.IsExternal;
                QuestionnaireObj.UpdatedAt = DateTime.Now;

                Update(QuestionnaireObj);

                // Every existing mapping row is removed before the new list is added, so the
                // result equals the parsed list exactly. A null `RelationID` therefore clears all
                // mappings: old "3,5" with new "5,7" ends as rows for 5 and 7.
                var RelationForDelete = dataContext.QuestionnaireRelationMappingDatas.Where(qrm => qrm.QuestionaryID == questionnaireModel.QuestionaryID).ToList();

                foreach (DAL.Entity.QuestionnaireRelationMappingData QRM in RelationForDelete)
                {
                    dataContext.QuestionnaireRelationMappingDatas.Remove(QRM);
                }

                foreach (string RelationID in RelationIDArray)
                {
                    // Conversion happens inside the loop, so a bad part throws after the removals
                    // above were queued but before anything is saved.
                    int RelationIDInt = Convert.ToInt32(RelationID);

                    DAL.Entity.QuestionnaireRelationMappingData RelationMapping = new DAL.Entity.QuestionnaireRelationMappingData();
                    RelationMapping.QuestionaryID = QuestionnaireObj.QuestionaryID;
                    RelationMapping.RelationID = RelationIDInt;
                    dataContext.QuestionnaireRelationMappingDatas.Add(RelationMapping);
                }

                // Removals and inserts are applied by this one save.
                dataContext.SaveChanges();

                return true;

            }

            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // The message is built the same way as in `AddQuestionnaire`, but this method
                // returns false instead of 0.
                string fullErrorMessage = string.Empty;

                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = $"Entity of type \"{validationErrors.Entry.Entity.GetType().Name}\" in state \"{validationErrors.Entry.State}\" has the following validation errors:";

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                //log exception start
                ErrorLogHandling Erhandling = new ErrorLogHandling();
                Erhandling.SaveError("", "System", "QuestionnaireRepository/UpdateQuestionnaire", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                //log exception End

                return false;


            }

            catch (Exception ex)
            {
                // Non-validation exceptions are rethrown here without being logged.
                throw ex;

            }

        }

        /// <summary>
        /// Delete Questionnaire
        /// </summary>
        /// <param name="questionaryId"></param>
        /// <returns></returns>
        public bool DeleteQuestionnaire(int questionaryId)
        {
            // `GetBy` checks that the questionnaire exists first, so a missing id returns false
            // without calling the procedure.
            try
            {
                DAL.Entity.Questionnaire Questionnaire = GetBy(qs => qs.QuestionaryID == questionaryId);
                if (Questionnaire != null)
                {
                    // The procedure `dbo.DeleteQuestionnaryByQuestionaryID` does the deletion. The
                    // id is bound as the parameter @p0, not concatenated into the SQL text.
                    int RowsAffected = dataContext.Database.ExecuteSqlCommand("exec dbo.DeleteQuestionnaryByQuestionaryID @p0",
                    questionaryId);

                    // The result is the row count SQL Server reports for the command. Zero gives
                    // false, and so does -1, which is what SQL Server reports when the procedure
                    // runs with NOCOUNT on.
                    if (RowsAffected > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }


                }
                else
                {
                    return false;
                }

            }

            catch (Exception ex)
            {
                //log exception start
                ErrorLogHandling Erhandling = new ErrorLogHandling();
                Erhandling.SaveError("", "System", "QuestionnaireRepository/DeleteQuestionnaire", ex.StackTrace.ToString(), ex.Message.ToString(), "Error Genereating At Delete Questionnaire");
                //log exception End
                throw ex;

            }
        }

        /// <summary>
        /// Is Questionnaire Detail Exist
        /// </summary>
        /// <param name="questionaryId"></param>
        /// <returns></returns>
        public bool IsQuestionnaireDetailExist(int questionaryId)
        {
            // Runs `dbo.GetQuestionnaireDetailUseByQuestionaryID` and reads the first column of
            // its first row as an int.
            try
            {
                var RowEffected = dataContext.Database.SqlQuery<int>("exec dbo.GetQuestionnaireDetailUseByQuestionaryID @p0",
               questionaryId)
               .FirstOrDefault();

                // When the procedure returns no rows, `FirstOrDefault` gives 0 and so false. Any
                // nonzero value, negative included, gives true.
                if (RowEffected == 0)
                {

                    return false;

                }
                else
                {

                    return true;
                }
            }
            catch (Exception ex)
            {
                //log exception start
                ErrorLogHandling Erhandling = new ErrorLogHandling();
                Erhandling.SaveError("", "System", "ReportRepository/DeleteWebForm", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete WebForm");
                //log exception End
                throw ex;


            }


        }

        /// <summary>
        /// Update Questionnaire Is Active Status
        /// </summary>
        /// <param name="questionaryId"></param>
        /// <returns></returns>
        public bool UpdateQuestionnaireIsActiveStatus(int questionaryId)
        {
            // Only deactivates and is not a toggle: `IsActive` is always set to false. The method
            // returns true whenever no exception occurs.
            try
            {
                // A missing questionnaire leaves `questionnaireObj` null, so the next line throws.
                // That exception is logged and rethrown.
                var questionnaireObj = dataContext.Questionnaires.Where(q => q.QuestionaryID == questionaryId).FirstOrDefault();
                questionnaireObj.IsActive = false;
                Update(questionnaireObj);
                return true;

            }


            catch (Exception ex)
            {
                //log exception start
                ErrorLogHandling Erhandling = new ErrorLogHandling();
                Erhandling.SaveError("", "System", "QuestionnaireRepository/UpdateQuestionnaireIsActiveStatus", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Questionnaire Is Active Status");
                //log exception End
                throw ex;


            }
        }

        /// <summary>
        /// Is Questionnaire Title Exists Or Not
        /// </summary>
        /// <param name="questionaryId"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public bool IsQuestionnaireTitleExists(int questionaryId, string title)
        {
            try
            {

                // Rows with the given id are excluded, so a questionnaire may keep its own title.
                // If id 7 is titled "Intake", checking (7, "Intake") is false unless another row
                // has that title, while (8, "Intake") is true. The title comparison is exact
                // equality.
                return GetifAny(q => q.QuestionaryID != questionaryId && q.Title == title);

            }
            catch (Exception ex)
            {
                //log exception start
                ErrorLogHandling Erhandling = new ErrorLogHandling();
                Erhandling.SaveError("", "System", "QuestionnaireRepository/IsQuestionnaireTitleExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Questionnaire Title Exists Or Not");
                //log exception End
                throw ex;
            }
        }

        /// <summary>
        /// get Questionnaire FillupQuestion By QuestionaryId
        /// </summary>
        /// <param name="questionaryId"></param>
        /// <returns></returns>
        public FillupQuestionsModel GetQuestionnaireFillupQuestionByQuestionaryId(int questionaryId)
        {
            // Builds the question list for a questionnaire, prefilled from the first answer set
            // stored for it, with no relation, quote or assignment filter.
            try
            {
                FillupQuestionsModel questionsmodelobj = new FillupQuestionsModel();
                // Takes the `StatusId` of the first answer set for this questionnaire, with no
                // ordering applied. It later decides whether saved values are shown.
                var StatusID = dataContext.QuestionnaireAnswers.Where(Ques => Ques.QuestionaryID == questionaryId).Select(Ques => Ques.StatusId).FirstOrDefault();
                // Probes whether the questionnaire has any mapped questions. With none, the model
                // is returned without `QuestionSet` being assigned.
                var questionaryMappingData = dataContext.QuestionnaireMappingDatas.Where(qn => qn.QuestionaryID == questionaryId).FirstOrDefault();
                if (questionaryMappingData != null)
                {
                    // Loads all mapping rows for the same questionnaire, ordered by
                    // `DisplayOrder`, so questions come back in display order.
                    var questionnaireMappingObj = dataContext.QuestionnaireMappingDatas.Where(qm => qm.QuestionaryID == questionaryMappingData.QuestionaryID).OrderBy(qmd => qmd.DisplayOrder).ToList();
                    var questionSet = new List<QuestionsModel>();
                    foreach (var qs in questionnaireMappingObj)
                    {
                        // Each mapping's `QuestionID` must exist in `Questions`. A missing one
                        // makes `qus` null, and the property reads below throw, which is logged
                        // and rethrown.
                        var qus = dataContext.Questions.Where(q => q.QuestionID == qs.QuestionID).FirstOrDefault();
                        // This lookup does not depend on `qs`, so each iteration reads the same
                        // first answer set. Answers are then matched within it by question.
                        var QuestionnaireAnswers = dataContext.QuestionnaireAnswers.Where(qe => qe.QuestionaryID == qs.QuestionaryID).FirstOrDefault();
                        // Starts as an empty object and is replaced by the query result, possibly
                        // null, only when an answer set exists.
                        QuestionnaireQuestionAnswer QuestionnaireQuestionAnswerobj = new QuestionnaireQuestionAnswer();
                        if (QuestionnaireAnswers != null)
                        {
                            QuestionnaireQuestionAnswerobj = dataContext.QuestionnaireQuestionAnswers.Where(qst =>
                      qst.QuestionID == qus.QuestionID && qst.QuestionnaireAnswersID == QuestionnaireAnswers.QuestionnaireAnswersID).FirstOrDefault();
                        }

                        QuestionsModel questionobj = new QuestionsModel();
                        questionobj.QuestionID = qus.QuestionID;
                        questionobj.QuestionDataTypeID = qus.QuestionDataTypeID;
                        questionobj.QuestionControlsID = qus.QuestionControlsID;
                        questionobj.QuestionnaireCategoryID = qus.QuestionnaireCategoryID;
                        questionobj.Options = qus.Options;
                        questionobj.Label = qus.Label;
                        questionobj.Description = qus.Description;
                        questionobj.Required = qus.Required;
                        // A saved value is copied only when an answer set exists, that set has an
                        // answer row for this question, and `StatusID` is not 51. Otherwise
                        // `FormFilledValue` keeps its default.
                        if (QuestionnaireAnswers != null && QuestionnaireQuestionAnswerobj != null && StatusID != 51)
                        {
                            questionobj.FormFilledValue = QuestionnaireQuestionAnswerobj.QuestionnaireQuestionAnswerData;
                        }

                        questionSet.Add(questionobj);
                    }
                    // `ToList` assigns a copy of the built list.
                    questionsmodelobj.QuestionSet = questionSet.ToList();

                }
                return questionsmodelobj;

            }
            catch (Exception ex)
            {
                //log exception start
                ErrorLogHandling Erhandling = new ErrorLogHandling();
                Erhandling.SaveError("", "System", "QuestionnaireRepository/GetQuestionnaireFillupQuestionByQuestionaryId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Ge tQuestionnaire Fillup QuestionBy QuestionaryId");
                //log exception End
                throw ex;
            }
        }

        /// <summary>
        /// get Questionnaire Question By QuestionaryId And RelationId, with the answers already
        /// given in the relation's answer set questionnireanswerid
        /// </summary>
        public FillupQuestionsModel GetQuestionnaireQuestionByQuestionaryIdAndRelationId(int questionaryId, int relationid, int questionnireanswerid)
        {
            // The answer set must match the given answer-set id, questionnaire and relation
            // together. If any of them differs, it is null and the questions come back without
            // answers or attachments.
            try
            {
                var questionnaireAnswers = dataContext.QuestionnaireAnswers.FirstOrDefault(qe => qe.QuestionnaireAnswersID == questionnireanswerid && qe.QuestionaryID == questionaryId && qe.RelationID == relationid);
                // `Title` is read by its own query and is null when no questionnaire has this id.
                return new FillupQuestionsModel
                {
                    QuestionSet = GetQuestionSetWithAnswers(questionaryId, questionnaireAnswers),
                    QuestionaryID = questionaryId,
                    Title = dataContext.Questionnaires.Where(q => q.QuestionaryID == questionaryId).Select(q => q.Title).FirstOrDefault()
                };
            }
            catch (Exception ex)
            {
                ErrorLogHandling Erhandling = new ErrorLogHandling();
                Erhandling.SaveError("", "System", "QuestionnaireRepository/GetQuestionnaireQuestionByQuestionaryIdAndRelationId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Questionnaire Question By Questionary Id And Relation Id");
                throw ex;
            }
        }

        /// <summary>
        /// get Questionnaire Question By QuestionaryId for quote qid and its version versionId
        /// </summary>
        public FillupQuestionsForSalesModel GetQuestionnaireQuestionByQuestionaryId(int questionaryId, int versionId, int qid)
        {
            try
            {
                // The same answer set FinalAddQuestionnaireAnswerMultipleForQuote saves into: the
                // quote's set for this version, or its quote-level (IsQuote) set.
                var questionnaireAnswers = dataContext.QuestionnaireAnswers.FirstOrDefault(c => (c.QuoteVersion == versionId || c.IsQuote == true) && c.QuestionaryID == questionaryId && c.QuoteID == qid);
                // `IsQuote` mirrors the chosen answer set and is null when none was found.
                return new FillupQuestionsForSalesModel
                {
                    QuestionSet = GetQuestionSetWithAnswers(questionaryId, questionnaireAnswers),
                    QuestionaryID = questionaryId,
                    QuoteVersion = versionId,
                    QuoteID = qid,
                    IsQuote = questionnaireAnswers != null ? questionnaireAnswers.IsQuote : null,
                    Title = dataContext.Questionnaires.Where(q => q.QuestionaryID == questionaryId).Select(q => q.Title).FirstOrDefault()
                };
            }
            catch (Exception ex)
            {
                ErrorLogHandling Erhandling = new ErrorLogHandling();
                Erhandling.SaveError("", "System", "QuestionnaireRepository/GetQuestionnaireQuestionByQuestionaryId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Questionnaire Question By Questionary Id");
                throw ex;
            }
        }

        /// <summary>
        /// get Assignment Questionnaire Question By QuestionaryId for the assignment's roadmap
        /// </summary>
        public FillupQuestionsForAssignmentModel GetAssignmentQuestionnaireQuestionByQuestionaryId(int questionaryId, int assignmentId, int roadmapid)
        {
            try
            {
                // Matched on assignment, roadmap and questionnaire, as
                // FinalAddAssignemntQuestionnaireAnswerMultiple saves it.
                var questionnaireAnswers = dataContext.QuestionnaireAnswers.FirstOrDefault(c => c.AssignmentID == assignmentId && c.RoadmapID == roadmapid && c.QuestionaryID == questionaryId);
                // Without a matching answer set the questions are still listed, only with empty
                // answers and attachments.
                return new FillupQuestionsForAssignmentModel
                {
                    QuestionSet = GetQuestionSetWithAnswers(questionaryId, questionnaireAnswers),
                    QuestionaryID = questionaryId,
                    AssignmentID = assignmentId,
                    RoadmapID = roadmapid,
                    Title = dataContext.Questionnaires.Where(q => q.QuestionaryID == questionaryId).Select(q => q.Title).FirstOrDefault()
                };
            }
            catch (Exception ex)
            {
                ErrorLogHandling Erhandling = new ErrorLogHandling();
                Erhandling.SaveError("", "System", "QuestionnaireRepository/GetAssignmentQuestionnaireQuestionByQuestionaryId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Assignment Questionnaire Question By Questionary Id");
                throw ex;
            }
        }

        /// <summary>
        /// The questionnaire's questions in DisplayOrder, each with its saved answer from the
        /// given answer set (none when it is null) and that answer set's attachments.
        /// </summary>
        private List<QuestionsModel> GetQuestionSetWithAnswers(int questionaryId, QuestionnaireAnswer questionnaireAnswers)
        {
            // Attachments are loaded once per call. The same list instance is set on every
            // question, and it stays empty when no answer set is given.
            List<QuestionnaireAttachmentModel> attachments = new List<QuestionnaireAttachmentModel>();
            if (questionnaireAnswers != null)
            {
                // `Filesize` is in megabytes, computed as bytes / 1024f / 1024f in float
                // arithmetic. For example, 1,536,000 bytes gives 1500 / 1024 = 1.46484375. A null
                // `FileData` gives 0.
                attachments = dataContext.QuestionnaireAttachments.Where(attachment => attachment.QuestionnaireAnswersID == questionnaireAnswers.QuestionnaireAnswersID)
                          .Select(attachment => new QuestionnaireAttachmentModel
                          {
                              QuestionnaireAttachmentID = attachment.QuestionnaireAttachmentID,
                              FileName = attachment.FileName,
                              FileData = attachment.FileData,
                              QuestionnaireAnswersID = attachment.QuestionnaireAnswersID,
                              Filesize = (attachment.FileData != null) ? ((attachment.FileData.Length) / 1024f) / 1024f : 0f
                          }).ToList();
            }
            var questionSet = new List<QuestionsModel>();
            // Each mapping row, in `DisplayOrder`, yields exactly one `QuestionsModel`.
            var questionnaireMappings = dataContext.QuestionnaireMappingDatas.Where(qm => qm.QuestionaryID == questionaryId).OrderBy(qmd => qmd.DisplayOrder).ToList();
            foreach (var qs in questionnaireMappings)
            {
                // This issues one query per mapping. A mapping whose question is missing leaves
                // `qus` null and throws, and since this method has no try block the exception
                // reaches the calling method's catch, which logs and rethrows it.
                var qus = dataContext.Questions.FirstOrDefault(q => q.QuestionID == qs.QuestionID);
                QuestionsModel questionobj = new QuestionsModel()
                {
                    QuestionID = qus.QuestionID,
                    QuestionDataTypeID = qus.QuestionDataTypeID,
                    QuestionControlsID = qus.QuestionControlsID,
                    QuestionnaireCategoryID = qus.QuestionnaireCategoryID,
                    Options = qus.Options,
                    Label = qus.Label,
                    Description = qus.Description,
                    Required = qus.Required,
                    QuestionnaireAttachmentList = attachments
                };
                if (questionnaireAnswers != null)
                {
                    // Looks up the answer by question id within this one answer set. When no row
                    // matches, `FormFilledValue` and `QuestionnaireQuestionsAnswersID` keep their
                    // defaults.
                    var answer = dataContext.QuestionnaireQuestionAnswers.FirstOrDefault(qst => qst.QuestionID == qus.QuestionID && qst.QuestionnaireAnswersID == questionnaireAnswers.QuestionnaireAnswersID);
                    if (answer != null)
                    {
                        questionobj.FormFilledValue = answer.QuestionnaireQuestionAnswerData;
                        questionobj.QuestionnaireQuestionsAnswersID = answer.QuestionnaireQuestionsAnswersID;
                    }
                }
                questionSet.Add(questionobj);
            }
            return questionSet;
        }
    }
}
