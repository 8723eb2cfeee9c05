/*
 * Reads, creates, updates and deletes quote version rows through the Entity Framework context
 * inherited from the base repository, together with the price calculation and version-naming
 * helpers those writes use. Reads go through stored procedures or LINQ and are mapped into
 * QuoteVersionModel or QuotePriceInformationModel objects. Most writes map a model onto a
 * QuoteVersion entity. The web-service path does more: it validates external references, derives
 * the sums, calls GetSumPrice and GetNewVersionModel, and inserts items, plans and packages inside
 * one TransactionScope. Approval and signature updates also clear approval on the quote's other
 * versions, append a QuoteInteraction remark and evict that quote's cached interaction list
 * through the shared cacheProvider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using QuoteVersionItem = CalvoVio.Model.DTO.QuoteVersionItem;
using QuoteVersionPackage = CalvoVio.Model.DTO.QuoteVersionPackage;
using QuoteVersionPlan = CalvoVio.Model.DTO.QuoteVersionPlan;
using CalvoVio.Model.Helper;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using System.Data.Entity.Validation;
using System.Net;
using System.Data;
using System.Data.SqlClient;
using System.Web.Configuration;
using Newtonsoft.Json;
using System.IO;
using System.Configuration;
using System.Transactions;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Every method reads and writes through the inherited dataContext, so an entity that one call
    /// loads and edits is tracked by the same context that later saves it; AddNew, Update, Delete
    /// and GetBy are the base repository's helpers.
    /// </summary>
    public class QuoteVersionRepository : BaseRepository<QuoteVersion, CalvoVioDBContext>, IQuoteVersionRepository
    {
        /// <summary>
        /// Used only to remove the "GetAllQuoteInteraction_" entry for a quote after a new
        /// QuoteInteraction is saved, so the next read of that quote's interactions is not served
        /// from a stale cache.
        /// </summary>
        private CacheProvider cacheProvider = new CacheProvider();
        /// <summary>
        /// Get Quote Version By Quote Version ID
        /// </summary>
        /// <param name="quoteversionID"></param>
        /// <returns></returns>
        public QuoteVersionModel GetQuoteVersionByQuoteVersionID(int quoteversionID)
        {
            try
            {
                // Runs the GetQuoteVersionByQuoteVersionID procedure with the ID as its single
                // positional parameter @p0 and maps the first returned row; FirstOrDefault makes
                // the result null when the procedure returns no row for that ID.
                var quotedetailitem = dataContext.QuoteVersionItemDatas.SqlQuery("dbo.GetQuoteVersionByQuoteVersionID @p0", quoteversionID)
                          .Select(quotedetail => new QuoteVersionModel
                          {
                              QuoteVersionID = quotedetail.QuoteVersionID,
                              QuoteVersionName = quotedetail.QuoteVersionName,
                              QuoteID = quotedetail.QuoteID,
                              QuoteVersionDate = quotedetail.QuoteVersionDate,
                              ExternalReferenceVersion = quotedetail.ExternalReferenceVersion,
                              PublicComments = quotedetail.PublicComments,
                              ItemsComments = quotedetail.ItemsComments,
                              QuoteKindID = quotedetail.QuoteKindID,
                              NewPrimaryEquipmentID = quotedetail.NewPrimaryEquipmentID,
                              NewPrimaryEquipmentSituationID = quotedetail.NewPrimaryEquipmentSituationID,
                              PriceScaleTypeID = quotedetail.PriceScaleTypeID,
                              Priority = quotedetail.Priority,
                              ManualDiscount = quotedetail.ManualDiscount,
                              SumItems = quotedetail.SumItems,
                              SumPlans = quotedetail.SumPlans,
                              SumPackage = quotedetail.SumPackage,
                              SumPrice = quotedetail.SumPrice,
                              CreatedUser = quotedetail.CreatedUser,
                              UpdatedUser = quotedetail.UpdatedUser,
                              CreatedAt = quotedetail.CreatedAt,
                              UpdatedAt = quotedetail.UpdatedAt,
                              CashPayOff = quotedetail.CashPayOff,
                              SumItemsAdditions = quotedetail.SumItemsAdditions,
                              NewPrimaryEquipmentPrice = quotedetail.NewPrimaryEquipmentPrice,
                              SumItemsDeductions = quotedetail.SumItemsDeductions,
                              IsApproved = quotedetail.IsApproved,
                              SignaturePath = quotedetail.SignaturePath,
                              IsSigned = quotedetail.IsSigned,
                              NewPrimaryEquipmentInvestmentPrice = quotedetail.NewPrimaryEquipmentInvestmentPrice,
                              SumItemsAdditionsNotRecurring = quotedetail.SumItemsAdditionsNotRecurring,
                              SumItemsAdditionsRecurring = quotedetail.SumItemsAdditionsRecurring
                          }).AsEnumerable().FirstOrDefault();

                return quotedetailitem;

            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                // Failures are logged under this method's action name and then rethrown, so
                // callers still receive the exception after it has been recorded.
                error.SaveError("", "System", "QuoteVersionRepository/GetQuoteVersionByQuoteVersionID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Quote Version By Quote Version ID");
                throw ex;
            }

        }
        /// <summary>
        /// Get All Quote Version
        /// </summary>
        /// <returns></returns>
        public IList<QuoteVersionModel> GetAllQuoteVersion()
        {
            List<QuoteVersionModel> quoteversion;
            // Reads the whole QuoteVersions table with no filter, so the cost grows with every
            // version of every quote.
            try
            {
                // Priority is nullable on the entity and is mapped as false when missing; the
                // procedure-based reads in this class copy Priority across without that default.
                quoteversion = (from quotedetail in dataContext.QuoteVersions

                                select new QuoteVersionModel
                                {
                                    QuoteVersionID = quotedetail.QuoteVersionID,
                                    QuoteID = quotedetail.QuoteID,
                                    QuoteVersionDate = quotedetail.QuoteVersionDate,
                                    ExternalReferenceVersion = quotedetail.ExternalReferenceVersion,
                                    PublicComments = quotedetail.PublicComments,
                                    ItemsComments = quotedetail.ItemsComments,
                                    QuoteKindID = quotedetail.QuoteKindID,
                                    NewPrimaryEquipmentID = quotedetail.NewPrimaryEquipmentID,
                                    NewPrimaryEquipmentSituationID = quotedetail.NewPrimaryEquipmentSituationID,
                                    PriceScaleTypeID = quotedetail.PriceScaleTypeID,
                                    Priority = quotedetail.Priority ?? false,
                                    ManualDiscount = quotedetail.ManualDiscount,
                                    SumItems = quotedetail.SumItems,
                                    QuoteVersionName = quotedetail.QuoteVersionName,
                                    SumPlans = quotedetail.SumPlans,
                                    SumItemsAdditions = quotedetail.SumItemsAdditions,
                                    NewPrimaryEquipmentPrice = quotedetail.NewPrimaryEquipmentPrice,
                                    SumItemsDeductions = quotedetail.SumItemsDeductions,
                                    CreatedUser = quotedetail.CreatedUser,
                                    UpdatedUser = quotedetail.UpdatedUser,
                                    CreatedAt = quotedetail.CreatedAt,
                                    UpdatedAt = quotedetail.UpdatedAt,
                                    SumPackage = quotedetail.SumPackage,
                                    CashPayOff = quotedetail.CashPayOff,
                                    SumPrice = quotedetail.SumPrice,
                                    IsApproved = quotedetail.IsApproved,
                                    IsSigned = quotedetail.IsSigned,
                                    SignaturePath = quotedetail.SignaturePath,
                                    NewPrimaryEquipmentInvestmentPrice = quotedetail.NewPrimaryEquipmentInvestmentPrice,
                                    SumItemsAdditionsRecurring = quotedetail.SumItemsAdditionsRecurring,
                                    SumItemsAdditionsNotRecurring = quotedetail.SumItemsAdditionsNotRecurring

                                }).OrderBy(q => q.QuoteID).ToList();

                // The list was already materialized by the query; this second ToList returns a
                // fresh copy ordered by QuoteID, and the order of versions within one QuoteID is
                // left to the database.
                return quoteversion.ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "QuoteVersionRepository/GetAllQuoteVersion", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Quote Version");
                throw ex;
            }
        }
        /// <summary>
        /// Add Quote Version
        /// </summary>
        /// <param name="quoteversionModel">Type QuoteVersionModel</param>
        public int AddQuoteVersion(QuoteVersionModel quoteversionModel)
        {
            try
            {
                // QuoteVersionDate and CreatedAt are stamped with the server's local time rather
                // than taken from the model, and approval, signature flag and signature path
                // always start cleared, whatever the model holds.
                QuoteVersion quoteversion = new QuoteVersion();
                quoteversion.QuoteVersionID = quoteversionModel.QuoteVersionID;
                quoteversion.QuoteID = quoteversionModel.QuoteID;
                quoteversion.QuoteVersionDate = DateTime.Now;
                quoteversion.ExternalReferenceVersion = quoteversionModel.ExternalReferenceVersion;
                // Comments are HTML-decoded before storage, so an encoded value such as "&amp;" is
                // saved as "&"; AddNewFinalQuoteVersion stores its comments without this step.
                quoteversion.PublicComments = WebUtility.HtmlDecode(quoteversionModel.PublicComments);

                quoteversion.ItemsComments = WebUtility.HtmlDecode(quoteversionModel.ItemsComments);

                quoteversion.QuoteKindID = quoteversionModel.QuoteKindID;
                quoteversion.NewPrimaryEquipmentID = quoteversionModel.NewPrimaryEquipmentID;
                quoteversion.NewPrimaryEquipmentSituationID = quoteversionModel.NewPrimaryEquipmentSituationID;
                quoteversion.PriceScaleTypeID = quoteversionModel.PriceScaleTypeID;
                quoteversion.Priority = quoteversionModel.Priority;
                quoteversion.ManualDiscount = quoteversionModel.ManualDiscount;
                quoteversion.SumItems = quoteversionModel.SumItems;
                quoteversion.SumPlans = quoteversionModel.SumPlans;
                quoteversion.SumPackage = quoteversionModel.SumPackage;
                quoteversion.SumPrice = quoteversionModel.SumPrice;
                quoteversion.CreatedUser = quoteversionModel.CreatedUser;
                quoteversion.UpdatedUser = quoteversionModel.UpdatedUser;
                quoteversion.CashPayOff = quoteversionModel.CashPayOff;
                quoteversion.SumItemsAdditions = quoteversionModel.SumItemsAdditions;
                quoteversion.NewPrimaryEquipmentPrice = quoteversionModel.NewPrimaryEquipmentPrice;
                quoteversion.SumItemsDeductions = quoteversionModel.SumItemsDeductions;
                quoteversion.NewPrimaryEquipmentInvestmentPrice = quoteversionModel.NewPrimaryEquipmentInvestmentPrice;
                quoteversion.QuoteVersionName = quoteversionModel.QuoteVersionName;
                quoteversion.CreatedAt = DateTime.Now;
                quoteversion.IsApproved = false;
                quoteversion.IsSigned = false;
                quoteversion.SignaturePath = null;
                quoteversion.SumItemsAdditionsNotRecurring = quoteversionModel.SumItemsAdditionsNotRecurring;
                quoteversion.SumItemsAdditionsRecurring = quoteversionModel.SumItemsAdditionsRecurring;
                // AddNew is the base repository's insert; the method returns the entity's
                // QuoteVersionID as it stands after that call.
                AddNew(quoteversion);
                return quoteversion.QuoteVersionID;
            }
            catch (DbEntityValidationException e)
            {
                // A validation failure is turned into a message naming the entity type, its state
                // and each failing property with its error. The message is logged, and the caller
                // gets 0 instead of an exception; any other exception is rethrown unchanged.
                string strErrorMessage = string.Empty;

                foreach (var eve in e.EntityValidationErrors)
                {
                    strErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);

                    foreach (var ve in eve.ValidationErrors)
                    {
                        strErrorMessage = strErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "QuoteVersionRepository/AddQuoteVersion", e.StackTrace.ToString(), e.Message.ToString(), strErrorMessage);
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Creates a quote version from a web-service request in which the parent quote is
        /// identified by its external reference, and always answers with a response object instead
        /// of throwing. Each rejection fills CustomMessage and sets ErrorType to "Custom", while
        /// unexpected exceptions end in the catch blocks with ErrorType "System". On success the
        /// response carries the new QuoteVersionID and an empty ErrorType. The userID becomes
        /// CreatedUser and, for signed requests, the name of the signature file.
        /// </summary>
        public ResponseAddQuoteVersionWebserviceModel AddQuoteVersionForWebServices(AddQuoteVersionRequest addQuoteVersionRequest, int userID, bool isFixedQuoteVersion = false)
        {
            ResponseAddQuoteVersionWebserviceModel addQuoteVersionWebserviceModel = new ResponseAddQuoteVersionWebserviceModel();
            // Needed only to read the signature folder from the first quote configuration setting
            // further down.
            IQuoteSettingRepository _quoteSettingRepository = new QuoteSettingRepository();
            try
            {
                // For fixed versions the regular lists are replaced with copies built from the
                // Fixed* lists, keeping only prices, amounts, descriptions and references; a null
                // Fixed* list leaves the matching regular list null, which the sums and inserts
                // below treat as no entries.
                if (isFixedQuoteVersion)
                {
                    // A fixed quote version sends its items, plans and packages in the Fixed* lists.
                    addQuoteVersionRequest.QuoteVersionItems = addQuoteVersionRequest.FixedQuoteVersionItems?.Select(i => new QuoteVersionItem { ItemPrice = i.ItemPrice, Amount = i.Amount, ItemDescription = i.ItemDescription, ItemReference = i.ItemReference }).ToList();
                    addQuoteVersionRequest.QuoteVersionPlans = addQuoteVersionRequest.FixedQuoteVersionPlans?.Select(p => new QuoteVersionPlan { PlanPrice = p.PlanPrice, PlanReference = p.PlanReference }).ToList();
                    addQuoteVersionRequest.QuoteVersionPackages = addQuoteVersionRequest.FixedQuoteVersionPackages?.Select(p => new QuoteVersionPackage { PackagePrice = p.PackagePrice, PackageReference = p.PackageReference }).ToList();
                }
                // Only the final success branch calls Complete(). Every other return leaves the
                // scope uncompleted, including the rejections that happen after SaveChanges, so
                // work enlisted in the ambient transaction is rolled back when the scope is
                // disposed.
                using (TransactionScope transactionScope = new TransactionScope())
                {
                    QuoteVersion quoteversion = new QuoteVersion();

                        #region check QuoteExternalReference
                        // The quote external reference is mandatory: a null or empty value is
                        // answered at the end of this region with "Please enter
                        // QuoteExternalReference." before any database lookup.
                        if (!string.IsNullOrEmpty(addQuoteVersionRequest.QuoteExternalReference))
                        {

                        // Resolves the parent quote by its external reference; when no quote
                        // matches, the else branch near the end of this region returns the same
                        // not-available message used for a zero QuoteID.
                        var quotedata = dataContext.Quotes.FirstOrDefault(quoteObj => quoteObj.ExternalReference == addQuoteVersionRequest.QuoteExternalReference);
                        if (quotedata != null)
                        {


                            // A matched quote whose QuoteID is 0 is rejected the same way as no
                            // match at all.
                            if (quotedata.QuoteID != 0)
                            {
                                quoteversion.QuoteID = quotedata.QuoteID;
                            }
                            else
                            {
                                addQuoteVersionWebserviceModel.CustomMessage = "This QuoteExternalReference related QuoteID is not available in the database.";
                                addQuoteVersionWebserviceModel.SystemMessage = "";
                                addQuoteVersionWebserviceModel.ActionName = "QuoteVersionRepository/AddNewQuoteVersionForWebservice";
                                addQuoteVersionWebserviceModel.ErrorType = "Custom";
                                return addQuoteVersionWebserviceModel;
                            }

                            #region check fields validation



                            // A quote found by equality with a non-empty reference carries that
                            // same non-null reference, so this block runs for every matched quote;
                            // all field validation, the save and the child inserts live inside it.
                            if (quotedata.ExternalReference != null)
                            {

                                // check for null in QuoteVersionDate
                                if (addQuoteVersionRequest.QuoteVersionDate != null)
                                {
                                    quoteversion.QuoteVersionDate = addQuoteVersionRequest.QuoteVersionDate;
                                }
                                else
                                {
                                    // A missing date falls back to the server's local time at the
                                    // moment of the call.
                                    quoteversion.QuoteVersionDate = DateTime.Now;
                                }

                                // add check or null value in ExternalReferenceVersio and if empty then set null
                                quoteversion.ExternalReferenceVersion = addQuoteVersionRequest.ExternalReferenceVersion;
                                // Turning "" into null matters for the duplicate check after this
                                // region, which only rejects a request when the stored
                                // ExternalReferenceVersion is non-null.
                                if (quoteversion.ExternalReferenceVersion == "")
                                {
                                    quoteversion.ExternalReferenceVersion = null;
                                }
                                quoteversion.PublicComments = addQuoteVersionRequest.PublicComments;

                                quoteversion.ItemsComments = addQuoteVersionRequest.ItemsComments;
                                // AssignedToPolicy is copied without a default, whereas
                                // AddNewFinalQuoteVersion turns a null flag into false.
                                quoteversion.AssignedToPolicy = addQuoteVersionRequest.AssignedToPolicy;

                                //QuoteKindID
                                if (addQuoteVersionRequest.QuoteKindID != 0)
                                {
                                    // QuoteKindID is required and must exist in QuoteKinds: 0 is
                                    // rejected with "Please enter QuoteKindID." and an unknown ID
                                    // with the not-available message, both before anything is
                                    // saved.
                                    var quoteKindData = dataContext.QuoteKinds.FirstOrDefault(quoteObj => quoteObj.QuoteKindID == addQuoteVersionRequest.QuoteKindID);
                                    if (quoteKindData != null)
                                    {
                                        quoteversion.QuoteKindID = addQuoteVersionRequest.QuoteKindID;
                                    }
                                    else
                                    {
                                        addQuoteVersionWebserviceModel.CustomMessage = "This QuoteKindID is not available in the database.";
                                        addQuoteVersionWebserviceModel.SystemMessage = "";
                                        addQuoteVersionWebserviceModel.ActionName = "QuoteVersionRepository/AddNewQuoteVersionForWebservice";
                                        addQuoteVersionWebserviceModel.ErrorType = "Custom";
                                        return addQuoteVersionWebserviceModel;
                                    }

                                }
                                else
                                {
                                    addQuoteVersionWebserviceModel.CustomMessage = "Please enter QuoteKindID.";
                                    addQuoteVersionWebserviceModel.SystemMessage = "";
                                    addQuoteVersionWebserviceModel.ActionName = "QuoteVersionRepository/AddNewQuoteVersionForWebservice";
                                    addQuoteVersionWebserviceModel.ErrorType = "Custom";
                                    return addQuoteVersionWebserviceModel;
                                }


                                //PriceScaleTypeID
                                if (addQuoteVersionRequest.PriceScaleTypeID != 0 || addQuoteVersionRequest.PriceScaleTypeID == null)
                                {

                                    // PriceScaleTypeID ends up null for both 0 and null. With 0
                                    // the outer condition is false and the outer else runs; with
                                    // null the outer condition holds and this inner check takes
                                    // the null branch. Only a non-zero value such as 3 is looked
                                    // up, and a value missing from PriceScaleTypes rejects the
                                    // request.
                                    if (addQuoteVersionRequest.PriceScaleTypeID != null)
                                    {
                                        var priceScaleTypes = dataContext.PriceScaleTypes.FirstOrDefault(quoteObj => quoteObj.PriceScaleTypeID == addQuoteVersionRequest.PriceScaleTypeID);
                                        if (priceScaleTypes != null)
                                        {
                                            quoteversion.PriceScaleTypeID = addQuoteVersionRequest.PriceScaleTypeID;
                                        }
                                        else
                                        {
                                            addQuoteVersionWebserviceModel.CustomMessage = "This PriceScaleTypes is not available in the database.";
                                            addQuoteVersionWebserviceModel.SystemMessage = "";
                                            addQuoteVersionWebserviceModel.ActionName = "QuoteVersionRepository/AddNewQuoteVersionForWebservice";
                                            addQuoteVersionWebserviceModel.ErrorType = "Custom";
                                            return addQuoteVersionWebserviceModel;
                                        }
                                    }
                                    else
                                    {
                                        quoteversion.PriceScaleTypeID = null;
                                    }

                                }
                                else
                                {
                                    quoteversion.PriceScaleTypeID = null;
                                }


                                // These three values are copied from the request without any
                                // lookup or range check.
                                quoteversion.NewPrimaryEquipmentSituationID = addQuoteVersionRequest.NewPrimaryEquipmentSituationID;
                                quoteversion.Priority = addQuoteVersionRequest.Priority;
                                quoteversion.ManualDiscount = addQuoteVersionRequest.ManualDiscount;

                                //SumPlans

                                if (addQuoteVersionRequest.SumPlans != 0)
                                {
                                    quoteversion.SumPlans = addQuoteVersionRequest.SumPlans;
                                }
                                else
                                {
                                    if (addQuoteVersionRequest.QuoteVersionPlans != null)
                                    {
                                        // Reached only when the request's SumPlans is zero. Plans
                                        // priced 10.00 and 15.50 sum to 25.50, and a null list
                                        // gives 0 below. A non-zero total in the request is kept
                                        // even if it disagrees with the list.
                                        quoteversion.SumPlans = 0;
                                        foreach (QuoteVersionPlan plans in addQuoteVersionRequest.QuoteVersionPlans)
                                        {
                                            quoteversion.SumPlans = quoteversion.SumPlans + plans.PlanPrice;
                                        }
                                    }
                                    else
                                    {
                                        quoteversion.SumPlans = Convert.ToDecimal(0.00);
                                    }
                                }

                                //SumPackage

                                if (addQuoteVersionRequest.SumPackages != 0)
                                {
                                    quoteversion.SumPackage = addQuoteVersionRequest.SumPackages;
                                }
                                else
                                {
                                    if (addQuoteVersionRequest.QuoteVersionPackages != null)
                                    {
                                        // Same rule for packages: a non-zero SumPackages in the
                                        // request is used as is, otherwise PackagePrice is summed
                                        // over the list, and a null list gives 0.
                                        quoteversion.SumPackage = 0;
                                        foreach (QuoteVersionPackage packages in addQuoteVersionRequest.QuoteVersionPackages)
                                        {
                                            quoteversion.SumPackage = quoteversion.SumPackage + packages.PackagePrice;
                                        }
                                    }
                                    else
                                    {
                                        quoteversion.SumPackage = Convert.ToDecimal(0.00);
                                    }
                                }

                                quoteversion.CashPayOff = addQuoteVersionRequest.CashPayOff;

                                //SumItemsAdditions

                                if (addQuoteVersionRequest.SumItemsAdditions != 0)
                                {
                                    quoteversion.SumItemsAdditions = addQuoteVersionRequest.SumItemsAdditions;
                                }
                                else
                                {
                                    if (addQuoteVersionRequest.QuoteVersionItems != null)
                                    {
                                        // ItemPrice is added once per item without multiplying by
                                        // Amount, so an item priced 20 with Amount 3 adds 20. Each
                                        // item costs one extra query through
                                        // GetItemGroupKindIDByItemVendorReference.
                                        quoteversion.SumItemsAdditions = 0;
                                        foreach (QuoteVersionItem items in addQuoteVersionRequest.QuoteVersionItems)
                                        {
                                            // items of a deductions group (kind 2) count in SumItemsDeductions instead
                                            if (GetItemGroupKindIDByItemVendorReference(items.ItemReference) != (int)ItemGroupKindIDEnum.Deductions)
                                            {
                                                quoteversion.SumItemsAdditions = quoteversion.SumItemsAdditions + items.ItemPrice;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        quoteversion.SumItemsAdditions = Convert.ToDecimal(0.00);
                                    }
                                }

                                //NewPrimaryEquipmentPrice
                                if (addQuoteVersionRequest.NewPrimaryEquipmentPrice != 0)
                                {
                                    quoteversion.NewPrimaryEquipmentPrice = addQuoteVersionRequest.NewPrimaryEquipmentPrice;
                                }
                                else
                                {
                                    // When the request gives no equipment price, it is read from
                                    // the Equipment row linked through the vendor reference, and
                                    // an unknown vendor reference rejects the request. If the
                                    // vendor row exists but no Equipment row matches,
                                    // equipmentdata is null and the property access throws, which
                                    // the general catch turns into a System response.
                                    var equipmentVander = dataContext.EquipmentVendors.FirstOrDefault(quoteObj => quoteObj.EquipmentVendorReference == addQuoteVersionRequest.NewPrimaryEquipmentReference);
                                    if (equipmentVander != null)
                                    {
                                        var equipmentdata = dataContext.Equipments.FirstOrDefault(quoteObj => quoteObj.EquipmentID == equipmentVander.EquipmentID);
                                        if (equipmentdata.EquipmentID != 0)
                                        {
                                            quoteversion.NewPrimaryEquipmentPrice = equipmentdata.EquipmentPrice;
                                        }
                                    }
                                    else
                                    {
                                        // Rejections after the quote lookup also echo the
                                        // request's EmailAddress back in the response; the earlier
                                        // quote and kind rejections leave it empty.
                                        addQuoteVersionWebserviceModel.EmailAddress = addQuoteVersionRequest.EmailAddress;
                                        addQuoteVersionWebserviceModel.CustomMessage = "This EquipmentVendorReference is not available in the database.";
                                        addQuoteVersionWebserviceModel.SystemMessage = "";
                                        addQuoteVersionWebserviceModel.ActionName = "QuoteVersionRepository/AddNewQuoteVersionForWebservice";
                                        addQuoteVersionWebserviceModel.ErrorType = "Custom";
                                        return addQuoteVersionWebserviceModel;
                                    }
                                }

                                //SumPrice
                                if (addQuoteVersionRequest.SumPrice == 0)
                                {
                                    // no SumPrice given, so calculate it
                                    PriceCalculationModel priceCalculationModel = new PriceCalculationModel();

                                    // The vendor reference is looked up again. When SumPrice is
                                    // zero, the request must therefore resolve to a vendor even if
                                    // it supplied its own equipment price.
                                    var equipmentVander = dataContext.EquipmentVendors.FirstOrDefault(quoteObj => quoteObj.EquipmentVendorReference == addQuoteVersionRequest.NewPrimaryEquipmentReference);
                                    if (equipmentVander != null)
                                    {
                                        priceCalculationModel.EquipmentId = equipmentVander.EquipmentID;
                                        // Convert.ToInt32 turns a null QuoteCategoryID into 0 for
                                        // the calculation parameters.
                                        priceCalculationModel.CategoryId = Convert.ToInt32(quotedata.QuoteCategoryID);

                                        // The model passed to GetSumPrice carries the request's
                                        // own sums, not the totals derived above, so a request
                                        // with SumPlans 0 reaches the calculation with 0 plans
                                        // even when plan prices were summed. EquipmentPrice is the
                                        // exception: it comes from the entity, which the previous
                                        // block may have filled. Fields left unset, such as
                                        // EquipmentInvestmentPrice and the recurring addition
                                        // sums, stay null and GetSumPrice reads them as 0.
                                        QuoteVersionModel quoteVersionModel = new QuoteVersionModel();
                                        quoteVersionModel.AssignedToPolicy = addQuoteVersionRequest.AssignedToPolicy;
                                        quoteVersionModel.CashPayOff = addQuoteVersionRequest.CashPayOff;
                                        quoteVersionModel.ManualDiscount = addQuoteVersionRequest.ManualDiscount;
                                        quoteVersionModel.QuoteID = quotedata.QuoteID;
                                        quoteVersionModel.QuoteKindID = addQuoteVersionRequest.QuoteKindID;
                                        quoteVersionModel.SumItemsAdditions = addQuoteVersionRequest.SumItemsAdditions;
                                        quoteVersionModel.SumItemsDeductions = addQuoteVersionRequest.SumItemsDeductions;
                                        quoteVersionModel.SumPackage = addQuoteVersionRequest.SumPackages;
                                        quoteVersionModel.SumPlans = addQuoteVersionRequest.SumPlans;
                                        quoteVersionModel.SumPrice = addQuoteVersionRequest.SumPrice;
                                        quoteVersionModel.PriceScaleTypeID = addQuoteVersionRequest.PriceScaleTypeID;
                                        // A null PriceScaleTypeID becomes 0 for the
                                        // @PriceScaleTypeID parameter.
                                        priceCalculationModel.PriceScaleTypeId = Convert.ToInt32(addQuoteVersionRequest.PriceScaleTypeID);
                                        quoteVersionModel.EquipmentPrice = quoteversion.NewPrimaryEquipmentPrice;
                                        priceCalculationModel.quoteversionModel = quoteVersionModel;

                                        // An empty PolicyVersionModel is attached; GetSumPrice
                                        // reads only quoteversionModel and the three IDs.
                                        priceCalculationModel.policyversionModel = new PolicyVersionModel();


                                        // GetSumPrice answers 0 on any failure, so a failed
                                        // calculation is saved as a zero SumPrice rather than
                                        // rejecting the request.
                                        decimal sumPrice = GetSumPrice(priceCalculationModel);

                                        quoteversion.SumPrice = sumPrice;

                                    }
                                    else
                                    {
                                        addQuoteVersionWebserviceModel.EmailAddress = addQuoteVersionRequest.EmailAddress;
                                        addQuoteVersionWebserviceModel.CustomMessage = "This EquipmentVendorReference is not available in the database.";
                                        addQuoteVersionWebserviceModel.SystemMessage = "";
                                        addQuoteVersionWebserviceModel.ActionName = "QuoteVersionRepository/AddNewQuoteVersionForWebservice";
                                        addQuoteVersionWebserviceModel.ErrorType = "Custom";
                                        return addQuoteVersionWebserviceModel;
                                    }
                                }
                                else
                                {
                                    // directly assign the given value
                                    quoteversion.SumPrice = addQuoteVersionRequest.SumPrice;
                                }


                                // SumItemsDeductions

                                if (addQuoteVersionRequest.SumItemsDeductions != 0)
                                {
                                    quoteversion.SumItemsDeductions = addQuoteVersionRequest.SumItemsDeductions;
                                }
                                else
                                {
                                    if (addQuoteVersionRequest.QuoteVersionItems != null)
                                    {
                                        // Deductions mirror the additions loop: only items whose
                                        // group kind equals the Deductions value are summed, again
                                        // by ItemPrice alone. When both request totals are zero,
                                        // each item therefore lands in exactly one of the two
                                        // sums.
                                        quoteversion.SumItemsDeductions = 0;
                                        foreach (QuoteVersionItem wsItems in addQuoteVersionRequest.QuoteVersionItems)
                                        {
                                            // only items of a deductions group (kind 2)
                                            if (GetItemGroupKindIDByItemVendorReference(wsItems.ItemReference) == (int)ItemGroupKindIDEnum.Deductions)
                                            {
                                                quoteversion.SumItemsDeductions = quoteversion.SumItemsDeductions + wsItems.ItemPrice;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        quoteversion.SumItemsDeductions = Convert.ToDecimal(0.00);
                                    }
                                }

                            

                                // IsFixed records whether the version was built from the Fixed*
                                // lists, as chosen by the method's flag.
                                quoteversion.CreatedAt = DateTime.Now;
                                quoteversion.CreatedUser = userID;
                                quoteversion.IsApproved = addQuoteVersionRequest.IsApproved;
                                quoteversion.IsSigned = addQuoteVersionRequest.IsSigned;
                                quoteversion.IsFixed = isFixedQuoteVersion;
                                QuoteSettingModel quoteSetting = new QuoteSettingModel();
                                // Reads the first configuration setting. If there is none,
                                // quoteSetting is null and the next condition throws, ending in
                                // the general catch as a System response.
                                quoteSetting = _quoteSettingRepository.GetAllQuoteConfigurationSetting().FirstOrDefault();

                                // The signature is handled only when the request is marked signed
                                // and a folder is configured, and in that case SignatureData is
                                // mandatory; an unsigned request skips the block and leaves
                                // SignaturePath null.
                                if (quoteSetting.SignatureUNCPath != null && (quoteversion.IsSigned == true))
                                {
                                    
                                    quoteversion.SignaturePath = quoteSetting.SignatureUNCPath;
                                    if (addQuoteVersionRequest.SignatureData != null && addQuoteVersionRequest.SignatureData != "")
                                    {
                                        if (!Directory.Exists(quoteSetting.SignatureUNCPath))
                                        {
                                            Directory.CreateDirectory(quoteSetting.SignatureUNCPath);
                                        }
                                        // The path is a plain concatenation of folder, user ID and
                                        // ".png", so the configured folder must end with a
                                        // separator. With a folder ending in a backslash and user
                                        // 12 the file is that folder plus "12.png", and the same
                                        // user's next signed request overwrites it.
                                        string signpath = quoteSetting.SignatureUNCPath + userID + ".png";
                                        // SignatureData must be bare base64:
                                        // Convert.FromBase64String throws FormatException on
                                        // anything else, including a data URL prefix, and that
                                        // surfaces as a System response.
                                        File.WriteAllBytes(signpath, Convert.FromBase64String(addQuoteVersionRequest.SignatureData));
                                        quoteversion.SignaturePath = signpath;
                                    }
                                    else
                                    {
                                        addQuoteVersionWebserviceModel.EmailAddress = addQuoteVersionRequest.EmailAddress;
                                        addQuoteVersionWebserviceModel.CustomMessage = "Please enter SignatureData.";
                                        addQuoteVersionWebserviceModel.SystemMessage = "";
                                        addQuoteVersionWebserviceModel.ActionName = "QuoteVersionRepository/AddNewQuoteVersionForWebservice";
                                        addQuoteVersionWebserviceModel.ErrorType = "Custom";
                                        return addQuoteVersionWebserviceModel;
                                    }

                                }


                                // The name is derived from the version with the highest
                                // QuoteVersionID for this quote, not from the highest name. A
                                // first version is named "1.0.0", and after "1.0.4" comes "1.0.5"
                                // via GetNewVersionModel.
                                var latestVersion = dataContext.QuoteVersions.Where(c => c.QuoteID == quotedata.QuoteID).OrderByDescending(c => c.QuoteVersionID).FirstOrDefault();

                                if (latestVersion == null)
                                {
                                    quoteversion.QuoteVersionName = "1.0.0";
                                }
                                else
                                {
                                    quoteversion.QuoteVersionName = GetNewVersionModel(latestVersion.QuoteVersionName);
                                }

                                // NewPrimaryEquipmentID stays unset for an unknown vendor
                                // reference. That can only happen when both
                                // NewPrimaryEquipmentPrice and SumPrice were supplied, because
                                // otherwise an earlier lookup has already rejected the request.
                                var equipmenVendor = dataContext.EquipmentVendors.FirstOrDefault(quoteObj => quoteObj.EquipmentVendorReference == addQuoteVersionRequest.NewPrimaryEquipmentReference);
                                if (equipmenVendor != null)
                                {
                                    quoteversion.NewPrimaryEquipmentID = equipmenVendor.EquipmentID;
                                }

                                // The version is saved before its children so that the
                                // QuoteVersionID produced by the save can be put on each item,
                                // plan and package; the save happens inside the transaction scope
                                // and is undone when a later child check returns.
                                dataContext.QuoteVersions.Add(quoteversion);
                                dataContext.SaveChanges();

                                // The success message is filled in before the children are
                                // processed. Any later rejection overwrites CustomMessage and
                                // ErrorType, so ErrorType "" in the final response means every
                                // step passed.
                                addQuoteVersionWebserviceModel.EmailAddress = addQuoteVersionRequest.EmailAddress;
                                addQuoteVersionWebserviceModel.CustomMessage = "The QuoteVersion was added successfully.";
                                addQuoteVersionWebserviceModel.SystemMessage = "";
                                addQuoteVersionWebserviceModel.ActionName = "QuoteVersionRepository/AddNewQuoteVersionForWebservice";
                                addQuoteVersionWebserviceModel.ErrorType = "";

                                #region Add Quote version's items, item price , plans and their mapping

                                // Items are collected into this list and written by a single
                                // AddItemMultiple call after the loop, whereas plans and packages
                                // are written one at a time as each one is validated.
                                List<QuoteVersionItemModel> quoteVersionItemModel = new List<QuoteVersionItemModel>();
                                QuoteVersionItemMappingRepository _quoteVersionItemMappingRepository = new QuoteVersionItemMappingRepository();
                                QuoteVersionPlanRepository _quoteVersionPlanRepository = new QuoteVersionPlanRepository();
                                QuoteVersionPackageRepository _quoteVersionPackageRepository = new QuoteVersionPackageRepository();


                                #region Add items
                                if (addQuoteVersionRequest.QuoteVersionItems != null)
                                {
                                    foreach (QuoteVersionItem itemRequest in addQuoteVersionRequest.QuoteVersionItems)
                                    {
                                        // Each item needs a non-empty ItemReference that resolves
                                        // to an ItemVendors row and a non-zero Amount; the first
                                        // item that fails any of these checks rejects the whole
                                        // request.
                                        if (itemRequest.ItemReference != null && itemRequest.ItemReference != "")
                                        {
                                            var itemVendordata = dataContext.ItemVendors.FirstOrDefault(equipmentVendorObj => equipmentVendorObj.ItemVendorReference == itemRequest.ItemReference);
                                            if (itemVendordata != null)
                                            {
                                                var item = dataContext.Items.FirstOrDefault(equipmentVendorObj => equipmentVendorObj.ItemID == itemVendordata.ItemID);

                                                // The item's group supplies ItemGroupKindID for the
                                                // stored row.
                                                var itemGroupData = dataContext.ItemGroups.FirstOrDefault(ItemGroupObj => ItemGroupObj.ItemGroupID == item.ItemGroupID);


                                                // Add New Quote Version Item
                                                var QuoteVersionitemobject = new QuoteVersionItemModel();

                                                // Set values
                                                QuoteVersionitemobject.QuoteVersionItemID = 0;

                                                // An Amount of 0 is treated as missing; every other
                                                // value, including a negative one, is accepted.
                                                if (itemRequest.Amount != 0)
                                                {
                                                    QuoteVersionitemobject.Amount = itemRequest.Amount;
                                                }
                                                else
                                                {
                                                    addQuoteVersionWebserviceModel.EmailAddress = addQuoteVersionRequest.EmailAddress;
                                                    addQuoteVersionWebserviceModel.CustomMessage = "Please enter amount for item.";
                                                    addQuoteVersionWebserviceModel.SystemMessage = "";
                                                    addQuoteVersionWebserviceModel.ActionName = "QuoteVersionRepository/AddNewQuoteVersionForWebservice";
                                                    addQuoteVersionWebserviceModel.ErrorType = "Custom";
                                                    return addQuoteVersionWebserviceModel;
                                                }
                                                // ItemDescription and ItemPrice come from the
                                                // request, while ItemCode and ItemName are copied
                                                // from the Items row.
                                                QuoteVersionitemobject.ItemDescription = itemRequest.ItemDescription;
                                                QuoteVersionitemobject.QuoteVersionID = quoteversion.QuoteVersionID;
                                                QuoteVersionitemobject.ItemPrice = itemRequest.ItemPrice;
                                                QuoteVersionitemobject.ItemID = itemVendordata.ItemID;


                                                QuoteVersionitemobject.ItemGroupKindID = itemGroupData.ItemGroupKindID;

                                                QuoteVersionitemobject.ItemCode = item.ItemCode;
                                                QuoteVersionitemobject.ItemName = item.ItemName;
                                                quoteVersionItemModel.Add(QuoteVersionitemobject);
                                            }
                                            else
                                            {
                                                addQuoteVersionWebserviceModel.EmailAddress = addQuoteVersionRequest.EmailAddress;
                                                addQuoteVersionWebserviceModel.CustomMessage = "This ItemVendorReference is not available in the database.";
                                                addQuoteVersionWebserviceModel.SystemMessage = "";
                                                addQuoteVersionWebserviceModel.ActionName = "QuoteVersionRepository/AddNewQuoteVersionForWebservice";
                                                addQuoteVersionWebserviceModel.ErrorType = "Custom";
                                                return addQuoteVersionWebserviceModel;
                                            }
                                        }
                                        else
                                        {
                                            addQuoteVersionWebserviceModel.EmailAddress = addQuoteVersionRequest.EmailAddress;
                                            addQuoteVersionWebserviceModel.CustomMessage = "Please enter ItemReference for item.";
                                            addQuoteVersionWebserviceModel.SystemMessage = "";
                                            addQuoteVersionWebserviceModel.ActionName = "QuoteVersionRepository/AddNewQuoteVersionForWebservice";
                                            addQuoteVersionWebserviceModel.ErrorType = "Custom";
                                            return addQuoteVersionWebserviceModel;
                                        }
                                    }
                                    // Runs once after every item has been validated, so when any
                                    // item is rejected the loop returns before this call and no
                                    // items are passed on.
                                    _quoteVersionItemMappingRepository.AddItemMultiple("null", quoteVersionItemModel);
                                }
                                #endregion Add items

                                #region Add Plans
                                if (addQuoteVersionRequest.QuoteVersionPlans != null)
                                {
                                    foreach (QuoteVersionPlan planRequest in addQuoteVersionRequest.QuoteVersionPlans)
                                    {
                                        if(planRequest.PlanReference != null && planRequest.PlanReference != "")
                                        {
                                            // Each plan reference must resolve to a PlanVendors
                                            // row; the stored description comes from the Plans
                                            // table and the price from the request.
                                            var planVendordata = dataContext.PlanVendors.FirstOrDefault(equipmentVendorObj => equipmentVendorObj.PlanVendorReference == planRequest.PlanReference);

                                            if (planVendordata != null)
                                            {
                                                var planObj = dataContext.Plans.FirstOrDefault(equipmentVendorObj => equipmentVendorObj.PlanID == planVendordata.PlanID);

                                                // Add New Quote Version Plan
                                                var QuoteVersionPlanobject = new QuoteVersionPlanModel();

                                                // Set values
                                                QuoteVersionPlanobject.QuoteVersionPlanID = 0;
                                                QuoteVersionPlanobject.PlanDescription = planObj.PlanDescription;
                                                QuoteVersionPlanobject.QuoteVersionID = quoteversion.QuoteVersionID;
                                                QuoteVersionPlanobject.PlanPrice = planRequest.PlanPrice;
                                                QuoteVersionPlanobject.PlanID = planObj.PlanID;
                                                // Written immediately, so plans listed before a
                                                // rejected one have already been passed to the plan
                                                // repository; whether they remain then depends on
                                                // the transaction scope being completed.
                                                _quoteVersionPlanRepository.AddNewQuoteVersionPlan(QuoteVersionPlanobject);
                                            }
                                            else
                                            {
                                                addQuoteVersionWebserviceModel.EmailAddress = addQuoteVersionRequest.EmailAddress;
                                                addQuoteVersionWebserviceModel.CustomMessage = "This PlanVendorReference is not available in the database.";
                                                addQuoteVersionWebserviceModel.SystemMessage = "";
                                                addQuoteVersionWebserviceModel.ActionName = "QuoteVersionRepository/AddNewQuoteVersionForWebservice";
                                                addQuoteVersionWebserviceModel.ErrorType = "Custom";
                                                return addQuoteVersionWebserviceModel;
                                            }
                                        }
                                        else
                                        {
                                            addQuoteVersionWebserviceModel.EmailAddress = addQuoteVersionRequest.EmailAddress;
                                            addQuoteVersionWebserviceModel.CustomMessage = "Please enter PlanVendorReference.";
                                            addQuoteVersionWebserviceModel.SystemMessage = "";
                                            addQuoteVersionWebserviceModel.ActionName = "QuoteVersionRepository/AddNewQuoteVersionForWebservice";
                                            addQuoteVersionWebserviceModel.ErrorType = "Custom";
                                            return addQuoteVersionWebserviceModel;
                                        }
                                    }
                                }
                                #endregion Add Plans


                                #region Add Packages
                                if (addQuoteVersionRequest.QuoteVersionPackages != null)
                                {
                                    foreach (QuoteVersionPackage packageRequest in addQuoteVersionRequest.QuoteVersionPackages)
                                    {
                                        if(packageRequest.PackageReference != null && packageRequest.PackageReference != "")
                                        {
                                            // Packages follow the plan rules and also record
                                            // userID as CreatedUser; an empty reference gets the
                                            // "Please enter QuoteVersionPackages." message.
                                            var packageVendordata = dataContext.PackageVendors.FirstOrDefault(equipmentVendorObj => equipmentVendorObj.PackageVendorReference == packageRequest.PackageReference);

                                            if (packageVendordata != null)
                                            {
                                                var packageObj = dataContext.Packages.FirstOrDefault(equipmentVendorObj => equipmentVendorObj.PackageID == packageVendordata.PackageID);

                                                // Add New Quote Version Package
                                                var QuoteVersionPackageobject = new QuoteVersionPackageModel();

                                                // Set values
                                                QuoteVersionPackageobject.QuoteVersionPackageID = 0;
                                                QuoteVersionPackageobject.PackageDescription = packageObj.PackageDescription;
                                                QuoteVersionPackageobject.QuoteVersionID = quoteversion.QuoteVersionID;
                                                QuoteVersionPackageobject.PackagePrice = packageRequest.PackagePrice;
                                                QuoteVersionPackageobject.PackageID =packageObj.PackageID;
                                                QuoteVersionPackageobject.CreatedUser = userID;
                                                _quoteVersionPackageRepository.AddNewQuoteVersionPackage(QuoteVersionPackageobject);
                                            }
                                            else
                                            {
                                                addQuoteVersionWebserviceModel.EmailAddress = addQuoteVersionRequest.EmailAddress;
                                                addQuoteVersionWebserviceModel.CustomMessage = "This PackageVendorReference is not available in the database.";
                                                addQuoteVersionWebserviceModel.SystemMessage = "";
                                                addQuoteVersionWebserviceModel.ActionName = "QuoteVersionRepository/AddNewQuoteVersionForWebservice";
                                                addQuoteVersionWebserviceModel.ErrorType = "Custom";
                                                return addQuoteVersionWebserviceModel;
                                            }

                                        }
                                        else
                                        {
                                            addQuoteVersionWebserviceModel.EmailAddress = addQuoteVersionRequest.EmailAddress;
                                            addQuoteVersionWebserviceModel.CustomMessage = "Please enter QuoteVersionPackages.";
                                            addQuoteVersionWebserviceModel.SystemMessage = "";
                                            addQuoteVersionWebserviceModel.ActionName = "QuoteVersionRepository/AddNewQuoteVersionForWebservice";
                                            addQuoteVersionWebserviceModel.ErrorType = "Custom";
                                            return addQuoteVersionWebserviceModel;
                                        }
                                        
                                    }
                                }
                                #endregion Add packages




                                #endregion Add Quote version's items, item price , plans and their mapping
                            }
                            #endregion check fields validation

                        }
                        else
                        {
                            // Reached when no quote carries the given external reference.
                            addQuoteVersionWebserviceModel.CustomMessage = "This QuoteExternalReference related QuoteID is not available in the database.";
                            addQuoteVersionWebserviceModel.SystemMessage = "";
                            addQuoteVersionWebserviceModel.ActionName = "QuoteVersionRepository/AddNewQuoteVersionForWebservice";
                            addQuoteVersionWebserviceModel.ErrorType = "Custom";
                            return addQuoteVersionWebserviceModel;
                        }
                    }
                    else
                    {
                        addQuoteVersionWebserviceModel.EmailAddress = addQuoteVersionRequest.EmailAddress;
                        addQuoteVersionWebserviceModel.CustomMessage = "Please enter QuoteExternalReference.";
                        addQuoteVersionWebserviceModel.SystemMessage = "";
                        addQuoteVersionWebserviceModel.ActionName = "QuoteVersionRepository/AddNewQuoteVersionForWebservice";
                        addQuoteVersionWebserviceModel.ErrorType = "Custom";
                        return addQuoteVersionWebserviceModel;
                    }
                    #endregion check QuoteExternalReference

                    // Runs after the region on every path that reached it. Another version with
                    // the same ExternalReferenceVersion, other than the one just saved, rejects
                    // the request, and because Complete() is then never called the version and its
                    // children are rolled back. A request value of "" was stored as null, so the
                    // second half of the condition is false and no duplicate rejection happens.
                    var quoteversion1 = dataContext.QuoteVersions.FirstOrDefault(quoteObj => quoteObj.ExternalReferenceVersion == addQuoteVersionRequest.ExternalReferenceVersion && quoteObj.QuoteVersionID != quoteversion.QuoteVersionID);
                    if (quoteversion1 != null && quoteversion.ExternalReferenceVersion != null)
                    {
                        addQuoteVersionWebserviceModel.EmailAddress = addQuoteVersionRequest.EmailAddress;
                        addQuoteVersionWebserviceModel.CustomMessage = "The ExternelReferenceVersion already exist.";
                        addQuoteVersionWebserviceModel.SystemMessage = "";
                        addQuoteVersionWebserviceModel.ActionName = "QuoteVersionRepository/AddNewQuoteVersionForWebservice";
                        addQuoteVersionWebserviceModel.ErrorType = "Custom";
                        return addQuoteVersionWebserviceModel;
                    }
                    else
                    {
                        // The ID is read from the entity after its SaveChanges, which is where the
                        // new row's key is available.
                        addQuoteVersionWebserviceModel.QuoteVersionID = quoteversion.QuoteVersionID;
                        // Complete() is the single commit point for everything written inside the
                        // scope.
                        transactionScope.Complete();
                        return addQuoteVersionWebserviceModel;
                    }
                }
            }
            catch (DbEntityValidationException exception)
            {
                // Entity validation failures are logged under the AddQuoteVersion action name and
                // returned with the built message as CustomMessage and ErrorType "System".
                string strErrorMessage = string.Empty;

                foreach (var eachValidationResult in exception.EntityValidationErrors)
                {
                    strErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eachValidationResult.Entry.Entity.GetType().Name, eachValidationResult.Entry.State);

                    foreach (var validationError in eachValidationResult.ValidationErrors)
                    {
                        strErrorMessage = strErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "QuoteVersionRepository/AddQuoteVersion", exception.StackTrace.ToString(), exception.Message.ToString(), strErrorMessage);
                addQuoteVersionWebserviceModel.EmailAddress = addQuoteVersionRequest.EmailAddress;
                addQuoteVersionWebserviceModel.CustomMessage = strErrorMessage;
                addQuoteVersionWebserviceModel.SystemMessage = exception.Message.ToString();
                addQuoteVersionWebserviceModel.ActionName = "QuoteVersionRepository/AddNewQuoteVersionForWebservice";
                addQuoteVersionWebserviceModel.ErrorType = "System";
                return addQuoteVersionWebserviceModel;
            }
            catch (Exception ex)
            {
                // Any other exception, such as a database, file or base64 error, is not logged
                // here; it reaches the caller only through SystemMessage in the response.
                addQuoteVersionWebserviceModel.EmailAddress = addQuoteVersionRequest.EmailAddress;
                addQuoteVersionWebserviceModel.CustomMessage = "Error generating at Add New Quote For Web service.";
                addQuoteVersionWebserviceModel.SystemMessage = ex.Message.ToString();
                addQuoteVersionWebserviceModel.ActionName = "QuoteVersionRepository/AddNewQuoteVersionForWebservice";
                addQuoteVersionWebserviceModel.ErrorType = "System";
                return addQuoteVersionWebserviceModel;
            }
        }


        /// <summary>
        /// The ItemGroupKindID of the item group that the item with this vendor reference belongs to.
        /// </summary>
        private int? GetItemGroupKindIDByItemVendorReference(string itemVendorReference)
        {
            // Follows ItemVendors to Items to ItemGroups by matching IDs and returns the first
            // group's kind, with one query per call. When no chain matches, FirstOrDefault yields
            // the default of the selected column's type instead of a kind.
            return (from iv in dataContext.ItemVendors from i in dataContext.Items from ig in dataContext.ItemGroups where iv.ItemVendorReference == itemVendorReference && i.ItemID == iv.ItemID && ig.ItemGroupID == i.ItemGroupID select ig.ItemGroupKindID).FirstOrDefault();
        }

        /// <summary>
        /// This Method a sub method of Price Calculation
        /// </summary>
        /// <param name="priceCalculationModel">priceCalculationModel</param>
        /// <returns></returns>
        public decimal GetSumPrice(PriceCalculationModel priceCalculationModel)
        {
            // Runs the SQL text stored in QuoteSettings.PriceCalculationQuery with the model's
            // values bound as parameters and returns the first column of the last row read. A null
            // model, an empty stored query or any error all give 0 instead of an exception, so
            // callers cannot tell a failed calculation from a zero price.
            if (priceCalculationModel == null)
            {
                return 0;
            }

            // Every input starts at 0, so any value that cannot be read from the model below goes
            // to the query as 0.
            int quoteKindId = 0;
            decimal sumItemsAdditions = 0;
            decimal sumItemsDeductions = 0;
            decimal sumPlans = 0;
            decimal sumPackages = 0;
            decimal manualDiscount = 0;
            decimal cashPayOff = 0;


            int equipmentId = 0;
            int categoryId = 0;
            int priceScaleTypeId = 0;
            decimal equipmentPrice = 0;
            decimal equipmentInvestmentPrice = 0;
            decimal sumItemsAdditionsRecurring = 0;
            decimal sumItemsAdditionsNotRecurring = 0;

            try
            {
                // A separate context is created just to read the stored calculation query; the
                // query itself runs on a plain SqlConnection further down.
                CalvoVioDBContext context = new CalvoVioDBContext();

                #region Assigning of QuoteVersion Variable Modal to parameters use for calling SP to get CalculateSumPrice

                //Start
                //This part parse modal's value in variables , this part is cruical its good to have CalculateSumPrice is in Modal   
                try
                {
                    // If quoteversionModel is null, this first access throws; the failure is
                    // logged and the calculation continues with the values assigned before it,
                    // here all zeros. A null sum in the model is read as 0, so SumPlans null gives
                    // @SumPlans = 0.
                    quoteKindId = Convert.ToInt32(priceCalculationModel.quoteversionModel.QuoteKindID);

                    sumItemsAdditions = priceCalculationModel.quoteversionModel.SumItemsAdditions == null ? 0 : (decimal)priceCalculationModel.quoteversionModel.SumItemsAdditions;
                    sumItemsDeductions = priceCalculationModel.quoteversionModel.SumItemsDeductions == null ? 0 : (decimal)priceCalculationModel.quoteversionModel.SumItemsDeductions;
                    sumPlans = priceCalculationModel.quoteversionModel.SumPlans == null ? 0 : (decimal)priceCalculationModel.quoteversionModel.SumPlans;

                    sumPackages = priceCalculationModel.quoteversionModel.SumPackage == null ? 0 : (decimal)priceCalculationModel.quoteversionModel.SumPackage;
                    manualDiscount = priceCalculationModel.quoteversionModel.ManualDiscount == null ? 0 : (decimal)priceCalculationModel.quoteversionModel.ManualDiscount;
                    cashPayOff = priceCalculationModel.quoteversionModel.CashPayOff == null ? 0 : (decimal)priceCalculationModel.quoteversionModel.CashPayOff;

                    equipmentId = priceCalculationModel.EquipmentId;
                    categoryId = priceCalculationModel.CategoryId;
                    priceScaleTypeId = priceCalculationModel.PriceScaleTypeId;

                    equipmentPrice = priceCalculationModel.quoteversionModel.EquipmentPrice == null ? 0 : (decimal)priceCalculationModel.quoteversionModel.EquipmentPrice;

                    equipmentInvestmentPrice = priceCalculationModel.quoteversionModel.EquipmentInvestmentPrice == null ? 0 : (decimal)priceCalculationModel.quoteversionModel.EquipmentInvestmentPrice;
                    sumItemsAdditionsRecurring = priceCalculationModel.quoteversionModel.SumItemsAdditionsRecurring == null ? 0 : (decimal)priceCalculationModel.quoteversionModel.SumItemsAdditionsRecurring;
                    sumItemsAdditionsNotRecurring = priceCalculationModel.quoteversionModel.SumItemsAdditionsNotRecurring == null ? 0 : (decimal)priceCalculationModel.quoteversionModel.SumItemsAdditionsNotRecurring;


                }
                catch (Exception ex)
                {
                    ErrorLogHandling error = new ErrorLogHandling();
                    // This failure is only logged: execution continues to the query with whatever
                    // values were read.
                    error.SaveError(CommanHelper.GetIPAddress(), "System", "CalvoVio/QuoteVersionAPIController/GetSumPrice IHttpActionResult", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at converting model values to parameters at Get Sum Price in Quote Version API Controller");
                }

                //End

                #endregion

                var query = (from quoteSetting in context.QuoteSettings select quoteSetting.PriceCalculationQuery).FirstOrDefault();
                // The calculation runs on its own connection built from the DefaultConnection
                // connection string, not through the Entity Framework context.
                string API = Convert.ToString(ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString);

                // A missing setting and the literal text "undefined" are both treated as no query.
                if (query == null)
                {
                    query = string.Empty;
                }
                else if (query == "undefined")
                {
                    query = string.Empty;
                }

                StringBuilder sb = new StringBuilder();
                StringWriter sw = new StringWriter(sb);
                JsonWriter writer = new JsonTextWriter(sw);
                decimal sumPrice = 0;

                using (SqlConnection conn = new SqlConnection(API))
                {
                    #region call sp with data

                    // call sp with data to get Calculated sum price

                    string endquery = null;
                    String query1 = null;
                    List<SqlParameter> parameters = new List<SqlParameter>();

                    conn.Open();

                    // A parameter is added only when its name occurs in the stored text. The match
                    // is case-sensitive, so the text must use exactly "@CashPayoff" and not, for
                    // example, "@CashPayOff".
                    if (!string.IsNullOrEmpty(query))
                    {
                        endquery = query;

                        if (endquery.IndexOf("@QuoteKindID") > -1)
                        {
                            parameters.Add(new SqlParameter("@QuoteKindID", quoteKindId));
                        }
                        if (endquery.IndexOf("@EquipmentID") > -1)
                        {
                            parameters.Add(new SqlParameter("@EquipmentID", equipmentId));
                        }
                        if (endquery.IndexOf("@CategoryID") > -1)
                        {
                            parameters.Add(new SqlParameter("@CategoryID", categoryId));
                        }
                        if (endquery.IndexOf("@PriceScaleTypeID") > -1)
                        {
                            parameters.Add(new SqlParameter("@PriceScaleTypeID", priceScaleTypeId));
                        }
                        if (endquery.IndexOf("@SumItemsDeductions") > -1)
                        {
                            parameters.Add(new SqlParameter("@SumItemsDeductions", sumItemsDeductions));
                        }
                        // A plain IndexOf would also find "@SumItemsAdditions" inside
                        // "@SumItemsAdditionsRecurring" and "@SumItemsAdditionsNotRecurring"; the
                        // word boundary keeps the base parameter out when only those longer names
                        // occur. None of the other names is contained in another one, so they do
                        // not need this.
                        if (Regex.IsMatch(endquery, @"@SumItemsAdditions\b"))
                        {
                            parameters.Add(new SqlParameter("@SumItemsAdditions", sumItemsAdditions));
                        }
                        if (endquery.IndexOf("@SumPlans") > -1)
                        {
                            parameters.Add(new SqlParameter("@SumPlans", sumPlans));
                        }
                        if (endquery.IndexOf("@SumPackages") > -1)
                        {
                            parameters.Add(new SqlParameter("@SumPackages", sumPackages));
                        }
                        if (endquery.IndexOf("@ManualDiscount") > -1)
                        {
                            parameters.Add(new SqlParameter("@ManualDiscount", manualDiscount));
                        }
                        if (endquery.IndexOf("@CashPayoff") > -1)
                        {
                            parameters.Add(new SqlParameter("@CashPayoff", cashPayOff));
                        }
                        if (endquery.IndexOf("@EquipmentPrice") > -1)
                        {
                            parameters.Add(new SqlParameter("@EquipmentPrice", equipmentPrice));
                        }
                        if (endquery.IndexOf("@EquipmentInvestmentPrice") > -1)
                        {
                            parameters.Add(new SqlParameter("@EquipmentInvestmentPrice", equipmentInvestmentPrice));
                        }
                        if (endquery.IndexOf("@SumItemsAdditionsRecurring") > -1)
                        {
                            parameters.Add(new SqlParameter("@SumItemsAdditionsRecurring", sumItemsAdditionsRecurring));
                        }
                        if (endquery.IndexOf("@SumItemsAdditionsNotRecurring") > -1)
                        {
                            parameters.Add(new SqlParameter("@SumItemsAdditionsNotRecurring", sumItemsAdditionsNotRecurring));
                        }
                        // string.Format without arguments still parses the text as a format
                        // string, so braces in the stored query must be doubled; a single brace
                        // throws FormatException, and the outer catch turns that into 0.
                        query1 = string.Format(endquery);
                    }

                    // When no query was stored, query1 is still null here, so ExecuteReader fails
                    // and the outer catch returns 0.
                    SqlCommand cmd = new SqlCommand(query1, conn);
                    cmd.Parameters.AddRange(parameters.ToArray());

                    Dictionary<string, object> retval = new Dictionary<string, object>();
                    List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();


                    SqlDataReader dr4 = cmd.ExecuteReader();
                    // Each row overwrites sumPrice, so with several rows the first column of the
                    // last row wins; a value that does not convert, such as DBNull, gives 0 for
                    // that row.
                    while (dr4.Read())
                    {
                        try
                        {
                            sumPrice = Convert.ToDecimal(dr4.GetValue(0));
                        }
                        catch (NullReferenceException)
                        {
                            sumPrice = 0;
                        }
                        catch (Exception)
                        {
                            sumPrice = 0;
                        }

                    }
                    // The reader is closed here, and the using block closes the connection when
                    // the method returns.
                    dr4.Close();

                    return sumPrice;
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Any failure, including connection or SQL errors, is logged with the caller's IP
                // address and answered with 0.
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError(CommanHelper.GetIPAddress(), "System", "CalvoVio/QuoteVersionAPIController/GetSumPrice IHttpActionResult", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Sum Price in Quote Version API Controller");
                return 0;
            }
        }


        /// <summary>
        /// Update Quote Version
        /// </summary>
        /// <param name="quoteversionModel">Type QuoteVersionModel</param>
        public bool UpdateQuoteVersion(QuoteVersionModel quoteversionModel)
        {
            try
            {
                // Returns false when no version has the model's ID; otherwise the tracked entity
                // is edited in place and handed to the base Update.
                QuoteVersion quoteversion = dataContext.QuoteVersions.FirstOrDefault(quoteversionObj => quoteversionObj.QuoteVersionID == quoteversionModel.QuoteVersionID);
                if (quoteversion != null)
                {
                    //Obtenemos el Quote Kind
                    var quoteKindObj = dataContext.QuoteKinds.Where(qk => qk.QuoteKindID == quoteversionModel.QuoteKindID && qk.Recurrent == true).FirstOrDefault();

                    quoteversion.QuoteVersionID = quoteversionModel.QuoteVersionID;
                    // ExternalReferenceVersion is replaced only when the stored version already
                    // has one, so a version saved without a reference still has none after this
                    // update.
                    if (!string.IsNullOrEmpty(quoteversion.ExternalReferenceVersion))
                    {
                        quoteversion.ExternalReferenceVersion = quoteversionModel.ExternalReferenceVersion;
                    }
                    quoteversion.PublicComments = WebUtility.HtmlDecode(quoteversionModel.PublicComments);
                    quoteversion.ItemsComments = WebUtility.HtmlDecode(quoteversionModel.ItemsComments);
                    quoteversion.QuoteKindID = quoteversionModel.QuoteKindID;
                    quoteversion.NewPrimaryEquipmentID = quoteversionModel.NewPrimaryEquipmentID;
                    quoteversion.NewPrimaryEquipmentSituationID = quoteversionModel.NewPrimaryEquipmentSituationID;
                    // A PriceScaleTypeID of 0 leaves the stored value unchanged, while null clears
                    // it; AddNewFinalQuoteVersion instead turns 0 into null.
                    if (quoteversionModel.PriceScaleTypeID != 0 || quoteversionModel.PriceScaleTypeID == null)
                    {
                        quoteversion.PriceScaleTypeID = quoteversionModel.PriceScaleTypeID;
                    }
                    quoteversion.Priority = quoteversionModel.Priority;
                    quoteversion.ManualDiscount = quoteversionModel.ManualDiscount;
                    quoteversion.SumItems = quoteversionModel.SumItems;
                    quoteversion.SumPlans = quoteversionModel.SumPlans;
                    quoteversion.SumPackage = quoteversionModel.SumPackage;
                    quoteversion.SumPrice = quoteversionModel.SumPrice;
                    // The editor is taken from the session, not from the model.
                    quoteversion.UpdatedUser = SessionHelper.UserID;
                    quoteversion.UpdatedAt = DateTime.Now;
                    // CashPayOff is kept only when the model's QuoteKindID names a QuoteKinds row
                    // with Recurrent set; for any other kind, or an unknown ID, it is forced to 0.
                    if (quoteKindObj != null)
                    {
                        quoteversion.CashPayOff = quoteversionModel.CashPayOff;
                    }
                    else
                    {
                        quoteversion.CashPayOff = 0;
                    }
                    quoteversion.SumItemsAdditions = quoteversionModel.SumItemsAdditions;
                    quoteversion.NewPrimaryEquipmentPrice = quoteversionModel.NewPrimaryEquipmentPrice;
                    quoteversion.SumItemsDeductions = quoteversionModel.SumItemsDeductions;
                    quoteversion.NewPrimaryEquipmentInvestmentPrice = quoteversionModel.NewPrimaryEquipmentInvestmentPrice;
                    quoteversion.SumItemsAdditionsRecurring = quoteversionModel.SumItemsAdditionsRecurring;
                    quoteversion.SumItemsAdditionsNotRecurring = quoteversionModel.SumItemsAdditionsNotRecurring;
                    Update(quoteversion);
                    return true;
                }
                // False means the ID was not found. Validation failures also return false after
                // logging, and any other exception propagates.
                return false;
            }
            catch (DbEntityValidationException e)
            {
                string strErrorMessage = string.Empty;

                foreach (var eve in e.EntityValidationErrors)
                {
                    strErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);

                    foreach (var ve in eve.ValidationErrors)
                    {
                        strErrorMessage = strErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "QuoteVersionRepository/UpdateQuoteVersion", e.StackTrace.ToString(), e.Message.ToString(), strErrorMessage);
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Delete Quote Version
        /// </summary>
        /// <param name="quoteversionID">Type Int32</param>
        public bool DeleteQuoteVersion(int quoteversionID)
        {
            try
            {
                // GetBy and Delete are the base repository's helpers. A missing ID is not an
                // error, so true is returned whether or not a row was removed.
                QuoteVersion quoteversion = GetBy(qd => qd.QuoteVersionID == quoteversionID);
                if (quoteversion != null)
                {
                    Delete(quoteversion);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "QuoteVersionRepository/DeleteQuoteVersion", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Quote Version");
                throw ex;
            }
        }
        /// <summary>
        /// Get all Quote Version By QuoteID
        /// </summary>
        /// <param name="quoteId">Type int32</param>
        public IList<QuoteVersionModel> GetAllQuoteVersionByQuoteID(int quoteId)
        {
            try
            {

                // Data base Interaction using store proceduer using codefirst approach
                var quoteversionDetail = dataContext.GetAllQuoteVersionByQuoteIDDatas.SqlQuery("dbo.GetAllQuoteVersionByQuoteID @p0", quoteId)
                          .Select(quotedetail => new QuoteVersionModel
                          {
                              QuoteVersionID = quotedetail.QuoteVersionID,
                              QuoteID = quotedetail.QuoteID,
                              QuoteVersionDate = quotedetail.QuoteVersionDate,
                              ExternalReferenceVersion = quotedetail.ExternalReferenceVersion,
                              PublicComments = quotedetail.PublicComments,
                              ItemsComments = quotedetail.ItemsComments,
                              QuoteKindID = quotedetail.QuoteKindID,
                              QuoteKindName = quotedetail.QuoteKindName,
                              NewPrimaryEquipmentID = quotedetail.NewPrimaryEquipmentID,
                              NewPrimaryEquipmentSituationID = quotedetail.NewPrimaryEquipmentSituationID,
                              PriceScaleTypeID = quotedetail.PriceScaleTypeID,
                              Priority = quotedetail.Priority,
                              ManualDiscount = quotedetail.ManualDiscount,
                              SumItems = quotedetail.SumItems,
                              QuoteVersionName = quotedetail.QuoteVersionName,
                              SumPlans = quotedetail.SumPlans,
                              SumPrice = quotedetail.SumPrice,
                              SumPackage = quotedetail.SumPackage,
                              CreatedUser = quotedetail.CreatedUser,
                              UpdatedUser = quotedetail.UpdatedUser,
                              CreatedAt = quotedetail.CreatedAt,
                              UpdatedAt = quotedetail.UpdatedAt,
                              CashPayOff = quotedetail.CashPayOff,
                              NewPrimaryEquipmentPrice = quotedetail.NewPrimaryEquipmentPrice,
                              SumItemsAdditions = quotedetail.SumItemsAdditions,
                              SumItemsDeductions = quotedetail.SumItemsDeductions,
                              IsApproved = quotedetail.IsApproved,
                              NewPrimaryEquipmentInvestmentPrice = quotedetail.NewPrimaryEquipmentInvestmentPrice,
                              IsSigned = quotedetail.IsSigned,
                              SumItemsAdditionsNotRecurring = quotedetail.SumItemsAdditionsNotRecurring,
                              SumItemsAdditionsRecurring = quotedetail.SumItemsAdditionsRecurring
                          }).ToList().OrderBy(q => q.QuoteID).ToList();
                // The procedure rows are materialized first and then sorted in memory by QuoteID;
                // unlike GetAllQuoteVersion, this read also fills QuoteKindName.
                return quoteversionDetail;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "QuoteVersionRepository/GetAllQuoteVersionByQuoteID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Quote Version By QuoteID");
                throw ex;
            }
        }
        /// <summary>
        /// Add New Final Quote Version
        /// </summary>
        /// <param name="quoteversionModel">Type QuoteVersionModel</param>
        public int AddNewFinalQuoteVersion(QuoteVersionModel quoteversionModel)
        {
            try
            {
                #region Version Test

                //Test For Get the version

                string oldversion = quoteversionModel.QuoteVersionName;
                // The incoming name is kept in oldversion for the remark and then replaced. The
                // new name follows the latest version's name by highest QuoteVersionID, or is
                // "1.0.0" when the quote has no versions yet. A copy made from 1.0.2 while 1.0.5
                // exists is therefore named 1.0.6, and the remark says it was created from 1.0.2.
                var Latestversion = dataContext.QuoteVersions.Where(c => c.QuoteID == quoteversionModel.QuoteID).OrderByDescending(c => c.QuoteVersionID).FirstOrDefault();

                if (Latestversion == null)
                {
                    quoteversionModel.QuoteVersionName = "1.0.0";
                }
                else
                {
                    quoteversionModel.QuoteVersionName = GetNewVersionModel(Latestversion.QuoteVersionName);
                }


                #endregion Version Test

                //Obtenemos el Quote Kind

                var quoteKindObj = dataContext.QuoteKinds.Where(qk => qk.QuoteKindID == quoteversionModel.QuoteKindID && qk.Recurrent == true).FirstOrDefault();

                // The entity gets fresh timestamps and cleared approval and signature; comments
                // are stored as given, without the HTML decoding that AddQuoteVersion applies.
                QuoteVersion quoteversion = new QuoteVersion();
                quoteversion.QuoteVersionID = quoteversionModel.QuoteVersionID;
                quoteversion.QuoteID = quoteversionModel.QuoteID;
                quoteversion.QuoteVersionDate = DateTime.Now;
                quoteversion.ExternalReferenceVersion = quoteversionModel.ExternalReferenceVersion;
                quoteversion.PublicComments = quoteversionModel.PublicComments;
                quoteversion.ItemsComments = quoteversionModel.ItemsComments;
                quoteversion.QuoteKindID = quoteversionModel.QuoteKindID;
                quoteversion.NewPrimaryEquipmentID = quoteversionModel.NewPrimaryEquipmentID;
                quoteversion.IsApproved = false;
                quoteversion.NewPrimaryEquipmentPrice = quoteversionModel.NewPrimaryEquipmentPrice;
                quoteversion.NewPrimaryEquipmentSituationID = quoteversionModel.NewPrimaryEquipmentSituationID;
                quoteversion.IsSigned = false;
                quoteversion.SignaturePath = null;
                quoteversion.NewPrimaryEquipmentInvestmentPrice = quoteversionModel.NewPrimaryEquipmentInvestmentPrice;
                if (quoteversionModel.PriceScaleTypeID != 0 || quoteversionModel.PriceScaleTypeID == null)
                {
                    quoteversion.PriceScaleTypeID = quoteversionModel.PriceScaleTypeID;
                }
                else
                {
                    quoteversion.PriceScaleTypeID = null;
                }
                quoteversion.Priority = quoteversionModel.Priority;
                quoteversion.ManualDiscount = quoteversionModel.ManualDiscount;
                quoteversion.SumItems = quoteversionModel.SumItems;
                quoteversion.SumPlans = quoteversionModel.SumPlans;
                quoteversion.SumPackage = quoteversionModel.SumPackage;
                quoteversion.SumPrice = quoteversionModel.SumPrice;
                quoteversion.CreatedUser = quoteversionModel.CreatedUser;
                quoteversion.UpdatedUser = quoteversionModel.UpdatedUser;

                // Same recurrent-kind rule as UpdateQuoteVersion: a non-recurrent or unknown kind
                // stores CashPayOff as 0.
                if (quoteKindObj != null)
                {
                    quoteversion.CashPayOff = quoteversionModel.CashPayOff;
                }
                else
                {
                    quoteversion.CashPayOff = 0;
                }
                quoteversion.SumItemsAdditions = quoteversionModel.SumItemsAdditions;
                quoteversion.SumItemsDeductions = quoteversionModel.SumItemsDeductions;
                quoteversion.QuoteVersionName = quoteversionModel.QuoteVersionName;
                quoteversion.SumItemsAdditionsNotRecurring = quoteversionModel.SumItemsAdditionsNotRecurring;
                quoteversion.SumItemsAdditionsRecurring = quoteversionModel.SumItemsAdditionsRecurring;
                // A null AssignedToPolicy is stored as false.
                if (quoteversionModel.AssignedToPolicy == null)
                {
                    quoteversion.AssignedToPolicy = false;
                }
                else
                {
                    quoteversion.AssignedToPolicy = quoteversionModel.AssignedToPolicy;

                }
                quoteversion.CreatedAt = DateTime.Now;
                // The version goes through the base AddNew before the interaction is built; the
                // SaveChanges further down writes the interaction.
                AddNew(quoteversion);

                #region Add Quote Interaction
                QuoteInteraction quoteInteraction = new QuoteInteraction();
                quoteInteraction.QuoteID = quoteversionModel.QuoteID;
                // A first version gets a "created" remark, and later ones also name the version
                // they were made from. Dutch text is used only when the session culture is exactly
                // "nl"; every other value gets English.
                if (Latestversion == null)
                {
                    if (SessionHelper.CurrentCulture == "nl")
                    {
                        quoteInteraction.Remarks = "Offerteversie " + quoteversionModel.QuoteVersionName + " is aangemaakt.";
                    }
                    else
                    {
                        quoteInteraction.Remarks = "Quote Version " + quoteversionModel.QuoteVersionName + " has been created.";
                    }

                }
                else
                {
                    if (SessionHelper.CurrentCulture == "nl")
                    {
                        quoteInteraction.Remarks = "Offerteversie " + quoteversionModel.QuoteVersionName + " is gemaakt van offerteversie " + oldversion;
                    }
                    else
                    {
                        quoteInteraction.Remarks = "Quote Version " + quoteversionModel.QuoteVersionName + " has been created from Quoteversion " + oldversion;
                    }

                }

                quoteInteraction.CreatedUser = SessionHelper.UserID;
                quoteInteraction.CreatedAt = DateTime.Now;
                dataContext.QuoteInteractions.Add(quoteInteraction);
                dataContext.SaveChanges();
                int QuoteIDParameter = Convert.ToInt32(quoteInteraction.QuoteID);
                // Evicting the quote's cached interaction list makes the new remark visible on the
                // next read.
                cacheProvider.Remove("GetAllQuoteInteraction_" + quoteInteraction.QuoteID);
                #endregion

                // Returns the new ID; a validation failure returns 0 and is logged under the
                // AddQuoteVersion action name.
                return quoteversion.QuoteVersionID;

            }
            catch (DbEntityValidationException e)
            {
                string strErrorMessage = string.Empty;

                foreach (var eve in e.EntityValidationErrors)
                {
                    strErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);

                    foreach (var ve in eve.ValidationErrors)
                    {
                        strErrorMessage = strErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "QuoteVersionRepository/AddQuoteVersion", e.StackTrace.ToString(), e.Message.ToString(), strErrorMessage);
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get New Version
        /// </summary>
        /// <returns></returns>
        public string GetNewVersionModel(string oldVersion)
        {
            string newVersion = string.Empty;
            // Treats the name as three dot-separated numbers in which the second and third roll
            // over after 9: "1.2.3" becomes "1.2.4", "1.2.9" becomes "1.3.0" and "1.9.9" becomes
            // "2.0.0". The first part has no limit, and a last part above 9, as in "1.2.12",
            // simply increments to "1.2.13".
            if (!string.IsNullOrEmpty(oldVersion))
            {
                // Only the first three parts are read. Fewer than three parts make the index
                // access throw, and a non-numeric part makes Convert.ToInt32 throw
                // FormatException.
                string[] oldVersionArray = oldVersion.Split('.');

                if (Convert.ToInt32(oldVersionArray[2]) != 9)
                {
                    int i = Convert.ToInt32(oldVersionArray[2]) + 1;
                    newVersion = Convert.ToString(oldVersionArray[0]) + "." + Convert.ToString(oldVersionArray[1]) + "." + Convert.ToString(i);
                }
                else
                {
                    int i = 0;
                    if (Convert.ToInt32(oldVersionArray[1]) != 9)
                    {
                        int j = Convert.ToInt32(oldVersionArray[1]) + 1;
                        newVersion = Convert.ToString(oldVersionArray[0]) + "." + Convert.ToString(j) + "." + Convert.ToString(i);
                    }
                    else
                    {
                        int j = 0;
                        int k = Convert.ToInt32(oldVersionArray[0]) + 1;
                        newVersion = Convert.ToString(k) + "." + Convert.ToString(j) + "." + Convert.ToString(i);
                    }
                }
                return newVersion;
            }
            // A null or empty name returns the fixed string "7.9.9".
            return "7.9.9";
        }

        /// <summary>
        /// Get Quote Pricing Information By Quote Version ID
        /// </summary>
        public QuotePriceInformationModel GetQuotePricingInformationByQuoteVersionID(int quoteversionID)
        {
            try
            {
                // Runs the getPriceingInformationByQuoteVersionID procedure and maps its first
                // row, or returns null when it yields none.
                var quotepriceinformation = dataContext.QuotePriceInformations.SqlQuery("dbo.getPriceingInformationByQuoteVersionID @p0", quoteversionID)
                          .Select(quoteprice => new QuotePriceInformationModel
                          {
                              QuoteVersionID = quoteprice.QuoteVersionID,
                              SumItems = quoteprice.SumItems,
                              SumItemsAdditions = quoteprice.SumItemsAdditions,
                              SumItemsDeductions = quoteprice.SumItemsDeductions,
                              QuoteKindID = quoteprice.QuoteKindID,
                              SumPackage = quoteprice.SumPackage,
                              SumPlans = quoteprice.SumPlans,
                              SumPrice = quoteprice.SumPrice,
                              QuoteKindName = quoteprice.QuoteKindName,
                              EquipmentPrice = quoteprice.EquipmentPrice,
                              NewPrimaryEquipmentID = quoteprice.NewPrimaryEquipmentID,
                              CashPayOff = quoteprice.CashPayOff,
                              ManualDiscount = quoteprice.ManualDiscount,
                              SumItemsAdditionsNotRecurring = quoteprice.SumItemsAdditionsNotRecurring,
                              SumItemsAdditionsRecurring = quoteprice.SumItemsAdditionsRecurring

                          }).AsEnumerable().FirstOrDefault();

                return quotepriceinformation;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "QuoteVersionRepository/GetQuotePricingInformationByQuoteVersionID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Quote Pricing Information By Quote Version ID");
                throw ex;
            }
        }

        /// <summary>
        /// Update Quote Version For FinalizeQuote
        /// </summary>
        /// <param name="id">Quote version id</param>
        /// <param name="qid">Quote id</param>
        public bool UpdateQuoteVersionForFinalizeQuote(int id, int qid)
        {
            try
            {
                // Loads every version of quote qid and, separately, the target version id; the
                // code does not check that the target belongs to qid.
                IList<QuoteVersion> quoteversion = dataContext.QuoteVersions.Where(quoteversionObj => quoteversionObj.QuoteID == qid).ToList();
                QuoteVersion quoteversionobj = dataContext.QuoteVersions.Where(qv => qv.QuoteVersionID == id).FirstOrDefault();
                // Each version of the quote is unapproved through its own
                // UpdateQuoteVersionIsApprovedFalse call, including the target, which is approved
                // again right after. If id matches no row, the versions stay unapproved and the
                // method returns false.
                foreach (QuoteVersion obj in quoteversion)
                {
                    UpdateQuoteVersionIsApprovedFalse(obj.QuoteVersionID);
                }
                if (quoteversionobj != null)
                {
                    quoteversionobj.UpdatedAt = DateTime.Now;
                    quoteversionobj.UpdatedUser = SessionHelper.UserID;
                    quoteversionobj.IsApproved = true;

                    Update(quoteversionobj);

                    #region Add Quote Interaction
                    string language = SessionHelper.CurrentCulture;
                    QuoteInteraction quoteInteraction = new QuoteInteraction();
                    quoteInteraction.QuoteID = quoteversionobj.QuoteID;
                    // The English text is used when the session culture is "en" in any letter
                    // case, and every other culture gets Dutch; a non-breaking space separates
                    // "version" from the name in the English text.
                    if (language.ToLower() == "en")
                    {
                        quoteInteraction.Remarks = "The Quote is finalized and the version" + "\u00A0" + quoteversionobj.QuoteVersionName + " has been approved";
                    }
                    else
                    {
                        quoteInteraction.Remarks = "De offerte is afgesloten en de versie "+ quoteversionobj.QuoteVersionName + " is geaccordeerd";
                    }
                    quoteInteraction.CreatedUser = SessionHelper.UserID;
                    quoteInteraction.CreatedAt = DateTime.Now;
                    dataContext.QuoteInteractions.Add(quoteInteraction);
                    dataContext.SaveChanges();
                    int QuoteIDParameter = Convert.ToInt32(quoteInteraction.QuoteID);
                    cacheProvider.Remove("GetAllQuoteInteraction_" + quoteInteraction.QuoteID);
                    #endregion

                    return true;
                }
                return false;
            }
            catch (DbEntityValidationException e)
            {
                string strErrorMessage = string.Empty;

                foreach (var eve in e.EntityValidationErrors)
                {
                    strErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);

                    foreach (var ve in eve.ValidationErrors)
                    {
                        strErrorMessage = strErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "QuoteVersionRepository/UpdateQuoteVersionForFinalizeQuote", e.StackTrace.ToString(), e.Message.ToString(), strErrorMessage);
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update Quote Version IsApprovedFalse
        /// </summary>
        /// <param name="id">Quote version id</param>
        public bool UpdateQuoteVersionIsApprovedFalse(int id)
        {
            try
            {
                // Clears the approval of one version and stamps the session user and time; returns
                // false for an unknown ID. The finalize and approve methods call it to unapprove
                // the other versions.
                QuoteVersion quoteversionobj = dataContext.QuoteVersions.FirstOrDefault(quoteversionObj => quoteversionObj.QuoteVersionID == id);
                if (quoteversionobj != null)
                {
                    quoteversionobj.UpdatedAt = DateTime.Now;
                    quoteversionobj.UpdatedUser = SessionHelper.UserID;
                    quoteversionobj.IsApproved = false;

                    Update(quoteversionobj);
                    return true;
                }
                return false;
            }
            catch (DbEntityValidationException e)
            {
                string strErrorMessage = string.Empty;

                foreach (var eve in e.EntityValidationErrors)
                {
                    strErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);

                    foreach (var ve in eve.ValidationErrors)
                    {
                        strErrorMessage = strErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "QuoteVersionRepository/UpdateQuoteVersionIsApprovedFalse", e.StackTrace.ToString(), e.Message.ToString(), strErrorMessage);
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update IsSigned In QuoteVersion
        /// </summary>
        public bool UpdateQuoteVersionSignature(QuoteVersionModel quoteversionModel)
        {
            try
            {
                // Stores a signature image for a version and marks it signed and approved,
                // unapproves the quote's other versions, may move the quote to its category's
                // signed status and records an interaction. A null SignaturePath instead clears
                // the signature.
                QuoteVersion quoteversion = dataContext.QuoteVersions.FirstOrDefault(quoteversionObj => quoteversionObj.QuoteVersionID == quoteversionModel.QuoteVersionID);

                if (quoteversion != null)
                {
                    if (quoteversionModel.SignaturePath != null)
                    {
                        quoteversion.QuoteVersionID = quoteversionModel.QuoteVersionID;
                        IQuoteSettingRepository _quoteSettingRepository = new QuoteSettingRepository();

                        QuoteSettingModel quoteSetting = new QuoteSettingModel();

                        quoteSetting = _quoteSettingRepository.GetAllQuoteConfigurationSetting().FirstOrDefault();
                        // The folder comes from the first quote configuration setting; a missing
                        // setting or folder makes the following string calls throw, and the
                        // exception propagates to the caller.
                        string imagePath = quoteSetting.SignatureUNCPath;

                        // Doubled backslashes are collapsed, and then a path without a drive colon
                        // gets one leading backslash back. A UNC folder whose leading pair was
                        // collapsed to one thus regains two, while a drive-letter folder is left
                        // as is. The folder must end in a separator because the file name is
                        // appended directly.
                        imagePath = imagePath.Replace(@"\\", @"\");

                        // The image is named after the version ID, so signing the same version
                        // again overwrites the earlier file.
                        string imageName = quoteversion.QuoteVersionID + ".png";

                        if (!imagePath.Contains(':'))
                        {
                            imagePath = @"\"+ imagePath;
                        }
                       

                        // SignaturePath is expected to be a data URL, and the part after the first
                        // comma is the base64 image: "data:image/png;base64,AAAA" yields "AAAA".
                        // Without a comma the index access throws. Afterwards the model's
                        // SignaturePath is replaced by the written file path.
                        string[] TestStr6 = quoteversionModel.SignaturePath.Split(',');

                        string test8 = TestStr6[1].ToString();
                        var imageBytes = Convert.FromBase64String(test8);
                        System.IO.File.WriteAllBytes(imagePath + imageName, imageBytes);

                        quoteversionModel.SignaturePath = imagePath + imageName;

                        #region For If sign then change Quote status to signed from another status

                        int quoteID =   quoteversionModel.QuoteID;
                                              
                        // The quote's status changes only when QuoteID is set, the quote has a
                        // non-zero category and that category's IsSignedStatus is set; given the
                        // null check just before, the inner condition reduces to a non-zero
                        // status.
                        if (quoteID != 0)
                        {
                            int? quoteCategoryId = (from q in dataContext.Quotes where q.QuoteID == quoteID select q.QuoteCategoryID).FirstOrDefault();
                            if (quoteCategoryId != 0 && quoteCategoryId != null)
                            {
                                int? status = (from qc in dataContext.QuoteCategories where qc.QuoteCategoryID == quoteCategoryId select qc.IsSignedStatus).FirstOrDefault();
                                if (status != null)
                                {
                                    if (status != 0 || status == null)
                                    {
                                        // change quote status as signed
                                        IQuoteRepository _quoteRepository = new QuoteRepository();
                                        _quoteRepository.UpdateQuoteStatusByQuoteId(quoteID, status);
                                    }
                                }
                            }
                        }


                        #endregion For if sign then change Quote status to signed from another status

                        // Versions are selected by the model's QuoteID, not the stored entity's,
                        // so the caller must pass the matching quote.
                        var list = (from c in dataContext.QuoteVersions where c.QuoteID == quoteversionModel.QuoteID select c).ToList();

                        foreach (var lst in list)
                        {
                            // The signed version gets the new path and IsSigned and IsApproved
                            // set, which makes it the quote's only approved version; every other
                            // version keeps its signature fields and only loses its approval.
                            if(lst.QuoteVersionID == quoteversion.QuoteVersionID)
                            {
                                lst.SignaturePath = quoteversionModel.SignaturePath;
                                lst.IsSigned = true;
                                lst.IsApproved = true;


                                lst.UpdatedAt = DateTime.Now;
                                lst.UpdatedUser = SessionHelper.UserID;

                                Update(lst);
                            }
                            else
                            {
                                lst.SignaturePath = lst.SignaturePath;
                                lst.IsSigned = lst.IsSigned;
                                lst.IsApproved = false;


                                lst.UpdatedAt = DateTime.Now;
                                lst.UpdatedUser = SessionHelper.UserID;

                                Update(lst);
                            }
                        }


                        #region Add Quote Interaction
                        QuoteInteraction quoteInteraction = new QuoteInteraction();
                        quoteInteraction.QuoteID = quoteversionModel.QuoteID;
                        // The remark text is looked up among all translation resources under this
                        // key, and the English sentence is the fallback when the key is missing or
                        // empty.
                        string ketExpMsg = "ExternalPage.ApprovedMsg";

                        TranslatorHelper transalstorSessionRecal = new TranslatorHelper();
                        List<ResourceEntry> entities = transalstorSessionRecal.GetAllResources().ToList();
                        var msg = entities.Where(i => i.Name == ketExpMsg).Select(i => i.Value).FirstOrDefault();
                        if (string.IsNullOrEmpty(msg))
                        {
                            msg = "Quote agreed and signed online by customer";
                        }
                        


                        quoteInteraction.Remarks = msg;
                        quoteInteraction.CreatedUser = SessionHelper.UserID;
                        quoteInteraction.CreatedAt = DateTime.Now;
                        dataContext.QuoteInteractions.Add(quoteInteraction);
                        // This SaveChanges writes the interaction; the version edits went through
                        // the base Update calls above.
                        dataContext.SaveChanges();
                        int QuoteIDParameter = Convert.ToInt32(quoteInteraction.QuoteID);
                        cacheProvider.Remove("GetAllQuoteInteraction_" + quoteInteraction.QuoteID);
                        #endregion

                        return true;
                    }

                    // Reached when SignaturePath is null: the version is marked unsigned and its
                    // stored path set to null, with no file, status or interaction change.
                    quoteversion.SignaturePath = quoteversionModel.SignaturePath;
                    quoteversion.IsSigned = false;
                    quoteversion.UpdatedAt = DateTime.Now;
                    quoteversion.UpdatedUser = SessionHelper.UserID;

                    Update(quoteversion);
                    return true;
                }
                return false;
            }
            catch (DbEntityValidationException e)
            {
                string strErrorMessage = string.Empty;

                foreach (var eve in e.EntityValidationErrors)
                {
                    strErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);

                    foreach (var ve in eve.ValidationErrors)
                    {
                        strErrorMessage = strErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "QuoteVersionRepository/UpdateQuoteVersionSignature", e.StackTrace.ToString(), e.Message.ToString(), strErrorMessage);
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update IsSigned In QuoteVersion From External Page
        /// </summary>
        public bool UpdateQuoteVersionSignatureFromExternalPage(QuoteVersionModel quoteversionModel)
        {
            try
            {
                QuoteVersion quoteversion = dataContext.QuoteVersions.FirstOrDefault(quoteversionObj => quoteversionObj.QuoteVersionID == quoteversionModel.QuoteVersionID);

                // Edits here are attributed to a configured system user whose ID is the KeyValue
                // of the constraint looked up with "UserID" and "ExternalSystemUser". The lookup
                // runs before the version check, and a missing entry makes the later KeyValue
                // access throw.
                ISystemConstraintRepository _systemConstraintRepository = new SystemConstraintRepository();

                string keyname = "UserID";
                string keyvalue = "ExternalSystemUser";
                SystemConstraintModel EXternalSystemUser = _systemConstraintRepository.GetSystemConstraintByKeyFieldAndName(keyname, keyvalue);

                if (quoteversion != null)
                {
                    if (quoteversionModel.SignaturePath != null)
                    {
                       
                        quoteversion.QuoteVersionID = quoteversionModel.QuoteVersionID;
                        IQuoteSettingRepository _quoteSettingRepository = new QuoteSettingRepository();

                        QuoteSettingModel quoteSetting = new QuoteSettingModel();

                        quoteSetting = _quoteSettingRepository.GetAllQuoteConfigurationSetting().FirstOrDefault();
                        string imagePath = quoteSetting.SignatureUNCPath;

                        // Path handling, data URL split and file naming are the same as in
                        // UpdateQuoteVersionSignature.
                        imagePath = imagePath.Replace(@"\\", @"\");

                        string imageName = quoteversion.QuoteVersionID + ".png";

                        if (!imagePath.Contains(':'))
                        {
                            imagePath = @"\" + imagePath;
                        }


                        string[] TestStr6 = quoteversionModel.SignaturePath.Split(',');

                        string test8 = TestStr6[1].ToString();
                        var imageBytes = Convert.FromBase64String(test8);
                        System.IO.File.WriteAllBytes(imagePath + imageName, imageBytes);

                        quoteversionModel.SignaturePath = imagePath + imageName;

                        quoteversionModel.SignaturePath = imagePath + imageName;


                        #region For If sign then change Quote status to signed from another status

                        int quoteID = quoteversionModel.QuoteID;

                        if (quoteID != 0)
                        {
                            int? quoteCategoryId = (from q in dataContext.Quotes where q.QuoteID == quoteID select q.QuoteCategoryID).FirstOrDefault();
                            if (quoteCategoryId != 0 && quoteCategoryId != null)
                            {
                                int? status = (from qc in dataContext.QuoteCategories where qc.QuoteCategoryID == quoteCategoryId select qc.IsSignedStatus).FirstOrDefault();
                                if (status != null)
                                {
                                    if (status != 0 || status == null)
                                    {
                                        // change quote status as signed
                                        IQuoteRepository _quoteRepository = new QuoteRepository();
                                        _quoteRepository.UpdateQuoteStatusByQuoteId(quoteID, status);
                                    }
                                }
                            }
                        }


                        #endregion For if sign then change Quote status to signed from another status

                        var list = (from c in dataContext.QuoteVersions where c.QuoteID == quoteversionModel.QuoteID select c).ToList();

                        foreach (var lst in list)
                        {
                            if (lst.QuoteVersionID == quoteversion.QuoteVersionID)
                            {
                                lst.SignaturePath = quoteversionModel.SignaturePath;
                                lst.IsSigned = true;
                                lst.IsApproved = true;


                                lst.UpdatedAt = DateTime.Now;
                                // The acting user is the configured external system user, not the
                                // session user.
                                lst.UpdatedUser = Convert.ToInt32(EXternalSystemUser.KeyValue);

                                Update(lst);
                            }
                            else
                            {
                                lst.SignaturePath = lst.SignaturePath;
                                lst.IsSigned = lst.IsSigned;
                                lst.IsApproved = false;


                                lst.UpdatedAt = DateTime.Now;
                                lst.UpdatedUser = Convert.ToInt32(EXternalSystemUser.KeyValue);

                                Update(lst);
                            }
                        }


                        #region For Expire Security Token

                        string quoteversionID = Convert.ToString(quoteversionModel.QuoteVersionID);
                        // The security token whose KeyValue is this version ID as text is
                        // deactivated once the signature is stored, and the change is written by
                        // the SaveChanges that also saves the interaction. If no token exists,
                        // tokendetail is null and the assignment throws, which is logged and
                        // rethrown.
                        var tokendetail = (from c in dataContext.SecurityTokens where c.KeyValue == quoteversionID select c).FirstOrDefault();
                        tokendetail.IsActive = false;

                        #endregion For Expire Security Token

                        #region Add Quote Interaction
                        QuoteInteraction quoteInteraction = new QuoteInteraction();
                        quoteInteraction.QuoteID = quoteversionModel.QuoteID;

                        TranslatorHelper transalstorSessionRecal = new TranslatorHelper();
                        List<ResourceEntry> entities = transalstorSessionRecal.GetAllResources().ToList();
                        // The language comes from the CurrentLanguage app setting rather than the
                        // session: "en" gives the English remark and any other value the Dutch
                        // one.
                        string language = Convert.ToString(WebConfigurationManager.AppSettings["CurrentLanguage"]);

                        if (language == "en")
                        {
                            quoteInteraction.Remarks = "Quote agreed and signed online by customer";
                        }
                        else
                        {
                            quoteInteraction.Remarks = "Offerte door klant geaccordeerd.";
                        }

                        quoteInteraction.CreatedUser = Convert.ToInt32(EXternalSystemUser.KeyValue);
                        quoteInteraction.CreatedAt = DateTime.Now;
                        dataContext.QuoteInteractions.Add(quoteInteraction);
                        dataContext.SaveChanges();
                        int QuoteIDParameter = Convert.ToInt32(quoteInteraction.QuoteID);
                        cacheProvider.Remove("GetAllQuoteInteraction_" + quoteInteraction.QuoteID);
                        #endregion

                        return true;
                    }
                    else
                    {


                        // Without a signature the version is marked unsigned and its token is set
                        // active again, with an explicit SaveChanges for the token.
                        quoteversion.SignaturePath = quoteversionModel.SignaturePath;
                        quoteversion.IsSigned = false;


                        quoteversion.UpdatedAt = DateTime.Now;
                        quoteversion.UpdatedUser = Convert.ToInt32(EXternalSystemUser.KeyValue);

                        Update(quoteversion);

                        #region For Expire Security Token

                        string quoteversionID = Convert.ToString(quoteversionModel.QuoteVersionID);
                        var tokendetail = (from c in dataContext.SecurityTokens where c.KeyValue == quoteversionID select c).FirstOrDefault();
                        // As in the signing branch, a missing token makes this assignment throw
                        // and the exception is logged and rethrown.
                        tokendetail.IsActive = true;
                        dataContext.SaveChanges();

                        #endregion For Expire Security Token
                        return true;
                    }
                    
                }
                return false;
            }
            catch (DbEntityValidationException e)
            {
                string strErrorMessage = string.Empty;

                foreach (var eve in e.EntityValidationErrors)
                {
                    strErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);

                    foreach (var ve in eve.ValidationErrors)
                    {
                        strErrorMessage = strErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "QuoteVersionRepository/UpdateQuoteVersionSignature", e.StackTrace.ToString(), e.Message.ToString(), strErrorMessage);
                return false;
            }
            catch (Exception ex)
            {
                // Unlike the other update methods, this one logs general exceptions as well before
                // rethrowing them.
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "QuoteVersionRepository/UpdateQuoteVersionSignature", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Quote Version Signature");
                throw ex;
            }
        }

        public bool UpdateQuoteVersionForReOpenStatus(int id, int quoteversionid)
        {
            try
            {
                // Targets the first version of quote id that is currently approved, and returns
                // false when the quote has no approved version.
                QuoteVersion quoteversionobj = dataContext.QuoteVersions.FirstOrDefault(quoteversionObj => (quoteversionObj.IsApproved == true) && quoteversionObj.QuoteID == id);
                Quote quoteData = dataContext.Quotes.FirstOrDefault(quoteObj => (quoteObj.QuoteID == id));
                if (quoteversionobj != null)
                {
                    quoteversionobj.QuoteVersionID = quoteversionid;
                    quoteversionobj.UpdatedAt = DateTime.Now;
                    quoteversionobj.UpdatedUser = SessionHelper.UserID;
                    quoteversionobj.IsApproved = true;

                    Update(quoteversionobj);

                    #region Add Quote Interaction
                    string language = SessionHelper.CurrentCulture;
                    QuoteInteraction quoteInteraction = new QuoteInteraction();
                    quoteInteraction.QuoteID = quoteversionobj.QuoteID;
                    // The remark includes the name of the quote's current status, read from Status
                    // by the quote's StatusID; English only for an "en" session culture, Dutch
                    // otherwise.
                    string quoteStatusname = (from q in dataContext.Status where q.Id == quoteData.StatusID select q.Name).FirstOrDefault(); 
                    if (language.ToLower() == "en")
                    {
                        quoteInteraction.Remarks = "Quote was reopened (status="+ "\u00A0" + "" + quoteStatusname + ")"; 
                    }
                    else
                    {
                        quoteInteraction.Remarks = "De offerte is heropend (status="+ "\u00A0" + "" + quoteStatusname + ")";
                    }
                    quoteInteraction.CreatedUser = SessionHelper.UserID;
                    quoteInteraction.CreatedAt = DateTime.Now;
                    dataContext.QuoteInteractions.Add(quoteInteraction);
                    dataContext.SaveChanges();
                    int QuoteIDParameter = Convert.ToInt32(quoteInteraction.QuoteID);
                    cacheProvider.Remove("GetAllQuoteInteraction_" + quoteInteraction.QuoteID);
                    #endregion

                    return true;
                }
                return false;
            }
            catch (DbEntityValidationException e)
            {
                string strErrorMessage = string.Empty;

                foreach (var eve in e.EntityValidationErrors)
                {
                    strErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);

                    foreach (var ve in eve.ValidationErrors)
                    {
                        strErrorMessage = strErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "QuoteVersionRepository/UpdateQuoteVersionForReOpenStatus", e.StackTrace.ToString(), e.Message.ToString(), strErrorMessage);
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update Quote Version For FinalizeQuote
        /// </summary>
        /// <param name="id">Quote version id</param>
        /// <param name="qid">Quote id</param>
        public bool UpdateQuoteVersionForIsApproved(int id, int qid)
        {
            try
            {
                // Only the first currently approved version of qid is unapproved, whereas
                // UpdateQuoteVersionForFinalizeQuote resets every version of the quote.
                QuoteVersion qversionobj = dataContext.QuoteVersions.FirstOrDefault(quoteversionObj => quoteversionObj.IsApproved == true && quoteversionObj.QuoteID == qid);
                if (qversionobj != null)
                {
                    UpdateQuoteVersionIsApprovedFalse(qversionobj.QuoteVersionID);
                }
                // The target is then approved, and a finalized remark is added in the same two
                // languages as the finalize method.
                QuoteVersion quoteversionobj = dataContext.QuoteVersions.FirstOrDefault(quoteversionObj => quoteversionObj.QuoteVersionID == id);
                if (quoteversionobj != null)
                {
                    quoteversionobj.UpdatedAt = DateTime.Now;
                    quoteversionobj.UpdatedUser = SessionHelper.UserID;
                    quoteversionobj.IsApproved = true;

                    Update(quoteversionobj);

                    #region Add Quote Interaction
                    string language = SessionHelper.CurrentCulture;
                    QuoteInteraction quoteInteraction = new QuoteInteraction();
                    quoteInteraction.QuoteID = quoteversionobj.QuoteID;
                    if (language.ToLower() == "en")
                    {
                        quoteInteraction.Remarks = "The Quote is finalized and the version" + "\u00A0" + quoteversionobj.QuoteVersionName + " has been approved";
                    }
                    else
                    {
                        quoteInteraction.Remarks = "De offerte is afgesloten en de versie " + quoteversionobj.QuoteVersionName + " is geaccordeerd";
                    }
                    quoteInteraction.CreatedUser = SessionHelper.UserID;
                    quoteInteraction.CreatedAt = DateTime.Now;
                    dataContext.QuoteInteractions.Add(quoteInteraction);
                    dataContext.SaveChanges();
                    int QuoteIDParameter = Convert.ToInt32(quoteInteraction.QuoteID);
                    cacheProvider.Remove("GetAllQuoteInteraction_" + quoteInteraction.QuoteID);

                    #endregion


                    return true;

                }
                return false;
            }
            catch (DbEntityValidationException e)
            {
                string strErrorMessage = string.Empty;

                foreach (var eve in e.EntityValidationErrors)
                {
                    strErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);

                    foreach (var ve in eve.ValidationErrors)
                    {
                        strErrorMessage = strErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "QuoteVersionRepository/UpdateQuoteVersionForIsApproved", e.StackTrace.ToString(), e.Message.ToString(), strErrorMessage);
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update Quote Version For Assign to Policy in Quote Version
        /// </summary>
        /// <param name="quoteVersionid">Quote version id</param>
        /// <param name="assigntopolicy">Assigned to policy flag</param>
        public bool UpdateQuoteVersionForAssigntoPolicy(int quoteVersionid, bool assigntopolicy)
        {
            try
            {
                // Changes only AssignedToPolicy, leaving UpdatedAt and UpdatedUser untouched;
                // returns false for an unknown ID.
                QuoteVersion quoteversionobj = dataContext.QuoteVersions.FirstOrDefault(q => q.QuoteVersionID == quoteVersionid);
                if (quoteversionobj != null)
                {
                    quoteversionobj.AssignedToPolicy = assigntopolicy;
                    Update(quoteversionobj);
                    return true;
                }
                return false;

            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "QuoteVersionRepository/UpdateQuoteVersionForAssigntoPolicy", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Quote Version For Assign to Policy");
                throw ex;
            }
        }
    }
}
