/*
 * Manages the rows that link a questionnaire to its questions, each holding a questionnaire ID, a
 * question ID and a display order, through the base repository's Delete, AddNew and Update and its
 * shared dataContext. A whole questionnaire's set of rows can be replaced, read in display order
 * through a stored procedure, or removed. A single row can be loaded by its mapping ID into an
 * edit model and written back. Failures are logged through ErrorLogHandling.SaveError. The
 * replace, single-row validation and delete paths then return false, while the read paths and
 * other update errors rethrow.
 */
namespace CalvoVio.Model.Repository
{
    #region Using
    using CalvoVio.DAL;
    using CalvoVio.DAL.Entity;
    using CalvoVio.ErrorHanddling;
    using CalvoVio.Model.DTO;
    using CalvoVio.Model.Repository.Interface;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Validation;
    using System.Linq;
    #endregion
    /// <summary>
    /// Repository for the questionnaire-to-question assignment rows, using the base repository's
    /// Delete, AddNew and Update over the shared CalvoVio database context.
    /// </summary>
    public class QuestionaryMappingDataRepository : BaseRepository<CalvoVio.DAL.Entity.QuestionnaireMappingData, CalvoVio.DAL.CalvoVioDBContext>, IQuestionaryMappingDataRepository
    {

        /// <summary>
        /// To Update questionnaire question details
        /// </summary>
        public bool UpdateQuestionnaireData(List<UpdateQuestinnaryFieldModel> Questions)
        {
            // The result is set to true only after every delete and insert has run without
            // throwing, and to false by the catch block.
            bool IsUpdated;
            List<CalvoVio.DAL.Entity.QuestionnaireMappingData> QuestionnaireMappingDatas;
            CalvoVio.DAL.Entity.QuestionnaireMappingData Question;
            try
            {

                // Only the first item's QuestionaryID decides which existing rows are removed, so
                // every item in the list is expected to share it. An empty list makes
                // FirstOrDefault return null, and a null list makes FirstOrDefault throw. In both
                // cases the catch block logs the error and the method returns false.
                int questionaryId = Questions.FirstOrDefault().QuestionaryID;
                // The rows are loaded into a list before deleting, so Delete is not called while
                // the query is still being enumerated.
                QuestionnaireMappingDatas = dataContext.QuestionnaireMappingDatas.Where(c => c.QuestionaryID == questionaryId).ToList();
                foreach (CalvoVio.DAL.Entity.QuestionnaireMappingData qData in QuestionnaireMappingDatas)
                {
                    // All old rows are removed first, so the questionnaire ends up with exactly
                    // the submitted questions instead of a merge. For example, if questionnaire 5
                    // held four rows and three items arrive, the four are deleted and three are
                    // added.
                    Delete(qData);
                }
                foreach (UpdateQuestinnaryFieldModel q in Questions)
                {
                    Question = new QuestionnaireMappingData();
                    Question.QuestionaryID = q.QuestionaryID;
                    Question.QuestionID = q.QuestionID;
                    // The model's OrderId becomes the stored DisplayOrder. The read methods below
                    // sort by it or map it back to OrderId.
                    Question.DisplayOrder = q.OrderId;
                    // Each item becomes a new row and never reuses a deleted one. If an insert
                    // throws partway, the earlier Delete and AddNew calls have already been issued
                    // before the catch block returns false.
                    AddNew(Question);
                }
                IsUpdated = true;
            }
            catch (Exception copyError)
            {
                ErrorLogHandling copy = new ErrorLogHandling();
                // The exception is logged and turned into a false result instead of being
                // rethrown, so callers learn of failure only from the return value.
                copy.SaveError(string.Empty, "System", "QuestionaryMappingDataRepository/UpdateQuestionnairesData", copyError.StackTrace.ToString(), copyError.Message.ToString(), "Error generating at Is UpdateQuestionnairesData");
                IsUpdated = false;
            }
            return IsUpdated;
        }
        /// <summary>
        /// This method will be used to get the questions for the respected questionnaire after looking out for the questionnariesId.
        /// </summary>
        /// <param name="questionaryId">Is the questionary Id.</param>
        /// <returns>It will return the list of questions for the respected questionnaire.</returns>
        public IList<GetAssignQuestionnaireQuestionModel> GetAllAssignQuestionnaireByQuestionaryID(int questionaryId)
        {
            List<GetAssignQuestionnaireQuestionModel> CategoryList;
            try
            {
                // The questionnaire ID is passed as the positional parameter @p0 of the stored
                // procedure. The projection and the OrderBy run after the procedure's rows are
                // returned, sorting them by DisplayOrder ascending. For example, orders 3, 1, 2
                // come back as 1, 2, 3.
                CategoryList = dataContext.GetAssignQuestionnaireQuestions.SqlQuery("dbo.GetAllAssignQuestionnaireQuestionByQuestionaryID @p0", questionaryId)
                               .Select(qs => new GetAssignQuestionnaireQuestionModel
                               {
                                   QuestionaryMappingID = qs.QuestionaryMappingID,
                                   QuestionaryID = qs.QuestionaryID,
                                   QuestionID = qs.QuestionID,
                                   Label = qs.Label,
                                   QuestionDataTypeName = qs.QuestionDataTypeName,
                                   DisplayOrder = qs.DisplayOrder,
                                   QuestionnaireCategoryID = qs.QuestionnaireCategoryID
                               }).OrderBy(q => q.DisplayOrder).ToList();
                return CategoryList;
            }
            catch (Exception copyError)
            {
                var copy = new ErrorLogHandling();
                copy.SaveError(string.Empty, "System", "QuestionaryMappingDataRepository/GetAllAssignQuestionnaireByQuestionaryID", copyError.StackTrace.ToString(), copyError.Message.ToString(), "Error generating at Get All Questions");

                // Unlike the replace and delete methods, a failed read is logged and then rethrown
                // rather than turned into a return value.
                throw copyError;
            }
        }

        /// <summary>
        /// This method will be used to update the questionnary question list.
        /// </summary>
        /// <param name="updateQuestionnaryFieldModel">Is the UpdateQuestinnaryFieldModel Object.</param>
        /// <returns>It will return the questionnaire question list updated.</returns>
        public bool UpdateQuestionnaireQuestionList(UpdateQuestinnaryFieldModel updateQuestionnaryFieldModel)
        {
            QuestionnaireMappingData questionnaireMappingData;
            try
            {
                // FirstOrDefault yields null when no row has this mapping ID. The assignment on
                // the next line then throws, and that exception takes the general catch path, so
                // it is logged and rethrown instead of returning false.
                questionnaireMappingData = dataContext.QuestionnaireMappingDatas.FirstOrDefault(qmd => qmd.QuestionaryMappingID == updateQuestionnaryFieldModel.QuestionaryMappingID);
                questionnaireMappingData.QuestionaryID = updateQuestionnaryFieldModel.QuestionaryID;
                questionnaireMappingData.QuestionID = updateQuestionnaryFieldModel.QuestionID;
                questionnaireMappingData.DisplayOrder = updateQuestionnaryFieldModel.OrderId;
                // Update receives the tracked entity after its three fields are overwritten, so
                // the row keeps its QuestionaryMappingID. Validation failures raised here come
                // back as DbEntityValidationException.
                this.Update(questionnaireMappingData);
                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                string status = string.Empty;
                // Builds a readable message from each failed entity and property. One error would
                // log a header line such as the entity type in state Modified, followed by a line
                // like "- Property: "DisplayOrder", Error: ...".
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    status = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        status = status + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling copy = new ErrorLogHandling();
                copy.SaveError(string.Empty, "System", "QuestionaryMappingDataRepository/UpdateQuestionnaireQuestionList", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), status);
                // Validation failures are logged with the built message and reported as false. Any
                // other exception is logged and rethrown below.
                return false;
            }
            catch (Exception questionErorr)
            {
                ErrorLogHandling copy = new ErrorLogHandling();
                copy.SaveError(string.Empty, "System", "QuestionaryMappingDataRepository/UpdateQuestionnaireQuestionList", questionErorr.StackTrace.ToString(), questionErorr.Message.ToString(), string.Empty);
                throw questionErorr;
            }
        }

        /// <summary>
        /// This method will be used to get the assigned questions for the questionnaire by its questionaryMappingID
        /// </summary>
        /// <param name="questionaryMappingID">Is the questionnaryMappingId for which questionnaire needs to updated</param>
        public UpdateQuestinnaryFieldModel GetAssignQuestionnaireQuestionByQuestionaryMappingID(int questionaryMappingID)
        {
            UpdateQuestinnaryFieldModel updateQuestionnaireModel;
            try
            {
                // The filter and projection run as one query, and only the first match is taken.
                // When no row has the ID the method returns null instead of throwing. DisplayOrder
                // is mapped back to OrderId, mirroring the write in
                // UpdateQuestionnaireQuestionList, so the model can be edited and sent back to it.
                updateQuestionnaireModel = dataContext.QuestionnaireMappingDatas.Where(qmd => qmd.QuestionaryMappingID == questionaryMappingID)
                                           .Select(qmd => new UpdateQuestinnaryFieldModel
                                           {
                                               QuestionaryMappingID = qmd.QuestionaryMappingID,
                                               QuestionaryID = qmd.QuestionaryID,
                                               QuestionID = qmd.QuestionID,
                                               OrderId = qmd.DisplayOrder
                                           }).FirstOrDefault();
                return updateQuestionnaireModel;
            }
            catch (Exception questionErorr)
            {
                ErrorLogHandling copy = new ErrorLogHandling();
                copy.SaveError(string.Empty, "System", "QuestionaryMappingDataRepository/GetAssignQuestionnaireQuestionByQuestionaryMappingID", questionErorr.StackTrace.ToString(), questionErorr.Message.ToString(), "Error generating at Get Assign Questionnaire Question By Questionary MappingID");

                throw questionErorr;
            }
        }

        /// <summary>
        /// This method will be used to delete Question which are related to the respected Questionary Id.
        /// </summary>
        /// <param name="questionaryId">Is the Questionaryid.</param>
        /// <returns>It will return whether the table gets deleted or not if yes than it will return true if failed than it will return False </returns>
        public bool deleteQuestionByQuestionaryID(int questionaryId)
        {
            IList<QuestionnaireMappingData> questionList;
            bool isDeleted;
            try
            {
                // The rows are materialised first so each can be passed to Delete. A questionnaire
                // with no rows gives an empty list, the loop does nothing, and the method still
                // returns true.
                questionList = dataContext.QuestionnaireMappingDatas.Where(q => q.QuestionaryID == questionaryId).ToList();
                foreach (QuestionnaireMappingData qData in questionList)
                {
                    Delete(qData);
                }
                return isDeleted = true;
            }
            catch (Exception deleteError)
            {
                var copy = new ErrorLogHandling();
                copy.SaveError(string.Empty, "System", "QuestionaryMappingDataRepository/deleteQuestionByQuestionaryID", deleteError.StackTrace.ToString(), deleteError.Message.ToString(), "Error generating at deleteQuestionByQuestionaryID");
                // Any failure during loading or deleting is logged and reported as false. Deletes
                // issued before the failure were already passed to Delete.
                return isDeleted = false;
            }
        }
    }
}
