using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using Newtonsoft.Json;
using System.Data.SqlClient;

namespace CalvoVio.Model.Repository
{
    public partial class QuestionnaireRepository : BaseRepository<Questionnaire, CalvoVioDBContext>, IQuestionnaireRepository
    {
        /// <summary>
        /// Empty constructor; the repository adds no setup beyond what BaseRepository provides for
        /// Questionnaire and CalvoVioDBContext.
        /// </summary>
        public QuestionnaireRepository()
        {
        }
    }
}
