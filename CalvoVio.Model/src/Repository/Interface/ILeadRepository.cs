/*
 * Declares add, update and delete of leads for a webservice; add and update also take a user id
 * and return a lead-specific response.
 */
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for lead records.
    /// </summary>
    public interface ILeadRepository
    {
        ResponseLeadWebserviceModel AddNewLeadForWebservice(RequestLeadModel requestleadModel, int UserId);
        ResponseLeadWebserviceModel UpdateLeadForWebservice(RequestLeadModel requestleadModel, int UserId);
        ResponseWebserviceModel DeleteLeadForWebservice(RequestDeleteLeadModel requestdeleteleadModel);
    }
}
