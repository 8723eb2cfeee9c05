/*
 * Read-only contract that lists every cover type.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;
namespace CalvoVio.Model.Repository.Interface
{
   public interface ICoverTypeRepository
    {
       IList<CoverTypeModel> GetAllCoverType();
    }
}
