/*
 * Shared helpers: four UTC-to-local date conversions, three of which take and return nullable
 * DateTime, plus adding a file from a webservice request on behalf of a user id.
 */
using System;
using CalvoVio.Model.DTO;
namespace CalvoVio.Model.Repository.Interface
{
    public interface ICommonRepository
    {
        DateTime? ConvertDateFromUtcToLocal(DateTime? dt);
        DateTime? ConvertDateFromUtcToServerLocal(DateTime? dt);
        DateTime? ConvertDateFromUtcToServerDateLocal(DateTime? dt);
        DateTime ConvertDateFromUtcToLocalDate(DateTime dt);
        ResponseFileWebserviceModel AddNewFileForWebservice(RequestFileModel requestfileModel,int UserId);
    }
}
