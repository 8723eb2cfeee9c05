/*
 * Stores, deletes, reads and rewrites questionnaire attachment rows through the shared data
 * context and the base repository's add, update, get and delete helpers. The largest method builds
 * a form view for one questionary and one relation. It walks the questionary's question mappings
 * in display order, looks up each question and any saved answer, and fills a question model for
 * each. The attachment list is placed only on questions with a particular control id. Entity
 * validation failures are written to the error log, and the method then returns a failure value
 * instead of rethrowing.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class QuestionnaireAttachmentRepository : BaseRepository<QuestionnaireAttachment, CalvoVioDBContext>, IQuestionnaireAttachmentRepository
    {
        /// <summary>
        /// Copies the file fields and answer link from the model, stamps CreatedAt with local time,
        /// and returns the key read back from the entity after AddNew runs.
        /// </summary>
        public int AddNewQuestionnaireAttachment(QuestionnaireAttachmentModel questionnaireattachmentModel)
        {
            try
            {
                QuestionnaireAttachment _QuestionnaireAttachment = new DAL.Entity.QuestionnaireAttachment();
                _QuestionnaireAttachment.QuestionnaireAttachmentID = _QuestionnaireAttachment.QuestionnaireAttachmentID;
                _QuestionnaireAttachment.FileData = questionnaireattachmentModel.FileData;
                _QuestionnaireAttachment.MimeType = questionnaireattachmentModel.MimeType;
                _QuestionnaireAttachment.CreatedAt = DateTime.Now;
                _QuestionnaireAttachment.FileName = questionnaireattachmentModel.FileName;
                _QuestionnaireAttachment.QuestionnaireAnswersID = questionnaireattachmentModel.QuestionnaireAnswersID;
                AddNew(_QuestionnaireAttachment);
                return _QuestionnaireAttachment.QuestionnaireAttachmentID;
            }
            catch (DbEntityValidationException e)
            {
                // outputLines is reassigned for each failing entity, so only the last entity's
                // header and property errors reach the log.
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);

                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format(
                            "- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling _error = new ErrorLogHandling();
                _error.SaveError("", "System", "QuestionnaireAttachmentRepository/AddNewQuestionnaireAttachment", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Reached only after a validation error has been logged, so callers see 0 in place of
            // a new attachment id.
            return 0;
        }

        /// <summary>
        /// Returns true whether or not a row with this id existed; a missing row means nothing is
        /// deleted.
        /// </summary>
        public bool DeleteQuestionnaireAttachment(int id)
        {
            try
            {
                QuestionnaireAttachment _QuestionnaireAttachment = GetBy(q => q.QuestionnaireAttachmentID == id);
                if (_QuestionnaireAttachment != null)
                {
                    Delete(_QuestionnaireAttachment);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Other failures are logged with this method's name and then rethrown to the
                // caller.
                ErrorLogHandling _error = new ErrorLogHandling();
                _error.SaveError("", "System", "QuestionnaireAttachmentRepository/DeleteQuestionnaireAttachment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Questionnaire Attachment");
                throw ex;
            }
        }

        public QuestionnaireAttachment QuestionnaireAttachmentById(int Id)
        {
            try
            {
                // Returns null when no attachment has this id.
                return dataContext.QuestionnaireAttachments.Where(c => c.QuestionnaireAttachmentID == Id).FirstOrDefault();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The returned model's QuestionSet stays unset when the questionary has no mapping rows.
        /// </summary>
        public FillupQuestionsModel GetQuestionnaireAttachmentByQuestionaryIdAndRelationId(int questionaryId, int relationid)
        {
            FillupQuestionsModel _FillupQuestionsModel = new FillupQuestionsModel();
            try
            {

                // StatusId of the first answer row for this questionary, from any relation; it is
                // the type default if there are none.
                var typeId = dataContext.QuestionnaireAnswers.Where(Ques => Ques.QuestionaryID == questionaryId).Select(Ques => Ques.StatusId).FirstOrDefault();
                var questionaryMappingData = dataContext.QuestionnaireMappingDatas.Where(qn => qn.QuestionaryID == questionaryId).FirstOrDefault();
                if (questionaryMappingData != null)
                {
                    // Loads every mapping row for the same questionary, ordered by DisplayOrder,
                    // so the questions come back in form order.
                    var quesMapping = dataContext.QuestionnaireMappingDatas.Where(qm => qm.QuestionaryID == questionaryMappingData.QuestionaryID).OrderBy(qmd => qmd.DisplayOrder).ToList();
                    List<QuestionsModel> _lstQuestion = new List<QuestionsModel>();
                    List<QuestionnaireAttachmentModel> lstquestionnaireAttachmentModel = new List<QuestionnaireAttachmentModel>();
                    foreach (var qs in quesMapping)
                    {
                        var qus = dataContext.Questions.Where(q => q.QuestionID == qs.QuestionID).FirstOrDefault();
                        // Every mapping row shares the questionary id, so this lookup finds the
                        // same answer row for this relation on each pass.
                        var QuestionnaireAnswers = dataContext.QuestionnaireAnswers.Where(qe => qe.QuestionaryID == qs.QuestionaryID && qe.RelationID == relationid).FirstOrDefault();
                        if (QuestionnaireAnswers != null)
                        {
                            // Replaces the list only when an answer row exists. Otherwise the list
                            // from an earlier pass is kept, or the empty list from before the
                            // loop.
                            lstquestionnaireAttachmentModel = dataContext.QuestionnaireAttachments.Where(attachment => attachment.QuestionnaireAnswersID == QuestionnaireAnswers.QuestionnaireAnswersID).Select(attachment => new QuestionnaireAttachmentModel
                            {
                                QuestionnaireAttachmentID = attachment.QuestionnaireAttachmentID,
                                FileName = attachment.FileName,
                                Filesize = attachment.FileData != null ? ((float)attachment.FileData.Length / 1024f / 1024f) : 0f,
                                QuestionnaireAnswersID = attachment.QuestionnaireAnswersID,
                                RelationId = dataContext.QuestionnaireAnswers.Where(i => i.QuestionnaireAnswersID == attachment.QuestionnaireAnswersID).Select(i => i.RelationID).FirstOrDefault()
                            }).ToList();
                        }
                        // This starts as a new object, but FirstOrDefault below can set it to
                        // null, which is why the later checks test it.
                        QuestionnaireQuestionAnswer _QuestionnaireQuestionAnswer = new QuestionnaireQuestionAnswer();
                        if (QuestionnaireAnswers != null)
                        {
                            _QuestionnaireQuestionAnswer = dataContext.QuestionnaireQuestionAnswers.Where(qst => qst.QuestionID == qus.QuestionID && qst.QuestionnaireAnswersID == QuestionnaireAnswers.QuestionnaireAnswersID).FirstOrDefault();
                        }
                        QuestionsModel _QuestionsModel = new QuestionsModel();
                        _QuestionsModel.QuestionID = qus.QuestionID;
                        _QuestionsModel.QuestionDataTypeID = qus.QuestionDataTypeID;
                        _QuestionsModel.QuestionControlsID = qus.QuestionControlsID;
                        _QuestionsModel.QuestionnaireCategoryID = qus.QuestionnaireCategoryID;

                        // Copies the saved answer text and its id only when both the answer row
                        // and the per-question answer exist.
                        if (QuestionnaireAnswers != null && _QuestionnaireQuestionAnswer != null)
                        {
                            _QuestionsModel.FormFilledValue = _QuestionnaireQuestionAnswer.QuestionnaireQuestionAnswerData;
                            _QuestionsModel.QuestionnaireQuestionsAnswersID = _QuestionnaireQuestionAnswer.QuestionnaireQuestionsAnswersID;
                        }
                        _QuestionsModel.Options = qus.Options;
                        _QuestionsModel.Label = qus.Label;
                        _QuestionsModel.Description = qus.Description;
                        _QuestionsModel.Required = qus.Required;
                        // Assigns the answer text again unless the first answer row's status is
                        // 51. The value set above is never cleared in either case.
                        if (QuestionnaireAnswers != null && _QuestionnaireQuestionAnswer != null && typeId != 51)
                        {
                            _QuestionsModel.FormFilledValue = _QuestionnaireQuestionAnswer.QuestionnaireQuestionAnswerData;
                        }
                        // Only questions with control id 14 carry the attachment list; other
                        // questions leave it unset.
                        if (_QuestionsModel.QuestionControlsID == 14)
                        {
                            _QuestionsModel.QuestionnaireAttachmentList = lstquestionnaireAttachmentModel;
                        }
                        _lstQuestion.Add(_QuestionsModel);
                    }
                    _FillupQuestionsModel.QuestionSet = _lstQuestion.ToList();
                }
                return _FillupQuestionsModel;
            }
            catch (Exception ex)
            {
                // The logged source names QuestionnaireRepository, not this class, so log searches
                // should use that name.
                ErrorLogHandling _error = new ErrorLogHandling();
                _error.SaveError("", "System", "QuestionnaireRepository/GetQuestionnaireAttachmentByQuestionaryIdAndRelationId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Questionnaire Attachment By Questionary Id And Relation Id");
                throw ex;
            }
        }

        /// <summary>
        /// Replaces FileData with a fixed player URL prefix followed by exportFilePath, so FileData
        /// holds a link string after this call.
        /// </summary>
        public bool UpdateQuestionnaireAttachment(int FileId, string exportFilePath)
        {
            try
            {
                // The lookup result is used directly. If no row matches FileId, the next line
                // throws, and that exception reaches the general catch and is rethrown.
                QuestionnaireAttachment _QuestionnaireAttachment = dataContext.QuestionnaireAttachments.FirstOrDefault(q => q.QuestionnaireAttachmentID == FileId);
                _QuestionnaireAttachment.QuestionnaireAttachmentID = FileId;
                _QuestionnaireAttachment.FileData = "https://player.vimeo.com/video/" + exportFilePath;
                Update(_QuestionnaireAttachment);
                return true;
            }
            catch (DbEntityValidationException e)
            {
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);

                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format(
                            "- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling _error = new ErrorLogHandling();
                _error.SaveError("", "System", "QuestionnaireRepository/UpdateQuestionnaireAttachment", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
                // Validation failures are logged and reported as false. Every other exception is
                // rethrown.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
