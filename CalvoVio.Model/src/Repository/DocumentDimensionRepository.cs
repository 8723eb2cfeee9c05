/*
 * Links documents to dimension values: it stores a batch of document–dimension pairs, deletes one
 * pair, and lists the dimension values a document has or does not yet have. Writes go through the
 * base repository's AddNew and Delete, and reads use dataContext, including raw stored-query
 * calls. Every method logs failures through ErrorLogHandling under the user "System" with its own
 * method path, then rethrows the exception to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Helper;
using CalvoVio.DAL.Entity;
using CalvoVio.DAL;
using System.Data.Entity.Validation;
namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// AddNew, Delete and dataContext come from BaseRepository. Whether and when changes are saved
    /// to the database is decided there, not in this class.
    /// </summary>
    public class DocumentDimensionRepository : BaseRepository<DocumentDimension, CalvoVioDBContext>, IDocumentDimensionRepository
    {
        /// <summary>
        /// add document addDocumentDimension. Add multiple document along with selected dimension at a time
        /// </summary>
        /// <param name="documentdimensionModel"></param>
        /// <returns></returns>
        public bool addDocumentDimension(IList<DocumentDimensionModel> documentdimensionModel)
        {
            try
            {
                // Each model item becomes one new entity, passed to AddNew one at a time. An empty
                // list adds nothing and still returns true.
                foreach (DocumentDimensionModel dm in documentdimensionModel)
                {

                    DocumentDimension d = new DocumentDimension();
                    d.SynergyPortalDocumentID = dm.SynergyPortalDocumentID;
                    d.DimensionValueID = dm.DimensionValueID;
                    // The security setting is set to 1 for every row rather than taken from the
                    // input.
                    d.SecuritySettingID = 1;
                    // CreatedUser comes from the current session, while UpdatedUser is copied from
                    // each model item.
                    d.CreatedUser = SessionHelper.UserID;
                    d.UpdatedUser = dm.UpdatedUser;
                    d.CreatedAt = DateTime.Now;
                    AddNew(d);
                }

                // This method returns true whenever no exception is thrown; it never returns
                // false.
                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                // sError is reassigned for each failing entity, not appended to. With two invalid
                // entities, the logged text holds only the second entity's header and property
                // errors.
                string sError = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    sError = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        sError = sError + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling el = new ErrorLogHandling();
                el.SaveError("", "System", "DocumentDimensionRepository/addDocumentDimension", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), sError);
                // This rethrows to the caller. The general catch below does not run for it,
                // because an exception thrown inside one catch clause is not caught by a sibling
                // clause of the same try.
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling el = new ErrorLogHandling();
                el.SaveError("", "System", "DocumentDimensionRepository/addDocumentDimension", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at add Document Dimension");
                throw ex;
            }
        }



        /// <summary>
        ///  Delete Document Dimension By dimensionId and SynergyPortalDocumentID
        /// </summary>
        /// <param name="synergyPortalDocumentID"></param>
        /// <param name="dimensionValueID"></param>
        /// <returns></returns>
        public bool DeleteDocumentDimension(int synergyPortalDocumentID, int dimensionValueID)
        {
            try
            {

                bool bStatus = false;
                // Only the first row matching both IDs is found. If the same pair was stored
                // twice, each call removes one copy.
                DocumentDimension documentdimension = dataContext.DocumentDimensions.Where(dd => dd.SynergyPortalDocumentID == synergyPortalDocumentID && dd.DimensionValueID == dimensionValueID).FirstOrDefault();
                if (documentdimension != null)
                {
                    Delete(documentdimension);
                    bStatus = true;
                }
                // False means no matching row existed, so nothing was deleted.
                return bStatus;
            }
            catch (Exception ex)
            {
                ErrorLogHandling el = new ErrorLogHandling();
                el.SaveError("", "System", "DocumentDimensionRepository/DeleteDocumentDimension", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete User Dimension Value");
                throw ex;
            }
        }

        /// <summary>
        /// Retrieve GetAssignDocumentDimensionBySynergyPortalDocumentID By synergyPortalDocumentID
        /// </summary>
        /// <param name="SynergyPortalDocumentID"></param>
        /// <returns></returns>
        public IList<DocumentDimensionModel> GetAssignDocumentDimensionBySynergyPortalDocumentID(int SynergyPortalDocumentID)
        {
            try
            {
                // SqlQuery runs the stored query with no parameters and returns all assigned rows.
                // The Where, Select and OrderBy after it then run in memory over that full result,
                // not in the database. The result is sorted by Name and is empty when the document
                // has no assignments.
                List<DocumentDimensionModel> documentdimensions = dataContext.GetAssignDocumentDimensions.SqlQuery("GetAllAssignDocumentDimensions")
                                                  .Where(documentdimensionvalue => documentdimensionvalue.SynergyPortalDocumentID == SynergyPortalDocumentID)
                        .Select(documentdimensionvalue => new DocumentDimensionModel
                        {
                            DocumentDimensionID = documentdimensionvalue.DocumentDimensionID,
                            DimensionValueID = documentdimensionvalue.DimensionValueID,
                            SynergyPortalDocumentID = documentdimensionvalue.SynergyPortalDocumentID,
                            Name = documentdimensionvalue.Name,
                            DimensionTitle = documentdimensionvalue.DimensionTitle,
                        }).OrderBy(d => d.Name).ToList();
                return documentdimensions;
            }
            catch (Exception ex)
            {
                ErrorLogHandling el = new ErrorLogHandling();
                el.SaveError("", "System", "DocumentDimensionRepository/GetAssignDocumentDimensionBySynergyPortalDocumentID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Assign Document Dimension By Synergy Portal DocumentID");
                throw ex;
            }
        }

        /// <summary>
        /// GetDocumentNotAssignToDocumentDimension by dimension id and SynergyPortalDocumentID
        /// </summary>
        /// <param name="dimensionID"></param>
        /// <param name="synergyPortalDocumentID"></param>
        /// <returns></returns>
        public IList<DocumentDimensionModel> GetDocumentNotAssignToDocumentDimension(int dimensionID, int synergyPortalDocumentID)
        {
            try
            {
                // Only the count of this list is used. A dimension with no values returns an empty
                // list without running the stored query.
                List<int> dimensionvalue = dataContext.DimensionValues.Where(dimensionvalue => dimensionvalue.DimensionID == dimensionID).Select(dimensionvalue => dimensionvalue.DimensionValueID).ToList();
                if (dimensionvalue.Count > 0)
                {
                    // @p0 and @p1 are bound by position, so the document ID must come first and
                    // the dimension ID second. Swapping the arguments would pass each value into
                    // the other parameter.
                    var resultSet = dataContext.GetNotAssignDocumentDimension.SqlQuery("GetNotAssignDocumentDimension @p0,@p1", synergyPortalDocumentID, dimensionID);

                    List<DocumentDimensionModel> documentdimensions = (from documentdimension in resultSet
                                                                       select new DocumentDimensionModel
                                                                       {
                                                                           // Only the dimension, value, name and title are
                                                                           // filled. DocumentDimensionID and
                                                                           // SynergyPortalDocumentID keep their default values
                                                                           // in these results.
                                                                           DimensionID = documentdimension.DimensionID,
                                                                           DimensionValueID = documentdimension.DimensionValueID,
                                                                           Name = documentdimension.Name,
                                                                           DimensionTitle = documentdimension.DimensionTitle,
                                                                       }).OrderBy(d => d.Name).ToList();

                    return documentdimensions;
                }
                else
                {
                    // Callers get an empty list here, never null.
                    return new List<DocumentDimensionModel>();
                }

            }
            catch (Exception ex)
            {
                ErrorLogHandling el = new ErrorLogHandling();
                el.SaveError("", "System", "DocumentDimensionRepository/GetDocumentNotAssignToDocumentDimension", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Document Not Assign To Document Dimension");
                throw ex;
            }
        }
    }
}
