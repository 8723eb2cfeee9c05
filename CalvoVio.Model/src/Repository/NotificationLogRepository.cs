/*
 * Copies a NotificationLogModel onto a new NotificationLog entity, stamps its creation time, saves
 * it through the inherited AddNew and returns its NotificationLogID. Entity Framework validation
 * failures are turned into a readable message, logged, and reported to the caller as 0 rather than
 * as an exception. Every other exception is rethrown.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;

namespace CalvoVio.Model.Repository
{
    public class NotificationLogRepository : BaseRepository<NotificationLog, CalvoVioDBContext>, INotificationLogRepository
    {
        public int AddNewNotificationLog(NotificationLogModel notificationlogModel)
        {
            try
            {
                #region Implementation
                NotificationLog notificationLog = new NotificationLog();
                notificationLog.UserID = notificationlogModel.UserID;
                notificationLog.NotificationTypeID = notificationlogModel.NotificationTypeID;
                notificationLog.NotificationTitle = notificationlogModel.NotificationTitle;
                notificationLog.Notification = notificationlogModel.Notification;
                notificationLog.Shown = notificationlogModel.Shown;
                notificationLog.NotificationShow = notificationlogModel.NotificationShow;
                notificationLog.NotificationLink = notificationlogModel.NotificationLink;
                // CreatedAt is not taken from the model. It is set from the local clock at the
                // moment of the call.
                notificationLog.CreatedAt = DateTime.Now;

                this.AddNew(notificationLog);

                // The ID is read from the entity after AddNew returns, so it is whatever value
                // AddNew left on it.
                return notificationLog.NotificationLogID;
                #endregion
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var errorMessages = string.Empty;

                // For each failing entity, a header naming its type and state is assigned to
                // errorMessages. One line per property error is then appended, such as - Property:
                // "NotificationTitle", Error: "...".
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "NotificationLogRepository/AddNewNotificationLog", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                // 0 tells the caller that validation failed and nothing was saved.
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
