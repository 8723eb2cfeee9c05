/*
 * Reads the notification types from the dataContext inherited from BaseRepository as id and name
 * pairs sorted by name. Failures are logged through ErrorLogHandling.SaveError and rethrown.
 */
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// This class represents all CRUD operations in a Repository that relates to NotificationType Entity.    
    /// </summary>
    public class NotificationTypeRepository : BaseRepository<NotificationType, CalvoVioDBContext>, INotificationTypeRepository
    {
        /// <summary>
        /// This method Gets All NotificationType Details
        /// </summary>
        public IList<NotificationTypeModel> GetAllNotificationType()
        {
            // Sorting runs within the database query; an empty table returns an empty list, not
            // null.
            try
            {
                var notificationTypes = dataContext.NotificationTypes
                                      .Select(notificationType => new NotificationTypeModel
                                      {
                                          NotificationTypeID = notificationType.NotificationTypeID,
                                          NotificationTypeName = notificationType.NotificationTypeName
                                      }).OrderBy(d => d.NotificationTypeName).ToList();

                return notificationTypes;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "NotificationTypeRepository/GetAllNotificationType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllNotificationType");
                throw ex;
            }
        }       
    }
}
