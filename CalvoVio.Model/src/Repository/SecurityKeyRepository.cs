/*
 * Reads and reorders security key records by running stored procedures on the dataContext
 * inherited from BaseRepository. Each read runs a raw SQL procedure that returns
 * SecurityKeyDetailByIds rows. Those rows are materialised first and then projected in memory into
 * SecurityKeyModel objects, so the helper calls and sorting inside the projections run in .NET,
 * not in SQL. Each method logs failures through ErrorLogHandling. The reads and the general update
 * path rethrow, while entity validation errors during the update are logged and turned into a
 * false result.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Helper;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// The entity and context type arguments fix the dataContext that all four methods query.
    /// </summary>
    public class SecurityKeyRepository : BaseRepository<DAL.Entity.SecurityKey, DAL.CalvoVioDBContext>, ISecurityKeyRepository
    {

        /// <summary>
        /// This method handles updating the security Order
        /// </summary>
        /// <returns>bool</returns> 
        public bool UpdateSecurityKeyOrder(SecurityKeyModel securityKeyModel)
        {
            // Updates the stored display order of one key and reports true on success, or false
            // when entity validation fails on save.
            try
            {
                int SecurityKeyID = securityKeyModel.SecurityKeyID;
                // If DisplayOrder is null, Convert.ToInt32 yields 0; a value Convert cannot turn
                // into an int throws and reaches the general catch, which logs and rethrows.
                int displayOrder = Convert.ToInt32(securityKeyModel.DisplayOrder);

                // EF binds the trailing arguments to @p0 and @p1 in order, so the procedure
                // receives the key id first and the order second; the command runs at once,
                // without waiting for SaveChanges.
                dataContext.Database.ExecuteSqlCommand("dbo.updSecurityKey @p0, @p1", SecurityKeyID, displayOrder);
                // Commits any other changes the context is tracking; validation failures surface
                // here, after the procedure has already applied the new order, so a false result
                // can follow an order change that did take effect.
                dataContext.SaveChanges();
                return true;
            }
            catch (DbEntityValidationException e)
            {
                // Each entity's header line restarts the text and that entity's property errors
                // are appended on new lines, so the logged detail describes the last entity in the
                // loop.
                string errormessage = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    errormessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errormessage = errormessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objError = new ErrorLogHandling();
                // The composed detail goes into the log entry, and the failure is reported to the
                // caller as false instead of being thrown.
                objError.SaveError("", "System", "SecurityKeyRepository/UpdateSecurityKeyOrder", e.StackTrace.ToString(), e.Message.ToString(), errormessage);
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "SecurityKeyRepository/UpdateSecurityKeyOrder", ex.StackTrace.ToString(), ex.Message.ToString(), "");
                throw ex;
            }
        }

        /// <summary>
        /// This method handles getting the security key By security Id 
        /// </summary>
        /// <returns>Security Key Model</returns>
        public DTO.SecurityKeyModel GetSecurityKeyBySecurityKeyID(int securityKeyId)
        {
            // Returns one key with its name passed through TranslatorHelper, or null when the
            // procedure returns no row.
            try
            {
                // SqlQuery materialises the rows before Select runs, so TranslatorHelper is called
                // per row in memory and its resource lookup replaces the stored name;
                // FirstOrDefault yields null on an empty result and that null is returned as is.
                SecurityKeyModel securityKey = dataContext.SecurityKeyDetailByIds.SqlQuery("dbo.GetSecurityKayDetailsBySecurityKeyID @p0", securityKeyId).Select(security => new SecurityKeyModel
                {
                    SecurityKeyID = security.SecurityKeyID,
                    SecurityKeyName = TranslatorHelper.GetResourceByKey(security.SecurityKeyName),
                    IsPublic = security.IsPublic,
                    Menu = security.Menu,
                    NavigationURL = security.NavigationURL,
                    MenuIcon = security.MenuIcon,
                    IsVisible = security.IsVisible,
                    SecurityKeyParentID = security.SecurityKeyParentID,
                    DisplayOrder = security.DisplayOrder,
                    GrantDenyFlag = security.GrantDenyFlag,
                }).FirstOrDefault();

                return securityKey;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "SecurityKeyRepository/GetSecurityKeyBySecurityKeyID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Security Key By Security Key ID in Security Key Repository");
                throw ex;
            }
        }

        /// <summary>
        /// This method handles getting all the security key Details By security
        /// </summary>
        /// <returns>IList</returns> 
        public IList<SecurityKeyModel> GetAllSecurityKeyDetailBySecurityKey()
        {

            // Returns every row of the procedure, sorted by DisplayOrder.
            try
            {
                // Unlike the single-key read, names stay untranslated and SecurityKeyParentID and
                // GrantDenyFlag keep their defaults; the in-memory OrderBy is stable, so rows with
                // equal DisplayOrder keep the procedure's order.
                List<SecurityKeyModel> securitykey = dataContext.SecurityKeyDetailByIds.SqlQuery("dbo.GetSecurityKeyDetailsBYSecurityKeyID").Select(security => new SecurityKeyModel
                {

                    SecurityKeyID = security.SecurityKeyID,
                    SecurityKeyName = security.SecurityKeyName,
                    IsPublic = security.IsPublic,
                    Menu = security.Menu,
                    NavigationURL = security.NavigationURL,
                    MenuIcon = security.MenuIcon,
                    IsVisible = security.IsVisible,
                    DisplayOrder = security.DisplayOrder,
                }).OrderBy(menu => menu.DisplayOrder).ToList();

                return securitykey;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "SecurityKeyRepository/GetAllSecurityKeyDetailBySecurityKey", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All SecurityKey Detail By SecurityKey");
                throw ex;
            }
        }

        /// <summary>
        /// This method handles getting all the Parent Security Key Detail
        /// </summary>
        /// <returns>IList</returns> 
        public IList<SecurityKeyModel> GetAllParentSecurityKeyDetail()
        {

            try
            {
                // Uses the same projection and stable DisplayOrder sort as the full list, but
                // reads from the parent-list procedure.
                List<SecurityKeyModel> securitykey = dataContext.SecurityKeyDetailByIds.SqlQuery("dbo.GetParentSecurityKeyList").Select(security => new SecurityKeyModel
                {

                    SecurityKeyID = security.SecurityKeyID,
                    SecurityKeyName = security.SecurityKeyName,
                    IsPublic = security.IsPublic,
                    Menu = security.Menu,
                    NavigationURL = security.NavigationURL,
                    MenuIcon = security.MenuIcon,
                    IsVisible = security.IsVisible,
                    DisplayOrder = security.DisplayOrder,
                }).OrderBy(menu => menu.DisplayOrder).ToList();

                return securitykey;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "SecurityKeyRepository/GetAllParentSecurityKeyDetail", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllParentSecurityKeyDetail");
                throw ex;
            }
        }
    }
}
