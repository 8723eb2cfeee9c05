/*
 * Reads and writes the settings that link a quote category and quote kind pair to a
 * comma-separated string of questionnaire IDs, using the data context and the Delete and AddNew
 * methods inherited from BaseRepository. One method builds the full category-by-kind grid, and one
 * replaces every stored setting with a new set. The other readers look up the setting for one
 * pair, then filter or extend its ID string against active questionnaires and the permission
 * tables. ID strings such as "3,7," are handled the same way each time: a trailing comma is
 * trimmed, the string is split on commas and each piece is parsed with Convert.ToInt32. Every
 * method logs a failure through ErrorLogHandling.SaveError with its own location string and then
 * rethrows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.DTO;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Helper;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Repository.Interface;

namespace CalvoVio.Model.Repository
{
    public class QuoteQuestionnairesSettingRepository : BaseRepository<QuoteQuestionnaireSetting, CalvoVioDBContext>, IQuoteQuestionnairesSettingRepository
    {


        /// <summary>
        /// Get Quote Questionnaire Metrix
        /// </summary>
        /// <returns>IList<QuoteQuestionnaireSettingModel></returns>
        public IList<QuoteQuestionnaireSettingModel> GetQuoteQuestionnaireMetrix()
        {
            List<QuoteQuestionnaireSettingModel> quoteQuestionnaireSettingList;
            try
            {
                // This is a cross join. Every non-deleted category is paired with every kind, and
                // pairs whose kind is deleted are then dropped, so 2 live categories and 3 live
                // kinds give 6 rows. Rows are ordered by CategoryName only, so the database
                // decides the order of kinds within one category.
                quoteQuestionnaireSettingList = dataContext.QuoteCategories
                    .Where(qc => qc.IsDeleted == false)
                    .SelectMany(qc => dataContext.QuoteKinds, (qc, qk) => new
                    {
                        qc,
                        qk
                    }).Where(f => f.qk.IsDeleted == false).Select(q => new QuoteQuestionnaireSettingModel
                    {
                        QuoteCategoryID =
                       q.qc.QuoteCategoryID,
                        CategoryName =
                        q.qc.CategoryName,
                        QuoteKindID =
                        q.qk.QuoteKindID,
                        QuoteKindName =
                        q.qk.QuoteKindName
                    }).OrderBy(q => q.CategoryName)
                    .ToList();
                return quoteQuestionnaireSettingList;
            }
            catch (Exception ex)
            {
                // The failure is logged under this method's location string and then rethrown, so
                // callers still receive the exception.
                var errorLogHanadle = new ErrorLogHandling();
                errorLogHanadle.SaveError(string.Empty, "System", "QuoteQuestionnairesSettingRepository/GetQuoteQuestionnaireMetrix", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Quote Questionnaire Metrix.");
                throw ex;
            }
        }

        /// <summary>
        /// AddQuoteQuestionnaireSettingMultiple
        /// </summary>
        /// <param name="quotequestionnairesettingModel">quotequestionnairesettingModel</param>
        /// <returns>bool</returns>
        public bool AddQuoteQuestionnaireSettingMultiple(IList<QuoteQuestionnaireSettingModel> quotequestionnairesettingModel)
        {
            // Flag is only ever set to true. Every failure leaves through a rethrow, so a caller
            // never sees false.
            bool Flag;
            try
            {
                // Every stored setting is loaded, not only the rows for the pairs being saved, so
                // this method replaces the whole set of settings with the incoming list.
                var quoteSettings = dataContext.QuoteQuestionnaireSettings.Select(q => q).ToList();
                if (quoteSettings.Count > 0)
                {
                    foreach (var setting in quoteSettings)
                    {
                        // All old rows are passed to Delete before the first AddNew. An empty
                        // input list therefore still removes every existing setting.
                        Delete(setting);
                    }
                }

                foreach (var quotequestionnaire in quotequestionnairesettingModel)
                {
                    QuoteQuestionnaireSetting quotequestionnaireSetting = new QuoteQuestionnaireSetting();
                    // The ID is copied from the incoming model instead of being left for the
                    // database, so callers decide what each new row's QuoteQuestionnaireSettingID
                    // is.
                    quotequestionnaireSetting.QuoteQuestionnaireSettingID = quotequestionnaire.QuoteQuestionnaireSettingID;
                    quotequestionnaireSetting.QuoteCategoryID = quotequestionnaire.QuoteCategoryID;
                    quotequestionnaireSetting.QuestionaryIDs = quotequestionnaire.QuestionaryIDs;
                    quotequestionnaireSetting.QuoteKindID = quotequestionnaire.QuoteKindID;
                    // CreatedUser comes from the current session user, while UpdatedUser is copied
                    // from the incoming model. CreatedAt is the server's local time at the moment
                    // of the insert.
                    quotequestionnaireSetting.CreatedUser = SessionHelper.UserID;
                    quotequestionnaireSetting.UpdatedUser = quotequestionnaire.UpdatedUser;
                    quotequestionnaireSetting.CreatedAt = System.DateTime.Now;
                    this.AddNew(quotequestionnaireSetting);

                }

                Flag = true;
            }

            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                string erromessage = string.Empty;
                // Each entity starts the message again with its own header. The logged text
                // therefore holds the header and property errors of the last entity in the
                // collection.
                foreach (var eve in e.EntityValidationErrors)
                {
                    erromessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);

                    foreach (var ve in eve.ValidationErrors)
                    {
                        // Each failing property adds one line, for example - Property:
                        // "QuestionaryIDs", Error: "..." under the entity header.
                        erromessage = erromessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                    ve.PropertyName, ve.ErrorMessage);
                    }

                }
                // The built validation text goes in as the detail message, in place of the fixed
                // text used by the general catch below.
                var errorLogHanadle = new ErrorLogHandling();
                errorLogHanadle.SaveError(string.Empty, "System", "QuoteQuestionnairesSettingRepository/AddQuoteQuestionnaireSettingMultiple", e.StackTrace.ToString(), e.Message.ToString(), erromessage);
                throw e;
            }
            catch (Exception ex)
            {
                var errorLogHanadle = new ErrorLogHandling();
                errorLogHanadle.SaveError(string.Empty, "System", "QuoteQuestionnairesSettingRepository/AddQuoteQuestionnaireSettingMultiple", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add Quote Questionnaire Setting Multiple");
                throw ex;
            }
            return Flag;
        }

        /// <summary>
        /// Get Quote Questionnaire Setting By Quote Category And Quote Kind
        /// </summary>
        /// <param name="quotecategoryId">quotecategoryId</param>
        /// <param name="quotekindId">quotekindId</param>
        /// <returns>QuoteQuestionnaireSettingModel</returns>
        public QuoteQuestionnaireSettingModel GetQuoteQuestionnaireSettingByQuoteCategoryAndQuoteKind(int quotecategoryId, int quotekindId)
        {
            try
            {
                // The new instance is replaced at once by the query result. FirstOrDefault gives
                // null when no row matches the pair, and each later step checks for that.
                QuoteQuestionnaireSettingModel quoteQuestionnaireSettingModel = new QuoteQuestionnaireSettingModel();
                quoteQuestionnaireSettingModel = dataContext.QuoteQuestionnaireSettings.Where(log => log.QuoteCategoryID == quotecategoryId && log.QuoteKindID == quotekindId).Select(a => new QuoteQuestionnaireSettingModel
                {
                    QuoteQuestionnaireSettingID = a.QuoteQuestionnaireSettingID,
                    QuoteCategoryID = a.QuoteCategoryID,
                    QuoteKindID = a.QuoteKindID,
                    QuestionaryIDs = a.QuestionaryIDs
                }).FirstOrDefault();
                string[] AllQuestionList = new string[] { };
                string QuestionIDList = string.Empty;
                if (quoteQuestionnaireSettingModel != null)
                {
                    // Only null is guarded here. An empty string splits into one empty piece, and
                    // Convert.ToInt32 rejects it with a FormatException that ends in the catch
                    // block.
                    if (quoteQuestionnaireSettingModel.QuestionaryIDs != null)
                    {
                        quoteQuestionnaireSettingModel.QuestionaryIDs = quoteQuestionnaireSettingModel.QuestionaryIDs.TrimEnd(',');
                        // For example, the stored value "3,7," is trimmed to "3,7" and split into
                        // "3" and "7".
                        AllQuestionList = quoteQuestionnaireSettingModel.QuestionaryIDs.Split(',');
                    }
                    // Inactive or missing questionnaires are skipped without touching
                    // QuestionaryIDs. If none of the stored IDs is active, the trimmed stored
                    // string is kept as it is.
                    foreach (var item in AllQuestionList)
                    {
                        int qid = Convert.ToInt32(item);
                        var existQuestionnaire = dataContext.Questionnaires.Where(a => a.QuestionaryID == qid && a.IsActive == true).FirstOrDefault();
                        if (existQuestionnaire != null)
                        {
                            var quoteVersionQuestionnaire = dataContext.QuoteVersionQuestionnairePermissions.Where(qs => (qs.QuestionaryID == qid)).ToList();
                            // The rows are already filtered to qid, so grouping by QuestionaryID
                            // and keeping the first row leaves at most one row. The inner loop
                            // therefore appends qid at most once, and OrderIndex has no effect
                            // here.
                            quoteVersionQuestionnaire = quoteVersionQuestionnaire.GroupBy(x => x.QuestionaryID).Select(x => x.First()).OrderBy(u => u.OrderIndex).ToList();
                            if (quoteVersionQuestionnaire.Count != 0)
                            {
                                foreach (var quoteSetting in quoteVersionQuestionnaire)
                                {
                                    int permission_qid = Convert.ToInt32(quoteSetting.QuestionaryID);
                                    if (qid == permission_qid)
                                    {
                                        QuestionIDList = QuestionIDList + qid.ToString() + ",";
                                    }
                                }
                                // Rewriting from the running list means QuestionaryIDs holds only
                                // the IDs processed so far that passed both checks. Later IDs
                                // overwrite it again.
                                quoteQuestionnaireSettingModel.QuestionaryIDs = QuestionIDList.TrimEnd(',');
                            }
                            else
                            {
                                // When there is no version permission row, the running list is
                                // taken untrimmed. For example, stored "3,7" where only 3 has such
                                // a row ends this pass as "3,".
                                quoteQuestionnaireSettingModel.QuestionaryIDs = QuestionIDList;
                            }
                        }
                    }
                }
                var quoteQuestionnaireSettingModelPermission = new QuoteQuestionnaireSettingModel();
                var quoteQuestionnairePermissionAll = dataContext.QuoteQuestionnairePermissions.ToList();
                // Only the first row per questionnaire survives, and those rows are ordered by
                // OrderIndex. Rows (5, index 2), (3, index 1) and (5, index 0) give 3 first, then
                // 5.
                quoteQuestionnairePermissionAll = quoteQuestionnairePermissionAll.GroupBy(x => x.QuestionaryID).Select(x => x.First()).OrderBy(u => u.OrderIndex).ToList();
                if (quoteQuestionnairePermissionAll.Count != 0)
                {
                    // With no stored setting, the result is a separate model built only from the
                    // global permissions filtered to active questionnaires. Its QuoteTitle is
                    // "Quote", and its category and kind IDs are left unset.
                    if (quoteQuestionnaireSettingModel == null)
                    {
                        foreach (var quoteSetting in quoteQuestionnairePermissionAll)
                        {

                            int questionnaireId = Convert.ToInt32(quoteSetting.QuestionaryID);
                            var existQuestionnaire = dataContext.Questionnaires.Where(a => a.QuestionaryID == questionnaireId && a.IsActive == true).FirstOrDefault();
                            if (existQuestionnaire != null)
                            {
                                QuestionIDList = QuestionIDList + questionnaireId.ToString() + ",";
                            }
                        }

                        quoteQuestionnaireSettingModelPermission.QuestionaryIDs = QuestionIDList.TrimEnd(',');
                        quoteQuestionnaireSettingModelPermission.QuoteTitle = "Quote";
                    }
                    else
                    {
                        // This loop appends to QuestionIDList, which may already hold IDs from the
                        // stored-settings pass above. IDs already present are skipped. For
                        // example, pass one gives "3," and active permissions 3 and 5 give
                        // "3,5".
                        foreach (var settingPermission in quoteQuestionnairePermissionAll)
                        {
                            int questionnaireId = Convert.ToInt32(settingPermission.QuestionaryID);
                            var existQuestionnaire = dataContext.Questionnaires.Where(a => a.QuestionaryID == questionnaireId && a.IsActive == true).FirstOrDefault();
                            if (existQuestionnaire != null && !QuestionIDList.Split(',').Contains(questionnaireId.ToString()))
                            {
                                QuestionIDList = QuestionIDList + questionnaireId.ToString() + ",";
                            }
                        }
                        quoteQuestionnaireSettingModel.QuestionaryIDs = QuestionIDList.TrimEnd(',');
                        quoteQuestionnaireSettingModel.QuoteTitle = "Quote";
                    }
                }else if(QuestionIDList != "")
                {
                    quoteQuestionnaireSettingModel.QuestionaryIDs = QuestionIDList;
                }


                // The stored-setting model is returned whenever one was found. The separate
                // permission model is returned only for a pair with no settings row. If the
                // permission table is also empty, that model comes back with QuestionaryIDs and
                // QuoteTitle unset.
                if (quoteQuestionnaireSettingModel != null)
                {
                    return quoteQuestionnaireSettingModel;
                }

                return quoteQuestionnaireSettingModelPermission;

            }
            catch (Exception ex)
            {
                var errorLogHanadle = new ErrorLogHandling();
                errorLogHanadle.SaveError(string.Empty, "System", "QuoteQuestionnairesSettingRepository/GetQuoteQuestionnaireSettingByQuoteCategoryAndQuoteKind", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Quote Questionnaire Setting By Quote Category And Quote Kind");
                throw ex;
            }
        }


        /// <summary>
        /// GetAllQuoteQuestionnaireMetrixList
        /// </summary>
        /// <returns>IList QuoteQuestionnaireSettingModel</returns>
        public IList<QuoteQuestionnaireSettingModel> GetAllQuoteQuestionnaireMetrixList()
        {
            List<QuoteQuestionnaireSettingModel> quoteQuestionnaireSettingList;
            try
            {
                // Every settings row is returned with no filter and ordered by QuoteCategoryID.
                // QuestionaryIDs is passed through untrimmed, unlike in the per-pair readers.
                quoteQuestionnaireSettingList = dataContext.QuoteQuestionnaireSettings.Select(a => new QuoteQuestionnaireSettingModel
                {
                    QuoteQuestionnaireSettingID = a.QuoteQuestionnaireSettingID,
                    QuoteCategoryID = a.QuoteCategoryID,
                    QuoteKindID = a.QuoteKindID,
                    QuestionaryIDs = a.QuestionaryIDs
                }).OrderBy(q => q.QuoteCategoryID).ToList();
                return quoteQuestionnaireSettingList;
            }
            catch (Exception ex)
            {
                var errorLogHanadle = new ErrorLogHandling();
                errorLogHanadle.SaveError(string.Empty, "System", "QuoteQuestionnairesSettingRepository/GetAllQuoteQuestionnaireMetrixList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Quote Questionnaire Metrix List");
                throw ex;
            }
        }


        /// <summary>
        /// Get Quote Questionnaire Name
        /// </summary>
        /// <param name="quotecategoryId">quotecategoryId</param>
        /// <param name="quotekindId">quotekindId</param>
        /// <returns>IList QuoteQuestionnaireSettingModel</returns>
        public IList<QuoteQuestionnaireSettingModel> GetQuestionnaireName(int quotecategoryId, int quotekindId)
        {
            // This instance is overwritten on each loop pass by the questionnaire query. Only
            // entries that pass the check below are added.
            var quoteQuestionnaireSettingModel = new QuoteQuestionnaireSettingModel();
            var quoteQuestionnaireSettingModelList = new List<QuoteQuestionnaireSettingModel>();
            try
            {
                var settingdata = dataContext.QuoteQuestionnaireSettings.Where(log => log.QuoteCategoryID == quotecategoryId && log.QuoteKindID == quotekindId).Select(a => new QuoteQuestionnaireSettingModel
                {
                    QuoteQuestionnaireSettingID = a.QuoteQuestionnaireSettingID,
                    QuoteCategoryID = a.QuoteCategoryID,
                    QuoteKindID = a.QuoteKindID,
                    QuestionaryIDs = a.QuestionaryIDs
                }).FirstOrDefault();
                // If there is no setting row for the pair, or its ID string is null or empty, the
                // method returns an empty list.
                if (settingdata != null)
                {
                    string[] AllQuestionList = new string[] { };
                    if (settingdata.QuestionaryIDs != null && !String.IsNullOrEmpty(settingdata.QuestionaryIDs))
                    {
                        settingdata.QuestionaryIDs = settingdata.QuestionaryIDs.TrimEnd(',');
                        AllQuestionList = settingdata.QuestionaryIDs.Split(',');
                    }
                    // One entry is produced per stored ID, in the stored order. It is added only
                    // when that questionnaire is active and has at least one mapping data row.
                    foreach (var item in AllQuestionList)
                    {
                        int questionnaireId = Convert.ToInt32(item);
                        // Each entry carries the questionnaire's ID and Title, plus the setting ID
                        // and the full trimmed ID string. Every entry in the list therefore
                        // repeats the same QuestionaryIDs value.
                        quoteQuestionnaireSettingModel = dataContext.Questionnaires.Where(q => q.QuestionaryID == questionnaireId && q.IsActive == true).Select(x => new QuoteQuestionnaireSettingModel
                        {
                            QuestionaryID = x.QuestionaryID,
                            Title = x.Title,
                            QuoteQuestionnaireSettingID =
                            settingdata.QuoteQuestionnaireSettingID,
                            QuestionaryIDs =
                            settingdata.QuestionaryIDs
                        }).FirstOrDefault();

                        var existQuestionnaire = dataContext.QuestionnaireMappingDatas.Where(q =>
                             q.QuestionaryID == questionnaireId).ToList();

                        if (existQuestionnaire.Count != 0 && quoteQuestionnaireSettingModel != null)
                        {
                            quoteQuestionnaireSettingModelList.Add(quoteQuestionnaireSettingModel);
                        }

                    }
                }
                return quoteQuestionnaireSettingModelList;

            }
            catch (Exception ex)
            {
                var errorLogHanadle = new ErrorLogHandling();
                errorLogHanadle.SaveError(string.Empty, "System", "QuoteQuestionnairesSettingRepository/GetQuestionnaireName", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Quote Questionnaire Setting By Quote Category And Quote Kind");
                throw ex;
            }
        }

        /// <summary>
        /// GetQuoteQuestionnaireSettingByQuoteCategoryAndQuoteKindInWizard
        /// </summary>
        /// <param name="quotecategoryId">quotecategoryId</param>
        /// <param name="quotekindId">quotekindId</param>
        /// <returns>QuoteQuestionnaireSettingModel</returns>
        public QuoteQuestionnaireSettingModel GetQuoteQuestionnaireSettingByQuoteCategoryAndQuoteKindInWizard(int quotecategoryId, int quotekindId)
        {
            try
            {
                QuoteQuestionnaireSettingModel quoteQuestionnaireSettingModel = new QuoteQuestionnaireSettingModel();

                // When no settings row exists for the pair, FirstOrDefault returns null and an
                // empty setting is used in its place.
                quoteQuestionnaireSettingModel = dataContext.QuoteQuestionnaireSettings.Where(log => log.QuoteCategoryID == quotecategoryId && log.QuoteKindID == quotekindId).Select(a => new QuoteQuestionnaireSettingModel
                {
                    QuoteQuestionnaireSettingID = a.QuoteQuestionnaireSettingID,
                    QuoteCategoryID = a.QuoteCategoryID,
                    QuoteKindID = a.QuoteKindID,
                    QuestionaryIDs = a.QuestionaryIDs
                }).FirstOrDefault() ?? new QuoteQuestionnaireSettingModel();
                string[] AllQuestionList = new string[] { };
                // A null ID string leaves the model as it was returned, with QuestionaryIDs null.
                // An empty string instead splits into one empty piece, which Convert.ToInt32
                // rejects.
                if (quoteQuestionnaireSettingModel.QuestionaryIDs != null)
                {
                    quoteQuestionnaireSettingModel.QuestionaryIDs = quoteQuestionnaireSettingModel.QuestionaryIDs.TrimEnd(',');
                    AllQuestionList = quoteQuestionnaireSettingModel.QuestionaryIDs.Split(',');
                }
                string QuestionIDList = string.Empty;
                // Stored order is kept and inactive IDs are dropped: "3,7,9," with 7 inactive
                // gives "3,9". QuestionaryIDs is only rewritten when an active ID is found, so if
                // none is active the trimmed stored string is returned unchanged.
                foreach (var item in AllQuestionList)
                {
                    // A piece that is not a whole number throws here. The exception is logged by
                    // the catch block and rethrown.
                    int qid = Convert.ToInt32(item);

                    var existQuestionnaire = dataContext.Questionnaires.Where(a => a.QuestionaryID == qid && a.IsActive == true).FirstOrDefault();
                    if (existQuestionnaire != null)
                    {
                        QuestionIDList = QuestionIDList + qid.ToString() + ",";
                        quoteQuestionnaireSettingModel.QuestionaryIDs = QuestionIDList.TrimEnd(',');
                    }

                }

                return quoteQuestionnaireSettingModel;
            }
            catch (Exception ex)
            {
                var errorLogHanadle = new ErrorLogHandling();
                errorLogHanadle.SaveError(string.Empty, "System", "QuoteQuestionnairesSettingRepository/GetQuoteQuestionnaireSettingByQuoteCategoryAndQuoteKindInWizard", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Quote Questionnaire Setting By Quote Category And Quote Kind In Wizard");
                throw ex;
            }
        }


        /// <summary>
        /// GetQuoteQuestionnaireSettingByQuote
        /// </summary>
        /// <param name="quotecategoryId">quotecategoryId</param>
        /// <param name="quotekindId">quotekindId</param>
        /// <returns>QuoteQuestionnaireSettingModel</returns>
        public QuoteQuestionnaireSettingModel GetQuoteQuestionnaireSettingByQuote(int quotecategoryId, int quotekindId)
        {
            try
            {
                // When no settings row exists for the pair, an empty setting is used in its place.
                QuoteQuestionnaireSettingModel quoteQuestionnaireSettingModel = dataContext.QuoteQuestionnaireSettings.Where(log => log.QuoteCategoryID == quotecategoryId && log.QuoteKindID == quotekindId).Select(a => new QuoteQuestionnaireSettingModel
                {
                    QuoteQuestionnaireSettingID = a.QuoteQuestionnaireSettingID,
                    QuoteCategoryID = a.QuoteCategoryID,
                    QuoteKindID = a.QuoteKindID,
                    QuestionaryIDs = a.QuestionaryIDs
                }).FirstOrDefault() ?? new QuoteQuestionnaireSettingModel();

                // All permission rows are read and ordered by OrderIndex, with no grouping and no
                // active check, so duplicates stay. Rows for 5 (index 0), 3 (index 1) and 5 (index
                // 2) give "5,3,5".
                var quoteVersionQuestionnaire = dataContext.QuoteQuestionnairePermissions.OrderBy(q => q.OrderIndex).ToList();
                string[] AllQuestionList = new string[] { };
                if (quoteQuestionnaireSettingModel.QuestionaryIDs != null)
                {
                    quoteQuestionnaireSettingModel.QuestionaryIDs = quoteQuestionnaireSettingModel.QuestionaryIDs.TrimEnd(',');
                    AllQuestionList = quoteQuestionnaireSettingModel.QuestionaryIDs.Split(',');
                }
                string QuestionIDList = string.Empty;
                if (quoteVersionQuestionnaire.Count != 0)
                {
                    foreach (var quoteSetting in quoteVersionQuestionnaire)
                    {
                        int qid = Convert.ToInt32(quoteSetting.QuestionaryID);
                        QuestionIDList = QuestionIDList + qid.ToString() + ",";
                    }
                    // QuestionaryIDs is replaced by the permission list whatever the stored IDs
                    // were. The stored setting only supplies QuoteQuestionnaireSettingID and the
                    // category and kind IDs, which stay at their defaults when no row matched.
                    quoteQuestionnaireSettingModel.QuestionaryIDs = QuestionIDList.TrimEnd(',');
                    quoteQuestionnaireSettingModel.QuoteTitle = "Quote";
                }else
                {
                    // With no permission rows, the ID string becomes empty and QuoteTitle is not
                    // set.
                    quoteQuestionnaireSettingModel.QuestionaryIDs = QuestionIDList;
                }
                return quoteQuestionnaireSettingModel;

            }
            catch (Exception ex)
            {
                var errorLogHanadle = new ErrorLogHandling();
                errorLogHanadle.SaveError(string.Empty, "System", "QuoteQuestionnairesSettingRepository/GetQuoteQuestionnaireSettingByQuote", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Quote Questionnaire Setting By Quote");
                throw ex;
            }
        }
    }
}
