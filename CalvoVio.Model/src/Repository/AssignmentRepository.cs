/*
 * Reads and writes assignments through an Entity Framework context inherited from BaseRepository,
 * turning Assignment entities into AssignmentModel objects for callers. The lookups and the paged
 * search each build a query on dataContext, project it and run it. The search also reuses its
 * filtered query as a subquery to count tags and terms, and to list indicator categories, across
 * every match. Add and update copy the model onto an entity, parse comma-separated tag and term
 * ids into link rows, and commit with a single SaveChanges. Deleting sets flags rather than
 * removing the row, so the list and search reads filter on IsDeleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL.Entity;
using CalvoVio.DAL;
using CalvoVio.Model.DTO;
using System.Linq.Expressions;
using CalvoVio.ErrorHanddling;


namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository for Assignment rows. dataContext, AddNew, Update, GetBy and GetifAny are not
    /// declared here and are shared by every method below, so entities one call loads or adds are
    /// tracked by the same context that later calls on this instance use.
    /// </summary>
    public class AssignmentRepository : BaseRepository<Assignment, CalvoVioDBContext>, IAssignmentRepository
    {

        /// <summary>
        /// Get Assignment by Assignment ID
        /// </summary>
        /// <param name="assignmentId"></param>
        /// <returns></returns>
        public AssignmentModel GetAssignmentByAssignmentID(int assignmentId)
        {
            // Stays null when no assignment has this id. Soft-deleted assignments are still
            // returned here, since IsDeleted is not filtered.
            AssignmentModel assignmentModel = null;
            // The query runs inside the try, so database errors reach the logging catch before
            // they go back to the caller.
            try
            {
                // The projection runs in the database, so only the listed columns are read.
                // TermIDs, AssignmentIDs and count are left at their defaults in the returned
                // model.
                assignmentModel = dataContext.Assignments.Where(assignment => assignment.AssignmentID == assignmentId).
                         Select(assignment => new AssignmentModel()
                         {
                             AssignmentID = assignment.AssignmentID,
                             AssignmentName = assignment.AssignmentName,
                             Description = assignment.Description,
                             IsActive = assignment.IsActive,
                             CreatedUser = assignment.CreatedUser,
                             UpdatedUser = assignment.UpdatedUser,
                             CreatedAt = assignment.CreatedAt,
                             UpdatedAt = assignment.UpdatedAt,
                             IsDeleted = assignment.IsDeleted,
                             CustomPageIds = assignment.CustomPageIds,
                             EmailTemplateIds = assignment.EmailTemplateIds,
                         }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // The error is logged under the "System" user before it is passed on, so callers
                // still see the exception.
                errorLogHandling.SaveError(String.Empty, "System", "AssignmentRepository/GetAssignmentByAssignmentID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Assignment By Assignment ID");
                throw ex;
            }
            return assignmentModel;

        }
        /// <summary>
        /// Get All Assignment
        /// </summary>
        /// <returns></returns>
        public IList<AssignmentModel> GetAllAssignment()
        {
            // Declared outside the try so the return after the catch can read it. The catch always
            // rethrows, so the variable is assigned whenever control reaches the return.
            List<AssignmentModel> assignmentData;
            try
            {
                // Only assignments not marked as deleted are listed, sorted by name.
                assignmentData = dataContext.Assignments.Where(assignment => assignment.IsDeleted == false)
                         .Select(assignment => new AssignmentModel()
                         {
                             AssignmentID = assignment.AssignmentID,
                             AssignmentName = assignment.AssignmentName,
                             Description = assignment.Description,
                             IsActive = assignment.IsActive,
                             CreatedUser = assignment.CreatedUser,
                             UpdatedUser = assignment.UpdatedUser,
                             CreatedAt = assignment.CreatedAt,
                             UpdatedAt = assignment.UpdatedAt,
                             IsDeleted = assignment.IsDeleted,
                             CustomPageIds=assignment.CustomPageIds,
                             EmailTemplateIds=assignment.EmailTemplateIds,
                         }).OrderBy(a => a.AssignmentName).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // This log entry is tagged with the IndicatorCategoryRepository source name.
                errorLogHandling.SaveError(String.Empty, "System", "IndicatorCategoryRepository/GetAllAssignment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Assignment");
                throw ex;
            }
            return assignmentData;

        }
        /// <summary>
        /// Search assignments (synergy portal). categoryIds and termId are comma-separated
        /// indicator category and term ids; the search text is matched on the tag names when
        /// istagname is set, else on the assignment name and description. Returns page pageNum
        /// (from 1) of the matches by name, each carrying the total match count, and the tags,
        /// terms and indicator categories of all matches with their counts.
        /// </summary>
        public SearchAssignmentModel GetSearchAssignment(string categoryIds, string serachDatas, bool istagname, string termId, int pageNum, long pageSize)
        {
            // Created before the try so it can be returned. Each filter below narrows the same
            // IQueryable, and nothing runs against the database until the count.
            SearchAssignmentModel searchAssignmentModel = new SearchAssignmentModel();
            try
            {
                // The filters that follow combine with AND, so an assignment must pass every
                // filter that was given. A null or empty filter string adds no condition, so with
                // all three empty every undeleted assignment matches.
                var assignments = dataContext.Assignments.Where(assignment => assignment.IsDeleted == false);
                if (!string.IsNullOrEmpty(categoryIds))
                {
                    // The list is parsed in memory before the query is built, so a non-numeric
                    // entry such as "2,x" throws FormatException here, which is logged and
                    // rethrown. Contains on the list becomes an IN test in the generated SQL.
                    List<int> categoryIdList = categoryIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(id => Convert.ToInt32(id)).ToList();
                    // An assignment passes when at least one of its indicators belongs to any
                    // listed category. For example, with categoryIds "2,5", an assignment with
                    // indicators in categories 5 and 8 passes.
                    assignments = assignments.Where(assignment => (from assignmentIndicator in dataContext.AssignmentIndicators
                                                                   join indicator in dataContext.Indicators on assignmentIndicator.IndicatorID equals indicator.IndicatorID
                                                                   where assignmentIndicator.AssignmentID == assignment.AssignmentID && categoryIdList.Contains(indicator.IndicatorCategoryID)
                                                                   select assignmentIndicator).Any());
                }
                if (!string.IsNullOrEmpty(termId))
                {
                    List<int> termIdList = termId.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(id => Convert.ToInt32(id)).ToList();
                    // Terms follow the same any-of rule: a single AssignmentTerm row whose TermID
                    // is in the list is enough.
                    assignments = assignments.Where(assignment => dataContext.AssignmentTerms.Any(assignmentTerm => assignmentTerm.AssignmentID == assignment.AssignmentID && termIdList.Contains(assignmentTerm.TermID)));
                }
                if (!string.IsNullOrEmpty(serachDatas))
                {
                    // istagname picks which text the search string is matched against, and the two
                    // branches are never combined.
                    if (istagname)
                    {
                        // String Contains is translated to a substring match, so searching "gebr"
                        // finds an assignment tagged "Algebra". One matching tag is enough.
                        assignments = assignments.Where(assignment => (from assignmentTag in dataContext.AssignmentTags
                                                                       join tag in dataContext.Tags on assignmentTag.TagID equals tag.TagID
                                                                       where assignmentTag.AssignmentID == assignment.AssignmentID && tag.TagName.Contains(serachDatas)
                                                                       select assignmentTag).Any());
                    }
                    else
                    {
                        // A hit in either column is enough. A row whose Description is null can
                        // still match on its name.
                        assignments = assignments.Where(assignment => assignment.AssignmentName.Contains(serachDatas) || assignment.Description.Contains(serachDatas));
                    }
                }

                // Counted before paging, so the total covers every match and not only the
                // requested page. This is the first database round trip of the method.
                long count = assignments.Count();
                // Sorting by name before Skip keeps the pages in a fixed order. Skip is (pageNum -
                // 1) * pageSize, so pageNum 3 with pageSize 10 skips 20 rows and returns rows 21
                // to 30. That product is cast to int. Every item on the page carries the same
                // total, so 47 matches give count 47 on each row.
                searchAssignmentModel.AssignmentList = assignments.OrderBy(a => a.AssignmentName).Skip((int)((pageNum - 1) * pageSize)).Take((int)pageSize)
                         .Select(assignment => new AssignmentModel()
                         {
                             AssignmentID = assignment.AssignmentID,
                             AssignmentName = assignment.AssignmentName,
                             Description = assignment.Description,
                             IsActive = assignment.IsActive,
                             CreatedUser = assignment.CreatedUser,
                             UpdatedUser = assignment.UpdatedUser,
                             CreatedAt = assignment.CreatedAt,
                             UpdatedAt = assignment.UpdatedAt,
                             IsDeleted = assignment.IsDeleted,
                             CustomPageIds = assignment.CustomPageIds,
                             EmailTemplateIds = assignment.EmailTemplateIds,
                             count = count,
                         }).ToList();

                // This id query is never run on its own. It stays deferred and is embedded as a
                // subquery in the three aggregate queries below, so each of them applies the same
                // filters and covers all matches, not just the current page.
                var assignmentIds = assignments.Select(assignment => assignment.AssignmentID);
                // Counts AssignmentTag rows per tag among the matches. If two matching assignments
                // are both tagged 4, tag 4 gets TagCount 2. Tags linked to no match do not appear.
                searchAssignmentModel.AssignmentTagCountList = (from assignmentTag in dataContext.AssignmentTags
                                                                join tag in dataContext.Tags on assignmentTag.TagID equals tag.TagID
                                                                where assignmentIds.Contains(assignmentTag.AssignmentID)
                                                                group assignmentTag by new { tag.TagID, tag.TagName } into tagGroup
                                                                select new AssignmentTagModel()
                                                                {
                                                                    TagID = tagGroup.Key.TagID,
                                                                    TagName = tagGroup.Key.TagName,
                                                                    TagCount = tagGroup.Count()
                                                                }).OrderBy(t => t.TagName).ToList();
                // Built the same way for terms. Grouping by both id and name keeps two terms that
                // share a name as separate entries.
                searchAssignmentModel.AssignmentTermCountList = (from assignmentTerm in dataContext.AssignmentTerms
                                                                 join term in dataContext.Terms on assignmentTerm.TermID equals term.TermID
                                                                 where assignmentIds.Contains(assignmentTerm.AssignmentID)
                                                                 group assignmentTerm by new { term.TermID, term.TermName } into termGroup
                                                                 select new AssignmentTermModel()
                                                                 {
                                                                     TermID = termGroup.Key.TermID,
                                                                     TermName = termGroup.Key.TermName,
                                                                     TermCount = termGroup.Count()
                                                                 }).OrderBy(t => t.TermName).ToList();
                // Indicator categories carry only an id and a name, with no count. Several
                // indicators in one category produce the same pair, and Distinct collapses those
                // duplicates before the list is sorted by name.
                searchAssignmentModel.AssignmentCategoryCountList = (from assignmentIndicator in dataContext.AssignmentIndicators
                                                                     join indicator in dataContext.Indicators on assignmentIndicator.IndicatorID equals indicator.IndicatorID
                                                                     join indicatorCategory in dataContext.IndicatorCategories on indicator.IndicatorCategoryID equals indicatorCategory.IndicatorCategoryID
                                                                     where assignmentIds.Contains(assignmentIndicator.AssignmentID)
                                                                     select new IndicatorCategoryModel()
                                                                     {
                                                                         IndicatorCategoryID = indicatorCategory.IndicatorCategoryID,
                                                                         CategoryName = indicatorCategory.CategoryName
                                                                     }).Distinct().OrderBy(c => c.CategoryName).ToList();
            }
            catch (Exception ex)
            {
                // The error is logged and then rethrown, so a caller never receives a partly
                // filled search model.
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError(String.Empty, "System", "AssignmentRepository/GetSearchAssignment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Search Assignment");
                throw ex;
            }
            return searchAssignmentModel;
        }
        /// <summary>
        /// Add assignment
        /// </summary>
        /// <param name="assignmentModel"></param>
        /// <returns></returns>
        public int AddAssignment(AssignmentModel assignmentModel)
        {
            // Stays empty when TermIDs is null, so the term loop below then adds nothing.
            string[] termIds = new string[] { };
            try
            {
                if (assignmentModel.TermIDs != null)
                {
                    // Trailing commas are cut before splitting, so "3,7," yields ["3","7"] and no
                    // empty last entry. Empty entries are dropped, so an empty TermIDs adds no
                    // terms.
                    assignmentModel.TermIDs = assignmentModel.TermIDs.TrimEnd(',');
                    termIds = assignmentModel.TermIDs.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                }


                // Unlike term ids, tag ids are split without dropping empty entries, which is why
                // the tag loop below checks each entry.
                string[] assignmentIds = new string[] { };
                // The literal text "null" is treated the same as a missing value, so no tag rows
                // are built from it.
                if (assignmentModel.AssignmentIDs != null && assignmentModel.AssignmentIDs != "null")
                {
                    // As with TermIDs above, the trimmed value is written back onto the caller's
                    // model object.
                    assignmentModel.AssignmentIDs = assignmentModel.AssignmentIDs.TrimEnd(',');
                    assignmentIds = assignmentModel.AssignmentIDs.Split(',');
                }

                // Email template and custom page ids are kept as one comma-separated string on the
                // assignment itself, not as link rows, so only the trailing comma is removed.
                if (assignmentModel.EmailTemplateIds != null)
                {
                    assignmentModel.EmailTemplateIds = assignmentModel.EmailTemplateIds.TrimEnd(',');
                }

                if (assignmentModel.CustomPageIds != null)
                {
                    assignmentModel.CustomPageIds = assignmentModel.CustomPageIds.TrimEnd(',');
                }
                Assignment assignment = new Assignment();
                assignment.AssignmentID = assignmentModel.AssignmentID;
                assignment.AssignmentName = assignmentModel.AssignmentName;
                assignment.Description = assignmentModel.Description;
                assignment.IsActive = assignmentModel.IsActive;
                assignment.CreatedUser = assignmentModel.CreatedUser;
                assignment.UpdatedUser = assignmentModel.UpdatedUser;
                // CreatedAt always comes from the server clock, and IsDeleted always starts false,
                // whatever the model holds.
                assignment.CreatedAt = DateTime.Now;
                assignment.IsDeleted = false;
                assignment.CustomPageIds = assignmentModel.CustomPageIds;
                assignment.EmailTemplateIds = assignmentModel.EmailTemplateIds;
                // AddNew receives the entity before the link rows are built, and the link rows
                // take their AssignmentID from this same entity object.
                AddNew(assignment);

                // AssignmentIDs holds tag ids. Entries that are empty or the text "null" are
                // skipped, so "4,,null,9" adds tags 4 and 9 only.
                foreach (var item in assignmentIds)
                {
                    if (item == "null" || item == "" || item == null)
                    {
                        continue;
                    }
                    int assignmentTagId = Convert.ToInt32(item);
                    AssignmentTag assignmentTag = new AssignmentTag();
                    assignmentTag.AssignmentID = assignment.AssignmentID;
                    assignmentTag.TagID = assignmentTagId;
                    dataContext.AssignmentTags.Add(assignmentTag);
                }
                // Term ids are not filtered like tag ids, so every non-empty entry must parse as
                // an integer or the whole add fails.
                foreach (var item in termIds)
                {
                    AssignmentTerm assignmentTerm = new AssignmentTerm();
                    assignmentTerm.AssignmentID = assignment.AssignmentID;
                    assignmentTerm.TermID = Convert.ToInt32(item);
                    dataContext.AssignmentTerms.Add(assignmentTerm);
                }
                // Tag and term rows are written in this one SaveChanges call.
                dataContext.SaveChanges();
                return assignment.AssignmentID;

            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {

                string errormessage = String.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // Each entity's header line is assigned rather than appended. When several
                    // entities fail, the logged message therefore holds only the last entity's
                    // header and property errors.
                    errormessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errormessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                             validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError(String.Empty, "System", "AssignmentRepository/AddAssignment", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errormessage);
                // Validation failures are logged and signalled by returning 0 instead of throwing,
                // so callers have to check the returned id.
                return 0;
            }
            catch (Exception ex)
            {

                // Any other exception is rethrown here without a log entry. That includes a
                // FormatException from parsing a tag or term id.
                throw ex;
            }

        }
        /// <summary>
        /// Update Assignment
        /// </summary>
        /// <param name="assignmentModel"></param>
        /// <returns></returns>
        public bool UpdateAssignment(AssignmentModel assignmentModel)
        {
            // The id strings are prepared before the try, using the same rules as AddAssignment:
            // empty term entries are dropped, and tag entries are filtered inside the loop.
            string[] termIds = new string[] { };
            if (assignmentModel.TermIDs != null)
            {
                assignmentModel.TermIDs = assignmentModel.TermIDs.TrimEnd(',');
                termIds = assignmentModel.TermIDs.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            }

            string[] assignmentIds = new string[] { };
            if (assignmentModel.AssignmentIDs != null && assignmentModel.AssignmentIDs != "null")
            {
                assignmentModel.AssignmentIDs = assignmentModel.AssignmentIDs.TrimEnd(',');
                assignmentIds = assignmentModel.AssignmentIDs.Split(',');
            }

            // Unlike in AddAssignment, "null" and "" skip the trim here but are still stored
            // unchanged on the assignment.
            if (assignmentModel.EmailTemplateIds != null && assignmentModel.EmailTemplateIds != "null" && assignmentModel.EmailTemplateIds != "")
            {
                assignmentModel.EmailTemplateIds = assignmentModel.EmailTemplateIds.TrimEnd(',');
            }

            if (assignmentModel.CustomPageIds != null && assignmentModel.CustomPageIds != "null" && assignmentModel.CustomPageIds != "")
            {
                assignmentModel.CustomPageIds = assignmentModel.CustomPageIds.TrimEnd(',');
            }

            try
            {
                // The id must exist. FirstOrDefault gives null for a missing id, and the next line
                // then throws.
                Assignment assignment = dataContext.Assignments.Where(aobj => aobj.AssignmentID == assignmentModel.AssignmentID).FirstOrDefault();
                assignment.AssignmentID = assignmentModel.AssignmentID;
                assignment.AssignmentName = assignmentModel.AssignmentName;
                assignment.Description = assignmentModel.Description;
                assignment.IsActive = assignmentModel.IsActive;
                // CreatedUser and CreatedAt are not touched, so the values set at creation are
                // kept.
                assignment.UpdatedUser = assignmentModel.UpdatedUser;
                assignment.UpdatedAt = DateTime.Now;
                // Saving an edit always clears IsDeleted, so updating a soft-deleted assignment
                // brings it back.
                assignment.IsDeleted = false;
                assignment.CustomPageIds = assignmentModel.CustomPageIds;
                assignment.EmailTemplateIds = assignmentModel.EmailTemplateIds;
                Update(assignment);


                // Terms are replaced, not merged. Every existing term link is removed and the
                // posted list is added back. An empty or null TermIDs leaves the assignment with
                // no terms.
                List<AssignmentTerm> deleteassignmentTerm = dataContext.AssignmentTerms.Where(at => at.AssignmentID == assignmentModel.AssignmentID).ToList();
                foreach (AssignmentTerm item in deleteassignmentTerm)
                {
                    dataContext.AssignmentTerms.Remove(item);
                }

                foreach (var item in termIds)
                {
                    // A non-numeric term id throws here after the old term rows are already marked
                    // for removal. SaveChanges is then not reached in this method, so those
                    // pending removals stay tracked in the shared context.
                    int termID = Convert.ToInt32(item);
                    AssignmentTerm assignmentTerm = new AssignmentTerm();
                    assignmentTerm.AssignmentID = assignment.AssignmentID;
                    assignmentTerm.TermID = termID;
                    dataContext.AssignmentTerms.Add(assignmentTerm);
                }

                // Tags are replaced the same way, so omitting AssignmentIDs clears all tags.
                List<AssignmentTag> deleteAssignmentTag = dataContext.AssignmentTags.Where(r => r.AssignmentID == assignment.AssignmentID).ToList();
                foreach (AssignmentTag item in deleteAssignmentTag)
                {
                    dataContext.AssignmentTags.Remove(item);
                }

                foreach (var item in assignmentIds)
                {
                    if (item == "null" || item == "" || item == null)
                    {
                        continue;
                    }
                    int assignmentTagId = Convert.ToInt32(item);
                    AssignmentTag assignmentTag = new AssignmentTag();
                    assignmentTag.AssignmentID = assignment.AssignmentID;
                    assignmentTag.TagID = assignmentTagId;
                    dataContext.AssignmentTags.Add(assignmentTag);
                }

                // Removals and additions of terms and tags are committed together in this single
                // call.
                dataContext.SaveChanges();

                // true is returned only after SaveChanges succeeds. Validation failures return
                // false, and other errors are rethrown without being logged.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {

                string errormessage = String.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // As in AddAssignment, each entity's header replaces the message built so far.
                    errormessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errormessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                             validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError(String.Empty, "System", "AssignmentRepository/UpdateAssignment", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errormessage);
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Marks the assignment deleted and inactive and returns true; also returns true when no
        /// assignment has the given id.
        /// </summary>
        public bool DeleteAssignment(int assignmentId)
        {
            try
            {
                var assigment = GetBy(a => a.AssignmentID == assignmentId);
                if (assigment != null)
                {
                    // The flags are set on the object GetBy returned. This second query only
                    // checks that the id can also be found in dataContext.Assignments.
                    var assigments = dataContext.Assignments.Where(a => a.AssignmentID == assigment.AssignmentID).FirstOrDefault();

                    if (assigments != null)
                    {
                        // IsActive is cleared together with IsDeleted, so the deleted assignment
                        // is also inactive.
                        assigment.IsDeleted = true;
                        assigment.IsActive = false;
                        Update(assigment);
                    }
                    else
                    {
                        // false is reached only when GetBy finds the assignment but the query on
                        // dataContext does not.
                        return false;
                    }


                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // Logged and rethrown, so a failure never shows up as a false result.
                errorLogHandling.SaveError(String.Empty, "System", "AssignmentRepository/DeleteAssignment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Assignment"); throw ex;
            }
        }


        /// <summary>
        /// Is Assignment Name Exists
        /// </summary>
        /// <param name="assignmentId"></param>
        /// <param name="assignmentName"></param>
        /// <returns></returns>
        public bool IsAssignmentNameExists(int assignmentId, string assignmentName)
        {
            try
            {
                // The given id is left out, so an assignment that keeps its current name during an
                // edit is not reported as a clash. The predicate does not check IsDeleted, so the
                // names of soft-deleted assignments still count.
                return GetifAny(a => a.AssignmentID != assignmentId && a.AssignmentName == assignmentName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError(String.Empty, "System", "AssignmentRepository/IsAssignmentNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Assignment Name Exists"); throw ex;
            }
        }



        /// <summary>
        /// Only sets IsDeleted and leaves IsActive as it is. A missing id makes FirstOrDefault
        /// return null, and the exception that follows is logged and passed on.
        /// </summary>
        public bool UpdateIsDeletedAssignment(int assignmentId)
        {
            try
            {
                // Only the assignment row is changed. Its tag and term link rows are left in
                // place.
                Assignment assignment = dataContext.Assignments.Where(a => a.AssignmentID == assignmentId).FirstOrDefault();
                assignment.IsDeleted = true;
                Update(assignment);
                // true is returned whenever Update finishes without throwing.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError(String.Empty, "System", "AssignmentRepository/UpdateIsDeletedAssignment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted Assignment");
                throw ex;
            }
        }

    }
}
