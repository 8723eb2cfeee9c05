/*
 * Declares the contract for units of measure: the full list, lookup by id, add, update, delete,
 * and two existence checks.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IUnitOfMeasureRepository
    {
        IList<UnitOfMeasuresModel> GetAllUnitOfMeasure();
        UnitOfMeasuresModel GetUnitOfMeasureByUnitOfMeasureID(int unitOfMeasureId);
        int AddNewUnitOfMeasure(UnitOfMeasuresModel unitofmeasuremodel);
        bool UpdateUnitOfMeasure(UnitOfMeasuresModel unitofmeasuremodel);
        bool DeleteUnitOfMeasure(int unitOfMeasureId);
        /// <summary>
        /// Takes the id with the name, while IsExternalReferenceExists takes the reference string
        /// alone.
        /// </summary>
        bool IsUnitOfMeasureExists(int unitOfMeasureId, string unitOfMeasureName);
        bool IsExternalReferenceExists(string externalReference);
    }
}
