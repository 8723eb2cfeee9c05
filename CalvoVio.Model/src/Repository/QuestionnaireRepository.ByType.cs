/*
 * Reads questionnaires through the repository's shared database context. One method turns a
 * questionnaire's relation type into a label, and the other projects every questionnaire into a
 * model list sorted by title, logging any failure before passing it on.
 */
using CalvoVio.Model.Repository;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using System.Collections.Generic;
using CalvoVio.DAL;
using System;
using System.Linq;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using System.Xml.Serialization;

namespace CalvoVio.Model.Repository
{
    public partial class QuestionnaireRepository : BaseRepository<Questionnaire, CalvoVioDBContext>, IQuestionnaireRepository
    {

        public string CheckQuestionnaireType(int questionnaireId)
        {
            // FirstOrDefault yields 0 when no questionnaire has this id, so an unknown id ends
            // with an empty string.
            int intRelationtTypeId = dataContext.Questionnaires.Where(q => q.QuestionaryID == questionnaireId).Select(q => q.RelationTypeID).FirstOrDefault();
            if (intRelationtTypeId != 0)
            {
                // Only type 7 or 8 gets a label; any other value, such as 3, falls through to the
                // empty string.
                if (intRelationtTypeId == 7) return "Quote Version";
                else if (intRelationtTypeId == 8) return "Quote";
            }
            return string.Empty;
        }

        public IList<QuestionnaireModel> GetAllQuestionnaireByType()
        {
            try
            {
                var qq =
                    from q in dataContext.Questionnaires
                    select new QuestionnaireModel
                    {
                        QuestionaryID = q.QuestionaryID,
                        Title = q.Title,
                        IsActive = q.IsActive,
                        RelationTypeID = q.RelationTypeID,
                        IsExternal = q.IsExternal
                    };
                // ToList runs the query here, so database errors raised while sorting or reading
                // are caught below.
                return qq.OrderBy(q => q.Title).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                // The stack trace and message are stored before the exception goes back to the
                // caller.
                log.SaveError("", "System", "QuestionnaireRepository/GetAllQuestionnaireByType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Questionnaire By Type");
                throw ex;
            }

        }

    }
}
