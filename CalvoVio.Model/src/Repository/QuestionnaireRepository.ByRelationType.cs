/*
 * Reads active questionnaires with relation type 7, copies five of their fields into
 * QuestionnaireModel objects and returns them sorted by title. Any failure is logged through
 * ErrorLogHandling and then rethrown.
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
using System.Transactions;
using System.Web;

namespace CalvoVio.Model.Repository
{
    public partial class QuestionnaireRepository : BaseRepository<Questionnaire, CalvoVioDBContext>, IQuestionnaireRepository
    {
        public IList<QuestionnaireModel> GetAllQuestionnaireByRelationType()
        {
            List<QuestionnaireModel> questionnaireModelList;
            try
            {
                // Both conditions must hold: a questionnaire is skipped if its relation type
                // differs or IsActive is not true. The query does not run until ToList.
                var query = dataContext.Questionnaires.Where(q => q.RelationTypeID == 7 && q.IsActive == true)
                .Select(q => new QuestionnaireModel
                {
                    QuestionaryID = q.QuestionaryID,
                    Title = q.Title,
                    IsActive = q.IsActive,
                    RelationTypeID = q.RelationTypeID,
                    IsExternal = q.IsExternal
                });

                // ToList runs the query; when nothing matches, the result is an empty list, not
                // null.
                questionnaireModelList = query.OrderBy(q => q.Title).ToList();
                return questionnaireModelList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorHanddling = new ErrorLogHandling();
                // The log entry holds the method path, stack trace and message; the rethrow still
                // passes the failure to callers.
                objErrorHanddling.SaveError("", "System", "QuestionnaireRepository/GetAllQuestionnaireByRelationType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Questionnaire By Relation Type");
                throw ex;
            }
        }
    }
}
