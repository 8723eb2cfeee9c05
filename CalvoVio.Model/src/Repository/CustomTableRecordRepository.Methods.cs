using CalvoVio.DAL;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using Newtonsoft.Json.Linq;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Web;
using System.Web.Hosting;

namespace CalvoVio.Model.Repository
{
    public partial class CustomTableRecordRepository : BaseRepository<object, CalvoVioDBContext>, ICustomTableRecordRepository
    {
    }
}
