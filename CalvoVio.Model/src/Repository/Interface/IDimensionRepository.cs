/*
 * Declares a read of all dimensions and a bulk update over a dimension list, reported as a bool.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for dimension records.
    /// </summary>
    public interface IDimensionRepository
    {
        IList<DimensionModel> GetAllDimensions();
        bool UpdateAllowDimension(IList<DimensionModel> dimensionModel);
    }
}
