/*
 * Saves custom field values as specification rows for one entity, inserting a row when none exists
 * for that entity and specification type and updating the row otherwise. Each incoming model
 * supplies the type, the value and the field kind. Date fields have their value rewritten before
 * storing, and the rewritten text is also written back into the caller's model. Rows go through
 * the base repository's AddNew and Update, with the session user recorded as creator or updater.
 * Validation errors and other exceptions are logged with details and rethrown, so the boolean
 * result is true only when every item was handled.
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
    public class SpecificationRepository : BaseRepository<Specification, CalvoVioDBContext>, ISpecificationRepository
    {
        /// <summary>
        /// An empty list loops zero times and returns true. entityTypeId values 1 and 2 are handled
        /// alike, and any other value skips the EntityID and RelationID assignments.
        /// </summary>
        public bool AddSpecificationCustomFieldValue(List<SpecificationTypeModel> specificationTypeModel, int entityId, int entityTypeId)
        {
            bool success;
            try
            {
                foreach (var specificationCustomFieldValue in specificationTypeModel)
                {
                    // The match uses only EntityID and SpecificationTypeID, so the entity type
                    // plays no part in finding an existing row. FirstOrDefault takes the first
                    // match if several exist.
                    var specificationItem = dataContext.Specifications.Where(s => s.EntityID == entityId && s.SpecificationTypeID == specificationCustomFieldValue.SpecificationTypeID).FirstOrDefault();
                    if (specificationItem == null)
                    {

                        var _Specification = new Specification();
                        _Specification.SpecificationID = specificationCustomFieldValue.SpecificationID;
                        _Specification.SpecificationTypeID = specificationCustomFieldValue.SpecificationTypeID;
                        // Any entityTypeId other than 1 or 2 leaves EntityID and RelationID at
                        // their defaults on the new row.
                        if (entityTypeId == 1)
                        {
                            _Specification.EntityID = entityId;
                            _Specification.RelationID = null;
                        }
                        else if (entityTypeId == 2)
                        {
                            _Specification.EntityID = entityId;
                            _Specification.RelationID = null;
                        }
                        // FieldTypeID 3 marks a date field here. Empty or null values skip the
                        // rewrite and are stored as they are.
                        if (specificationCustomFieldValue.FieldTypeID == 3 && !string.IsNullOrEmpty(specificationCustomFieldValue.CustomFieldFilledValue))
                        {
                            // to ensure date format stored in database will be same
                            try
                            {
                                var value = specificationCustomFieldValue.CustomFieldFilledValue.Split('-');
                                // Rejoins the first three dash-separated parts, so a value a-b-c
                                // stays a-b-c while a-b-c-d becomes a-b-c; the parts are not
                                // reordered.
                                string my_var = value[0] + "-" + value[1] + "-" + value[2];
                                specificationCustomFieldValue.CustomFieldFilledValue = my_var;
                            }
                            catch {
                                // Reached only when indexing fails because the value has fewer
                                // than three parts, so the length check fails too and the value is
                                // kept unchanged.
                                var value = specificationCustomFieldValue.CustomFieldFilledValue.Split('-');
                                if (value.Length > 2)
                                {
                                    string my_var = value[1] + "-" + value[0] + "-" + value[2];
                                    specificationCustomFieldValue.CustomFieldFilledValue = my_var;
                                }
                            }
                        }
                        _Specification.EntityTypeID = entityTypeId;
                        // Uses the possibly rewritten value, which is also left in the caller's
                        // model.
                        _Specification.SpecificationValue = specificationCustomFieldValue.CustomFieldFilledValue;
                        _Specification.CreatedAt = DateTime.Now;
                        _Specification.CreatedUser = SessionHelper.UserID;
                        // The insert is handed to the base repository; whether it is saved at once
                        // depends on AddNew.
                        this.AddNew(_Specification);
                    }
                    else
                    {
                        specificationItem.SpecificationTypeID = specificationCustomFieldValue.SpecificationTypeID;
                        if (entityTypeId == 1)
                        {
                            specificationItem.EntityID = entityId;
                            specificationItem.RelationID = null;
                        }
                        else if (entityTypeId == 2)
                        {
                            specificationItem.EntityID = entityId;
                            specificationItem.RelationID = null;
                        }
                        // Same date rewrite as the insert path, applied before the existing row's
                        // value is replaced.
                        if (specificationCustomFieldValue.FieldTypeID == 3 && !string.IsNullOrEmpty(specificationCustomFieldValue.CustomFieldFilledValue))
                        {
                            // to ensure date format stored in database will be same
                            try
                            {
                                var value = specificationCustomFieldValue.CustomFieldFilledValue.Split('-');
                                string my_var = value[0] + "-" + value[1] + "-" + value[2];
                                specificationCustomFieldValue.CustomFieldFilledValue = my_var;
                            }
                            catch
                            {
                                var value = specificationCustomFieldValue.CustomFieldFilledValue.Split('-');
                                if (value.Length > 2)
                                {
                                    string my_var = value[1] + "-" + value[0] + "-" + value[2];
                                    specificationCustomFieldValue.CustomFieldFilledValue = my_var;
                                }
                            }
                        }
                        specificationItem.EntityTypeID = entityTypeId;
                        specificationItem.SpecificationValue = specificationCustomFieldValue.CustomFieldFilledValue;
                        // Only the update audit fields change here; CreatedAt and CreatedUser on
                        // the existing row are kept.
                        specificationItem.UpdatedAt = DateTime.Now;
                        specificationItem.UpdatedUser = SessionHelper.UserID;
                        this.Update(specificationItem);
                    }
                }
                // Reached only after every item was added or updated without an exception.
                success = true;
            }
            catch (DbEntityValidationException ex)
            {
                // Builds a message naming each failing entity's type and state, with one line per
                // failing property and its error.
                string getListOfErrors = string.Empty;
                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    getListOfErrors = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                                              validationErrors.Entry.Entity.GetType().Name,
                                                              validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        getListOfErrors = getListOfErrors + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                                     validationError.PropertyName,
                                                                     validationError.ErrorMessage);
                    }
                }
                var _MivoriaErrorLogHandling = new ErrorLogHandling();
                _MivoriaErrorLogHandling.SaveError("", "System", "SpecificationRepository/AddSpecificationCustomFieldValue", ex.StackTrace.ToString(), ex.Message.ToString(), getListOfErrors);
                // The caller still receives the exception after it is logged, so false is never
                // returned.
                throw ex;
            }
            catch (Exception ex)
            {
                var _MivoriaErrorLogHandling = new ErrorLogHandling();
                _MivoriaErrorLogHandling.SaveError("", "System", "SpecificationRepository/AddSpecificationCustomFieldValue", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at AddSpecificationCustomFieldValue");
                throw ex;
            }
            return success;

        }
    }
}
