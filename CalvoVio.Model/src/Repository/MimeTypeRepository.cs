/*
 * Reads mime type rows from the inherited data context and projects them to MimeTypeModel, either
 * one row by Id or all rows ordered by MimeTypeName. Each method runs its query inside a try, so
 * any failure is saved through ErrorLogHandling under that method's name and then rethrown to the
 * caller.
 */
using System.Collections.Generic;
using System;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using System.Linq;
namespace CalvoVio.Model.Repository
{
    public class MimeTypeRepository : BaseRepository<MimeType, CalvoVioDBContext>, IMimeTypeRepository
    {
        public MimeTypeModel GetMimeTypeByMimeTypeID(int mimetypeId)
        {
            try
            {
                #region Implementation
                // FirstOrDefault gives null when no row has this Id, so callers must check the
                // result.
                var objmimetype = dataContext.MimeTypes.Where(mimetype => mimetype.Id == mimetypeId).Select(mimetype => new MimeTypeModel { Id = mimetype.Id, Title = mimetype.Title, MimeTypeName = mimetype.MimeTypeName, FileExtension = mimetype.FileExtension }).FirstOrDefault();
                return objmimetype;
                #endregion
            }
            catch (Exception ex)
            {
                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "MimeTypeRepository/GetMimeTypeByMimeTypeID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetMimeTypeByMimeTypeID");
                throw ex;
            }
        }
        public IList<MimeTypeModel> GetAllMimeType()
        {
            try
            {
                #region Implementation
                // The empty list assigned here is replaced on the next line by the query result.
                IList<MimeTypeModel> distributionList = new List<MimeTypeModel>();
                // Sorts by MimeTypeName, not Title. ToList runs the query inside the try, so query
                // errors reach the catch.
                var data = dataContext.MimeTypes; distributionList = data.Select(mimetype => new MimeTypeModel { Id = mimetype.Id, Title = mimetype.Title, MimeTypeName = mimetype.MimeTypeName, FileExtension = mimetype.FileExtension }).OrderBy(m => m.MimeTypeName).ToList();
                return distributionList;
                #endregion
            }
            catch (Exception ex)
            {
                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "MimeTypeRepository/GetAllMimeType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllMimeType.");
                throw ex;
            }

        }
    }
}
