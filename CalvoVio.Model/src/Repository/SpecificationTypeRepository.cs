/*
 * Reads and writes specification types through an Entity Framework context inherited from
 * BaseRepository, converting between the SpecificationType entity and SpecificationTypeModel in
 * both directions. Read methods build the models inside the query itself, with correlated lookups
 * for the entity type and field type names, and one of them also attaches the value already stored
 * for a given entity. Write methods copy model fields onto an entity, stamp times with
 * DateTime.Now and pass the entity to the inherited AddNew, Update or Delete helpers. Most
 * failures are logged through ErrorLogHandling.SaveError and rethrown, but a validation failure
 * during update is logged and reported as false instead.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System.Data.OleDb;
using System.Data;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Implements ISpecificationTypeRepository on top of BaseRepository, which supplies dataContext
    /// and the AddNew, Update, Delete, GetBy and GetifAny helpers called below.
    /// </summary>
    public class SpecificationTypeRepository : BaseRepository<SpecificationType, CalvoVioDBContext>, 
        ISpecificationTypeRepository
    {
        /// <summary>
        /// This method is used to Get All SpecificationType
        /// </summary>
        /// <returns>Specification Type</returns>
        public IList<SpecificationTypeModel> GetAllSpecificationType()
        {
            List<SpecificationTypeModel> subArea;
            try
            {
                // The whole projection, including the two name lookups, is part of one LINQ to
                // Entities query. Each lookup takes FirstOrDefault, so a type whose entity type or
                // field type row is missing still appears, with a null name. The sort by
                // SpecificationName runs before ToList materialises the rows.
                subArea = dataContext.SpecificationTypes.
                    Select(specificationType => new SpecificationTypeModel
                    {
                        SpecificationTypeID = specificationType.SpecificationTypeID,
                        SpecificationName = specificationType.SpecificationName,
                        SpecificationEntityTypeID = specificationType.SpecificationEntityTypeID,
                        SpecificationEntityTypeName = dataContext.SpecificationEntityTypes.Where(specificationentity => specificationentity.SpecificationEntityTypeID == specificationType.SpecificationEntityTypeID).Select(specificationentity => specificationentity.SpecificationEntityTypeName).FirstOrDefault(),
                        FieldTypeID = specificationType.FieldTypeID,
                        FieldTypeName = dataContext.FieldTypes.Where(fieldtype => fieldtype.FieldTypeID == specificationType.FieldTypeID).Select(fieldtype => fieldtype.FieldTypeName).FirstOrDefault(),
                        Description = specificationType.Description,
                        Required = specificationType.Required,
                        Regexp = specificationType.Regexp,
                        Options = specificationType.Options,
                        CreatedAt = specificationType.CreatedAt,
                        CreatedUser = specificationType.CreatedUser,
                        UpdatedAt = specificationType.UpdatedAt,
                        UpdatedUser = specificationType.UpdatedUser
                    }).OrderBy(s => s.SpecificationName).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorObj = new ErrorLogHandling();

                // The log call passes a blank first argument, "System", the repository and method
                // path, the stack trace, the exception message and a fixed description.
                errorObj.SaveError("", "System", "SpecificationTypeRepository/GetAllSpecificationType",
                ex.StackTrace.ToString(), ex.Message.ToString(),
                "Error generating at Get All Specification Type");

                // The exception is rethrown after logging, so callers never receive a partial
                // list; the return below is reached only when the query succeeds.
                throw ex;
            }

            return subArea;
        }

        /// <summary>
        /// This method is used to Get Specification Type By Specification Type Id
        /// </summary>
        /// <param name="specificationtypeId">Specification Type Id</param>
        /// <returns>Specification Type</returns>
        public SpecificationTypeModel GetSpecificationTypeBySpecificationTypeId(int specificationtypeId)
        {
            SpecificationTypeModel subArea;
            try
            {
                // FirstOrDefault gives null when no row has this ID, so callers must handle a null
                // model. SpecificationEntityTypeName and FieldTypeName are not filled here, unlike
                // the list methods.
                subArea = dataContext.SpecificationTypes.Where(specificationtype => specificationtype.SpecificationTypeID == specificationtypeId).Select(specificationtype => new SpecificationTypeModel
                       {
                           SpecificationTypeID = specificationtype.SpecificationTypeID,
                           SpecificationName = specificationtype.SpecificationName,
                           SpecificationEntityTypeID = specificationtype.SpecificationEntityTypeID,
                           FieldTypeID = specificationtype.FieldTypeID,
                           Description = specificationtype.Description,
                           Required = specificationtype.Required,
                           Regexp = specificationtype.Regexp,
                           Options = specificationtype.Options,
                           CreatedAt = specificationtype.CreatedAt,
                           CreatedUser = specificationtype.CreatedUser,
                           UpdatedAt = specificationtype.UpdatedAt,
                           UpdatedUser = specificationtype.UpdatedUser
                       }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorObj = new ErrorLogHandling();

                errorObj.SaveError("", "System", "SpecificationTypeRepository/GetSpecificationTypeBySpecificationTypeId",
                ex.StackTrace.ToString(), ex.Message.ToString(),
                "Error generating at Get Specification Type By Specification Type Id");

                throw ex;
            }

            return subArea;
        }

        /// <summary>
        /// This method is used to Add New Specification Type
        /// </summary>
        /// <param name="SpecificationTypeModel">Specification Type Model</param>
        public int AddNewSpecificationType(SpecificationTypeModel specificationtypeModel)
        {

            try
            {
                // Every editable field is copied from the model, including SpecificationTypeID, so
                // the entity starts with whatever ID the caller put in the model.
                SpecificationType specificationType = new SpecificationType();
                specificationType.SpecificationTypeID = specificationtypeModel.SpecificationTypeID;
                specificationType.SpecificationName = specificationtypeModel.SpecificationName;
                specificationType.SpecificationEntityTypeID = specificationtypeModel.SpecificationEntityTypeID;
                specificationType.FieldTypeID = specificationtypeModel.FieldTypeID;
                specificationType.Description = specificationtypeModel.Description;
                specificationType.Required = specificationtypeModel.Required;
                specificationType.Regexp = specificationtypeModel.Regexp;
                specificationType.Options = specificationtypeModel.Options;
                specificationType.CreatedUser = specificationtypeModel.CreatedUser;
                specificationType.UpdatedUser = specificationtypeModel.UpdatedUser;
                // CreatedAt uses local server time, and UpdatedAt is left unset on a new row; any
                // CreatedAt on the model is ignored.
                specificationType.CreatedAt = DateTime.Now;
                AddNew(specificationType);
                // The returned ID is read from the entity after AddNew, so it is the value the
                // entity holds once that helper has run.
                return (specificationType.SpecificationTypeID);
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                string exMessage = string.Empty;
                // Each failing entity entry yields a header line with its type name and state,
                // followed by one line per failing property, for example: - Property:
                // "SpecificationName", Error: "...".
                foreach (var eve in ex.EntityValidationErrors)
                {
                    exMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        exMessage = exMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling errorObj = new ErrorLogHandling();

                errorObj.SaveError("", "System", "SpecificationTypeRepository/AddNewSpecificationType",
                ex.StackTrace.ToString(), ex.Message.ToString(),
                exMessage);
                // Unlike UpdateSpecificationType, a validation failure on insert is rethrown after
                // logging, so the caller receives the exception rather than a result code.
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other exception passes straight to the caller without being logged here.
                throw ex;
            }
        }

        /// <summary>
        /// This method is used to Update Specification Type
        /// </summary>
        /// <param name="SpecificationTypeModel">Specification Type Model</param>
        public bool UpdateSpecificationType(SpecificationTypeModel specificationtypeModel)
        {
            try
            {
                // The row must already exist; if no row has this ID, FirstOrDefault returns null
                // and the next assignment throws, which the general catch below rethrows.
                SpecificationType specificationTypeToUpdate = dataContext.SpecificationTypes.FirstOrDefault(specificationTypesobj => specificationTypesobj.SpecificationTypeID == specificationtypeModel.SpecificationTypeID);
                specificationTypeToUpdate.SpecificationTypeID = specificationtypeModel.SpecificationTypeID;
                specificationTypeToUpdate.SpecificationName = specificationtypeModel.SpecificationName;
                specificationTypeToUpdate.SpecificationEntityTypeID = specificationtypeModel.SpecificationEntityTypeID;
                specificationTypeToUpdate.FieldTypeID = specificationtypeModel.FieldTypeID;
                specificationTypeToUpdate.Description = specificationtypeModel.Description;
                specificationTypeToUpdate.Required = specificationtypeModel.Required;
                specificationTypeToUpdate.Regexp = specificationtypeModel.Regexp;
                specificationTypeToUpdate.Options = specificationtypeModel.Options;
                // CreatedUser and CreatedAt are left untouched so the original creation stamp
                // survives edits, and UpdatedAt below is always replaced with the current local
                // time.
                specificationTypeToUpdate.UpdatedUser = specificationtypeModel.UpdatedUser;
                specificationTypeToUpdate.UpdatedAt = DateTime.Now;
                // The entity was loaded from dataContext and changed in place before being handed
                // to the inherited Update helper.
                Update(specificationTypeToUpdate);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                string exMessage = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    exMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        exMessage = exMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling errorObj = new ErrorLogHandling();

                errorObj.SaveError("", "System", "SpecificationTypeRepository/UpdateSpecificationType",
                ex.StackTrace.ToString(), ex.Message.ToString(),
                exMessage);
                // A validation failure is only logged and reported as false, so callers must check
                // the result to notice that nothing was saved.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This method is used to Delete Specification Type
        /// </summary>
        /// <param name="specificationtypeId">Specification Type Id</param>
        public bool DeleteSpecificationType(int specificationtypeId)
        {
            try
            {
                // GetBy looks the row up by ID; a missing row is not an error here and yields
                // false instead of an exception.
                SpecificationType specfifiedSpecificationType = GetBy(specificationtypeobj => specificationtypeobj.SpecificationTypeID == specificationtypeId);
                if (specfifiedSpecificationType != null)
                {
                    Delete(specfifiedSpecificationType);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorObj = new ErrorLogHandling();

                errorObj.SaveError("", "System", "SpecificationTypeRepository/DeleteSpecificationType",
                ex.StackTrace.ToString(), ex.Message.ToString(),
                "Error generating at Delete Specification Type");

                throw ex;
            }
        }

        /// <summary>
        /// To Check Specification Type Name Exists 
        /// </summary>
        /// <param name="specificationtypeId">specification Type Id</param>
        /// <param name="specificationName">Specification Name</param>
        /// <returns>True or False</returns>
        public bool IsSpecificationTypeNameExists(int specificationtypeId, string specificationName)
        {
            bool IsSpecificationTypeNameExists;
            try
            {
                // The row with the given ID is excluded, so an edit that keeps its own name is not
                // reported as a duplicate. Example: with a single row {ID 1, "Color"}, a call with
                // (1, "Color") returns false, while (2, "Color") returns true because another row
                // already uses that name.
                IsSpecificationTypeNameExists = GetifAny(specificationtypeobj => specificationtypeobj.SpecificationTypeID != specificationtypeId
                    && specificationtypeobj.SpecificationName == specificationName);

            }
            catch (Exception ex)
            {
                ErrorLogHandling errorObj = new ErrorLogHandling();

                errorObj.SaveError("", "System", "ProcessingItemCustomFieldRepository/IsSpecificationTypeNameExists",
                ex.StackTrace.ToString(), ex.Message.ToString(),
                "Error generating at Is Specification Type Name Exists Or Not");

                throw ex;
            }
            return (IsSpecificationTypeNameExists);
        }

        /// <summary>
        /// This method is used to GetAll Specification Type Answer List
        /// </summary>
        /// <param name="entityId">Entity Id </param>
        /// <param name="entityTypeId">Entity Type Id</param>
        /// <returns>Specification Type Model</returns>
        public IList<SpecificationTypeModel> GetAllSpecificationTypeAnswerList(int entityId, int entityTypeId)

        {
            // Lists every type whose SpecificationEntityTypeID equals entityTypeId and, for each
            // one, the first stored Specification value recorded for entityId. Example: with
            // entityTypeId 3 and entityId 10, only types of entity type 3 are returned, and a type
            // without a Specification row for entity 10 gets a null CustomFieldFilledValue.
            List<SpecificationTypeModel> subArea;

            try
            {
                subArea = new List<SpecificationTypeModel>();
                //To Get All Specification Type Answer List 
                subArea = dataContext.SpecificationTypes.Where(specificationType => specificationType.SpecificationEntityTypeID == entityTypeId).
                    Select(specificationType => new SpecificationTypeModel
                    {
                        SpecificationTypeID = specificationType.SpecificationTypeID,
                        SpecificationName = specificationType.SpecificationName,
                        SpecificationEntityTypeID = specificationType.SpecificationEntityTypeID,
                        SpecificationEntityTypeName = dataContext.SpecificationEntityTypes.Where(specificationentity => specificationentity.SpecificationEntityTypeID == specificationType.SpecificationEntityTypeID).Select(specificationentity => specificationentity.SpecificationEntityTypeName).FirstOrDefault(),
                        FieldTypeID = specificationType.FieldTypeID,
                        FieldTypeName = dataContext.FieldTypes.Where(fieldtype => fieldtype.FieldTypeID == specificationType.FieldTypeID).Select(fieldtype => fieldtype.FieldTypeName).FirstOrDefault(),
                        Description = specificationType.Description,
                        Required = specificationType.Required,
                        Regexp = specificationType.Regexp,
                        Options = specificationType.Options,
                        CreatedAt = specificationType.CreatedAt,
                        CreatedUser = specificationType.CreatedUser,
                        UpdatedAt = specificationType.UpdatedAt,
                        UpdatedUser = specificationType.UpdatedUser,
                        CustomFieldFilledValue = dataContext.Specifications.Where(c => c.EntityID == entityId &&
                        c.SpecificationTypeID == specificationType.SpecificationTypeID).Select(c => c.SpecificationValue).FirstOrDefault(),
                    }).OrderBy(s => s.SpecificationName).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorObj = new ErrorLogHandling();

                errorObj.SaveError("", "System", "SpecificationTypeRepository/GetAllSpecificationType",
                ex.StackTrace.ToString(), ex.Message.ToString(),
                "Error generating at Get All Specification Type");

                throw ex;
            }

            // The list is sorted by name and holds one model per matching type, or none when no
            // type belongs to entityTypeId.
            return subArea;
        }
    }
}
