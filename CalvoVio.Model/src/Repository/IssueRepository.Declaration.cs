using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;
using System.Net.Mail;
using CalvoVio.Model.DTO;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System.Linq.Expressions;
using CalvoVio.ErrorHanddling;
using System.Data.SqlClient;
using CalvoVio.DAL;
namespace CalvoVio.Model.Repository
{
    public partial class IssueRepository : BaseRepository<Issue, CalvoVioDBContext>, IIssueRepository
    {
    }
}
