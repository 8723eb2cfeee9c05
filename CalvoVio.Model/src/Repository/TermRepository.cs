/*
 * Maps Term rows from the database context into TermModel objects and back, for reading, creating,
 * updating and soft-deleting terms. Reads project each entity into a TermModel inside the query.
 * Writes copy model fields onto a Term entity and pass it to the inherited AddNew or Update.
 * Deletion marks rows with IsDeleted instead of removing them. Most failures are passed to
 * ErrorLogHandling.SaveError with the method name and rethrown, but validation failures in
 * AddNewTerm and UpdateTerm are logged with per-property messages and returned as 0 or false.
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
using System.Linq.Expressions;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Inherits dataContext and the AddNew, Update, GetBy and GetifAny helpers from BaseRepository,
    /// typed on Term and CalvoVioDBContext.
    /// </summary>
    public class TermRepository : BaseRepository<Term, CalvoVioDBContext>, ITermRepository
    {
        public TermModel GetTermByTermID(int termId)
        {
            try
            {
                // The projection runs inside the query, so the result is not a tracked entity.
                // Unlike GetAllTerm, there is no IsDeleted filter, so soft-deleted terms are still
                // returned by ID.
                var resulSet = dataContext.Terms.Where(term => term.TermID == termId).Select(term => new TermModel
                {
                    TermID = term.TermID,
                    TermName = term.TermName,
                    IsActive = term.IsActive,
                    IsDeleted = term.IsDeleted,
                    Description = term.Description,
                    CreatedAt = term.CreatedAt,
                    CreatedUser = term.CreatedUser,
                    UpdatedAt = term.UpdatedAt,
                    UpdatedUser = term.UpdatedUser
                });

                // Returns null when no row has this ID.
                return resulSet.FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError("", "System", "TermRepository/GetTermByTermID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Get Term By Term ID");
                throw ex;
            }
        }

        public IList<TermModel> GetAllTerm()
        {
            try
            {
                // Soft-deleted rows are left out, but inactive ones (IsActive false) are kept.
                var resulSet = dataContext.Terms.Where(term => term.IsDeleted == false).Select(term => new TermModel
                {
                    TermID = term.TermID,
                    TermName = term.TermName,
                    IsActive = term.IsActive,
                    IsDeleted = term.IsDeleted,
                    Description = term.Description,
                    CreatedAt = term.CreatedAt,
                    CreatedUser = term.CreatedUser,
                    UpdatedAt = term.UpdatedAt,
                    UpdatedUser = term.UpdatedUser
                });

                // An empty table gives an empty list, not null.
                return resulSet.OrderBy(f => f.TermName).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError("", "System", "TermRepository/GetAllTerm", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Term");
                throw ex;
            }
        }

        public int AddNewTerm(TermModel termModel)
        {
            try
            {
                // TermID and UpdatedAt are left unset, and CreatedAt is taken from the local clock
                // rather than from the model.
                Term objTerm = new Term();
                objTerm.TermName = termModel.TermName;
                objTerm.IsActive = termModel.IsActive;
                objTerm.Description = termModel.Description;
                objTerm.CreatedUser = termModel.CreatedUser;
                objTerm.UpdatedUser = termModel.UpdatedUser;
                objTerm.CreatedAt = DateTime.Now;
                objTerm.IsDeleted = false;

                AddNew(objTerm);

                // Returns the TermID the entity holds after AddNew. The validation catch below
                // also returns 0.
                return objTerm.TermID;
            }
            catch (DbEntityValidationException ex)
            {
                // For one Term with an empty TermName, the message is the header line for type
                // Term and its state, followed by a "- Property: "TermName", Error: ..." line.
                string msg = string.Empty;

                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    msg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                   validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        msg = msg + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                         validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError("", "System", "TermRepository/AddNewTerm", ex.StackTrace.ToString(), ex.Message.ToString(), msg);

                return 0;
            }
            catch (Exception ex)
            {

                // Exceptions other than validation errors are rethrown here without being logged.
                throw ex;
            }

        }


        public bool UpdateTerm(TermModel termModel)
        {
            try
            {
                // Loads the entity itself, not a projection, so the changed fields can be passed
                // to Update.
                var resulSet = dataContext.Terms.FirstOrDefault(tobj => tobj.TermID == termModel.TermID);

                if (resulSet != null)
                {
                    // Reassigns the key the lookup above already matched.
                    resulSet.TermID = termModel.TermID;
                    resulSet.TermName = termModel.TermName;
                    resulSet.Description = termModel.Description;
                    resulSet.IsActive = termModel.IsActive;
                    // CreatedUser is overwritten from the model too, so callers must send the
                    // original creator back.
                    resulSet.CreatedUser = termModel.CreatedUser;
                    resulSet.UpdatedUser = termModel.UpdatedUser;
                    // Saving always clears IsDeleted, so updating a soft-deleted term brings it
                    // back.
                    resulSet.IsDeleted = false;
                    resulSet.UpdatedAt = DateTime.Now;

                    Update(resulSet);
                    return true;
                }
                // false means no term has that ID. The validation catch below also returns false.
                return false;
            }
            catch (DbEntityValidationException ex)
            {
                string msg = string.Empty;

                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    msg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                   validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        msg = msg + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                         validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError("", "System", "TermRepository/UpdateTerm", ex.StackTrace.ToString(), ex.Message.ToString(), msg);

                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public bool DeleteTerm(int termId)
        {
            try
            {
                // Only the row found by GetBy is changed and passed to Update. The second query
                // below only checks that a row with that ID exists.
                var result = GetBy(cp => cp.TermID == termId);
                if (result != null)
                {
                    Term term = dataContext.Terms.Where(cp => cp.TermID == result.TermID).FirstOrDefault();
                    if (term != null)
                    {
                        // The row stays in the table, flagged deleted and inactive.
                        // UpdateIsDeletedTerm, by contrast, leaves IsActive as it is.
                        result.IsDeleted = true;
                        result.IsActive = false;

                        Update(result);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError("", "System", "TermRepository/DeleteTerm", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Term");
                throw ex;
            }
        }

        public bool IsTermExists(int termId, string termName)
        {
            try
            {
                // Skipping termId lets an edit keep its own name. Checking term 5 named "Fall"
                // returns true only if a different term, say ID 7, already has that name.
                // Soft-deleted terms are not filtered out, so their names still count.
                return GetifAny(f => f.TermID != termId && f.TermName == termName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError("", "System", "TermRepository/IsTermExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Term Exists Or Not");
                throw ex;
            }
        }

        public bool UpdateIsDeletedTerm(int termId)
        {
            try
            {
                // Loads the entity so it can be changed and passed to Update.
                var result = dataContext.Terms.FirstOrDefault(l => l.TermID == termId);
                if (result != null)
                {
                    // Only IsDeleted changes. IsActive and UpdatedAt keep their previous values.
                    result.IsDeleted = true;
                    Update(result);
                    return true;
                }
                // false means no term has that ID. Nothing is updated in that case.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError("", "System", "TermRepository/UpdateIsDeletedTerm", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted Term");
                throw ex;
            }
        }
    }
}
