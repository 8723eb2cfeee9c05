/*
 * Maps document category rows to DocumentCategoryModel objects and back, for reads, adds, edits
 * and soft deletes, using the inherited dataContext and base-class helpers. Read methods project
 * entities straight into models inside the query. Write methods copy model fields onto an entity
 * and pass it to AddNew or Update. Deletes never remove rows: they set IsDeleted, which
 * GetAllDocumentCategory then filters out. Each method logs through ErrorLogHandling with a
 * "DocumentCategoryRepository/<method>" location string, and most then rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL.Entity;
using CalvoVio.DAL;
using CalvoVio.Model.Repository.Interface;
using System.Linq.Expressions;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Entity and context types are fixed by the generic base, which supplies dataContext, AddNew,
    /// Update, GetBy and GetifAny used below.
    /// </summary>
    public class DocumentCategoryRepository : BaseRepository<DocumentCategory, CalvoVioDBContext>, IDocumentCategoryRepository
    {
        // Method to get specific Document Category  by  ID 
        public DocumentCategoryModel GetDocumentCategoryByDocumentCategoryID(int documentcategoryId)
        {
            try
            {
                // IsDeleted is not filtered here, so a soft-deleted category is still returned by
                // ID. FirstOrDefault on the projection yields null when no row has the ID.
                var entityList = dataContext.DocumentCategories
                                .Where(documentcategorie => documentcategorie.DocumentCategoryID == documentcategoryId)
                                .Select(documentcategorie => new DocumentCategoryModel // Object model name
                                {
                                    DocumentCategoryID = documentcategorie.DocumentCategoryID,
                                    CategoryName = documentcategorie.CategoryName,
                                    Description = documentcategorie.Description,
                                    IsActive = documentcategorie.IsActive,
                                    CreatedUser = documentcategorie.CreatedUser,
                                    UpdatedUser = documentcategorie.UpdatedUser,
                                    CreatedAt = documentcategorie.CreatedAt,
                                    UpdatedAt = documentcategorie.UpdatedAt,
                                    IsDeleted = documentcategorie.IsDeleted
                                }).FirstOrDefault();
                return entityList;
            }
            catch (Exception ex)
            {
                // The failure is logged with this method's location string before the exception is
                // rethrown to the caller.
                var errorObj = new ErrorLogHandling();
                errorObj.SaveError("", "System", "DocumentCategoryRepository/GetDocumentCategoryByDocumentCategoryID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Document Categorie By Document Category ID");
                throw ex;
            }
        }
        // Method to get all the Document Category Details
        public IList<DocumentCategoryModel> GetAllDocumentCategory()
        {
            // Unlike the single lookup, this list hides soft-deleted rows, and its IsActive =
            // false rows are still included.
            try
            {
                //Fetching all records from Document Category where isdeleted is false
                var lentityList = dataContext.DocumentCategories
                                .Where(documentcategory => documentcategory.IsDeleted == false)
                                .Select(documentcategory => new DocumentCategoryModel // Object model name
                                {
                                    DocumentCategoryID = documentcategory.DocumentCategoryID,
                                    CategoryName = documentcategory.CategoryName,
                                    Description = documentcategory.Description,
                                    IsActive = documentcategory.IsActive,
                                    CreatedUser = documentcategory.CreatedUser,
                                    UpdatedUser = documentcategory.UpdatedUser,
                                    CreatedAt = documentcategory.CreatedAt,
                                    UpdatedAt = documentcategory.UpdatedAt,
                                    IsDeleted = documentcategory.IsDeleted
                                });
                // Sorting happens on the model's CategoryName, and ToList runs the query here. For
                // example, rows named "Invoices" and "Contracts" come back as Contracts, then
                // Invoices.
                var lentityresult = lentityList.OrderBy(qc => qc.CategoryName).ToList();
                return lentityresult;
            }
            catch (Exception ex)
            {
                var errorObj = new ErrorLogHandling();
                errorObj.SaveError("", "System", "DocumentCategoryRepository/GetAllDocumentCategory", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Document Category");
                throw ex;
            }
        }
        //Method to Add Document Category
        public int AddDocumentCategory(DocumentCategoryModel documentcategoryModel)
        {
            // A validation failure during the add is logged and reported as 0 instead of being
            // thrown. Any other exception is rethrown without logging here.
            try
            {
                // Assigning values to Object(documentcategory) from model(documentcategoryModel)
                var documentcategory = new DocumentCategory();
                {
                    documentcategory.DocumentCategoryID = documentcategoryModel.DocumentCategoryID;
                    documentcategory.CategoryName = documentcategoryModel.CategoryName;
                    documentcategory.Description = documentcategoryModel.Description;
                    documentcategory.IsActive = documentcategoryModel.IsActive;
                    documentcategory.CreatedUser = documentcategoryModel.CreatedUser;
                    documentcategory.UpdatedUser = documentcategoryModel.UpdatedUser;
                    // CreatedAt comes from the local server clock, not from the model. UpdatedAt
                    // is left unset on insert.
                    documentcategory.CreatedAt = DateTime.Now;
                    // New categories always start not deleted, whatever the model says.
                    documentcategory.IsDeleted = false;
                };
                //Call for adding new Document Category
                AddNew(documentcategory);
                // The returned ID is whatever the entity holds after AddNew, which starts as the
                // model's DocumentCategoryID.
                return documentcategory.DocumentCategoryID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                // Builds one readable message from the Entity Framework validation errors for the
                // log's description field.
                string completeErrorString = string.Empty;

                // The header assignment resets the string for each failing entity, so the logged
                // text holds the last entity's header followed by its property lines.
                foreach (var entityError in ex.EntityValidationErrors)
                {
                    // traversing through EntityValidationErrors 
                    completeErrorString = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", entityError.Entry.Entity.GetType().Name, entityError.Entry.State);
                    foreach (var error in entityError.ValidationErrors)
                    {
                        // Each property error adds a new line such as - Property: "CategoryName",
                        // Error: "...".
                        completeErrorString += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                // Error log method calling
                var errorObj = new ErrorLogHandling();
                errorObj.SaveError("", "System", "DocumentCategoryRepository/AddDocumentCategory", ex.StackTrace.ToString(), ex.Message.ToString(), completeErrorString);
                // Callers must treat 0 as a failed add.
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //Method to update Document Category
        public bool UpdateDocumentCategory(DocumentCategoryModel documentcategoryModel)
        {
            // False is returned both when no row has the model's ID and when validation fails.
            // Other exceptions are rethrown unlogged.
            try
            {
                /*find document category(key) for updation based on documentcategoryID*/
                var documentcategory = dataContext.DocumentCategories.FirstOrDefault(dcobj => dcobj.DocumentCategoryID == documentcategoryModel.DocumentCategoryID);
                /*if exists assigning values otherwise return false*/
                if (documentcategory != null)
                {
                    // Assigning values to Object(documentcategory) from model(documentcategoryModel)
                    {
                        // Reassigning the key copies the same value it was looked up by, so the
                        // key does not change.
                        documentcategory.DocumentCategoryID = documentcategoryModel.DocumentCategoryID;
                        documentcategory.CategoryName = documentcategoryModel.CategoryName;
                        documentcategory.Description = documentcategoryModel.Description;
                        documentcategory.IsActive = documentcategoryModel.IsActive;
                        // CreatedUser and CreatedAt are not copied, so an edit keeps the original
                        // creation data.
                        documentcategory.UpdatedUser = documentcategoryModel.UpdatedUser;
                        documentcategory.UpdatedAt = DateTime.Now;
                        // Saving an edit always clears IsDeleted, so updating a soft-deleted
                        // category restores it.
                        documentcategory.IsDeleted = false;
                    };
                    //Call for updating existing Document Category
                    Update(documentcategory);
                    return true;
                }
                // No row has the model's ID, so nothing is changed.
                return false;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                // Same message building as in AddDocumentCategory, logged under this method's
                // location.
                string completeErrorString = string.Empty;

                foreach (var entityError in ex.EntityValidationErrors)
                {
                    // traversing through EntityValidationErrors 
                    completeErrorString = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", entityError.Entry.Entity.GetType().Name, entityError.Entry.State);
                    foreach (var error in entityError.ValidationErrors)
                    {
                        completeErrorString += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                // Error log method calling
                var errorObj = new ErrorLogHandling();
                errorObj.SaveError("", "System", "DocumentCategoryRepository/UpdateDocumentCategory", ex.StackTrace.ToString(), ex.Message.ToString(), completeErrorString);
                // A validation failure returns the same false as a missing row.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //Method to delete Document Category
        public bool DeleteDocumentCategory(int documentcategoryId)
        {
            try
            {
                // The row found by GetBy is the one flagged and passed to Update.
                var documentcategory = GetBy(cp => cp.DocumentCategoryID == documentcategoryId);
                // The second lookup on dataContext must also find the ID before the flag is set.
                // Otherwise the method returns false.
                if (documentcategory != null)
                {
                    //Fetch documentcategory(key) from document category table
                    var lresult = dataContext.DocumentCategories.Where(cp => cp.DocumentCategoryID == documentcategory.DocumentCategoryID).FirstOrDefault();
                    //Execute delete if the record exists
                    if (lresult != null)
                    {
                        //isDeleted flag updated
                        documentcategory.IsDeleted = true;
                        // Unlike UpdateIsDeletedDocumentCategory, this delete also deactivates the
                        // category.
                        documentcategory.IsActive = false;
                        //Update Document Category
                        Update(documentcategory);
                        // True means the soft delete was handed to Update. The row itself stays in
                        // the table.
                        return true;
                    }
                    else
                    //cantDelete if record is not there
                    {
                        // The ID was found by GetBy but not by the direct dataContext query.
                        return false;
                    }

                }
                else
                {
                    // No category with this ID was found by GetBy.
                    return false;
                }
            }
            catch (Exception ex)
            {
                var errorObj = new ErrorLogHandling();
                errorObj.SaveError("", "System", "DocumentCategoryRepository/DeleteDocumentCategory", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Document Category");
                throw ex;
            }
        }
        // Method to display existance of Document Category
        public bool IsDocumentCategoryExists(int documentcategoryId, string categoryName)
        {
            // Used as a duplicate-name check that ignores the category's own row. Example: with ID
            // 5 and name "Invoices", row 5 named Invoices does not count, but row 7 named Invoices
            // returns true. The lambda has no IsDeleted test, so soft-deleted rows also count as
            // duplicates.
            try
            {
                //Exists when another Document Category (different documentCategoryId) has the same CategoryName
                return GetifAny(dc => (dc.DocumentCategoryID != documentcategoryId && dc.CategoryName == categoryName));
            }
            catch (Exception ex)
            {
                var errorObj = new ErrorLogHandling();
                errorObj.SaveError("", "System", "DocumentCategoryRepository/IsDocumentCategoryExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Document Category Exists");
                throw ex;
            }
        }
        //Method to update Document Category as  IsDeleted
        public bool UpdateIsDeletedDocumentCategory(int documentcategoryId)
        {
            try
            {
                // The lookup ignores the current IsDeleted value, so an already deleted row is
                // flagged again and still returns true.
                var documentcategory = dataContext.DocumentCategories.FirstOrDefault(l => l.DocumentCategoryID == documentcategoryId);

                if (documentcategory != null)
                {
                    // Only IsDeleted is set here. IsActive keeps its current value, unlike
                    // DeleteDocumentCategory.
                    documentcategory.IsDeleted = true;
                    Update(documentcategory);
                    return true;
                }
                // No row has this ID.
                return false;
            }
            catch (Exception ex)
            {
                var errorObj = new ErrorLogHandling();
                errorObj.SaveError("", "System", "DocumentCategoryRepository/UpdateIsDeletedDocumentCategory", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted Document Category");
                // Logged with this method's location string, then rethrown to the caller.
                throw ex;
            }
        }
    }
}
