/*
 * Maps tag category rows between the TagCategories set of the inherited dataContext and
 * TagCategoryModel objects, using the AddNew, Update, GetBy and GetifAny helpers from
 * BaseRepository for writes and lookups. Reads project each row into a new model, and writes copy
 * model fields onto an entity before handing it to AddNew or Update. Deletion only sets flags, so
 * rows stay in the table, and only GetAllTagCategory filters out ones marked IsDeleted. The read,
 * delete and existence methods log any exception through ErrorLogHandling and rethrow it. The add
 * and update methods log only entity validation failures and report them as 0 or false, rethrowing
 * other exceptions without logging.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;


namespace CalvoVio.Model.Repository
{
    //this is a child class for complete TagCategoryRepository master
    // here we can call all CRUD operations for TagCategories
    public class TagCategoryRepository : BaseRepository<TagCategory, CalvoVioDBContext>, ITagCategoryRepository
    {

        //get all tag categories
        public IList<TagCategoryModel> GetAllTagCategory()
        {
            List<TagCategoryModel> tagcategoryModelList = null;
            try
            {
                // Keeps rows whose IsDeleted is false, inactive ones included, and sorts by name
                // after projecting to the model, so the result is alphabetical and may be empty
                // but is never null.
                tagcategoryModelList = dataContext.TagCategories.Where(tagcategory => tagcategory.IsDeleted == false).Select(tagcategory =>
                                                          new TagCategoryModel
                                                          {
                                                              TagCategoryID = tagcategory.TagCategoryID,
                                                              TagCategoryName = tagcategory.TagCategoryName,
                                                              TagCategoryDescription = tagcategory.TagCategoryDescription,
                                                              IsActive = tagcategory.IsActive,
                                                              IsDeleted = tagcategory.IsDeleted,
                                                              CreatedAt = tagcategory.CreatedAt,
                                                              CreatedUser = tagcategory.CreatedUser,
                                                              UpdatedAt = tagcategory.UpdatedAt,
                                                              UpdatedUser = tagcategory.UpdatedUser
                                                          })
                                                          .OrderBy(f => f.TagCategoryName).ToList();
                return tagcategoryModelList;

            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Each log entry passes an empty first argument, "System" as the user, the
                // class/method path, the stack trace, the message and a fixed description; the
                // same pattern repeats in every catch below.
                errorLog.SaveError("", "System", "TagCategoryRepository/GetAllTagCategory", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Tag Category");
                throw ex;
            }

        }

        //get tag category by id
        public TagCategoryModel GetTagCategoryByTagCategoryID(int tagCategoryId)
        {
            TagCategoryModel tagcategoryModel = null;
            try
            {
                // There is no IsDeleted filter here, so a soft-deleted category is still returned
                // by ID with IsDeleted set to true.
                tagcategoryModel = dataContext.TagCategories.Where(tagcategory => tagcategory.TagCategoryID == tagCategoryId).
                    Select(tagcategory => new TagCategoryModel
                    {
                        TagCategoryID = tagcategory.TagCategoryID,
                        TagCategoryName = tagcategory.TagCategoryName,
                        TagCategoryDescription = tagcategory.TagCategoryDescription,
                        IsActive = tagcategory.IsActive,
                        IsDeleted = tagcategory.IsDeleted,
                        CreatedAt = tagcategory.CreatedAt,
                        CreatedUser = tagcategory.CreatedUser,
                        UpdatedAt = tagcategory.UpdatedAt,
                        UpdatedUser = tagcategory.UpdatedUser
                    })
                    .FirstOrDefault();

                // Null when no row has this ID, so callers must check before using the model.
                return tagcategoryModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "TagCategoryRepository/GetTagCategoryByTagCategoryID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Tag Category By Tag Category ID");
                throw ex;
            }

        }

        //add new tag category
        public int AddNewTagCategory(TagCategoryModel tagcategoryModel)
        {
            try
            {

                // Only the name, active flag, description and user fields come from the model; the
                // ID and UpdatedAt are left at their defaults, and CreatedAt and IsDeleted are set
                // here.
                TagCategory tagcategory = new TagCategory();
                tagcategory.TagCategoryName = tagcategoryModel.TagCategoryName;
                tagcategory.IsActive = tagcategoryModel.IsActive;
                tagcategory.TagCategoryDescription = tagcategoryModel.TagCategoryDescription;
                
                tagcategory.CreatedUser = tagcategoryModel.CreatedUser;
                tagcategory.UpdatedUser = tagcategoryModel.UpdatedUser;
                // CreatedAt uses local server time rather than UTC, as UpdatedAt does in the
                // update methods.
                tagcategory.CreatedAt = DateTime.Now;
                tagcategory.IsDeleted = false;
                AddNew(tagcategory);
                // The ID is read from the entity after AddNew returns, so the caller gets whatever
                // key the entity holds at that point.
                return tagcategory.TagCategoryID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                // Builds the text logged as the description, for example a header line for a
                // TagCategory entity followed by one "- Property:" line each for a failing
                // TagCategoryName and TagCategoryDescription.
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    // The assignment replaces earlier text, so when several entities fail, only
                    // the last entity's header and its property lines reach the log.
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + (string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage));
                    }
                }
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "TagCategoryRepository/AddNewTagCategory", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
                // A validation failure is reported as 0, so callers must treat 0 as "not added"
                // rather than as a real ID.
                return 0;
            }
            catch (Exception ex)
            {

                // Exceptions other than validation errors leave this method without being logged
                // here.
                throw ex;
            }

        }

        //update existing tag category
        public bool UpdateTagCategory(TagCategoryModel tagcategoryModel)
        {
            try
            {
                // Looks up the row without regard to IsDeleted, so a soft-deleted category can
                // still be updated.
                TagCategory tagcategory = dataContext.TagCategories.FirstOrDefault(tagcategoryobj => tagcategoryobj.TagCategoryID == tagcategoryModel.TagCategoryID);
                if (tagcategory != null)
                {
                    tagcategory.TagCategoryID = tagcategoryModel.TagCategoryID;
                    tagcategory.TagCategoryName = tagcategoryModel.TagCategoryName;
                    tagcategory.IsActive = tagcategoryModel.IsActive;
                    tagcategory.TagCategoryDescription = tagcategoryModel.TagCategoryDescription;
                    // CreatedUser is overwritten from the model too, so the caller must send the
                    // original creator back, or it is replaced.
                    tagcategory.CreatedUser = tagcategoryModel.CreatedUser;
                    tagcategory.UpdatedUser = tagcategoryModel.UpdatedUser;
                    tagcategory.UpdatedAt = DateTime.Now;
                    // Saving through this method always clears IsDeleted, so updating a
                    // soft-deleted category brings it back into GetAllTagCategory.
                    tagcategory.IsDeleted = false;
                    Update(tagcategory);
                    return true;
                }
                else
                    return false;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + (string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage));
                    }
                   
                }

                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "TagCategoryRepository/UpdateTagCategory", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
                // Validation errors give false, the same result as a missing ID, so the caller
                // cannot tell the two apart.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //delete existing tag category
        public bool DeleteTagCategory(int tagCategoryId)
        {
            try
            {
                // GetBy is given the same key predicate; a null result means no category has this
                // ID and the method returns false.
                TagCategory tagcategory = GetBy(cp => cp.TagCategoryID == tagCategoryId);
                if (tagcategory != null)
                {
                    // Looks up the same key as the category just found, so for any category that
                    // exists this query returns a row and the category is marked deleted.
                    TagCategory ifDependency = dataContext.TagCategories.Where(cp => cp.TagCategoryID == tagcategory.TagCategoryID).FirstOrDefault();
                    if (ifDependency != null)
                    {
                        // A deleted category is also marked inactive, unlike
                        // UpdateIsDeletedTagCategory, which leaves IsActive unchanged.
                        tagcategory.IsDeleted = true;
                        tagcategory.IsActive = false;
                        Update(tagcategory);
                        return true;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "TagCategoryRepository/DeleteTagCategory", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Tag Category");
                throw ex;
            }

        }
        //validation

        //to check tag category exists or not
        public bool IsTagCategoryExists(int tagCategoryId, string tagCategoryName)
        {
            try
            {
                // Counts a name clash only against other IDs, so a rename check passes the
                // category's own ID. For example, with ID 5 and name "Color", row 5 named "Color"
                // is ignored but row 7 named "Color" makes this true. Soft-deleted rows are not
                // excluded, so their names still clash.
                bool isExists = GetifAny(f => (f.TagCategoryID != tagCategoryId && f.TagCategoryName == tagCategoryName));
                return isExists;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "TagCategoryRepository/IsTagCategoryExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Tag Category Exists Or Not");
                throw ex;
            }

        }

        //update is_deleted (if its true, we should not get the content in get methods)
        public bool UpdateIsDeletedTagCategory(int tagCategoryId)
        {
            try
            {
                // The lookup does not check IsDeleted, so calling this on an already deleted
                // category still updates it and returns true.
                TagCategory tagcategory = dataContext.TagCategories.FirstOrDefault(l => l.TagCategoryID == tagCategoryId);
                if (tagcategory != null)
                {
                    // Only IsDeleted changes here; IsActive and UpdatedAt keep their current
                    // values.
                    tagcategory.IsDeleted = true;
                    Update(tagcategory);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "TagCategoryRepository/UpdateIsDeletedTagCategory", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted Tag Category");
                throw ex;
            }
        }
    }
}
