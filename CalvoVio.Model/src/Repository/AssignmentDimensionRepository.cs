/*
 * Manages the links between assignments and dimension values: adding a batch of links, removing
 * one link, and listing the dimension values that are or are not linked to a given assignment.
 * Writes go through the base repository's AddNew and Delete. Reads use the data context directly,
 * two of them through stored procedures run with SqlQuery. Failures are logged through
 * ErrorLogHandling with a tag for each method. The add and read methods rethrow the error, while
 * the delete method keeps it and returns false.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class AssignmentDimensionRepository : BaseRepository<CalvoVio.DAL.Entity.AssignmentDimension, CalvoVioDBContext>,
        IAssignmentDimensionRepository
    {
        /// <summary>
        /// Add Assignment Dimension
        /// </summary>
        /// <param name="assignmentdimensionModel"></param>
        /// <returns></returns>
        public bool addAssignmentDimension(IList<AssignmentDimensionModel> assignmentdimensionModel)
        {
            try
            {

                foreach (var item in assignmentdimensionModel)
                {
                    AssignmentDimension assignmentDimension = new AssignmentDimension();

                    assignmentDimension.AssignmentID = item.AssignmentID;
                    assignmentDimension.DimensionValueID = item.DimensionValueID;
                    // Every row gets SecuritySettingID 1, whatever the input model holds.
                    assignmentDimension.SecuritySettingID = 1;
                    // The creator comes from the current session's user, while the updater is
                    // copied from the incoming model, so the two can differ.
                    assignmentDimension.CreatedUser = SessionHelper.UserID;
                    assignmentDimension.UpdatedUser = item.UpdatedUser;
                    // Uses local server time from DateTime.Now, not UTC.
                    assignmentDimension.CreatedAt = DateTime.Now;
                    this.AddNew(assignmentDimension);
                }

                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                string errorMessage = string.Empty;
                foreach (DbEntityValidationResult validationResult in e.EntityValidationErrors)
                {
                    errorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                 validationResult.Entry.Entity.GetType().Name,
                                 validationResult.Entry.State);
                    foreach (DbValidationError error in validationResult.ValidationErrors)
                    {
                        // Each property error is added on a new line in the form - Property:
                        // "Name", Error: "text".
                        errorMessage = errorMessage + System.Environment.NewLine
                                 + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                 error.PropertyName,
                                 error.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "AssignmentDimensionRepository/addAssignmentDimension", e.StackTrace.ToString(), e.Message.ToString(), errorMessage);
                throw e;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "AssignmentDimensionRepository/addAssignmentDimension", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at add assignment Dimension");
                throw ex;
            }
        }

        /// <summary>
        /// Delete Assignment Dimension
        /// </summary>
        /// <param name="synergyPortalAssignmentID"></param>
        /// <param name="dimensionValueID"></param>
        public bool DeleteAssignmentDimension(int synergyPortalAssignmentID, int dimensionValueID)
        {
            try
            {
                var result = false;
                // Matches on both the assignment and the dimension value. If several rows match,
                // only the first one found is deleted.
                var dd = dataContext.AssignmentDimensions.Where(d => d.AssignmentID == synergyPortalAssignmentID && d.DimensionValueID == dimensionValueID).FirstOrDefault();
                if (dd != null)
                {
                    Delete(dd);
                    result = true;
                }
                return result;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "AssignmentDimensionRepository/DeleteAssignmentDimension", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete User Dimension Value");
                // Here an error is logged and turned into false, so callers cannot tell a failure
                // from a row that was not found.
                return false;
            }
        }

        /// <summary>
        /// Get Assign Assignment Dimension By Synergy Portal Assignment ID
        /// </summary>
        /// <returns></returns>
        public IList<AssignmentDimensionModel> GetAssignAssignmentDimensionBySynergyPortalAssignmentID(int SynergyPortalAssignmentID)
        {
            try
            {
                // SqlQuery returns an enumerable result rather than a composable query. The
                // procedure therefore returns every assigned link, and the filter by assignment
                // below runs in memory over all of them.
                var getassignassignmentdimension = dataContext.GetAssignAssignmentDimensions.SqlQuery("GetAllAssignAssignmentDimensions");
                List<AssignmentDimensionModel> getassignassignmentdimensionModel = getassignassignmentdimension.Where(assignmentdimensionvalue => assignmentdimensionvalue.AssignmentID == SynergyPortalAssignmentID)
                     .Select(assignmentdimensionvalue => new AssignmentDimensionModel
                     {
                         AssignmentDimensionID = assignmentdimensionvalue.AssignmentDimensionID,
                         DimensionValueID = assignmentdimensionvalue.DimensionValueID,
                         AssignmentID = assignmentdimensionvalue.AssignmentID,
                         Name = assignmentdimensionvalue.Name,
                         DimensionTitle = assignmentdimensionvalue.DimensionTitle
                     }).OrderBy(d => d.Name).ToList();

                return getassignassignmentdimensionModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "AssignmentDimensionRepository/GetAssignAssignmentDimensionBySynergyPortalAssignmentID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Assign Assignment Dimension By Synergy Portal AssignmentID");
                throw ex;
            }
        }

        /// <summary>
        /// Get Assignment Not Assign To Assignment Dimension
        /// </summary>
        /// <param name="dimensionID"></param> 
        /// <param name="SynergyPortalAssignmentID"></param>
        /// <returns></returns>
        public IList<AssignmentDimensionModel> GetAssignmentNotAssignToAssignmentDimension(int dimensionID, int SynergyPortalAssignmentID)
        {
            try
            {

                // The IDs are used only to check that the dimension has at least one value. If it
                // has none, the procedure is skipped and an empty list is returned. For example,
                // dimensionID 5 with no rows in DimensionValues returns an empty list at once.
                List<int> dimensiondropdown = dataContext.DimensionValues.Where(dimensionvalue => dimensionvalue.DimensionID == dimensionID)
                    .Select(dimensionvalue => dimensionvalue.DimensionValueID).ToList();
                if (dimensiondropdown.Count > 0)
                {
                    // The parameters are positional: @p0 takes the assignment ID and @p1 the
                    // dimension ID, so the argument order must match the procedure's parameter
                    // order.
                    var notAssignDocumentdimension = dataContext.GetNotAssignDocumentDimension.SqlQuery("GetNotAssignAssignmentDimension @p0,@p1", SynergyPortalAssignmentID, dimensionID);
                    // Only DimensionID, DimensionValueID, Name and DimensionTitle are filled in.
                    // AssignmentID and AssignmentDimensionID keep their default values in these
                    // models.
                    List<AssignmentDimensionModel> getnotassignassignmentdimensionModel = notAssignDocumentdimension
                        .Select(documentdimension => new AssignmentDimensionModel
                        {
                            DimensionID = documentdimension.DimensionID,
                            DimensionValueID = documentdimension.DimensionValueID,
                            Name = documentdimension.Name,
                            DimensionTitle = documentdimension.DimensionTitle
                        }).OrderBy(d => d.Name).ToList();
                    return getnotassignassignmentdimensionModel;
                }
                else
                {
                    return new List<AssignmentDimensionModel>();
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "AssignmentDimensionRepository/GetAssignmentNotAssignToAssignmentDimension", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAssignmentNotAssignToAssignmentDimension");
                throw ex;
            }
        }
    }
}
