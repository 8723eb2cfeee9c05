/*
 * Builds the fill-up view of one questionnaire for one lead. It reads the questionnaire's mapped
 * questions in display order, pairs each with that lead's saved answer and attachments, and
 * returns them with the questionnaire title. Every lookup goes through the repository's shared
 * dataContext, with several queries per question. Any exception is written to the error log and
 * then thrown again.
 */
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.Entity;
using System.Runtime.Serialization.Json;


namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// FileName     : QuestionnaireRepository.cs
    /// Description  : This is used to perfoem all database operation for Questionnaire Master
    /// </summary>
    public partial class QuestionnaireRepository : BaseRepository<DAL.Entity.Questionnaire, DAL.CalvoVioDBContext>, IQuestionnaireRepository
    {
        /// <summary>
        /// Gets list of Lead type questionnaire question list by id for preview
        /// </summary>
        /// <param name="questionaryId"></param>
        /// <param name="leadId"></param>
        /// <returns></returns>

        public FillupQuestionsForSalesModel GetLeadQuestionnaireQuestionByQuestionaryId(int questionaryId, int leadId)
        {
            // Created before the try so that a questionnaire without mapping rows still returns
            // this model, with an empty question set, no title and QuestionaryID left at its
            // default.
            FillupQuestionsForSalesModel fillupQuestionModel = new FillupQuestionsForSalesModel();
            List<QuestionsModel> objQuestionsModel = new List<QuestionsModel>();
            List<QuestionnaireAttachmentModel> objQuestionnaireAttachmentModel = new List<QuestionnaireAttachmentModel>();

            try
            {


                // Takes StatusId from the first answer header of this questionnaire for any lead,
                // not only leadId; with no header at all the value is 0.
                int status = dataContext.QuestionnaireAnswers.Where(Ques => Ques.QuestionaryID == questionaryId).Select(Ques => Ques.StatusId).FirstOrDefault();
                QuestionnaireMappingData questionaryMapping = dataContext.QuestionnaireMappingDatas.FirstOrDefault(qn => qn.QuestionaryID == questionaryId);


                if (questionaryMapping != null)
                {
                    // Reads every mapping row of the questionnaire, sorted by DisplayOrder, and
                    // that order becomes the order of QuestionSet.
                    List<DAL.Entity.QuestionnaireMappingData> columns = dataContext.QuestionnaireMappingDatas.Where(qm => qm.QuestionaryID == questionaryMapping.QuestionaryID).OrderBy(qmd => qmd.DisplayOrder).ToList();

                    foreach (var qs in columns) // Questiomary mapping 
                    {
                        // The question row must exist: if none matches, reading qus below throws,
                        // and the catch logs and rethrows the exception.
                        var qus = dataContext.Questions.FirstOrDefault(q => q.QuestionID == qs.QuestionID);

                        // The filter uses only leadId and the questionnaire id, which is the same
                        // for every mapping row, so each pass finds the same answer header.
                        var QuestionnaireAnswers = dataContext.QuestionnaireAnswers.FirstOrDefault(qe => qe.LeadID == leadId && qe.QuestionaryID == qs.QuestionaryID);

                        if (QuestionnaireAnswers != null)
                        {

                            // Filesize is in megabytes: a 2,097,152-byte file gives 2097152 / 1024
                            // / 1024 = 2.0, and a null FileData gives 0.
                            var qa = dataContext.QuestionnaireAttachments.Where(attachment => attachment.QuestionnaireAnswersID == QuestionnaireAnswers.QuestionnaireAnswersID)
                                      .Select(attachment => new QuestionnaireAttachmentModel
                                      {
                                          QuestionnaireAttachmentID = attachment.QuestionnaireAttachmentID,
                                          FileName = attachment.FileName,
                                          FileData = attachment.FileData,
                                          QuestionnaireAnswersID = attachment.QuestionnaireAnswersID,
                                          Filesize = (attachment.FileData != null) ? ((attachment.FileData.Length) / 1024f) / 1024f : 0f
                                      }).ToList();

                            // When the lead has no answer header, this list stays the empty one
                            // created at the start, so every question then gets no attachments.
                            objQuestionnaireAttachmentModel = qa;
                        }

                        QuestionnaireQuestionAnswer questionAnswer = new QuestionnaireQuestionAnswer();
                        if (QuestionnaireAnswers != null)
                        {

                            // FirstOrDefault returns null when this question has no saved answer
                            // under the header, and the checks below guard against that.
                            questionAnswer = dataContext.QuestionnaireQuestionAnswers.Where(qst => qst.QuestionID == qus.QuestionID && qst.QuestionnaireAnswersID == QuestionnaireAnswers.QuestionnaireAnswersID).FirstOrDefault();
                        }
                        QuestionsModel objQuestions = new QuestionsModel()
                        {
                            QuestionID = qus.QuestionID,
                            QuestionDataTypeID = qus.QuestionDataTypeID,
                            QuestionControlsID = qus.QuestionControlsID,
                            QuestionnaireCategoryID = qus.QuestionnaireCategoryID,
                            Options = qus.Options,
                            Label = qus.Label,
                            Description = qus.Description,
                            Required = qus.Required,


                        };
                        // Only an answered question gets FormFilledValue and its answer row id;
                        // otherwise both keep the model's defaults.
                        if (QuestionnaireAnswers != null && questionAnswer != null)
                        {
                            objQuestions.FormFilledValue = questionAnswer.QuestionnaireQuestionAnswerData;
                            objQuestions.QuestionnaireQuestionsAnswersID = questionAnswer.QuestionnaireQuestionsAnswersID;
                        }
                        if (QuestionnaireAnswers != null && questionAnswer != null && status != 51)
                        {
                            objQuestions.FormFilledValue = questionAnswer.QuestionnaireQuestionAnswerData;

                        }

                        // Each question carries the whole attachment list of the lead's answer
                        // header, not only the attachments of that one question.
                        objQuestions.QuestionnaireAttachmentList = objQuestionnaireAttachmentModel;


                        objQuestionsModel.Add(objQuestions);

                    }



                    fillupQuestionModel.QuestionSet = objQuestionsModel.ToList();

                    fillupQuestionModel.QuestionaryID = questionaryId;
                    // Title is looked up separately and stays null if no Questionnaires row has
                    // this id.
                    fillupQuestionModel.Title = dataContext.Questionnaires.Where(q => q.QuestionaryID == fillupQuestionModel.QuestionaryID).Select(q => q.Title).FirstOrDefault();
                }
            }
            catch (Exception ioex)
            {
                // The error is saved with the method path, stack trace and message before the
                // exception leaves the method.
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "QuestionnaireRepository/GetLeadQuestionnaireQuestionByQuestionaryId", ioex.StackTrace.ToString(), ioex.Message.ToString(), "Error generating at Get Lead Questionnaire Question By Questionary Id");
                throw ioex;
            }




            return fillupQuestionModel;
        }
    }


}
