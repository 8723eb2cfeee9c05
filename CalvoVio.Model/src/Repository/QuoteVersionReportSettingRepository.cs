/*
 * Reads and replaces the report settings stored for each quote category and quote kind pair. One
 * method builds the full grid of every non-deleted category crossed with every non-deleted kind,
 * sorted by category name. Two others read the stored settings, either for one pair or all of
 * them. Saving is a wholesale replacement: every stored setting is passed to the inherited Delete,
 * then each incoming model to AddNew. Each method logs a failure through ErrorLogHandling and
 * rethrows it, so callers still see the exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL;
using System.Data.Entity;
using System.Transactions;
using CalvoVio.ErrorHanddling;
namespace CalvoVio.Model.Repository
{
    public class QuoteVersionReportSettingRepository : BaseRepository<QuoteVersionReportSetting, CalvoVioDBContext>, IQuoteVersionReportSettingRepository
   {
        public IList<QuoteVersionReportSettingModel> GetQuoteVersionReportMetrix()
        {
            IList<QuoteVersionReportSettingModel> quoteversionreportmetrix = null;
            try
            {
                // SelectMany over QuoteKinds forms a cross join, so 3 categories and 4 kinds give
                // 12 rows. Deleted categories are filtered out before the join and deleted kinds
                // after it. Ordering is only by CategoryName, so this query does not fix the order
                // of kinds within a category.
                quoteversionreportmetrix = dataContext.QuoteCategories.Where(qc => qc.IsDeleted == false).SelectMany(qc => dataContext.QuoteKinds, (qc, qk) => new { qc, qk }).Where(qk => qk.qk.IsDeleted == false).Select(each => new QuoteVersionReportSettingModel { QuoteCategoryID = each.qc.QuoteCategoryID, CategoryName = each.qc.CategoryName, QuoteKindID = each.qk.QuoteKindID, QuoteKindName = each.qk.QuoteKindName }).OrderBy(q => q.CategoryName).ToList();
                // Copies the materialized list into a new list, which is what the caller receives.
                IList<QuoteVersionReportSettingModel> quoteversionreportmetrixmodel = quoteversionreportmetrix.ToList<QuoteVersionReportSettingModel>();
                return quoteversionreportmetrixmodel;
            }
            catch (Exception Ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                // Records the stack trace, the message and a fixed description under this method's
                // name before the exception is rethrown.
                errorlog.SaveError("", "System", "QuoteVersionReportSettingRepository/GetQuoteVersionReportMetrix", Ex.StackTrace.ToString(), Ex.Message.ToString(), "Error generating at Get Quote Version Report Metrix.");
                throw Ex;
            }
        }

        public bool AddQuoteVersionReportSettingMultiple(IList<QuoteVersionReportSettingModel> quoteversionreportsettingModel)
        {
            try
            {
                // Loads the whole table, not only the rows for the incoming pairs, so settings for
                // any pair missing from the input are removed.
                var quoteversionreportsettingids = dataContext.QuoteVersionReportSettings.Select(q => q).ToList();
                // An empty table skips the delete loop and goes straight to inserting.
                if (quoteversionreportsettingids.Count > 0)
                {
                    foreach (QuoteVersionReportSetting quoteversionreportsetting in quoteversionreportsettingids)
                    {
                        Delete(quoteversionreportsetting);

                    }
                }
                // A null input list throws here after the deletes have been issued; the general
                // handler below logs and rethrows that exception.
                foreach (QuoteVersionReportSettingModel model in quoteversionreportsettingModel)
                {
                    QuoteVersionReportSetting newModel = new QuoteVersionReportSetting();
                    
                    // The key value is taken as supplied by the caller rather than generated here.
                    newModel.QuoteVersionReportId = model.QuoteVersionReportId;
                    newModel.QuoteCategoryID = model.QuoteCategoryID;
                    newModel.ReportIDs = model.ReportIDs;
                    newModel.QuoteKindID = model.QuoteKindID;
                    // The creator comes from the current session, while UpdatedUser is copied from
                    // the model.
                    newModel.CreatedUser = SessionHelper.UserID;
                    newModel.UpdatedUser = model.UpdatedUser;
                    newModel.CreatedAt = DateTime.Now;
                    AddNew(newModel);
                }
                // Failures never produce false; they always surface as exceptions from the catch
                // blocks.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string message = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // The message is reassigned for each failing entity, so the logged text holds
                    // the heading and property errors of the last entity in
                    // EntityValidationErrors.
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        message += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "QuoteVersionReportSettingRepository/AddQuoteVersionReportSettingMultiple", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), message);
                throw dbEx;
            }
            catch (Exception Ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "QuoteVersionReportSettingRepository/AddQuoteVersionReportSettingMultiple", Ex.StackTrace.ToString(), Ex.Message.ToString(), "Error generating at Add Quote Version Report Setting Multiple");
                throw Ex;
            }
        }

        public QuoteVersionReportSettingModel GetQuoteVersionReportSettingByQuoteCategoryAndQuoteKind(int quotecategoryId, int quotekindId)
        {
            QuoteVersionReportSettingModel model = null; 
            try
            {
                // FirstOrDefault returns null when no setting exists for the pair. With several
                // matching rows and no ordering, the row returned is not defined. The category and
                // kind names stay unset.
                var quoteversionreportsetting = dataContext.QuoteVersionReportSettings.Where(log => log.QuoteCategoryID == quotecategoryId && log.QuoteKindID == quotekindId).Select(log => new QuoteVersionReportSettingModel { QuoteVersionReportId = log.QuoteVersionReportId, QuoteCategoryID = log.QuoteCategoryID, QuoteKindID=log.QuoteKindID, ReportIDs = log.ReportIDs}).FirstOrDefault();
                model = quoteversionreportsetting;
                return model;
            }
            catch (Exception Ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "QuoteVersionReportSettingRepository/GetQuoteVersionReportSettingByQuoteCategoryAndQuoteKind", Ex.StackTrace.ToString(), Ex.Message.ToString(), "Error generating at Get Quote Version Report Setting By Quote Category And Quote Kind");
                throw Ex;
            }
        }

        public IList<QuoteVersionReportSettingModel> GetAllQuoteVersionReportMetrixList()
        {
            IList<QuoteVersionReportSettingModel> quoteversionreportmetrixlist = null;
            try
            {
                // Only IDs and ReportIDs are projected, without names, so callers must match these
                // rows to the grid from GetQuoteVersionReportMetrix by QuoteCategoryID and
                // QuoteKindID.
                var quoteversionreportmetrixmodellist = dataContext.QuoteVersionReportSettings.Select(log => new QuoteVersionReportSettingModel { QuoteVersionReportId = log.QuoteVersionReportId, QuoteCategoryID = log.QuoteCategoryID, QuoteKindID=log.QuoteKindID, ReportIDs = log.ReportIDs }).ToList();
                quoteversionreportmetrixlist = quoteversionreportmetrixmodellist.ToList();
                return quoteversionreportmetrixlist;
            }
            catch (Exception Ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "QuoteVersionReportSettingRepository/GetAllQuoteVersionReportMetrixList", Ex.StackTrace.ToString(), Ex.Message.ToString(), "Error generating at Get All Quote Version Report Metrix List");
                throw Ex;
            }
        }
   }
}
