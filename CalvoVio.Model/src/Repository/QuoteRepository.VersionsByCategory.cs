/*
 * Groups quote versions under the category of each quote that has a nonzero category ID. A first
 * pass looks up each such quote's category and builds an entry labelled with the quote ID. A
 * second pass loads every version of that entry's quote into it. Any exception is logged and then
 * rethrown.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using CalvoVio.Model.DTO;
using CalvoVio.Helper;
using System.Data;
using System.Dynamic;
using System.Data.SqlClient;
using System.Data.Entity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Xml.Serialization;
using OfficeOpenXml;
using System.Web.Hosting;

namespace CalvoVio.Model.Repository
{
    public partial class QuoteRepository : BaseRepository<Quote, CalvoVioDBContext>, IQuoteRepository
    {
        /// <summary>
        /// Returns at most one entry per input quote, in input order. Quotes with a null or zero
        /// category ID are left out.
        /// </summary>
        public IList<QuoteCategoryModel> GetAllQuoteVersionByCategory(IList<QuoteModel> quoteModel)
        {
            var listQuoteVersion = new List<QuoteVersionModel>();
            var quoteCategoryModels = new List<QuoteCategoryModel>();
            try
            {
                foreach (var quoteDto in quoteModel)
                {
                    if (quoteDto.QuoteCategoryID != null)
                    {
                        if (quoteDto.QuoteCategoryID != 0 || quoteDto.QuoteCategoryID == null)
                        {
                            // The label joins the quote ID and the category name. For example,
                            // quote 15 in category "Roof" gives "15_Roof". Two quotes sharing a
                            // category therefore still get separate entries.
                            var quoteCategoryModel = dataContext.QuoteCategories.Where(qs => qs.QuoteCategoryID == quoteDto.QuoteCategoryID).Select(qs => new QuoteCategoryModel
                            {
                                QuoteCategoryID = qs.QuoteCategoryID,
                                CategoryName = quoteDto.QuoteID + "_" + qs.CategoryName,
                                QuoteID = quoteDto.QuoteID
                            }).FirstOrDefault();
                            quoteCategoryModels.Add(quoteCategoryModel);
                        }
                    }

                }
                // This pass sets QuoteDetails on the same objects already held in the list, so the
                // returned list carries the versions.
                foreach (var categoryModel in quoteCategoryModels)
                {
                    // The equipment description and quote kind name come from nested lookups. Each
                    // is null when no matching row exists.
                    var quoteVersionModel = dataContext.QuoteVersions.Where(qv => qv.QuoteID == categoryModel.QuoteID).Select(qv => new QuoteVersionModel
                    {
                        QuoteID = qv.QuoteID,
                        QuoteVersionID = qv.QuoteVersionID,
                        NewPrimaryEquipmentID = qv.NewPrimaryEquipmentID,
                        EquipmentDescription = dataContext.Equipments.Where(e => e.EquipmentID == qv.NewPrimaryEquipmentID).Select(e => e.EquipmentDescription).FirstOrDefault(),
                        QuoteVersionName = qv.QuoteVersionName,
                        SumPrice = qv.SumPrice,
                        QuoteKindID = qv.QuoteKindID,
                        QuoteKindName = dataContext.QuoteKinds.Where(qk => qk.QuoteKindID == qv.QuoteKindID).Select(qk => qk.QuoteKindName).FirstOrDefault(),
                        AssignedToPolicy = qv.AssignedToPolicy
                    }).ToList();
                    categoryModel.QuoteDetails = quoteVersionModel;
                }
                return quoteCategoryModels;
            }
            catch (Exception ex)
            {
                // The failure is recorded under the "System" user before it is rethrown, so
                // callers still receive the exception.
                var sysError = new ErrorLogHandling();
                sysError.SaveError("", "System", "QuoteRepository/GetAllQuoteVersionByCategory", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Quote Version By Category");
                throw ex;
            }
        }
    }
}
