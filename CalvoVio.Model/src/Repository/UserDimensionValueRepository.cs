/*
 * Stores and reads links between users and dimension values through the base repository and the
 * database context. Adding turns each model in a list into a new entity handed to AddNew. Deleting
 * looks up a single link by user and dimension value. The two reads run stored procedures through
 * SqlQuery and map their rows into UserDimensionValueModel objects. Each method writes a failure
 * to ErrorLogHandling under a "UserDimensionValueRepository/method" tag and then rethrows, so
 * callers get the exception as well as the log entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Validation;
using System.Linq;
using CalvoVio.DAL.Entity;
using CalvoVio.DAL;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Common;


namespace CalvoVio.Model.Repository
{
    public class UserDimensionValueRepository : BaseRepository<DAL.Entity.UserDimensionValue, DAL.CalvoVioDBContext>, IUserDimensionValueRepository
    {
        /// <summary>
        /// Returns true once every item in the list has been passed to AddNew; an empty list adds
        /// nothing and still returns true. The single isCopyDimension flag is applied to every row
        /// in the batch, so links that need different flag values need separate calls.
        /// </summary>
        public bool addUserDimensionValue(IList<UserDimensionValueModel> userdimensionvalueModel,bool isCopyDimension)
        {
            DAL.Entity.UserDimensionValue MasterUserDimensionValue;
            try
            {
                foreach (UserDimensionValueModel UserDimensionValue in userdimensionvalueModel)
                {
                    // A new entity is created on each pass so that each item in the list becomes
                    // its own row, rather than one object being handed to AddNew again and again.
                    MasterUserDimensionValue = new DAL.Entity.UserDimensionValue();
                    MasterUserDimensionValue.UserID = UserDimensionValue.UserID;
                    MasterUserDimensionValue.DimensionValueID = UserDimensionValue.DimensionValueID;
                    // CreatedUser comes from the current session, not from the model, while
                    // UpdatedUser is copied from the model; CreatedAt uses the server's local time
                    // from DateTime.Now.
                    MasterUserDimensionValue.CreatedUser = SessionHelper.UserID;
                    MasterUserDimensionValue.UpdatedUser = UserDimensionValue.UpdatedUser;
                    MasterUserDimensionValue.CreatedAt = DateTime.Now;
                    MasterUserDimensionValue.IsCopyDimensionValue = isCopyDimension;
                    this.AddNew(MasterUserDimensionValue);
                }
                return true;
            }
            catch (DbEntityValidationException DbEx)
            {
                // This more specific catch has to come before the general Exception catch, because
                // C# rejects a catch for a derived type placed after a catch for its base type. It
                // builds readable text from the validation results: a header giving the failing
                // entity's type and state, then one "- Property: ..., Error: ..." line for each
                // error.
                string errormessage = string.Empty;
                foreach (DbEntityValidationResult validationError in DbEx.EntityValidationErrors)
                {

                    errormessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationError.Entry.Entity.GetType().Name, validationError.Entry.State);

                    foreach (DbValidationError error in validationError.ValidationErrors)
                    {
                        errormessage += Environment.NewLine +
                        string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        error.PropertyName, error.ErrorMessage);
                    }
                }
                ErrorLogHandling objerrorlog = new ErrorLogHandling();
                // The composed validation text goes in as the last argument, where the general
                // catch below passes a fixed description instead.
                objerrorlog.SaveError("", "System", "UserDimensionValueRepository/addUserDimensionValue", DbEx.StackTrace.ToString(), DbEx.Message.ToString(), errormessage);
                // The exception is rethrown after logging, so a failed batch still reaches the
                // caller; items already handed to AddNew before the failure are not undone here.
                throw DbEx;
            }
            catch (Exception ex)
            {

                ErrorLogHandling objerrorlog = new ErrorLogHandling();
                objerrorlog.SaveError("", "System", "UserDimensionValueRepository/addUserDimensionValue", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at add User Dimension Value");
                throw ex;

            }
        }


        /// <summary>
        /// Removes the link for one pair of user and dimension value. It returns false, and deletes
        /// nothing, when no such link exists. If the pair occurs more than once, only the first
        /// match found is deleted.
        /// </summary>
        public bool DeleteUserDimensionValue(int userID, int dimensionValueID)
        {
            try
            {
                bool retVal = false;
                DAL.Entity.UserDimensionValue Masterdimensionvalue = dataContext.UserDimensionValues.Where(udv => udv.UserID == userID && udv.DimensionValueID == dimensionValueID).FirstOrDefault();

                if (Masterdimensionvalue != null)
                {
                    this.Delete(Masterdimensionvalue);
                    retVal = true;
                }
                return retVal;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objerrorlog = new ErrorLogHandling();
                objerrorlog.SaveError("", "System", "UserDimensionValueRepository/DeleteUserDimensionValue", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete User Dimension Value");
                throw ex;

            }
        }

        public IList<UserDimensionValueModel> GetAllUserDimensionValueByUserID(int userID)
        {
            List<UserDimensionValueModel> UserDimensionValueList;
            try
            {
                // The GetAllUserDimensionValue procedure returns rows for all users. Because
                // SqlQuery yields an IEnumerable, the userID filter on the next line is applied in
                // memory to the procedure's output, not inside the procedure.
                IEnumerable<DAL.Entity.GetUserDimensionValue> udimensionvalueList = dataContext.GetUserDimensionValues.SqlQuery("GetAllUserDimensionValue");
                udimensionvalueList = udimensionvalueList.Where(userdimensionvalue => userdimensionvalue.UserID == userID);
                // Results are sorted ascending by DimensionValueID. A user with no links gets an
                // empty list, not null.
                UserDimensionValueList = udimensionvalueList.Select(userdimensionvalue => new UserDimensionValueModel()
                {
                    UserDimensionValueID = userdimensionvalue.UserDimensionValueID,
                    UserID = userdimensionvalue.UserID,
                    DimensionValueID = userdimensionvalue.DimensionValueID,
                    Name = userdimensionvalue.Name,
                    DimensionTitle = userdimensionvalue.DimensionTitle,
                    IsCopyDimensionValue = userdimensionvalue.IsCopyDimensionValue,
                    DimensionID = userdimensionvalue.DimensionID
                }).OrderBy(u => u.DimensionValueID).ToList();

                return UserDimensionValueList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objerrorlog = new ErrorLogHandling();
                objerrorlog.SaveError("", "System", "UserDimensionValueRepository/GetAllUserDimensionValueByUserID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Dimension Value");
                throw ex;

            }

        }

        /// <summary>
        /// Lists the values of a dimension that the user does not yet hold, as returned by the
        /// GetNotAssignDimensionValue procedure, sorted by DimensionTitle. Only DimensionID,
        /// DimensionValueID, Name and DimensionTitle are filled in; UserDimensionValueID, UserID
        /// and IsCopyDimensionValue keep their default values.
        /// </summary>
        public IList<UserDimensionValueModel> GetUserNotAssignToUserDimensionValue(int dimensionID, int userID)
        {
            List<UserDimensionValueModel> assignDimensionValueeUserList;
            try
            {
                var DimensionValueList = dataContext.DimensionValues.Where(dimensionvalue => dimensionvalue.DimensionID == dimensionID).Select(dimensionvalue => dimensionvalue.DimensionValueID).ToList();
                // If the dimension has no values at all, for example a dimensionID with no rows in
                // DimensionValues, the procedure is skipped and an empty list is returned.
                if (DimensionValueList.Count > 0)
                {
                    // Parameters bind by position: @p0 receives userID and @p1 receives
                    // dimensionID, so swapping the arguments would swap their meaning inside the
                    // procedure.
                    var notassignDimensionValueeUserList = dataContext.GetNotAssignUserDimensionValues.SqlQuery("GetNotAssignDimensionValue @p0,@p1", userID, dimensionID);
                    assignDimensionValueeUserList = notassignDimensionValueeUserList.Select(userdimensionvalue => new UserDimensionValueModel()
                    {
                        DimensionID = userdimensionvalue.DimensionID,
                        DimensionValueID = userdimensionvalue.DimensionValueID,
                        Name  = userdimensionvalue.Name,
                        DimensionTitle = userdimensionvalue.DimensionTitle
                    }).OrderBy(q => q.DimensionTitle).ToList();
                    return assignDimensionValueeUserList;
                }
                else
                {
                    return new List<UserDimensionValueModel>();
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling objerrorlog = new ErrorLogHandling();
                objerrorlog.SaveError("", "System", "UserDimensionValueRepository/GetUserNotAssignToUserDimensionValue", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Not Assign To User Dimension Value");
                throw ex;

            }
        }
    }
}
