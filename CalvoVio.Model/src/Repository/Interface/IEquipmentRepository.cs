/*
 * Declares the equipment repository contract: one method that takes an equipment request model and
 * a user id and returns a webservice response model.
 */
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for equipment records.
    /// </summary>
    public interface IEquipmentRepository
    {
        ResponseEquipmentWebserviceModel AddNewEquipmentForWebservice(RequestEquipmentModel requestEquipmentModel, int UserId);
    }
}
