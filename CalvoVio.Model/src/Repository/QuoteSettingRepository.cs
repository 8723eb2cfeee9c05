/*
 * Reads, creates and updates the quote setting rows, copying each field between the QuoteSetting
 * entity and QuoteSettingModel one by one. A read first looks for a cache entry under one fixed
 * key and falls back to a projection query on the context. An update removes that entry after
 * saving, so a later read goes back to the database. Add and update both create the signature and
 * attachment folders on disk before the row is saved. Every method writes its failures to the
 * error log under its own name; add and read rethrow, while update reports failure by returning
 * false.
 */
using CalvoVio.DAL;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL.Entity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalvoVio.ErrorHanddling;
using System.Configuration;
using System.Transactions;
using System.Linq.Expressions;
using System.Data.Entity.Validation;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// The entity and context type arguments fix what the inherited dataContext, AddNew and Update
    /// work on; this class adds only the field mapping, folder creation and cache handling around
    /// them.
    /// </summary>
    public class QuoteSettingRepository : BaseRepository<QuoteSetting, CalvoVioDBContext>, IQuoteSettingRepository
    {
        /// <summary>
        /// Holds the cached list for GetAllQuoteConfigurationSetting. The key checked in that
        /// method and the key removed in UpdateQuoteConfigurationSetting are separate string
        /// literals and must stay identical.
        /// </summary>
        CacheProvider cacheProvider = new CacheProvider();
        /// <summary>
        /// Get all Quote Configuration Setting
        /// </summary>
        /// <returns></returns>
        public IList<QuoteSettingModel> GetAllQuoteConfigurationSetting()
        {
            List<QuoteSettingModel> lstQuoteSettingModel = new List<QuoteSettingModel>();
            //Cacheprovider
            string cacheKey = "";
            try
            {
                cacheKey = "GetAllQuoteConfigurationSetting";
                bool checkCache = CommanMethods.IsDisableCache();
                var DisableCacheFromConfig = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                // A cache hit returns the stored object directly. The cast expects a
                // List<QuoteSettingModel>, so any other type stored under this key throws
                // InvalidCastException, which the catch below logs and rethrows.
                if (cacheProvider.IsSet(cacheKey))
                {
                    lstQuoteSettingModel = (List<QuoteSettingModel>)cacheProvider.Get(cacheKey);
                }
                else
                {
                    // On a miss every row is read with no filter, and an empty table yields an
                    // empty list, not null. The Select becomes a projection in the query, so only
                    // these columns are fetched and no tracked entities are created.
                    lstQuoteSettingModel = dataContext.QuoteSettings
                                                    .Select(quoteSetting => new QuoteSettingModel
                                                    {
                                                        QuoteSettingID = quoteSetting.QuoteSettingID,
                                                        UNCExportReportPath = quoteSetting.UNCExportReportPath,
                                                        UNCExportReportVersionPath = quoteSetting.UNCExportReportVersionPath,
                                                        PriceCalculationQuery = quoteSetting.PriceCalculationQuery,
                                                        CreatedAt = quoteSetting.CreatedAt,
                                                        UpdatedAt = quoteSetting.UpdatedAt,
                                                        CreatedUser = quoteSetting.CreatedUser,
                                                        UpdatedUser = quoteSetting.UpdatedUser,
                                                        QualityQuoteMax = quoteSetting.QualityQuoteMax,
                                                        QualityQuoteMin = quoteSetting.QualityQuoteMin,
                                                        AppointmentReport = quoteSetting.AppointmentReport,
                                                        AppointmentQueryData = quoteSetting.AppointmentQueryData,
                                                        SignatureUNCPath = quoteSetting.SignatureUNCPath,
                                                        UNCQuoteAttachmentPath = quoteSetting.UNCQuoteAttachmentPath,
                                                        EnableDigitalSignature = quoteSetting.EnableDigitalSignature,
                                                        EnableTabConfiguration = quoteSetting.EnableTabConfiguration,
                                                        AdditionItemQuery = quoteSetting.AdditionItemQuery,
                                                        DeductionItemQuery = quoteSetting.DeductionItemQuery,
                                                        IsExternalRelation = quoteSetting.IsExternalRelation,
                                                        EnableExternalRelation = quoteSetting.EnableExternalRelation,
                                                        IsShowTotalPrice = quoteSetting.IsShowTotalPrice,
                                                        PriceMappingQuery = quoteSetting.PriceMappingQuery,
                                                        IsShowTotalPriceInTop = quoteSetting.IsShowTotalPriceInTop,
                                                        IsShowPolicy = quoteSetting.IsShowPolicy,
                                                        SecurityTokenIsActive = quoteSetting.SecurityTokenIsActive,
                                                        SecurityTokenValidTill = quoteSetting.SecurityTokenValidTill,
                                                        EnableExternalQuoteQuality = quoteSetting.EnableExternalQuoteQuality,
                                                        EnableQuoteQuality = quoteSetting.EnableQuoteQuality,
                                                        UseNewSavingMechanism = quoteSetting.UseNewSavingMechanism
                                                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling LogHandling = new ErrorLogHandling();
                // Logs the stack trace and message under a fixed source name before the exception
                // leaves the method.
                LogHandling.SaveError("", "System", "QuoteSettingRepository/GetAllQuoteConfigurationSetting", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Quote Configuration Setting");

                // Reads log and then rethrow, as the add method does, so the caller
                // still sees the failure.
                throw ex;
            }
            // Reached only when no exception occurred, with either the cached list or the freshly
            // queried one.
            return lstQuoteSettingModel;

        }

        /// <summary>
        /// Added Quote Configuration Setting
        /// </summary>
        /// <returns></returns>
        public int AddNewQuoteConfigurationSetting(QuoteSettingModel quoteSettingModel)
        {
            // Built fresh from the model; UpdatedAt and UpdatedUser are left unset on insert.
            QuoteSetting quoteSetting = new QuoteSetting();
            try
            {
                quoteSetting.QuoteSettingID = quoteSettingModel.QuoteSettingID;
                quoteSetting.UNCExportReportPath = quoteSettingModel.UNCExportReportPath;
                quoteSetting.UNCExportReportVersionPath = quoteSettingModel.UNCExportReportVersionPath;
                quoteSetting.PriceCalculationQuery = quoteSettingModel.PriceCalculationQuery;
                // Creation time comes from the server's local clock, so any CreatedAt sent by the
                // caller is ignored.
                quoteSetting.CreatedAt = DateTime.Now;
                quoteSetting.CreatedUser = quoteSettingModel.CreatedUser;
                quoteSetting.QualityQuoteMax = quoteSettingModel.QualityQuoteMax;
                quoteSetting.QualityQuoteMin = quoteSettingModel.QualityQuoteMin;
                quoteSetting.AppointmentReport = quoteSettingModel.AppointmentReport;
                quoteSetting.AppointmentQueryData = quoteSettingModel.AppointmentQueryData;
                // A folder is created only for a non-blank path that does not exist yet, and
                // Directory.CreateDirectory also creates any missing parent folders. A blank path
                // skips this step but is still stored on the next line. An IO or permission error
                // here goes to the general catch, is logged and rethrown, and the row is not
                // saved.
                if (!string.IsNullOrWhiteSpace(quoteSettingModel.SignatureUNCPath)
                        && !(Directory.Exists(quoteSettingModel.SignatureUNCPath)))
                {
                    Directory.CreateDirectory(quoteSettingModel.SignatureUNCPath);
                }
                quoteSetting.SignatureUNCPath = quoteSettingModel.SignatureUNCPath;
                // Same rule for the attachment folder. It runs after the signature folder, so if
                // this one fails, the signature folder already exists on disk while the row is
                // never saved.
                if (!string.IsNullOrWhiteSpace(quoteSettingModel.UNCQuoteAttachmentPath)
                        && !(Directory.Exists(quoteSettingModel.UNCQuoteAttachmentPath)))
                {
                    Directory.CreateDirectory(quoteSettingModel.UNCQuoteAttachmentPath);
                }
                quoteSetting.UNCQuoteAttachmentPath = quoteSettingModel.UNCQuoteAttachmentPath;
                quoteSetting.EnableDigitalSignature = quoteSettingModel.EnableDigitalSignature;
                quoteSetting.EnableTabConfiguration = quoteSettingModel.EnableTabConfiguration;
                quoteSetting.AdditionItemQuery = quoteSettingModel.AdditionItemQuery;
                quoteSetting.DeductionItemQuery = quoteSettingModel.DeductionItemQuery;
                quoteSetting.IsExternalRelation = quoteSettingModel.IsExternalRelation;
                quoteSetting.EnableExternalRelation = quoteSettingModel.EnableExternalRelation;
                quoteSetting.IsShowTotalPrice = quoteSettingModel.IsShowTotalPrice;
                quoteSetting.PriceMappingQuery = quoteSettingModel.PriceMappingQuery;
                quoteSetting.IsShowTotalPriceInTop = quoteSettingModel.IsShowTotalPriceInTop;
                quoteSetting.IsShowPolicy = quoteSettingModel.IsShowPolicy;
                quoteSetting.SecurityTokenIsActive = quoteSettingModel.SecurityTokenIsActive;
                quoteSetting.SecurityTokenValidTill = quoteSettingModel.SecurityTokenValidTill;
                quoteSetting.EnableExternalQuoteQuality = quoteSettingModel.EnableExternalQuoteQuality;
                quoteSetting.EnableQuoteQuality = quoteSettingModel.EnableQuoteQuality;
                quoteSetting.UseNewSavingMechanism = quoteSettingModel.UseNewSavingMechanism;
                // Saving happens only after both folders exist, so a failure in AddNew leaves any
                // newly created folders in place.
                AddNew(quoteSetting);

            }
            catch (DbEntityValidationException ex)
            {
                // Validation failures are logged here and rethrown, so the caller sees the
                // failure.
                string errorMessages = string.Empty;
                // Each failing entity restarts the text with its own header, so when several
                // entities fail the logged text holds only the last one's errors. For one entity
                // failing on two properties, the text is the header followed by two lines, one per
                // property.
                foreach (var eve in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling LogHandling = new ErrorLogHandling();
                LogHandling.SaveError("", "System", "QuoteSettingRepository/AddNewQuoteConfigurationSetting", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                // A bare throw keeps the original stack trace, so the caller receives the
                // DbEntityValidationException itself.
                throw;

            }

            catch (Exception ex)
            {
                // Any other exception is logged with a fixed description and rethrown, the same
                // as validation errors.
                ErrorLogHandling LogHandling = new ErrorLogHandling();
                LogHandling.SaveError("", "System", "QuoteSettingRepository/AddNewQuoteConfigurationSetting", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at AddNewQuoteConfigurationSetting");
                throw;

            }

            // Returned on every successful insert; the new row's ID is not passed back. Failures
            // never reach this line because both catches rethrow.
            return 0;

        }


        /// <summary>
        /// Update Quote Configuration Setting
        /// </summary>
        /// <returns></returns>
        public bool UpdateQuoteConfigurationSetting(QuoteSettingModel quoteSettingModel)
        {
            QuoteSetting quoteSetting;
            try
            {
                // Loads the tracked row by ID. When no row matches, FirstOrDefault gives null, the
                // next assignment throws NullReferenceException, and the general catch logs it and
                // returns false.
                quoteSetting = dataContext.QuoteSettings.FirstOrDefault(qs => qs.QuoteSettingID == quoteSettingModel.QuoteSettingID);
                quoteSetting.QuoteSettingID = quoteSettingModel.QuoteSettingID;
                quoteSetting.UNCExportReportPath = quoteSettingModel.UNCExportReportPath;
                quoteSetting.UNCExportReportVersionPath = quoteSettingModel.UNCExportReportVersionPath;
                // CreatedAt and CreatedUser are overwritten with the model's values, so the caller
                // must send the original creation data or it is lost. Only UpdatedAt is stamped
                // from the server clock.
                quoteSetting.CreatedAt = quoteSettingModel.CreatedAt;
                quoteSetting.CreatedUser = quoteSettingModel.CreatedUser;
                quoteSetting.PriceCalculationQuery = quoteSettingModel.PriceCalculationQuery;
                quoteSetting.UpdatedAt = DateTime.Now;
                quoteSetting.UpdatedUser = quoteSettingModel.UpdatedUser;
                quoteSetting.QualityQuoteMax = quoteSettingModel.QualityQuoteMax;
                quoteSetting.QualityQuoteMin = quoteSettingModel.QualityQuoteMin;
                quoteSetting.AppointmentReport = quoteSettingModel.AppointmentReport;
                quoteSetting.AppointmentQueryData = quoteSettingModel.AppointmentQueryData;
                // Same folder rule as in AddNewQuoteConfigurationSetting: a non-blank, missing
                // path is created before saving and stays on disk even if the save fails.
                if (!string.IsNullOrWhiteSpace(quoteSettingModel.SignatureUNCPath) 
                        && !(Directory.Exists(quoteSettingModel.SignatureUNCPath)))
                {
                    Directory.CreateDirectory(quoteSettingModel.SignatureUNCPath);
                }
                quoteSetting.SignatureUNCPath = quoteSettingModel.SignatureUNCPath;
                if (!string.IsNullOrWhiteSpace(quoteSettingModel.UNCQuoteAttachmentPath) 
                        && !(Directory.Exists(quoteSettingModel.UNCQuoteAttachmentPath)))
                {
                    Directory.CreateDirectory(quoteSettingModel.UNCQuoteAttachmentPath);
                }
                quoteSetting.UNCQuoteAttachmentPath = quoteSettingModel.UNCQuoteAttachmentPath;
                quoteSetting.EnableDigitalSignature = quoteSettingModel.EnableDigitalSignature;
                quoteSetting.EnableTabConfiguration = quoteSettingModel.EnableTabConfiguration;
                quoteSetting.AdditionItemQuery = quoteSettingModel.AdditionItemQuery;
                quoteSetting.DeductionItemQuery = quoteSettingModel.DeductionItemQuery;
                quoteSetting.IsExternalRelation = quoteSettingModel.IsExternalRelation;
                quoteSetting.EnableExternalRelation = quoteSettingModel.EnableExternalRelation;
                quoteSetting.IsShowTotalPriceInTop = quoteSettingModel.IsShowTotalPriceInTop;
                quoteSetting.IsShowTotalPrice = quoteSettingModel.IsShowTotalPrice;
                quoteSetting.IsShowPolicy = quoteSettingModel.IsShowPolicy;
                quoteSetting.PriceMappingQuery = quoteSettingModel.PriceMappingQuery;
                quoteSetting.SecurityTokenIsActive = quoteSettingModel.SecurityTokenIsActive;
                quoteSetting.SecurityTokenValidTill = quoteSettingModel.SecurityTokenValidTill;
                quoteSetting.EnableExternalQuoteQuality = quoteSettingModel.EnableExternalQuoteQuality;
                quoteSetting.EnableQuoteQuality = quoteSettingModel.EnableQuoteQuality;
                quoteSetting.UseNewSavingMechanism = quoteSettingModel.UseNewSavingMechanism;
                // Update comes from the base repository and works on the row loaded above.
                Update(quoteSetting);

                // The cache entry is removed only after Update returns without throwing, so the
                // next read queries the database again. The key must equal the one checked in
                // GetAllQuoteConfigurationSetting.
                cacheProvider.Remove("GetAllQuoteConfigurationSetting");
            }
            catch (DbEntityValidationException ex)
            {
                // Built the same way as in the add method, so the last failing entity's text is
                // what gets logged. Here the error is turned into a false return instead of being
                // rethrown.
                string errorMessages = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling LogHandling = new ErrorLogHandling();
                LogHandling.SaveError("", "System", "QuoteSettingRepository/UpdateQuoteConfigurationSetting", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                return false;

            }
            catch (Exception ex)
            {
                // Non-validation errors are logged and swallowed, and the method reports failure
                // by returning false.
                ErrorLogHandling LogHandling = new ErrorLogHandling();
                LogHandling.SaveError("", "System", "QuoteSettingRepository/UpdateQuoteConfigurationSetting", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateQuoteConfigurationSetting");
                return false;

            }
            // True means the row was found and saved and the cache entry was removed.
            return true;

        }
    }
}
