/*
 * Reads every field type row, turns each into a FieldTypeModel with its ID, name and description,
 * and returns the list sorted by name. If anything fails, the error is logged through
 * ErrorLogHandling.SaveError with a fixed location and message, then rethrown, so callers still
 * receive the exception.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class FieldTypeRepository : BaseRepository<FieldType, CalvoVioDBContext>, IFieldTypeRepository
    {
        /// <summary>
        /// Get All Field Type Details
        /// </summary>
        ///  <returns> Field Type Detail objects</returns>
        public IList<FieldTypeModel> GetAllFieldType()
        {
            List<FieldTypeModel> lstFieldType;
            try
            {
                // The projection comes before the ordering, so the sort uses the model's
                // FieldTypeName. ToList runs the query inside the try block, so a failing query
                // reaches the logging catch.
                lstFieldType = dataContext.FieldTypes.Select(fieldType => new FieldTypeModel
                {
                    FieldTypeID = fieldType.FieldTypeID,
                    FieldTypeName = fieldType.FieldTypeName,
                    Description=fieldType.Description
                }).OrderBy(ft => ft.FieldTypeName).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "FieldTypeRepository/GetAllFieldType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Field Type");
                throw ex;
            }
            return lstFieldType;
        }


    }
}
