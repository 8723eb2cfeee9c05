/*
 * Reads and writes tag rows through the shared data context and maps them to TagModel objects.
 * Simple lookups query dataContext.Tags directly, while writes go through the base repository's
 * AddNew and Update, and GetBy and GetifAny handle the single-row and existence checks. Tags are
 * removed softly by setting IsDeleted rather than by deleting rows. Most failures are logged
 * through ErrorLogHandling under the user "System" and then rethrown. Entity validation failures
 * in add and update are logged and reported through the return value (0 or false) instead.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class TagRepository : BaseRepository<Tag, CalvoVioDBContext>, ITagRepository
    {
        /// <summary>
        /// Returns null when no row has the ID. There is no IsDeleted filter, so a soft-deleted tag
        /// is still returned with its audit fields.
        /// </summary>
        public TagModel GetTagByTagID(int tagId)
        {
            try
            {
                return (from tag in dataContext.Tags
                        where tag.TagID == tagId
                        select new TagModel()
                        {
                            TagID = tag.TagID,
                            TagName = tag.TagName,
                            TagCategoryID = tag.TagCategoryID,
                            IsActive = tag.IsActive,
                            CreatedAt = tag.CreatedAt,
                            CreatedUser = tag.CreatedUser,
                            UpdatedAt = tag.UpdatedAt,
                            UpdatedUser = tag.UpdatedUser,
                        }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "TagRepository/GetTagByTagID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Tag By TagID");
                // The failure is logged first and then rethrown, so callers still see the
                // exception.
                throw ex;
            }
        }

        /// <summary>
        /// Lists every tag not soft-deleted, inactive ones included, sorted by TagName.
        /// </summary>
        public IList<TagModel> GetAllTag()
        {
            try
            {
                return dataContext.Tags.Where(tag => tag.IsDeleted == false)
                .Select(tag => new TagModel()
                {
                    TagID = tag.TagID,
                    TagName = tag.TagName,
                    TagCategoryID = tag.TagCategoryID,
                    TagCategoryName = dataContext.TagCategories.Where(tagobj => tagobj.TagCategoryID == tag.TagCategoryID).Select(tagobj => tagobj.TagCategoryName).FirstOrDefault(),
                    IsActive = tag.IsActive,
                    IsDeleted = tag.IsDeleted,
                }).OrderBy(f => f.TagName).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "TagRepository/GetAllTag", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Tag");
                throw ex;
            }
        }

        /// <summary>
        /// Returns the new TagID on success, or 0 when entity validation rejects the row.
        /// </summary>
        public int AddNewTag(TagModel tagmodel)
        {
            try
            {
                Tag tagentity = new Tag();

                tagentity.TagName = tagmodel.TagName;
                tagentity.TagCategoryID = tagmodel.TagCategoryID;
                tagentity.IsActive = tagmodel.IsActive;
                tagentity.CreatedUser = tagmodel.CreatedUser;
                tagentity.UpdatedUser = tagmodel.UpdatedUser;
                // CreatedAt is stamped here with server local time, and any value on the model is
                // ignored.
                tagentity.CreatedAt = DateTime.Now;
                tagentity.IsDeleted = false;

                AddNew(tagentity);

                // The ID is read back from the entity after AddNew, so it is whatever key AddNew
                // leaves on that object.
                return tagentity.TagID;
            }
            catch (DbEntityValidationException ex)
            {
                // Builds one readable message from the validation errors, one "- Property" line
                // per failing property, for the error log.
                string errorMsg = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    errorMsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMsg = errorMsg + Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "TagRepository/AddNewTag", ex.StackTrace.ToString(), ex.Message.ToString(), errorMsg);
                return 0;
            }
            catch (Exception ex)
            {
                // Non-validation errors are rethrown without being logged here.
                throw ex;
            }
        }

        /// <summary>
        /// Overwrites the stored tag with the model's values and returns false only on a validation
        /// failure.
        /// </summary>
        public bool UpdateTag(TagModel tagmodel)
        {
            try
            {
                Tag tagentity = dataContext.Tags.Where(tagobj => tagobj.TagID == tagmodel.TagID).FirstOrDefault();

                tagentity.TagID = tagmodel.TagID;
                tagentity.TagName = tagmodel.TagName;
                tagentity.TagCategoryID = tagmodel.TagCategoryID;
                tagentity.IsActive = tagmodel.IsActive;
                tagentity.CreatedUser = tagmodel.CreatedUser;
                tagentity.UpdatedUser = tagmodel.UpdatedUser;
                // UpdatedAt is stamped while CreatedAt is left as stored.
                tagentity.UpdatedAt = DateTime.Now;
                // Saving a tag through this method always clears IsDeleted, so updating a
                // soft-deleted tag brings it back.
                tagentity.IsDeleted = false;

                Update(tagentity);

                return true;
            }
            catch (DbEntityValidationException ex)
            {
                string errorMsg = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    errorMsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMsg = errorMsg + Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "TagRepository/UpdateTag", ex.StackTrace.ToString(), ex.Message.ToString(), errorMsg);
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Soft-deletes a tag by setting IsDeleted and clearing IsActive. It returns false only
        /// when the tag is already deleted. A tag ID with no row falls through to true.
        /// </summary>
        public bool DeleteTag(int tagId)
        {
            try
            {
                Tag tagdata = GetBy(cp => cp.TagID == tagId);
                if (tagdata != null)
                {
                    // Checks again whether this same row is already flagged as deleted; if so, it
                    // is left untouched.
                    Tag tags = dataContext.Tags.Where(cp => cp.TagID == tagdata.TagID && cp.IsDeleted == true).FirstOrDefault();
                    if (tags == null)
                    {
                        tagdata.IsDeleted = true;
                        tagdata.IsActive = false;

                        Update(tagdata);
                    }
                    else
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "TagRepository/DeleteTag", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Tag");
                throw ex;
            }
        }

        /// <summary>
        /// The row with tagId itself is excluded, so a tag being edited does not clash with its own
        /// name. For example, with tag 5 named "Red" in category 2, (5, "Red", 2) gives false and
        /// (7, "Red", 2) gives true. Soft-deleted tags still count as matches.
        /// </summary>
        public bool IsTagExists(int tagId, string tagName, int tagcategoryId)
        {
            try
            {
                return GetifAny(f => (f.TagID != tagId) && (f.TagName == tagName) && (f.TagCategoryID == tagcategoryId));
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "TagRepository/IsTagExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Tag Exists Or Not");
                throw ex;
            }
        }

        /// <summary>
        /// Sets only IsDeleted and leaves IsActive as it was, unlike DeleteTag, which clears both.
        /// </summary>
        public bool UpdateIsDeletedTag(int tagId)
        {
            try
            {
                // FirstOrDefault yields null for an unknown ID, and the exception raised on the
                // next line is logged and rethrown by the catch below.
                Tag tagDate = dataContext.Tags.FirstOrDefault(l => l.TagID == tagId);
                tagDate.IsDeleted = true;
                Update(tagDate);
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "TagRepository/UpdateIsDeletedTag", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted Tag");
                throw ex;
            }
        }
    }
}
