/*
 * Builds the sales fill-up view of one questionnaire for one quote: its questions in display
 * order, each with its definition fields, any answer saved for that quote, and the attachments of
 * that quote's answer set. Mapping rows choose and order the questions, and Questions supplies
 * each definition. The quote's QuestionnaireAnswers record links to both the stored answers and
 * the attachments. A questionnaire with no mapping rows yields an empty model, and any failure is
 * logged and then thrown on to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL.Entity;
using CalvoVio.DAL;
using System.Data.SqlClient;
using System.Data;
using CalvoVio.Model.DTO;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    public partial class QuestionnaireRepository : BaseRepository<Questionnaire, CalvoVioDBContext>, CalvoVio.Model.Repository.Interface.IQuestionnaireRepository
    {
        /// <summary>
        /// A new model is always returned when no exception occurs; QuestionSet, QuestionaryID and
        /// Title are filled only when at least one mapping row exists.
        /// </summary>
        public FillupQuestionsForSalesModel GetQuoteQuestionnaireQuestionByQuestionaryId(int questionaryId, int quoteId)
        {
            FillupQuestionsForSalesModel fillupQuestionModel = new FillupQuestionsForSalesModel();
            try
            {
                // The status comes from the first answer record of the questionnaire for any
                // quote, not only for quoteId, and is null when no such record exists.
                int? QuestionaryStatusId = dataContext.QuestionnaireAnswers.Where(Ques => Ques.QuestionaryID == questionaryId).Select(Ques => Ques.StatusId).FirstOrDefault();
                // Serves only as an existence test; without a mapping row the model keeps its
                // default values.
                var questionaryMappingData = dataContext.QuestionnaireMappingDatas.Where(qn => qn.QuestionaryID == questionaryId).FirstOrDefault();
                if (questionaryMappingData != null)
                {
                    var questionarydata = dataContext.QuestionnaireMappingDatas.Where(qm => qm.QuestionaryID == questionaryMappingData.QuestionaryID);
                    // DisplayOrder fixes the order of the questions in QuestionSet.
                    var questionaryMappingDatas = questionarydata.OrderBy(qmd => qmd.DisplayOrder).ToList();

                    List<QuestionsModel> QuestionsList = new List<QuestionsModel>();
                    // Declared outside the loop, so each question receives the list as it stands
                    // in its own iteration; the list stays empty when the quote has no answer
                    // record.
                    List<QuestionnaireAttachmentModel> questionnaireAttachmentModelList = new List<QuestionnaireAttachmentModel>();
                    foreach (var qs in questionaryMappingDatas)
                    {
                        // Loads the question definition for the mapped question id.
                        var qus = dataContext.Questions.Where(q => q.QuestionID == qs.QuestionID).FirstOrDefault();
 
                        //Check Mapping and Get Question Answers
                        var QuestionnaireAnswers = dataContext.QuestionnaireAnswers.Where(qe => qe.QuoteID == (Int32?)quoteId && qe.QuestionaryID == qs.QuestionaryID).FirstOrDefault();
                        //check if the Attachments exsists for the perticular question
                        //Start
                        if (QuestionnaireAnswers != null)
                        {
                            // Attachments are matched by the answer set id alone, so every
                            // question of the quote receives the same set.
                            var questionnaireAttachments = dataContext.QuestionnaireAttachments.Where(attachment => attachment.QuestionnaireAnswersID == (Int32?)QuestionnaireAnswers.QuestionnaireAnswersID);
                            // Filesize is in megabytes, and the float cast keeps the fraction:
                            // 524,288 bytes give 0.5 and 2,097,152 bytes give 2. A null FileData
                            // gives 0.
                            questionnaireAttachmentModelList = (from attachment in questionnaireAttachments
                                                                select new QuestionnaireAttachmentModel()
                                                                {
                                                                    QuestionnaireAttachmentID = attachment.QuestionnaireAttachmentID
                                                                    ,
                                                                    FileName = attachment.FileName
                                                                    ,
                                                                    FileData = attachment.FileData
                                                                    ,
                                                                    Filesize = attachment.FileData != null ? ((float)attachment.FileData.Length / 1024) / 1024 : 0
                                                                    ,
                                                                    QuestionnaireAnswersID = attachment.QuestionnaireAnswersID
                                                                }).ToList();
                        }
                        //End
                        QuestionnaireQuestionAnswer answers = new QuestionnaireQuestionAnswer();
                        // answers starts as an empty entity and is replaced only when the quote
                        // has an answer record; that lookup may then return null, so later reads
                        // check both values.
                        if (QuestionnaireAnswers != null)
                        {
                           answers = dataContext.QuestionnaireQuestionAnswers.Where(qst => qst.QuestionID == qus.QuestionID && qst.QuestionnaireAnswersID == QuestionnaireAnswers.QuestionnaireAnswersID).FirstOrDefault();
                        }

                        QuestionsModel Quest = new QuestionsModel();
                        Quest.QuestionID = qus.QuestionID;
                        Quest.QuestionDataTypeID = qus.QuestionDataTypeID;
                        Quest.QuestionControlsID = qus.QuestionControlsID;
                        Quest.QuestionnaireCategoryID = qus.QuestionnaireCategoryID;
                        // Copies the stored answer text and its id only when an answer row exists
                        // for this question.
                        if (QuestionnaireAnswers != null && answers != null)
                        {
                            Quest.FormFilledValue = answers.QuestionnaireQuestionAnswerData;
                            Quest.QuestionnaireQuestionsAnswersID = answers.QuestionnaireQuestionsAnswersID;
                        }
                        if (QuestionnaireAnswers != null)
                        {
                            // IsQuote is nullable, so it must be true and not null; the model flag
                            // is only ever set to true, so one marked record keeps it true.
                            if (QuestionnaireAnswers.IsQuote != null && QuestionnaireAnswers.IsQuote == true)
                            {
                                fillupQuestionModel.IsQuote = true;
                            }
                        }
                        Quest.Options = qus.Options;
                        Quest.Label = qus.Label;
                        Quest.Description = qus.Description;
                        Quest.Required = qus.Required;
                        // When QuestionaryStatusId is null this comparison holds, because a null
                        // int? never equals an int.
                        if (QuestionnaireAnswers != null && answers != null && QuestionaryStatusId != Convert.ToInt32(CalvoVio.Model.Helper.HelperModel.StatuesTypes.StatusSubmit))
                        {
                            Quest.FormFilledValue = answers.QuestionnaireQuestionAnswerData;
                        }                        

                        // Each question is given a reference to the list built in this iteration.
                        Quest.QuestionnaireAttachmentList = questionnaireAttachmentModelList;
                        QuestionsList.Add(Quest);
                    }
                    fillupQuestionModel.QuestionSet = QuestionsList.ToList();
                    fillupQuestionModel.QuestionaryID = questionaryId;
                    // Title is null when no Questionnaire row has this id.
                    fillupQuestionModel.Title = dataContext.Questionnaires.Where(q => q.QuestionaryID == fillupQuestionModel.QuestionaryID).Select(q => q.Title).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrorLogHandling = new ErrorLogHandling();
                // Records the stack trace and message before the exception is passed on to the
                // caller.
                ErrorLogHandling.SaveError("", "System", "QuestionnaireRepository/GetQuoteQuestionnaireQuestionByQuestionaryId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Quote Questionnaire Question By Questionary Id");
                throw ex;
            }
            return fillupQuestionModel;
        }
    }
}
