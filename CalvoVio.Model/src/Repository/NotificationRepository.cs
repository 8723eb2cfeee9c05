/*
 * Maps Notification rows in the shared dataContext to NotificationModel objects and back, with
 * add, update, delete and name-duplicate checks going through the inherited BaseRepository
 * helpers. The read methods project the id, name, toaster and email flags, title, body, URL,
 * query, security key, type and template ids. The audit fields CreatedUser, CreatedAt, UpdatedUser
 * and UpdatedAt are written here but never read back. Failures are logged through
 * ErrorLogHandling.SaveError. The reads, delete and lookup by name rethrow, while add returns 0
 * and update and the name check return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// This class represents all CRUD operations in a Repository that relates to Notification Entity.    
    /// </summary>
    public class NotificationRepository : BaseRepository<Notification, CalvoVioDBContext>, INotificationRepository
    {
        /// <summary>
        /// This method Gets All Notifications Details
        /// </summary>
        public IList<NotificationModel> GetAllNotifications()
        {
            // Every row is projected and sorted by Name within the database query; an empty table
            // gives an empty list.
            try
            {
                var notificationList = dataContext.Notifications.Select(notification => new NotificationModel
                {
                    NotificationID = notification.NotificationID,
                    Name = notification.Name,
                    IsToaster = notification.IsToaster,
                    IsEmail = notification.IsEmail,
                    Title = notification.Title,
                    Body = notification.Body,
                    URL = notification.URL,
                    SecurityKeyID = notification.SecurityKeyID,

                    Query = notification.Query,

                    NotificationTypeID = notification.NotificationTypeID,

                    EmailTemplateID = notification.EmailTemplateID,

                }).OrderBy(b => b.Name).ToList();

                return notificationList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                // The error is logged with the method location and a fixed description, then
                // rethrown so the caller still sees the failure.
                objError.SaveError("", "System", "NotificationRepository/GetAllNotifications", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get ALL Notifications.");
                throw ex;
            }
        }

        /// <summary>
        /// This method Gets All Notifications Details, ordered by Notification Name
        /// </summary>
        public IList<NotificationModel> GetAllActiveNotifications()
        {
            // The query, projection and Name ordering are the same as in GetAllNotifications; no
            // condition is applied to the rows here, so every notification is returned.
            try
            {
                var notificationList = dataContext.Notifications.Select(notification => new NotificationModel
                {
                    NotificationID = notification.NotificationID,
                    Name = notification.Name,
                    IsToaster = notification.IsToaster,
                    IsEmail = notification.IsEmail,
                    Title = notification.Title,
                    Body = notification.Body,
                    URL = notification.URL,
                    SecurityKeyID = notification.SecurityKeyID,

                    Query = notification.Query,

                    NotificationTypeID = notification.NotificationTypeID,

                    EmailTemplateID = notification.EmailTemplateID,

                }).OrderBy(b => b.Name).ToList();

                return notificationList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "NotificationRepository/GetAllActiveNotifications", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Active Notifications.");
                throw ex;
            }
        }

        /// <summary>
        /// This method gets Notification Details By Notification ID.
        /// </summary>
        public NotificationModel GetNotificationByNotificationID(int notificationId)
        {
            try
            {
                // Returns null when no row has the id; the projected fields match those of the
                // list methods, only listed in a different order.
                var notificationDetail = dataContext.Notifications.Where(notification => notification.NotificationID == notificationId)
                                       .Select(notification => new NotificationModel
                                       {
                                           NotificationID = notification.NotificationID,
                                           Name = notification.Name,
                                           IsToaster = notification.IsToaster,
                                           IsEmail = notification.IsEmail,
                                           Title = notification.Title,
                                           Body = notification.Body,
                                           SecurityKeyID = notification.SecurityKeyID,
                                           URL = notification.URL,
                                           Query = notification.Query,
                                           NotificationTypeID = notification.NotificationTypeID,

                                           EmailTemplateID = notification.EmailTemplateID,

                                       }).FirstOrDefault();

                return notificationDetail;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "NotificationRepository/GetNotificationByNotificationID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Notification By Notification ID");
                throw ex;
            }
        }

        /// <summary>
        /// This method Adds New Notification Data.
        /// </summary>
        public int AddNewNotification(NotificationModel notificationModel)
        {
            // The entity is built from the model, with CreatedAt taken from the local clock and
            // CreatedUser from the model; UpdatedUser and UpdatedAt are not set on insert.
            try
            {

                Notification notification = new Notification()
                {
                    Name = notificationModel.Name,
                    IsToaster = notificationModel.IsToaster,
                    IsEmail = notificationModel.IsEmail,
                    Title = notificationModel.Title,
                    Body = notificationModel.Body,
                    URL = notificationModel.URL,
                    Query = notificationModel.Query,
                    NotificationTypeID = notificationModel.NotificationTypeID,

                    EmailTemplateID = notificationModel.EmailTemplateID,

                    SecurityKeyID = notificationModel.SecurityKeyID,
                    CreatedUser = notificationModel.CreatedUser,
                    CreatedAt = DateTime.Now,
                };

                this.AddNew(notification);
                // The new id is read from the entity after AddNew; a validation failure or any
                // other failure is logged, and 0 is returned in place of an id.
                return notification.NotificationID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                // The description holds a header with the entity type and state, followed by one
                // line per failing property, and it goes to SaveError in place of a fixed text.
                string exceptionMessage = string.Empty;
                foreach (System.Data.Entity.Validation.DbEntityValidationResult validationError in ex.EntityValidationErrors)
                {
                    exceptionMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationError.Entry.Entity.GetType().Name, validationError.Entry.State);
                    foreach (System.Data.Entity.Validation.DbValidationError error in validationError.ValidationErrors)
                    {
                        exceptionMessage += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "NotificationRepository/AddNewNotification", ex.StackTrace.ToString(), ex.Message.ToString(), exceptionMessage);
                return 0;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "NotificationRepository/AddNewNotification", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at AddNewNotification");
                // Any other failure, such as one raised by AddNew, is also logged and mapped to 0.
                return 0;
            }
        }

        /// <summary>
        /// This method Updates Notification Details.
        /// </summary>
        public bool UpdateNotification(NotificationModel notificationModel)
        {
            try
            {
                // Loads the row by id and overwrites its fields. A missing id leaves notification
                // null, so the next assignment throws NullReferenceException and the general catch
                // returns false.
                var notification =
                    dataContext.Notifications.FirstOrDefault(
                        notificationobj => notificationobj.NotificationID == notificationModel.NotificationID);


                // This writes back the same id the row was just found by, so the key does not
                // change.
                notification.NotificationID = notificationModel.NotificationID;
                notification.Name = notificationModel.Name;
                notification.IsToaster = notificationModel.IsToaster;
                notification.IsEmail = notificationModel.IsEmail;
                notification.Title = notificationModel.Title;
                notification.Body = notificationModel.Body;
                notification.URL = notificationModel.URL;
                notification.Query = notificationModel.Query;
                notification.SecurityKeyID = notificationModel.SecurityKeyID;
                notification.NotificationTypeID = notificationModel.NotificationTypeID;

                notification.EmailTemplateID = notificationModel.EmailTemplateID;

                // Only UpdatedUser and UpdatedAt are set here; CreatedUser and CreatedAt keep
                // their stored values because this method does not touch them.
                notification.UpdatedUser = notificationModel.UpdatedUser;
                notification.UpdatedAt = DateTime.Now;

                Update(notification);
                // A true result only means that Update returned without an exception.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                string exceptionMessage = string.Empty;
                foreach (System.Data.Entity.Validation.DbEntityValidationResult validationError in ex.EntityValidationErrors)
                {
                    exceptionMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationError.Entry.Entity.GetType().Name, validationError.Entry.State);
                    foreach (System.Data.Entity.Validation.DbValidationError error in validationError.ValidationErrors)
                    {
                        exceptionMessage += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "NotificationRepository/UpdateNotification", ex.StackTrace.ToString(), ex.Message.ToString(), exceptionMessage);
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "NotificationRepository/UpdateNotification", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateNotification");
                return false;
            }
        }

        /// <summary>
        /// This method Deletes Notification Entity.
        /// </summary>
        public bool DeleteNotification(int notificationId)
        {
            try
            {
                // Unlike DeleteEmailPreference, the result tells the caller whether a row was
                // found: false for an unknown id, true once Delete has been called.
                var hasRows = false;
                Notification notification = GetBy(cp => cp.NotificationID == notificationId);
                if (notification != null)
                {
                    this.Delete(notification);
                    hasRows = true;
                }
                return hasRows;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "NotificationRepository/DeleteNotification", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Notification");
                // Failures during the lookup or the delete are logged and rethrown, so false is
                // returned only for a missing id.
                throw ex;
            }
        }

        /// <summary>
        /// This method checks Notification Exists Or Not.
        /// </summary>
        public bool IsNotificationExists(int notificationId, string notificationName)
        {
            try
            {
                // Matches other notifications that have the same Name while excluding
                // notificationId, so an edited notification does not clash with itself. For
                // example, with row 3 named "Welcome", (3, "Welcome") gives false and (8,
                // "Welcome") gives true.
                bool hasValue = GetifAny(f => (f.NotificationID != notificationId) && (f.Name == notificationName));
                return hasValue;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "NotificationRepository/IsNotificationExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Notification Exists Or Not");
                // Errors are logged and reported as false, the same value as "no duplicate", so a
                // false result can mean either a free name or a failed query.
                return false;
            }
        }

        /// <summary>
        /// This method gets Notification Details By Notification Name.
        /// </summary>
        public NotificationModel GetNotificationByNotificationName(string notificationName)
        {
            try
            {
                // Exact match on Name (names are kept unique by IsNotificationExists). Returns null
                // when none match.
                var notificationDetail = dataContext.Notifications.Where(notification => notification.Name == notificationName)
                                        .Select(notification => new NotificationModel
                                        {
                                            NotificationID = notification.NotificationID,
                                            Name = notification.Name,
                                            IsToaster = notification.IsToaster,
                                            IsEmail = notification.IsEmail,
                                            Title = notification.Title,
                                            Body = notification.Body,
                                            SecurityKeyID = notification.SecurityKeyID,
                                            URL = notification.URL,

                                            Query = notification.Query,
                                            NotificationTypeID = notification.NotificationTypeID,

                                            EmailTemplateID = notification.EmailTemplateID,

                                        }).FirstOrDefault();
                return notificationDetail;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "NotificationRepository/GetNotificationByNotificationName", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetNotificationByNotificationName");
                throw ex;
            }
        }
    }
}
