/*
 * Reads attachment types from the database context inherited from BaseRepository and turns each
 * entity into a WebserviceAttachmentTypeModel that holds only its ID and name. Both methods sort
 * by name and run their query inside a try block, which ends with ToList or FirstOrDefault. Any
 * failure is passed to ErrorLogHandling.SaveError with a location string for that method, and the
 * exception is then rethrown so callers still see it.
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
    public class WebserviceAttachmentTypeRepository : BaseRepository<WebserviceAttachmentType, CalvoVioDBContext>, IWebserviceAttachmentTypeRepository
    {
        /// <summary>
        /// Returns all attachment types sorted alphabetically by name. An empty table gives an
        /// empty list, not null.
        /// </summary>
        public IList<WebserviceAttachmentTypeModel> GetAllWebserviceAttachmentType()
        {
            IList<WebserviceAttachmentTypeModel> lstFunctionType;
            try
            {
                lstFunctionType = (from attachmenttype in dataContext.WebserviceAttachmentTypes
                                   select new WebserviceAttachmentTypeModel
                                   {
                                       AttachmentTypeID = attachmenttype.AttachmentTypeID,
                                       AttachmentTypeName = attachmenttype.AttachmentTypeName
                                   }).OrderBy(fct => fct.AttachmentTypeName).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling serrorlog = new ErrorLogHandling();
                // The stack trace and message are taken from the caught exception before it is
                // rethrown. The location string names this repository and method, so a logged
                // entry can be traced back to this query.
                serrorlog.SaveError("", "System", "WebserviceAttachmentTypeRepository/GetAllWebserviceAttachmentType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllWebserviceAttachmentType");
                throw ex;
            }
            return lstFunctionType;
        }
        /// <summary>
        /// Finds one attachment type by ID and returns null when no row matches. If several rows
        /// share the ID, the sort by name makes the alphabetically first one the result.
        /// </summary>
        public WebserviceAttachmentTypeModel GetWebserviceAttachmentTypeByWebserviceAttachmentTypeID(int webserviceAttachmentType)
        {
            WebserviceAttachmentTypeModel webserviceAttachmentTypeModel;
            try
            {
                webserviceAttachmentTypeModel = (from attachmenttype in dataContext.WebserviceAttachmentTypes.Where(attachmenttype => attachmenttype.AttachmentTypeID == webserviceAttachmentType)
                                            select new WebserviceAttachmentTypeModel
                                            {
                                                AttachmentTypeID = attachmenttype.AttachmentTypeID,
                                                AttachmentTypeName = attachmenttype.AttachmentTypeName
                                            }).OrderBy(fct => fct.AttachmentTypeName).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling serrorlog = new ErrorLogHandling();
                // Logged in the same way as the list query, but with this method's own location
                // string.
                serrorlog.SaveError("", "System", "WebserviceAttachmentTypeRepository/GetWebserviceAttachmentTypeByWebserviceAttachmentTypeID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Webservice Attachment Type By Webservice Attachment Type ID");
                throw ex;
            }
            return webserviceAttachmentTypeModel;
        }
    }

}
