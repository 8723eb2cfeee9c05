/*
 * Reads every specification entity type from the database context, projects each row into a model
 * with its ID, name and audit fields, and returns the models sorted by name. Any failure is
 * written to the error log under the system user and then rethrown to the caller.
 */
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Newtonsoft.Json;
using System.Data.Entity.Validation;
using System.Dynamic;
using System.Data.Entity;
using CalvoVio.DAL.Entity;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace CalvoVio.Model.Repository
{
    public class SpecificationEntityTypeRepository : BaseRepository<SpecificationEntityType, CalvoVioDBContext>, ISpecificationEntityTypeRepository
    {
        public IList<SpecificationEntityTypeModel> GetAllSpecificationEntityType()
        {
            List<SpecificationEntityTypeModel> userlist;
            ErrorLogHandling _MivoriaErrorLogHandling;
            try
            {

                // The projection stays a query, so only the listed columns are selected and
                // nothing runs until the list is built below.
                var specificationEntityTypeQuery = dataContext.SpecificationEntityTypes.Select(specificationEntityType => new SpecificationEntityTypeModel
                {
                    SpecificationEntityTypeID = specificationEntityType.SpecificationEntityTypeID,
                    SpecificationEntityTypeName = specificationEntityType.SpecificationEntityTypeName,
                    CreatedAt = specificationEntityType.CreatedAt,
                    CreatedUser = specificationEntityType.CreatedUser,
                    UpdatedAt = specificationEntityType.UpdatedAt,
                    UpdatedUser = specificationEntityType.UpdatedUser,
                });

                // Sorting happens inside the query before ToList runs it; an empty table yields an
                // empty list, not null.
                userlist = specificationEntityTypeQuery.OrderBy(st => st.SpecificationEntityTypeName).ToList();
            }
            catch (Exception ex)
            {
                _MivoriaErrorLogHandling = new ErrorLogHandling();
                // Logs the stack trace and message under this method's path, so the failure is
                // recorded before the caller sees it.
                _MivoriaErrorLogHandling.SaveError("", "System", "SpecificationEntityTypeRepository/GetAllSpecificationEntityType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Specification Entity Type");
                throw ex;
            }
            return userlist;

        }

    }
}
