/*
 * Reads the questionnaires linked to one lead flow from the database context inherited through
 * BaseRepository, keeps only those whose questionnaire is active, and returns them as models
 * sorted by title. Query failures are logged, then rethrown to the caller.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity.Core.Objects;
using CalvoVio.Helper;

namespace CalvoVio.Model.Repository
{
    public class LeadFlowQuestionnaireRepository : BaseRepository<LeadFlowQuestionnaire, CalvoVioDBContext>, ILeadFlowQuestionnaireRepository
    {
        public IList<LeadFlowQuestionnaireModel> GetLeadFlowQuestionnaireByLeadflowID(int LeadflowID)
        {
            List<LeadFlowQuestionnaireModel> result;
            try
            {
                // The inner join drops any link row whose QuestionaryID has no Questionnaire row,
                // so such links never appear in the result.
                var data = from assignmentterm in this.dataContext.LeadFlowQuestionnaires
                           join terms in this.dataContext.Questionnaires on assignmentterm.QuestionaryID equals terms.QuestionaryID
                           where assignmentterm.LeadFlowID == LeadflowID && terms.IsActive == true
                           select new LeadFlowQuestionnaireModel()
                           {
                               QuestionaryID = assignmentterm.QuestionaryID,
                               LeadFlowQuestionnaireID = assignmentterm.LeadFlowQuestionnaireID,
                               LeadFlowID = assignmentterm.LeadFlowID,
                               Title = terms.Title,
                           };
                // ToList runs the query, so database errors surface inside this try. A lead flow
                // with no active questionnaires yields an empty list, not null.
                result = data.OrderBy(t => t.Title).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling tryCatchHandler = new ErrorLogHandling();
                // The error is logged under the System user with this method's path before being
                // rethrown.
                tryCatchHandler.SaveError("", "System", "LeadFlowQuestionnaireRepository/GetLeadFlowQuestionnaireByLeadflowID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get LeadFlow Questionnaire By LeadflowID");
                throw ex;
            }
            return result;
        }
    }
}
