using CalvoVio.DAL;
using CalvoVio.Helper;
using CalvoVio.Model.DocumentSchemaConfigure;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Model;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Token;
using CalvoVioDistributed;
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
