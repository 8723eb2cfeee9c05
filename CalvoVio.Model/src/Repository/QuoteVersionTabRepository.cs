/*
 * Saves and reads the ordered tabs assigned to a quote category. The update replaces a category's
 * tab set: it deletes every row whose category matches the first model's category, then adds one
 * row per model, numbering display order upward from 2. The read returns a category's rows sorted
 * by that display order, so tabs come back in the order they were saved.
 */
using System;
using System.Collections.Generic;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL.Entity;
using System.Linq;
using CalvoVio.Model.DTO;
using CalvoVio.DAL;
using CalvoVio.ErrorHanddling;
using System.Transactions;
namespace CalvoVio.Model.Repository
{
    public class QuoteVersionTabRepository : BaseRepository<QuoteVersionTab, CalvoVioDBContext>, IQuoteVersionTabRepository
    {
        public bool UpdateQuoteVersionTabData(List<QuoteVersionTabModel> quoteVersionTabs)
        {
            try
            {
                // An empty list makes FirstOrDefault return null, so reading the ID throws and the
                // catch returns false before anything is deleted.
                var id = quoteVersionTabs.FirstOrDefault().QuoteCategoryID;
                var delete = dataContext.QuoteVersionTabs.Where(c => c.QuoteCategoryID == id).ToList();
                foreach (var delSetup in delete)
                {
                    Delete(delSetup);
                }
                // Numbering follows list position, starting at 2; for example, three models get
                // display orders 2, 3 and 4.
                var displayOrder = 2;
                foreach (var quoteVersionTab in quoteVersionTabs)
                {
                    var objquoteVersionTab = new QuoteVersionTab();
                    objquoteVersionTab.QuoteCategoryID = quoteVersionTab.QuoteCategoryID;
                    objquoteVersionTab.TabID = quoteVersionTab.TabID;
                    objquoteVersionTab.DisplayOrder = displayOrder;
                    AddNew(objquoteVersionTab);
                    displayOrder++;
                }
                return true;
            }
            catch (Exception ex)
            {
                var objError = new ErrorLogHandling();
                // Failures are logged and reported only as false, so callers must check the result
                // rather than expect an exception.
                objError.SaveError("", "System", "QuoteVersionTabRepository/UpdateQuoteVersionTabData", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Update Quote Version Tab Data in QuoteVersion Tab Repository");
                return false;
            }
        }

        public IList<QuoteVersionTabModel> GetAllAssignTabByCategoryID(int categoryId)
        {
            try
            {
                var quoteVersionTab = dataContext.QuoteVersionTabs.Where(qs => qs.QuoteCategoryID == categoryId).Select(
                    q => new QuoteVersionTabModel()
                    {
                        QuoteCategoryID = q.QuoteCategoryID,
                        QuoteVersionTabID = q.QuoteVersionTabID,
                        TabID = q.TabID,
                        DisplayOrder = q.DisplayOrder
                    }).OrderBy(q => q.DisplayOrder).ToList();
                return quoteVersionTab;

            }
            catch (Exception ex)
            {
                var objError = new ErrorLogHandling();
                objError.SaveError("", "System", "QuoteVersionTabRepository/GetAllAssignTabByCategoryID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Assign Tab By CategoryID in Quote Version Tab Repository");
                // Unlike the update, the read logs and then rethrows, so callers see the exception
                // instead of an empty list.
                throw ex;
            }

        }
    }
}
