/*
 * Lists the tags linked to one assignment. It joins assignment-tag link rows to the Tags table on
 * TagID and keeps only rows for the given assignment whose tag is active. Each match becomes an
 * AssignmentTagModel carrying the tag's name, and the results come back sorted by name. Any
 * exception is passed to ErrorLogHandling.SaveError and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL;
using CalvoVio.ErrorHanddling;
namespace CalvoVio.Model.Repository
{
    public class AssignmentTagRepository : BaseRepository<AssignmentTag, CalvoVioDBContext>, IAssignmentTagRepository
    {
        public System.Collections.Generic.IList<AssignmentTagModel> GetTagByAssignmentId(int assignmentId)
        {
            try
            {
                // The inner join drops links whose TagID has no matching tag. ToList runs the
                // query here, so database errors surface inside the try.
                List<AssignmentTagModel> collcet =
                    (from log in dataContext.AssignmentTags
                     join tag in dataContext.Tags
                     on log.TagID equals tag.TagID
                     where log.AssignmentID == assignmentId && tag.IsActive == true
                     select new AssignmentTagModel
                     {
                         AssignmentTagID = log.AssignmentTagID,
                         AssignmentID = log.AssignmentID,
                         TagID = log.TagID,
                         TagName = tag.TagName

                     }).OrderBy(t => t.TagName).ToList();
                return collcet;
            }
            catch (System.Exception ex)
            {
                ErrorLogHandling handlerct = new ErrorLogHandling();
                handlerct.SaveError("", "System", "AssignmentTagRepository/GetTagByAssignmentId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Tag By Assignment Id");
                throw ex;
            }
        }

    }
}
