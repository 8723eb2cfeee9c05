/*
 * Loads every quote as a QuoteModel in ascending QuoteID order, with names looked up from the
 * relation, quote type and category tables. It then runs one extra query per quote to attach that
 * quote's versions as QuoteDetails. Any exception is logged and then rethrown to the caller.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public partial class QuoteRepository : BaseRepository<Quote, CalvoVioDBContext>, IQuoteRepository
    {
        public IList<QuoteModel> GetAllQuote()
        {
            IList<QuoteModel> qm;
            List<QuoteModel> lqm;
            List<QuoteVersionModel> lqvm;
            ErrorLogHandling erh;
            try
            {

                // The names are fetched by key with FirstOrDefault, so a quote whose key matches
                // no row gets a null name rather than an error. ExternalRelationName reads the
                // same Relations table as RelationName, but matches on ExternalRelationID.
                lqm = dataContext.Quotes.Select(qut => new QuoteModel()
                {
                    QuoteCategoryID = qut.QuoteCategoryID,
                    RelationID = qut.RelationID,
                    RelationName = dataContext.Relations.Where(r => r.RelationID == qut.RelationID).Select(p => p.RelationName).FirstOrDefault(),
                    QuoteID = qut.QuoteID,
                    QuoteType=qut.QuoteType,
                    QuoteTypeName=dataContext.QuoteTypes.Where(qt=>qt.QuoteTypeID==qut.QuoteType).Select(qt=>qt.QuoteTypeName).FirstOrDefault(),
                    CategoryName = dataContext.QuoteCategories.Where(c => c.QuoteCategoryID == qut.QuoteCategoryID).Select(c => c.CategoryName).FirstOrDefault(),
                    EmployeeID = qut.EmployeeID,
                    ExternalReference = qut.ExternalReference,
                    LeadID = qut.LeadID,
                    Comments = qut.Comments,
                    Date = qut.Date,
                    CreatedUser = qut.CreatedUser,
                    UpdatedUser = qut.UpdatedUser,
                    CreatedAt = qut.CreatedAt,
                    UpdatedAt = qut.UpdatedAt,
                    ReminderDate = qut.ReminderDate,
                    IsFinalQuote = qut.IsFinalQuote,
                    ExternalRelationID = qut.ExternalRelationID,
                    ExternalRelationName = dataContext.Relations.Where(p => p.RelationID == qut.ExternalRelationID).Select(p => p.RelationName).FirstOrDefault()
                }).OrderBy(qc => qc.QuoteID).ToList();

               
                // The quote list is already materialized by ToList, so this loop runs in memory.
                // It issues one version query per quote, so the number of queries grows with the
                // number of quotes; for example, 50 quotes mean 51 queries in total.
                foreach (var q in lqm)
                {
                    
                    lqvm = dataContext.QuoteVersions.Where(qt => qt.QuoteID == q.QuoteID).Select(qt => new QuoteVersionModel()
                    {
                        QuoteVersionID=qt.QuoteVersionID,
                        QuoteID = qt.QuoteID,
                        QuoteVersionDate=qt.QuoteVersionDate,
                        ExternalReferenceVersion=qt.ExternalReferenceVersion,
                        PublicComments=qt.PublicComments,
                        ItemsComments=qt.ItemsComments,
                        QuoteKindID=qt.QuoteKindID,
                        NewPrimaryEquipmentID=qt.NewPrimaryEquipmentID,
                        NewPrimaryEquipmentSituationID=qt.NewPrimaryEquipmentSituationID,
                        PriceScaleTypeID=qt.PriceScaleTypeID,
                        Priority=qt.Priority ?? false,
                        ManualDiscount=qt.ManualDiscount,
                        SumItems=qt.SumItems,
                        SumPlans=qt.SumPlans,
                        SumPrice=qt.SumPrice,
                        QuoteVersionName=qt.QuoteVersionName,
                        CreatedAt=qt.CreatedAt,
                        CreatedUser=qt.CreatedUser,
                        QuoteKindName=dataContext.QuoteKinds.Where(qk=>qk.QuoteKindID==qt.QuoteKindID).Select(qk=>qk.QuoteKindName).FirstOrDefault()
                        
                    }).OrderBy(qc => qc.QuoteID).ToList();

                    // Each quote gets its own list. A quote with no versions gets an empty list,
                    // not null.
                    q.QuoteDetails = lqvm;
                }


                qm = lqm;
            }
            catch (Exception ex)
            {
                erh = new ErrorLogHandling();
                // The log entry is written under the user "System" with the method path, so
                // failures can be traced to this query.
                erh.SaveError("", "System", "QuoteRepository/GetAllQuote", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Quote");
                // Rethrowing means qm is never returned half-filled; callers get either the full
                // list or an exception.
                throw ex;
            }

            return qm;
        }
    }
}
