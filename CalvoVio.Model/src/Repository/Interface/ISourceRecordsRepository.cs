/*
 * Declares add, update and delete of source records for a webservice; add and update take a user
 * id and return a source-record response.
 */
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for source records records.
    /// </summary>
    public interface ISourceRecordsRepository
    {
        ResponseSourceRecordWebserviceModel AddNewSourceRecordForWebservice(RequestSourceRecordModel requestSourceRecordModel, int UserId);
        ResponseSourceRecordWebserviceModel UpdateSourceRecordForWebservice(RequestSourceRecordModel requestSourceRecordModel, int UserId);
        /// <summary>
        /// Unlike add and update, delete takes no user id and returns the generic response type.
        /// </summary>
        ResponseWebserviceModel DeleteSourceRecordForWebservice(RequestDeleteSourceRecordModel requestDeleteSourceRecordModel);
    }
}
