/*
 * Reads and edits the stored Vimeo settings row through the Entity Framework context that
 * BaseRepository provides, converting between the VimeoSetting entity and VimeoSettingModel.
 * GetVimeoSetting projects the first row of the table into a model, and UpdateVimeoSetting copies
 * edited fields from a model onto the row whose VimeoSettingID matches, then passes it to the
 * inherited Update. Read failures and update validation failures are written to ErrorLogHandling
 * under a tag naming the method before being rethrown, while other update failures are rethrown
 * without a log entry.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Data.Entity.Validation;
using System.Linq;
using System.Linq.Expressions;
using Expression = System.Linq.Expressions.Expression;

namespace CalvoVio.Model.Repository
{
    public class VimeoSettingRepository : BaseRepository<VimeoSetting, CalvoVioDBContext>, IVimeoSettingRepository
    {
        public VimeoSettingModel GetVimeoSetting()
        {
            VimeoSettingModel securitySetting;
            ErrorLogHandling errorlog;
            try
            {
                var VimeoObj = dataContext.VimeoSettings;
                // The projection runs inside the query, so only these columns are read.
                // FirstOrDefault with no ordering takes whichever row the database returns first,
                // and an empty table yields null.
                securitySetting = VimeoObj.Select(vimeosettingdata => new VimeoSettingModel
                {
                    VimeoSettingID = vimeosettingdata.VimeoSettingID,
                    ClientID = vimeosettingdata.ClientID,
                    ClientSecret = vimeosettingdata.ClientSecret,
                    IsVimeo = vimeosettingdata.IsVimeo,
                    ClientToken = vimeosettingdata.ClientToken,
                    CreatedUser = vimeosettingdata.CreatedUser,
                    UpdatedUser = vimeosettingdata.UpdatedUser,
                    CreatedAt = vimeosettingdata.CreatedAt,
                    UpdatedAt = vimeosettingdata.UpdatedAt
                }).FirstOrDefault();
                return securitySetting;
            }
            catch (Exception ex)
            {
                errorlog = new ErrorLogHandling();
                // The log entry keeps the stack trace, the message and a fixed description under
                // the "VimeoSettingRepository/GetVimeoSetting" tag.
                errorlog.SaveError("", "System", "VimeoSettingRepository/GetVimeoSetting", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Vimeo Setting");
                throw ex;
            }
        }
        public bool UpdateVimeoSetting(VimeoSettingModel vimeoSettingModel)
        {
            // This lookup sits outside the try block, so an exception thrown by the query itself
            // reaches the caller without a log entry.
            VimeoSetting vimeoObj = dataContext.VimeoSettings.FirstOrDefault(Vimeoobj => Vimeoobj.VimeoSettingID == vimeoSettingModel.VimeoSettingID);
            try
            {
                vimeoObj.IsVimeo = vimeoSettingModel.IsVimeo;
                vimeoObj.ClientID = vimeoSettingModel.ClientID;
                vimeoObj.ClientToken = vimeoSettingModel.ClientToken;
                vimeoObj.ClientSecret = vimeoSettingModel.ClientSecret;
                // CreatedAt keeps its stored value; CreatedUser is overwritten on every update, so
                // it ends up matching the latest update rather than the row's creation.
                vimeoObj.CreatedUser = vimeoSettingModel.CreatedUser;
                // The update time comes from the server's local clock; any UpdatedAt value on the
                // model is ignored.
                vimeoObj.UpdatedAt = DateTime.Now;
                vimeoObj.UpdatedUser = vimeoSettingModel.UpdatedUser;
                // Update is inherited from BaseRepository, and true is returned whenever it
                // completes without throwing.
                Update(vimeoObj);
                return true;
            }
            catch (DbEntityValidationException e)
            {
                var outputLines = string.Empty;
                // outputLines is reassigned for each failing entity, so when two entities fail,
                // only the second entity's header and property errors reach the log.
                foreach (var eve in e.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling errorlog = null;
                errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "VimeoSettingRepository/UpdateVimeoSetting", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
                throw e;
            }
            catch (Exception ex)
            {
                // Exceptions other than validation errors are rethrown without a log entry.
                throw ex;
            }
        }
    }
}
