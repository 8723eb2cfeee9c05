/*
 * Reads and writes the rows that link a relation to a relation type, using the data context
 * inherited from BaseRepository. The four read methods project matching entities into
 * RelationTypeMappingModel objects inside the query, so only three columns are fetched and no
 * tracked entities reach the caller. Adding and deleting by key go through the base AddNew, GetBy
 * and Delete helpers. Deleting by relation removes a batch directly on the context and saves it.
 * Every method logs any exception through ErrorLogHandling with a location label and then rethrows
 * it.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class RelationTypeMappingRepository : BaseRepository<RelationTypeMapping, CalvoVioDBContext>, IRelationTypeMappingRepository
    {
        /// <summary>
        /// Filters on the key and projects in the same query. FirstOrDefault yields null when no
        /// row has that ID, so callers must handle a null model.
        /// </summary>
        public RelationTypeMappingModel GetRelationTypeMappingByRelationTypeMappingID(int relationTypeMappingId)
        {
            try
            {
                var relationTypeMappingModel = dataContext.RelationTypeMappings
                     .Where(relationTypeMapping => relationTypeMapping.RelationTypeMappingID == relationTypeMappingId)
                    .Select(relationTypeMapping => new RelationTypeMappingModel
                        {
                            RelationID = relationTypeMapping.RelationID,
                            RelationTypeMappingID = relationTypeMapping.RelationTypeMappingID,
                            RelationTypeID = relationTypeMapping.RelationTypeID

                        })
                     .FirstOrDefault();

                return relationTypeMappingModel;

            }
            catch (Exception ex)
            {
                // Logging happens before the rethrow, so the failure is recorded even though the
                // caller still receives the exception.
                var objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "RelationTypeMappingRepository/GetRelationTypeMappingByRelationTypeMappingID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetRelationTypeMappingByRelationTypeMappingID");
                throw ex;
            }
        }

        /// <summary>
        /// Returns every mapping row with no filter or ordering, so the order is whatever the
        /// database returns. An empty table gives an empty list, not null.
        /// </summary>
        public IList<RelationTypeMappingModel> GetAllRelationTypeMapping()
        {
            try
            {
                var getlist = dataContext.RelationTypeMappings
                    .Select(relationTypeMapping => new RelationTypeMappingModel
                    {
                        RelationID = relationTypeMapping.RelationID,
                        RelationTypeMappingID = relationTypeMapping.RelationTypeMappingID,
                        RelationTypeID = relationTypeMapping.RelationTypeID

                    })
                    .ToList();

                return getlist;
            }
            catch (Exception ex)
            {
                var objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "RelationTypeMappingRepository/GetAllRelationTypeMapping", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllRelationTypeMapping");
                throw ex;
            }
        }

        /// <summary>
        /// Returns all mappings whose RelationID matches. For example, relationId 7 with rows for
        /// relation types 2 and 5 yields two models, and no match yields an empty list.
        /// </summary>
        public IList<RelationTypeMappingModel> GetAllRelationTypeMappingByRelationId(int relationId)
        {
            try
            {
                var getlist = dataContext.RelationTypeMappings
                     .Where(relationTypeMapping => relationTypeMapping.RelationID == relationId)
                    .Select(relationTypeMapping => new RelationTypeMappingModel
                    {
                        RelationID = relationTypeMapping.RelationID,
                        RelationTypeMappingID = relationTypeMapping.RelationTypeMappingID,
                        RelationTypeID = relationTypeMapping.RelationTypeID

                    })
                    .ToList();

                return getlist;
            }
            catch (Exception ex)
            {
                var objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "RelationTypeMappingRepository/GetAllRelationTypeMappingByRelationId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllRelationTypeMappingByRelationId");
                throw ex;
            }
        }

        /// <summary>
        /// Works like the relation filter but matches on RelationTypeID, giving every relation
        /// linked to one type.
        /// </summary>
        public IList<RelationTypeMappingModel> GetAllRelationTypeMappingByRelationTypeId(int relationTypeId)
        {
            try
            {
                var getlist = dataContext.RelationTypeMappings
                     .Where(relationTypeMapping => relationTypeMapping.RelationTypeID == relationTypeId)
                    .Select(relationTypeMapping => new RelationTypeMappingModel
                    {
                        RelationID = relationTypeMapping.RelationID,
                        RelationTypeMappingID = relationTypeMapping.RelationTypeMappingID,
                        RelationTypeID = relationTypeMapping.RelationTypeID

                    })
                    .ToList();

                return getlist;
            }
            catch (Exception ex)
            {
                var objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "RelationTypeMappingRepository/GetAllRelationTypeMappingByRelationTypeId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllRelationTypeMappingByRelationTypeId");
                throw ex;
            }
        }

        /// <summary>
        /// Copies the three model fields, including the model's RelationTypeMappingID, onto a new
        /// entity and passes it to the base AddNew. The returned ID is read from that entity after
        /// AddNew returns, so a key assigned by the store shows up only if AddNew writes it back
        /// onto this same instance.
        /// </summary>
        public int AddNewRelationTypeMapping(RelationTypeMappingModel relationTypeMappingModel)
        {
            try
            {
                var typeOfRelationEntity = new RelationTypeMapping();
                typeOfRelationEntity.RelationTypeMappingID = relationTypeMappingModel.RelationTypeMappingID;
                typeOfRelationEntity.RelationTypeID = relationTypeMappingModel.RelationTypeID;
                typeOfRelationEntity.RelationID = relationTypeMappingModel.RelationID;
                AddNew(typeOfRelationEntity);

                return typeOfRelationEntity.RelationTypeMappingID;
            }
            catch (DbEntityValidationException dbException)
            {
                // This handler must come before the general Exception handler, because a catch for
                // a derived type placed after one for its base type does not compile. It turns
                // Entity Framework's validation results into readable text for the log.
                string sError = string.Empty;
                foreach (var validationErrors in dbException.EntityValidationErrors)
                {
                    // The header names the entity's CLR type and its tracking state, for example
                    // Entity of type "RelationTypeMapping" in state "Added".
                    sError = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                       validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        // Each failed property adds one line under the header, giving the property
                        // name and the validator's message.
                        sError += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                var objErrorLogHandling = new ErrorLogHandling();
                // The built validation text replaces the generic description, so the log shows
                // which properties failed.
                objErrorLogHandling.SaveError("", "System", "RelationTypeMappingRepository/AddNewRelationTypeMapping", dbException.StackTrace.ToString(), dbException.Message.ToString(), sError);
                throw dbException;

            }
            catch (Exception ex)
            {
                var objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "RelationTypeMappingRepository/AddNewRelationTypeMapping", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at AddNewRelationTypeMapping");
                throw ex;
            }
        }

        /// <summary>
        /// Looks up a single mapping by key and returns false instead of throwing when none is
        /// found, so callers can tell a missing ID from a completed delete.
        /// </summary>
        public bool DeleteRelationTypeMapping(int relationTypeMappingId)
        {
            try
            {
                var deleteRTM = GetBy(cp => cp.RelationTypeMappingID == relationTypeMappingId);

                if (deleteRTM != null)
                {
                    Delete(deleteRTM);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                var objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "RelationTypeMappingRepository/DeleteRelationTypeMapping", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Relation Type Mapping");
                throw ex;
            }
        }

    

        /// <summary>
        /// Removes all mappings of one relation with a single RemoveRange plus SaveChanges, so the
        /// deletes are written together in one save, not one call per row.
        /// </summary>
        public bool DeleteRelationTypeMappingbyRelationId(int relationId)
        {
            try
            {
                var deleteRTM = GetByAll(cp => cp.RelationID == relationId);

                if (deleteRTM != null)
                {
                    // RemoveRange marks every returned entity as deleted on this context, and
                    // SaveChanges then issues the deletes. Both steps are needed, because without
                    // SaveChanges nothing reaches the database.
                    dataContext.RelationTypeMappings.RemoveRange(deleteRTM);
                    dataContext.SaveChanges();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                var objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "RelationTypeMappingRepository/DeleteRelationTypeMapping", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Relation Type Mapping");
                throw ex;
            }
        }

        

    }
}
