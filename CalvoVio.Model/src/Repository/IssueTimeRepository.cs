/*
 * Reads, creates, updates and deletes issue time rows, mapping between the IssueTime entity and
 * the IssueTimeModel DTO. Reads use the inherited dataContext and project columns into
 * IssueTimeModel inside the LINQ to Entities query, so only the mapped fields are fetched. Writes
 * copy DTO fields onto an entity and pass it to the base class AddNew, Update or Delete helpers.
 * Every method handles errors the same way: it records the exception through ErrorLogHandling with
 * a fixed text naming the method, then rethrows so the caller still sees the failure. The audit
 * stamps CreatedAt on add and UpdatedAt on update come from the local clock, not from the caller.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Web.UI.WebControls;
using System.Data;
using System.Transactions;
using System.Runtime.Caching;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// The generic arguments bind the inherited dataContext, AddNew, Update, Delete and GetBy to
    /// the IssueTime entity set of CalvoVioDBContext.
    /// </summary>
    public class IssueTimeRepository : BaseRepository<IssueTime, CalvoVio.DAL.CalvoVioDBContext>, IIssueTimeRepository
    {
        public IssueTimeModel GetIssueTimeByIssueTimeID(int issueTimeId)
        {
            IssueTimeModel issueTimeModel = null;

            try
            {
                // The projection runs as part of the query. FirstOrDefault gives null when no row
                // has this IssueTimeID, so callers must handle a null model.
                var issueTime = dataContext.IssueTimes.Where(i => i.IssueTimeID == issueTimeId)
                   .Select(i => new IssueTimeModel
                   {
                       Description = i.Description,
                       EndTime = i.EndTime,
                       IssueID = i.IssueID,
                       IssueTimeID = i.IssueTimeID,
                       CreatedAt = i.CreatedAt,
                       CreatedUser = i.CreatedUser,
                       UpdatedAt = i.UpdatedAt,
                       UpdatedUser = i.UpdatedUser
                   }).FirstOrDefault();

                issueTimeModel = issueTime;
            }
            catch (Exception ex)
            {
                ErrorLogHandling logHadling = new ErrorLogHandling();
                // Stores the stack trace and message with a text naming this method. The rethrow
                // below means logging never hides the error from the caller.
                logHadling.SaveError("", "System", "IssueTimeRepository/GetIssueTimeByIssueTimeID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Issue Time By Issue Time ID");
                throw ex;
            }

            return issueTimeModel;
        }

        public IList<IssueTimeModel> GetIssueTimeByIssueID(int issueId)
        {
            IList<IssueTimeModel> issueTimeModel = null;

            try
            {
                // No matching rows gives an empty list rather than null. Null could only reach the
                // return after an exception, and that exception is always rethrown.
                var issueTimeList = dataContext.IssueTimes.Where(i => i.IssueID == issueId)
                   .Select(i => new IssueTimeModel
                   {
                       IssueID = i.IssueID,
                       IssueTimeID = i.IssueTimeID,
                       EndTime = i.EndTime,
                       Description = i.Description,
                       CreatedAt = i.CreatedAt,
                       CreatedUser = i.CreatedUser,
                       UpdatedAt = i.UpdatedAt,
                       UpdatedUser = i.UpdatedUser
                   })
                   .OrderBy(i => i.IssueID)
                   .ToList();

                issueTimeModel = issueTimeList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling logHadling = new ErrorLogHandling();
                logHadling.SaveError("", "System", "IssueTimeRepository/GetIssueTimeByIssueID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Issue Time By Issue ID");
                throw ex;
            }

            return issueTimeModel;
        }

        public IList<IssueTimeModel> GetAllIssueTime()
        {
            IList<IssueTimeModel> issueTimeModel = null;

            try
            {
                // Reads every row of the table with no filter, and ToList loads the whole result
                // into memory at once.
                var issueTimeList = dataContext.IssueTimes
                   .Select(i => new IssueTimeModel
                   {
                       IssueID = i.IssueID,
                       IssueTimeID = i.IssueTimeID,
                       EndTime = i.EndTime,
                       Description = i.Description,
                       CreatedAt = i.CreatedAt,
                       CreatedUser = i.CreatedUser,
                       UpdatedAt = i.UpdatedAt,
                       UpdatedUser = i.UpdatedUser
                   })
                   .OrderBy(i => i.IssueID)
                   .ToList();

                issueTimeModel = issueTimeList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling logHadling = new ErrorLogHandling();
                logHadling.SaveError("", "System", "IssueTimeRepository/GetAllIssueTime", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Issue Time");
                throw ex;
            }

            return issueTimeModel;
        }

        /// <summary>
        /// Add New Issue Time
        /// </summary>
        public int AddNewIssueTime(IssueTimeModel issueTimeModel)
        {
            try
            {
                IssueTime issueTime = new IssueTime();

                issueTime.IssueID = issueTimeModel.IssueID;
                // Each field is copied from the model as given, except CreatedAt, which is stamped
                // below. UpdatedAt is left unset on insert.
                issueTime.IssueTimeID = issueTimeModel.IssueTimeID;
                issueTime.Description = issueTimeModel.Description;
                issueTime.EndTime = issueTimeModel.EndTime; 
                issueTime.CreatedUser = issueTimeModel.CreatedUser;
                // DateTime.Now uses the server's local time, so any value the caller put in
                // CreatedAt is ignored.
                issueTime.CreatedAt = DateTime.Now;
                issueTime.UpdatedUser = issueTimeModel.UpdatedUser;

                this.AddNew(issueTime);

                // The value returned is the IssueID copied from the model, converted to int. It is
                // not IssueTimeID.
                return Convert.ToInt32(issueTime.IssueID);
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string errorMsg = string.Empty;
                // Builds a header line for each failing entity, giving its type name and state,
                // then appends one line per property error. For example, an IssueTime failing on
                // Description and EndTime yields the header plus two "- Property" lines.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMsg = errorMsg + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling logHadling = new ErrorLogHandling();
                logHadling.SaveError("", "System", "IssueTimeRepository/AddNewIssueTime", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMsg);
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Any other failure, including one thrown inside AddNew, is logged with a generic
                // message and rethrown.
                ErrorLogHandling logHadling = new ErrorLogHandling();
                logHadling.SaveError("", "System", "IssueTimeRepository/AddNewIssueTime", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Issue Time");
                throw ex;
            }
        }

        public bool UpdateIssueTime(IssueTimeModel issueTimeModel)
        {
            try
            {
                // If no row has this IssueTimeID, issueTime is null. The next assignment then
                // throws NullReferenceException, which the general catch logs and rethrows.
                IssueTime issueTime = dataContext.IssueTimes.FirstOrDefault(i => i.IssueTimeID == issueTimeModel.IssueTimeID);

                issueTime.IssueID = issueTimeModel.IssueID;
                issueTime.IssueTimeID = issueTimeModel.IssueTimeID;
                issueTime.Description = issueTimeModel.Description;
                issueTime.EndTime = issueTimeModel.EndTime;
                // CreatedUser and CreatedAt are overwritten from the model. A caller that doesn't
                // send back the original values replaces the stored creation details.
                issueTime.CreatedUser = issueTimeModel.CreatedUser;
                issueTime.CreatedAt = issueTimeModel.CreatedAt;
                // UpdatedAt is always re-stamped with local time, whatever the model carries.
                issueTime.UpdatedAt = DateTime.Now;
                issueTime.UpdatedUser = issueTimeModel.UpdatedUser;

                this.Update(issueTime);

                // True is returned on every path that does not throw. Failures reach the caller as
                // exceptions, never as false.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Builds the same header-plus-property-lines message as the add path.
                string errorMsg = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMsg = errorMsg + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling logHadling = new ErrorLogHandling();
                logHadling.SaveError("", "System", "IssueTimeRepository/UpdateIssueTime", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMsg);
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling logHadling = new ErrorLogHandling();
                logHadling.SaveError("", "System", "IssueTimeRepository/UpdateIssueTime", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update_FlexChartSetting Issue Time");
                throw ex;
            }
        }


        public bool DeleteIssueTime(int issueTimeId)
        {
            try
            {
                // GetBy comes from the base repository and looks the row up by IssueTimeID.
                IssueTime issueTime = this.GetBy(it => it.IssueTimeID == issueTimeId);

                // A missing row is treated as nothing to delete, not as an error.
                if (issueTime != null)
                {
                    this.Delete(issueTime);
                }

                // True is returned whether or not a row was found and deleted, so callers cannot
                // tell the two apart from the result.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling logHadling = new ErrorLogHandling();
                logHadling.SaveError("", "System", "IssueTimeRepository/DeleteIssueTime", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Issue Time");
                throw ex;
            }
        }
    }
}
