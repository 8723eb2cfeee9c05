/*
 * Stores and reads the indicators attached to an assignment. The batch update deletes every
 * existing row for the assignment and then adds the new list inside one database transaction. The
 * single-row update changes one row in place. The reads either run a stored procedure and map its
 * joined rows to models sorted by DisplayOrder, or query the table directly. Failures are logged
 * through ErrorLogHandling; writes mostly report them as false, and reads rethrow them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// The inherited base supplies the dataContext and the Delete, AddNew and Update helpers that
    /// every method here uses on the AssignmentIndicator entity.
    /// </summary>
    public class AssignmentIndicatorRepository : BaseRepository<DAL.Entity.AssignmentIndicator, DAL.CalvoVioDBContext>, Repository.Interface.IAssignmentIndicatorRepository
    {
        #region Assignment IndicatorRepository Manipulation

        /// <summary>
        /// Replaces the assignment indicator data of an assignment.
        /// </summary>
        /// <param name="assignmentIndicatorModel">Assignment indicator model.</param>
        public bool UpdateAssignmentIndicatorData(List<AssignmentIndicatorModel> assignmentIndicatorModel)
        {
            // Failures are logged and reported as false instead of being thrown. Because deletes
            // and adds run in one transaction, a failure partway leaves the existing rows as they
            // were.
            try
            {
                // The assignment to clear is taken from the first item only. For example, items
                // for assignments 7 and 9 would remove only assignment 7's old rows but insert
                // rows for both. An empty list makes FirstOrDefault return null, and the resulting
                // exception is caught below and returned as false.
                var selectedAssignmentID = assignmentIndicatorModel.FirstOrDefault().AssignmentID;
                // The old rows are loaded into a list before any deletes run, so the delete loop
                // works on a fixed set rather than a live query.
                var assignmentIndicators = dataContext.AssignmentIndicators.Where(c => c.AssignmentID == selectedAssignmentID).ToList();
                // The transaction wraps the delete and add calls so that both Delete and AddNew
                // run against the same context inside it. It is disposed without Commit when an
                // exception escapes.
                using (var transaction = dataContext.Database.BeginTransaction())
                {
                foreach (var item in assignmentIndicators)
                {
                    this.Delete(item);
                }
                // Rows are re-created from the models in list order. Only AssignmentID,
                // IndicatorID and DisplayOrder are copied, so the models' AssignmentIndicatorID
                // values are not carried over to the new rows.
                foreach (var item in assignmentIndicatorModel)
                {
                    DAL.Entity.AssignmentIndicator newAssignmentIndicatorItem = new DAL.Entity.AssignmentIndicator();
                    newAssignmentIndicatorItem.AssignmentID = item.AssignmentID;
                    newAssignmentIndicatorItem.IndicatorID = item.IndicatorID;
                    newAssignmentIndicatorItem.DisplayOrder = item.DisplayOrder;
                    this.AddNew(newAssignmentIndicatorItem);
                }
                // Commit is reached only after every delete and add has succeeded.
                transaction.Commit();
                }
                return true;
            }
            catch (Exception exception)
            {
                var ErrorLogHandling = new ErrorHanddling.ErrorLogHandling();
                // The log records the source as "System" with an empty first argument, along with
                // this method's route-style name, the stack trace and the exception message.
                ErrorLogHandling.SaveError(string.Empty, "System", "AssignmentIndicatorRepository/UpdateAssignmentIndicatorData", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Is Update Assignment Indicator Data");
                return false;
            }
        }

        /// <summary>
        /// Gets the assignment indicator by assignment id.
        /// </summary>
        /// <returns>The all assignment indicator by assignment identifier.</returns>
        /// <param name="assignmentId">Assignment identifier.</param>
        public IList<AssignmentIndicatorModel> GetAllAssignmentIndicatorByAssignmentID(int assignmentId)
        {
            try
            {
                // The stored procedure receives assignmentId as the positional parameter @p0, not
                // as text joined into the SQL. Its rows carry indicator and category names that
                // the plain table does not.
                var tempAssignmentIndicator = dataContext.GetAssignmentIndicatorDatas.SqlQuery("dbo.GetAllAssignmentIndicatoryByAssignmentID @p0", assignmentId);
                // The projection and the DisplayOrder sort run in memory over the procedure's
                // results, and ToList materialises them here, so query errors surface inside this
                // try.
                var assignmentIndicator = tempAssignmentIndicator.Select(assignmentIndicator1 => new AssignmentIndicatorModel
                {
                    AssignmentIndicatorID = assignmentIndicator1.AssignmentIndicatorID,
                    AssignmentID = assignmentIndicator1.AssignmentID,
                    IndicatorID = assignmentIndicator1.IndicatorID,
                    IndicatorName = assignmentIndicator1.IndicatorName,
                    DisplayOrder = assignmentIndicator1.DisplayOrder,
                    IndicatorCategoryID = assignmentIndicator1.IndicatorCategoryID,
                    CategoryName = assignmentIndicator1.CategoryName
                }).OrderBy(q => q.DisplayOrder).ToList();
                return assignmentIndicator;
            }
            catch (Exception exception)
            {
                var ErrorLogHandling = new ErrorHanddling.ErrorLogHandling();
                ErrorLogHandling.SaveError(string.Empty, "System", "AssignmentIndicatorRepository/GetAllAssignmentIndicatorByAssignmentID", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get All Assignment Indicator By Assignment ID");
                throw exception;
            }
        }

        /// <summary>
        /// Update the specified assignment indicator.
        /// </summary>
        /// <param name="assignmentIndicatorModel">Assignment indicator model.</param>
        public bool UpdateAssignmentIndicator(AssignmentIndicatorModel assignmentIndicatorModel)
        {
            try
            {
                // A missing id leaves this null, and the following assignment throws. That
                // exception reaches the general catch, which logs it and rethrows it instead of
                // returning false.
                var assignmentIndicator = dataContext.AssignmentIndicators.FirstOrDefault(ai => ai.AssignmentIndicatorID == assignmentIndicatorModel.AssignmentIndicatorID);
                assignmentIndicator.AssignmentID = assignmentIndicatorModel.AssignmentID;
                assignmentIndicator.IndicatorID = assignmentIndicatorModel.IndicatorID;
                assignmentIndicator.DisplayOrder = assignmentIndicatorModel.DisplayOrder;
                // Only validation failures raised during Update are turned into a false result.
                // Any other error propagates to the caller.
                this.Update(assignmentIndicator);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var fullErrorMessage = string.Empty;
                // Each entity's header line replaces the text built for earlier entities, so the
                // logged message holds only the last entity's validation errors.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        // Each failing property adds one line in the form - Property: "Name",
                        // Error: "message".
                        fullErrorMessage += Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName,
                            validationError.ErrorMessage);
                    }
                }
                // LOG full error message for debugging
                var ErrorLogHandling = new ErrorHanddling.ErrorLogHandling();
                ErrorLogHandling.SaveError(string.Empty, "System", "AssignmentIndicatorRepository/UpdateAssignmentIndicator", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                return false;
            }
            catch (Exception exception)
            {
                var ErrorLogHandling = new ErrorHanddling.ErrorLogHandling();
                ErrorLogHandling.SaveError(string.Empty, "System", "AssignmentIndicatorRepository/UpdateAssignmentIndicator", exception.StackTrace.ToString(), exception.Message.ToString(), string.Empty);
                // Unlike the validation path above, this path rethrows after logging, so callers
                // see the exception.
                throw exception;
            }
        }

        /// <summary>
        /// Gets the assignment indicator by assignment indicator identifier.
        /// </summary>
        /// <returns>The assignment indicator by assignment indicator identifier.</returns>
        /// <param name="assignmentIndicatorID">Assignment indicator identifier.</param>
        public AssignmentIndicatorModel GetAssignmentIndicatorByAssignmentIndicatorID(int assignmentIndicatorID)
        {
            try
            {
                // The filter and the projection are translated into one query. IndicatorName,
                // IndicatorCategoryID and CategoryName are not set here because they exist only on
                // the stored procedure's rows.
                var tempAssignmentIndicator = dataContext.AssignmentIndicators.Where(assignmentIndicator => assignmentIndicator.AssignmentIndicatorID == assignmentIndicatorID)
                    .Select(assignmentIndicator => new AssignmentIndicatorModel
                    {
                        AssignmentIndicatorID = assignmentIndicator.AssignmentIndicatorID,
                        AssignmentID = assignmentIndicator.AssignmentID,
                        IndicatorID = assignmentIndicator.IndicatorID,
                        DisplayOrder = assignmentIndicator.DisplayOrder
                    }).FirstOrDefault();
                // This is null when no row has the given id.
                return tempAssignmentIndicator;
            }
            catch (Exception exception)
            {
                var ErrorLogHandling = new ErrorHanddling.ErrorLogHandling();
                ErrorLogHandling.SaveError(string.Empty, "System", "AssignmentIndicatorRepository/GetAssignmentIndicatorByAssignmentIndicatorID", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get Assignment Indicator By Assignment Indicator ID");
                throw exception;
            }
        }

        /// <summary>
        /// Gets one assignment indicator per indicator category by assignment id.
        /// </summary>
        /// <returns>The assignment indicators grouped by category, ordered by category name.</returns>
        /// <param name="assignmentId">Assignment identifier.</param>
        public IList<AssignmentIndicatorModel> GetAllAssignmentIndicatorCategoryByAssignmentID(int assignmentId)
        {
            try
            {
                var tempAssignmentIndicator = dataContext.GetAssignmentIndicatorDatas.SqlQuery("dbo.GetAllAssignmentIndicatoryByAssignmentID @p0", assignmentId);
                var assignmentIndicator = tempAssignmentIndicator.Select(assignmentIndicator1 => new AssignmentIndicatorModel
                {
                    AssignmentIndicatorID = assignmentIndicator1.AssignmentIndicatorID,
                    AssignmentID = assignmentIndicator1.AssignmentID,
                    IndicatorID = assignmentIndicator1.IndicatorID,
                    IndicatorName = assignmentIndicator1.IndicatorName,
                    DisplayOrder = assignmentIndicator1.DisplayOrder,
                    IndicatorCategoryID = assignmentIndicator1.IndicatorCategoryID,
                    CategoryName = assignmentIndicator1.CategoryName
                }).OrderBy(q => q.DisplayOrder).ToList();

                // Because the list was already sorted by DisplayOrder, First picks each category's
                // lowest-order indicator. For example, category 3 with orders 2 and 5 keeps the
                // row with order 2. The survivors are then re-sorted by CategoryName, so the
                // DisplayOrder sort no longer applies to the result.
                assignmentIndicator = assignmentIndicator.GroupBy(x => x.IndicatorCategoryID).Select(x => x.First()).OrderBy(u => u.CategoryName).ToList();
                
                return assignmentIndicator;
            }
            catch (Exception exception)
            {
                var ErrorLogHandling = new ErrorHanddling.ErrorLogHandling();
                // The log label and message are the same ones
                // GetAllAssignmentIndicatorByAssignmentID writes.
                ErrorLogHandling.SaveError(string.Empty, "System", "AssignmentIndicatorRepository/GetAllAssignmentIndicatorByAssignmentID", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get All Assignment Indicator By Assignment ID");
                throw exception;
            }
        }
                
        #endregion
    }
}
