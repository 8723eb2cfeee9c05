/*
 * Lists the terms attached to one assignment. It joins assignment-term link rows to the Terms
 * table on TermID and keeps rows for the given assignment whose term is active. Each match becomes
 * an AssignmentTermModel with the term's name, and the results come back ordered by name. Failures
 * go through ErrorLogHandling.SaveError and are rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
namespace CalvoVio.Model.Repository
{
    public class AssignmentTermRepository : BaseRepository<AssignmentTerm, CalvoVioDBContext>, IAssignmentTermRepository
    {
        public System.Collections.Generic.IList<AssignmentTermModel> GetAllAssignmentTermsByAssignmentID(int assignmentID)
        {
            try
            {
                // An assignment with no active linked terms yields an empty list rather than null.
                // A term linked twice appears twice, since nothing removes duplicates.
                List<AssignmentTermModel> collcet = 
                    (from assignmentterm in dataContext.AssignmentTerms
                     join terms in dataContext.Terms
                     on assignmentterm.TermID equals terms.TermID
                    where assignmentterm.AssignmentID== assignmentID && terms.IsActive == true
                    select new AssignmentTermModel
                    {
                    AssignmentTermID = assignmentterm.AssignmentTermID,
                    AssignmentID = assignmentterm.AssignmentID,
                    TermID = assignmentterm.TermID,
                    TermName = terms.TermName
                    
                    }).OrderBy(t => t.TermName).ToList();
                return collcet;
            }
            catch (System.Exception ex)
            {
                ErrorLogHandling handlerct = new ErrorLogHandling();
                // The log entry records the method path and the exception's stack trace and
                // message before the exception is rethrown.
                handlerct.SaveError("", "System", "AssignmentTermRepository/GetAllAssignmentTermsByAssignmentID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Assignment Terms By Assignment ID");
                throw ex;
            }
        }

    }
}
