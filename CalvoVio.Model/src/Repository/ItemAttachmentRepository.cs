/*
 * Reads, adds, renames, deletes and repoints item attachment rows through the inherited
 * dataContext and the base repository helpers. Reads project the rows into ItemAttachmentModel
 * objects, and the per-item read also looks up each row's attachment type name. Adding a row
 * stores it first. It then rewrites the stored AttachmentName from the row's ID, the item name and
 * the attachment type name, and saves that change. Most failures are logged through
 * ErrorLogHandling and thrown on to the caller, but UpdateItemAttachmentFile logs validation
 * failures and returns false instead.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Validation;
using System.Linq;
using System.Web;
using System.IO;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Gets dataContext and the entity helpers AddNew, Delete, Update and GetBy from
    /// BaseRepository, typed to ItemAttachment entities in CalvoVioDBContext.
    /// </summary>
    public class ItemAttachmentRepository : BaseRepository<ItemAttachment, CalvoVioDBContext>, IItemAttachmentRepository
    {
        /// <summary>
        /// Get Item Attachment By ItemID
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public IList<ItemAttachmentModel> GetItemAttachmentByItemID(int itemId)
        {
            try
            {
                // Returns an empty list when the item has no attachments. Every returned row has
                // the same ItemID, so sorting by it leaves the rows in whatever order the database
                // gives.
                List<ItemAttachmentModel> getFilesAttachment = (from ia in dataContext.ItemAttachments
                                                                where ia.ItemID == itemId
                                                                select new ItemAttachmentModel
                                                                {
                                                                    // AttachmentTypeName comes from a correlated
                                                                    // subquery that yields null when no attachment type
                                                                    // has a matching ID, so the attachment is still
                                                                    // returned.
                                                                    ItemAttachmentID = ia.ItemAttachmentID,
                                                                    ItemID = ia.ItemID,
                                                                    ItemAttachmentPath = ia.ItemAttachmentPath,
                                                                    AttachmentName = ia.AttachmentName,
                                                                    AttachmentTypeID = ia.AttachmentTypeID,
                                                                    AttachmentTypeName = (from at in dataContext.AttachmentTypes
                                                                                          where at.AttachmentTypeID == ia.AttachmentTypeID
                                                                                          select at.AttachmentTypeName).FirstOrDefault(),
                                                                    CreatedAt = ia.CreatedAt,
                                                                    CreatedUser = ia.CreatedUser,
                                                                    UpdatedAt = ia.UpdatedAt,
                                                                    UpdatedUser = ia.UpdatedUser
                                                                }).OrderBy(i => i.ItemID).ToList();
                return getFilesAttachment;
            }
            catch (Exception ex)
            {
                // The failure is recorded with the method path, stack trace and message under the
                // "System" user before the exception is thrown on to the caller.
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "ItemAttachmentRepository/GetItemAttachmentByItemID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Item Attachment By ItemID");
                throw ex;
            }
        }

        /// <summary>
        /// Get Item Attachment BY ItemAttachmentID
        /// </summary>
        /// <param name="itemAttachmentId"></param>
        /// <returns></returns>
        public ItemAttachmentModel GetItemAttachmentByItemAttachmentID(int itemAttachmentId)
        {
            try
            {
                // Returns null when no row has this ID. Unlike GetItemAttachmentByItemID,
                // AttachmentTypeName is not filled here and keeps its default.
                var getFileAttachment = (from ia in dataContext.ItemAttachments
                                         where ia.ItemAttachmentID == itemAttachmentId
                                         select new ItemAttachmentModel
                                         {
                                             ItemAttachmentID = ia.ItemAttachmentID,
                                             ItemID = ia.ItemID,
                                             ItemAttachmentPath = ia.ItemAttachmentPath,
                                             AttachmentName=ia.AttachmentName,
                                             AttachmentTypeID=ia.AttachmentTypeID,
                                             CreatedAt = ia.CreatedAt,
                                             CreatedUser = ia.CreatedUser,
                                             UpdatedAt = ia.UpdatedAt,
                                             UpdatedUser = ia.UpdatedUser
                                         }).FirstOrDefault();
                return getFileAttachment;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "ItemAttachmentRepository/GetItemAttachmentByItemAttachmentID", ex.StackTrace.ToString(), ex.Message.ToString(),"Error generating at Get Item Attachment By Item Attachment ID");
                throw ex;
            }
        }

        /// <summary>
        /// Add New Attachment
        /// </summary>
        /// <param name="itemAttachmentModel"></param>
        /// <returns></returns>
        public int AddNewItemAttachment(ItemAttachmentModel itemAttachmentModel)
        {
            try
            {
                // The model is copied field by field. CreatedAt is taken from the server's local
                // clock, and UpdatedAt is left unset.
                ItemAttachment itemAttachmentData = new ItemAttachment();
                itemAttachmentData.ItemID = itemAttachmentModel.ItemID;
                itemAttachmentData.ItemAttachmentID = itemAttachmentModel.ItemAttachmentID;
                itemAttachmentData.AttachmentTypeID = itemAttachmentModel.AttachmentTypeID;
                itemAttachmentData.ItemAttachmentPath = itemAttachmentModel.ItemAttachmentPath;
                itemAttachmentData.AttachmentName = itemAttachmentModel.AttachmentName;
                itemAttachmentData.CreatedUser = itemAttachmentModel.CreatedUser;
                itemAttachmentData.CreatedAt = DateTime.Now;
                itemAttachmentData.UpdatedUser = itemAttachmentModel.UpdatedUser;

                // The row must be stored before the rename below, because the rename finds the row
                // again by itemAttachmentData.ItemAttachmentID.
                this.AddNew(itemAttachmentData);

                //To Rename the File
                itemAttachmentModel.ItemName = dataContext.Items.FirstOrDefault(i => i.ItemID == itemAttachmentData.ItemID).ItemName;
                // If no item or no attachment type matches, FirstOrDefault returns null and
                // reading its name throws. The general catch below then logs and rethrows.
                itemAttachmentModel.AttachmentTypeName = dataContext.AttachmentTypes.FirstOrDefault(at => at.AttachmentTypeID == itemAttachmentData.AttachmentTypeID).AttachmentTypeName;
                var item = dataContext.ItemAttachments.FirstOrDefault(ia => ia.ItemAttachmentID == itemAttachmentData.ItemAttachmentID);
                var Name = "";
                var FileExtension = "";
                // If the row is not found again, the attachment keeps the name it was given, and
                // the ID is still returned.
                if (item != null)
                {
                    FileExtension = Path.GetExtension(item.AttachmentName).TrimStart('.');
                    // Example: for ID 42, item "Chair", type "Image" and original name
                    // "photo.JPG", the extension is "JPG" and the new name is
                    // "42_Chair_Image.JPG". For an original name with no extension, the name ends
                    // in a bare dot.
                    Name = itemAttachmentData.ItemAttachmentID.ToString() + '_' + itemAttachmentModel.ItemName + '_' + itemAttachmentModel.AttachmentTypeName + '.' + FileExtension;
                    item.AttachmentName = Name;
                    // Marking the entry Modified before SaveChanges makes sure the new
                    // AttachmentName is written to the database.
                    dataContext.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    dataContext.SaveChanges();
                }
                return itemAttachmentData.ItemAttachmentID;
            }
            catch (DbEntityValidationException dbEx)
            {
                // Each entity's header replaces the message built so far, and that entity's
                // property errors are appended one per line, so the logged text describes the last
                // entity in the list.
                string fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage += System.Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "ItemAttachmentRepository/AddNewItemAttachment", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "ItemAttachmentRepository/AddNewItemAttachment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Item Attachment");
                throw ex;
            }
        }

        /// <summary>
        /// Delete ItemAttachment
        /// </summary>
        /// <param name="itemAttachmentId"></param>
        /// <returns></returns>
        public bool DeleteItemAttachment(int itemAttachmentId)
        {
            try
            {
                // A missing row is not an error: nothing is deleted and the method still returns
                // true.
                ItemAttachment itemAttachment = GetBy(ia => ia.ItemAttachmentID == itemAttachmentId);
                if (itemAttachment != null)
                {
                    this.Delete(itemAttachment);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "ItemAttachmentRepository/DeleteItemAttachment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Item Attachment");
                throw ex;
            }
        }


        public bool UpdateItemAttachmentFile(int FileId, string exportFilePath)
        {
            try
            {

                // When no row has this ID, Item is null and the next line throws. The general
                // catch below rethrows that exception without logging it.
                var Item = dataContext.ItemAttachments.FirstOrDefault(l => l.ItemAttachmentID == FileId);
                // This reassigns the same ID the row was found by, so the key does not change.
                Item.ItemAttachmentID = FileId;
                Item.ItemAttachmentPath="https://player.vimeo.com/video/"+  exportFilePath;
                // Update comes from the base repository. A validation failure raised from it goes
                // to the first catch.
                Update(Item);
                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                // The message is built the same way as in AddNewItemAttachment, so it describes
                // only the last entity with validation errors.
                string fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage += System.Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "ItemAttachmentRepository/UpdateItemAttachmentFile", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                // Unlike AddNewItemAttachment, a validation failure here is reported to the caller
                // as false rather than thrown.
                return false;
            }
            catch (Exception ex)
            {
                // Any other failure goes to the caller without an ErrorLogHandling record.
                throw ex;
            }
        }
    }
}
