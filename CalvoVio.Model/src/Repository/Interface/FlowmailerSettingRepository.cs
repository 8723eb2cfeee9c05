/*
 * Reads and updates the Flowmailer settings row through the dataContext inherited from
 * BaseRepository. GetFlowmailerSetting projects the first row into a FlowmailerSettingModel, while
 * UpdateFlowmailerSetting loads a row by FlowmailerSettingID, copies the model's values onto it
 * and saves through the inherited Update. Errors in the read and validation errors in the update
 * are written through ErrorLogHandling and then thrown on to the caller.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using System;
using System.Linq;

namespace CalvoVio.Model.Repository.Interface
{
    public class FlowmailerSettingRepository : BaseRepository<FlowmailerSetting, CalvoVioDBContext>, IFlowmailerSettingRepository
    {
        /// <summary>
        /// Returns the first row the store yields, or null when the table is empty; the Select runs
        /// inside the query, so only the listed columns are read.
        /// </summary>
        public FlowmailerSettingModel GetFlowmailerSetting()
        {
            try
            {
                FlowmailerSettingModel flowmailerSettingModel = dataContext.FlowmailerSettings.Select(form => new FlowmailerSettingModel
                {
                    FlowmailerSettingID=form.FlowmailerSettingID,
                    AccountID=form.AccountID,
                    ClientID=form.ClientID,
                    ClientSecret=form.ClientSecret,
                    IsFlowmailer=form.IsFlowmailer,
                    EventRequestInterval=form.EventRequestInterval,
                    MaximumAmountItems=form.MaximumAmountItems,
                    CreatedUser=form.CreatedUser,
                    UpdatedUser=form.UpdatedUser,
                    CreatedAt=form.CreatedAt,
                    UpdatedAt=form.UpdatedAt
                }).FirstOrDefault();

                return flowmailerSettingModel;
            }
            catch (Exception exp)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // The failure is logged with its stack trace and message, then thrown again so
                // callers still see it.
                objErrorLogHandling.SaveError("", "System", "FlowmailerSettingRepository/GetFlowmailerSetting", exp.StackTrace.ToString(), exp.Message.ToString(), "Error generating at Get Flow mailer Setting");
                throw exp;
            }
        }

        /// <summary>
        /// Returns true after a successful save; every failure leaves by an exception, so false is
        /// never returned.
        /// </summary>
        public bool UpdateFlowmailerSetting(FlowmailerSettingModel flowmailerSettingModel)
        {
            // Runs before the try, so a failing query is neither logged nor handled here; with no
            // matching id the result is null, and the first assignment below then throws and
            // reaches the general catch.
            FlowmailerSetting flowmailerSettingObj = dataContext.FlowmailerSettings.Where(Flowmailerobj => Flowmailerobj.FlowmailerSettingID == flowmailerSettingModel.FlowmailerSettingID).FirstOrDefault();

            try
            {
                flowmailerSettingObj.IsFlowmailer = flowmailerSettingModel.IsFlowmailer;
                flowmailerSettingObj.AccountID = flowmailerSettingModel.AccountID;
                flowmailerSettingObj.ClientID = flowmailerSettingModel.ClientID;
                flowmailerSettingObj.ClientSecret = flowmailerSettingModel.ClientSecret;
                flowmailerSettingObj.EventRequestInterval = flowmailerSettingModel.EventRequestInterval;
                flowmailerSettingObj.MaximumAmountItems = flowmailerSettingModel.MaximumAmountItems;
                flowmailerSettingObj.CreatedAt = DateTime.Now;
                flowmailerSettingObj.CreatedUser = flowmailerSettingModel.CreatedUser;
                // Timestamps use DateTime.Now, the server's local time.
                flowmailerSettingObj.UpdatedAt = DateTime.Now;
                flowmailerSettingObj.UpdatedUser = flowmailerSettingModel.UpdatedUser;
                Update(flowmailerSettingObj);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {

                // Entity Framework raises this when an entity fails validation on save; the
                // message gathered here is logged as the extra detail.
                string validationErrors = string.Empty;


                //loop though each error
                foreach (var entityValidationResult in dbEx.EntityValidationErrors)
                {
                    //get the entit/object with the validation errors
                    validationErrors = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                            entityValidationResult.Entry.Entity.GetType().Name, entityValidationResult.Entry.State);

                    //loop through each property validation error
                    foreach (var valError in entityValidationResult.ValidationErrors)
                    {
                        // Adds one line per failed property, such as - Property: "ClientID",
                        // Error: followed by the reported message.
                        validationErrors += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                valError.PropertyName, valError.ErrorMessage);
                    }
                }

                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "FlowmailerSettingRepository/UpdateFlowmailerSetting", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), validationErrors);
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Other exceptions, including a missing row, are thrown on without being logged
                // here.
                throw ex;


            }

        }
    }
}
