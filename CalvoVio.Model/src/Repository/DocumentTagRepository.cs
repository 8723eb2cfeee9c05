/*
 * Looks up the active tags linked to one portal document by joining document-tag links to the tag
 * table, and returns them sorted by tag name; a failure is logged and then rethrown.
 */
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    public class DocumentTagRepository : BaseRepository<DAL.Entity.DocumentTag, DAL.CalvoVioDBContext>, IDocumentTagRepository
    {
        public IList<DocumentTagModel> GetTagByDocumentId(int documentId)
        {
            IList<DocumentTagModel> model;
            try
            {
                // The inner join drops links with no matching tag row, and inactive tags are
                // filtered out, so an unknown document or one with only inactive tags gives an
                // empty list rather than null.
                var lstModelDetails = (from log in dataContext.DocumentTags
                                       join tag in dataContext.Tags
                                       on log.TagID equals tag.TagID
                                       where (log.SynergyPortalDocumentID == documentId && tag.IsActive == true)
                                       select new DocumentTagModel()
                                       {
                                           DocumentTagID = log.DocumentTagID,
                                           SynergyPortalDocumentID = log.SynergyPortalDocumentID,
                                           TagID = log.TagID,
                                           TagName = tag.TagName
                                       }).OrderBy(dt => dt.TagName).ToList();

              model = lstModelDetails;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ELog = new ErrorLogHandling();
                // The stack trace and message are saved under this method's label before the
                // exception goes back to the caller.
                ELog.SaveError("", "System", "DocumentTagRepository/GetTagByDocumentId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Tag By Document Id");
                throw ex;
            }
            return model;
        }
    }
}
