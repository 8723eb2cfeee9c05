/*
 * Creates and removes links between a dimension and a user, each carrying a security setting,
 * using the base repository's AddNew and Delete. Adding copies the model's IDs onto a new entity,
 * stamps it from the local clock and returns its DimensionUserID. Removal finds the link by user
 * and dimension and reports whether one was found. Validation failures on add, and any failure on
 * delete, are written to the error log under "System" and then rethrown to the caller.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Data.Entity.Validation;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Dimension User Addition
    /// </summary>
    public class DimensionUserRepository : BaseRepository<DimensionUser, CalvoVioDBContext>, IDimensionUserRepository
    {
        #region Add New Dimension User

        /// <summary>
        /// Add New Dimension User
        /// </summary>
        /// <param name="dimensionusermodel"></param>
        /// <returns>id</returns>
        public int AddNewDimensionUser(DimensionUserModel dimensionusermodel)
        {

            try
            {
                DimensionUser objDimensionUser = new DimensionUser();
                objDimensionUser.DimensionID = dimensionusermodel.DimensionID;
                objDimensionUser.UserID = dimensionusermodel.UserID;
                objDimensionUser.SecuritySettingID = dimensionusermodel.SecuritySettingID;
                // CreatedAt and UpdatedAt come from two separate DateTime.Now reads in local time,
                // so they can differ by a few ticks.
                objDimensionUser.CreatedAt = DateTime.Now;
                objDimensionUser.CreatedUser = dimensionusermodel.CreatedUser;
                objDimensionUser.UpdatedAt = DateTime.Now;

                AddNew(objDimensionUser);
                // The key is read only after AddNew returns, so the caller gets whatever value
                // AddNew left on the entity.
                return objDimensionUser.DimensionUserID;

            }
            catch (DbEntityValidationException dbEx)
            {
                string fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // The header is assigned for each failing entity rather than appended, so the
                    // final text holds only the last entity's header followed by its property
                    // errors, one per line.
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }

                }
                // Only validation failures are logged on this path; any other exception reaches
                // the second catch and is rethrown without logging.
                ErrorLogHandling errlog = new ErrorLogHandling();
                errlog.SaveError("", "System", "DimensionUserRepository/AddNewDimensionUser", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                throw dbEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Delete dimension user record
        /// <summary>
        /// Delete Dimension User
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="DimensionID"></param>
        /// <returns>status</returns>
        public Boolean DeleteDimensionUser(int UserID, int DimensionID)
        {

            try
            {
                Boolean bResult = false;

                // Only the first row matching both IDs is taken, so any further matches stay in
                // place; with no match, Delete is skipped and false is returned.
                DimensionUser dimensionuser = dataContext.DimensionUsers.Where(du => du.UserID == UserID && du.DimensionID == DimensionID).FirstOrDefault();
                if (dimensionuser != null)
                {
                    Delete(dimensionuser);
                    bResult = true;
                }

                return bResult;

            }
            catch (Exception ex)
            {
                // Every failure here is logged with the same fixed detail text before it is
                // rethrown.
                ErrorLogHandling errlog = new ErrorLogHandling();
                errlog.SaveError("", "System", "DimensionUserRepository/DeleteDimensionUser", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Dimension User");
                throw ex;

            }
        }
        #endregion
    }
}
