using System;
using System.Collections.Generic;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.DAL;

namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for reading and writing specification field definitions; callers should treat a
    /// null single read or a false update or delete as "nothing done", since the shown
    /// implementation uses those results instead of throwing for missing rows or validation
    /// failures.
    /// </summary>
    public interface ISpecificationTypeRepository
    {
        /// <summary>
        /// This method is used to Get All SpecificationType
        /// </summary>
        /// <returns>Specification Type</returns>
        IList<SpecificationTypeModel> GetAllSpecificationType();

        /// <summary>
        /// This method is used to Get Specification Type By Specification Type Id
        /// </summary>
        /// <param name="specificationtypeId">Specification Type Id</param>
        /// <returns>Specification Type</returns>
        SpecificationTypeModel GetSpecificationTypeBySpecificationTypeId(int specificationtypeId);

        /// <summary>
        /// This method is used to Add New Specification Type
        /// </summary>
        /// <param name="SpecificationTypeModel">Specification Type Model</param>
        int AddNewSpecificationType(SpecificationTypeModel specificationtypeModel);

        /// <summary>
        /// This method is used to Update Specification Type
        /// </summary>
        /// <param name="SpecificationTypeModel">Specification Type Model</param>
        bool UpdateSpecificationType(SpecificationTypeModel specificationtypeModel);

        /// <summary>
        /// This method is used to Delete Specification Type
        /// </summary>
        /// <param name="specificationtypeId">Specification Type Id</param>
        bool DeleteSpecificationType(int specificationtypeId);

        /// <summary>
        /// To Check Specification Type Name Exists 
        /// </summary>
        /// <param name="specificationtypeId">specification Type Id</param>
        /// <param name="specificationName">Specification Name</param>
        /// <returns>True or False</returns>
        bool IsSpecificationTypeNameExists(int specificationtypeId, string specificationName);

        /// <summary>
        /// This method is used to GetAll Specification Type Answer List
        /// </summary>
        /// <param name="entityId">Entity Id </param>
        /// <param name="entityTypeId">Entity Type Id</param>
        /// <returns>Specification Type Model</returns>
        IList<SpecificationTypeModel> GetAllSpecificationTypeAnswerList(int entityId, int entityTypeId);

    }
}
