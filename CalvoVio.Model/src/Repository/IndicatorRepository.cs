/*
 * Maps Indicator rows to IndicatorModel objects and back, covering reads, inserts, edits and
 * logical deletes. Reads build the models inside the query. Writes copy model fields onto an
 * entity and pass it to the inherited AddNew or Update. Deletes set flags on the row and do not
 * remove it. Add and update log entity validation failures and report them as 0 or false, while
 * the other methods log any exception and rethrow it.
 */
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Gets dataContext and the AddNew, Update, GetBy and GetifAny helpers from BaseRepository,
    /// typed to Indicator entities over CalvoVioDBContext.
    /// </summary>
    public class IndicatorRepository : BaseRepository<CalvoVio.DAL.Entity.Indicator, CalvoVio.DAL.CalvoVioDBContext>, Interface.IIndicatorRepository
    {
        #region [Get Indicator By Indicator ID]

        /// <summary>
        /// Get indicator by using Indicator ID
        /// </summary>
        /// <param name="indicatorId"></param>
        /// <returns></returns>
        public IndicatorModel GetIndicatorByIndicatorID(int indicatorId)
        {
            // Stays null when no row has the given ID, so callers receive null for an unknown
            // indicator.
            IndicatorModel _lstIndicatorModel = null;
            try
            {
                // Filters on the ID alone, so a row already flagged IsDeleted is still returned.
                // The projection runs as part of the query, and FirstOrDefault yields at most one
                // model.
                _lstIndicatorModel = dataContext.Indicators.Where(indicator => (indicator.IndicatorID == indicatorId)).Select(indicator => new IndicatorModel
                {
                    IndicatorID = indicator.IndicatorID,
                    IndicatorCategoryID = indicator.IndicatorCategoryID,
                    IndicatorName = indicator.IndicatorName,
                    Description = indicator.Description,
                    IsActive = indicator.IsActive,
                    CreatedUser = indicator.CreatedUser,
                    UpdatedUser = indicator.UpdatedUser,
                    CreatedAt = indicator.CreatedAt,
                    UpdatedAt = indicator.UpdatedAt,
                    IsDeleted = indicator.IsDeleted,
                }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                // Records the stack trace and message under this method's path before the
                // exception is passed on.
                log.SaveError("", "System", "IndicatorRepository/GetIndicatorByIndicatorID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Indicator By Indicator ID");

                // Rethrows the same exception object, so after logging the caller still sees the
                // failure.
                throw ex;
            }

            return _lstIndicatorModel;
        }

        #endregion

        #region [Get All Indicator]

        /// <summary>
        /// Get all Indicator
        /// </summary>
        /// <returns></returns>
        public IList<IndicatorModel> GetAllIndicator()
        {
            IList<IndicatorModel> _lstIndicatorModel = null;
            try
            {
                // Leaves out soft-deleted rows but keeps inactive ones. CategoryName comes from a
                // correlated subquery and is null when no category row matches. Results are sorted
                // by category name only, so the order within one category is not fixed.
                _lstIndicatorModel = dataContext.Indicators.Where(indicator => indicator.IsDeleted == false).Select(indicator => new IndicatorModel
                {
                    IndicatorID = indicator.IndicatorID,
                    IndicatorName = indicator.IndicatorName,
                    IndicatorCategoryID = indicator.IndicatorCategoryID,
                    CategoryName = dataContext.IndicatorCategories.Where(icobj => icobj.IndicatorCategoryID == indicator.IndicatorCategoryID).Select(icobj => icobj.CategoryName).FirstOrDefault(),
                    Description = indicator.Description,
                    IsActive = indicator.IsActive,
                    CreatedUser = indicator.CreatedUser,
                    UpdatedUser = indicator.UpdatedUser,
                    CreatedAt = indicator.CreatedAt,
                    UpdatedAt = indicator.UpdatedAt,
                    IsDeleted = indicator.IsDeleted,
                }).OrderBy(qc => qc.CategoryName).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "IndicatorRepository/GetAllIndicator", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Indicator");

                throw ex;
            }

            return _lstIndicatorModel;
        }

        #endregion

        #region [Add Indicator]

        /// <summary>
        /// Add indicator
        /// </summary>
        /// <param name="indicatorModel"></param>
        /// <returns></returns>
        public int AddIndicator(IndicatorModel indicatorModel)
        {
            Indicator _indicator = null;
            try
            {
                // The IndicatorID is copied from the model as given. CreatedAt is stamped with
                // local time, UpdatedAt is not set, and IsDeleted is forced to false whatever the
                // model says.
                _indicator = new Indicator();
                _indicator.IndicatorID = indicatorModel.IndicatorID;
                _indicator.IndicatorCategoryID = indicatorModel.IndicatorCategoryID;
                _indicator.IndicatorName = indicatorModel.IndicatorName;
                _indicator.Description = indicatorModel.Description;
                _indicator.IsActive = indicatorModel.IsActive;
                _indicator.CreatedUser = indicatorModel.CreatedUser;
                _indicator.UpdatedUser = indicatorModel.UpdatedUser;
                _indicator.CreatedAt = System.DateTime.Now;
                _indicator.IsDeleted = false;
                AddNew(_indicator);

                // Returns the entity's IndicatorID as it stands after AddNew, so a key that AddNew
                // writes back onto the entity is the value the caller receives.
                return _indicator.IndicatorID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                // Collects validation messages into one text that goes to the error log.
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    // Each entity reassigns outputLines, so only the last entity's header and
                    // errors survive. If two entities fail validation, only the second one's text
                    // is logged.
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "IndicatorRepository/AddIndicator", e.StackTrace.ToString(), e.Message.ToString(), outputLines);

                // Zero tells the caller that validation failed. The details exist only in the
                // error log.
                return 0;
            }
            catch (Exception ex)
            {
                // Any other exception reaches the caller without being logged here.
                throw ex;
            }
        }

        #endregion

        #region [Update Indicator]

        /// <summary>
        /// Update indicator
        /// </summary>
        /// <param name="indicatorModel"></param>
        /// <returns></returns>
        public bool UpdateIndicator(IndicatorModel indicatorModel)
        {
            Indicator _indicator = null;
            try
            {
                // Has no IsDeleted filter, so a soft-deleted indicator can be edited, and the
                // IsDeleted assignment below then restores it.
                _indicator = dataContext.Indicators.FirstOrDefault(iobj => iobj.IndicatorID == indicatorModel.IndicatorID);

                if (_indicator != null)
                {
                    // Writes back the same ID the row was just matched on.
                    _indicator.IndicatorID = indicatorModel.IndicatorID;
                    _indicator.IndicatorCategoryID = indicatorModel.IndicatorCategoryID;
                    _indicator.IndicatorName = indicatorModel.IndicatorName;
                    _indicator.Description = indicatorModel.Description;
                    _indicator.IsActive = indicatorModel.IsActive;
                    // CreatedUser and CreatedAt are left as stored. Only the update fields are
                    // stamped.
                    _indicator.UpdatedUser = indicatorModel.UpdatedUser;
                    _indicator.UpdatedAt = System.DateTime.Now;
                    _indicator.IsDeleted = false;
                    Update(_indicator);

                    return true;
                }
                else
                    return false;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "IndicatorRepository/UpdateIndicator", e.StackTrace.ToString(), e.Message.ToString(), outputLines);

                // False is returned both when the row is missing and when validation fails, so
                // callers cannot tell the two cases apart.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region [Delete Indicator]

        /// <summary>
        /// Delete Indicator
        /// </summary>
        /// <param name="indicatorId"></param>
        /// <returns></returns>
        public bool DeleteIndicator(int indicatorId)
        {
            Indicator _deleteResult = null;
            try
            {
                // Finds the row through the inherited GetBy and then looks up the same ID again
                // through dataContext. The method returns true only if both lookups find it, and
                // the flags are set on the first entity.
                CalvoVio.DAL.Entity.Indicator _indicator = GetBy(i => i.IndicatorID == indicatorId);

                if (_indicator != null)
                {
                    _deleteResult = dataContext.Indicators.Where(i => (i.IndicatorID == _indicator.IndicatorID)).FirstOrDefault();

                    if (_deleteResult != null)
                    {
                        // Clears IsActive along with setting IsDeleted. This keeps the row out of
                        // GetAllIndicatorByCategory, which filters on IsActive only.
                        _indicator.IsDeleted = true;
                        _indicator.IsActive = false;
                        Update(_indicator);

                        return true;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "IndicatorRepository/DeleteIndicator", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Indicator");

                throw ex;
            }
        }

        #endregion

        #region [Is Indicator Name Exists]

        /// <summary>
        /// Is Indicator Name Exists
        /// </summary>
        /// <param name="indicatorId"></param>
        /// <param name="indicatorName"></param>
        /// <returns></returns>
        public bool IsIndicatorNameExists(int indicatorId, string indicatorName)
        {
            try
            {
                // Leaves out the indicator's own ID, so saving an indicator under its current name
                // is not a clash. An ID that matches no row checks the name against every row,
                // including soft-deleted ones.
                return GetifAny(i => i.IndicatorID != indicatorId && i.IndicatorName == indicatorName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "IndicatorRepository/IsIndicatorNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Indicator Exists");

                throw ex;
            }
        }
        #endregion

        #region [Update Is Deleted Indicator]

        /// <summary>
        /// Update Is Deleted Indicator
        /// </summary>
        /// <param name="indicatorId"></param>
        /// <returns></returns>
        public bool UpdateIsDeletedIndicator(int indicatorId)
        {

            CalvoVio.DAL.Entity.Indicator _indicator = null;

            try
            {
                // Sets only IsDeleted. IsActive stays as it was and UpdatedAt is not stamped, so
                // an active row flagged here still shows up in GetAllIndicatorByCategory.
                _indicator = dataContext.Indicators.FirstOrDefault(i => i.IndicatorID == indicatorId);

                if (_indicator != null)
                {
                    _indicator.IsDeleted = true;
                    Update(_indicator);

                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "IndicatorRepository/UpdateIsDeletedIndicator", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted Indicator");

                throw ex;
            }
        }

        #endregion

        #region [Get All Indicator By Category]

        /// <summary>
        /// Get all Indicator By Category
        /// </summary>
        /// <returns></returns>
        public IList<IndicatorModel> GetAllIndicatorByCategory()
        {

            IList<IndicatorModel> _lstIndicatorModel = null;

            try
            {
                List<IndicatorModel> _lstIndicatorCategory = null;

                // Uses IndicatorModel as a category holder in which only IndicatorCategoryID and
                // CategoryName are filled. Categories are filtered on IsActive and sorted by name.
                _lstIndicatorCategory = dataContext.IndicatorCategories.Where(indicatorcategory => indicatorcategory.IsActive == true).Select(indicatorcategory => new IndicatorModel
                {
                    IndicatorCategoryID = indicatorcategory.IndicatorCategoryID,
                    CategoryName = indicatorcategory.CategoryName,

                }).OrderBy(d => d.CategoryName).ToList();

                foreach (var _objIndicatorCategory in _lstIndicatorCategory)
                {
                    // Runs one query per category to fill its Indicators list. Children are
                    // filtered on IsActive alone, have no set order, and carry only ID, category
                    // and name. A category with no active indicators ends up with an empty list.
                    _objIndicatorCategory.Indicators = dataContext.Indicators.Where(indicatorlog => indicatorlog.IndicatorCategoryID == _objIndicatorCategory.IndicatorCategoryID && indicatorlog.IsActive == true).Select(indicatorlog => new IndicatorModel
                    {
                        IndicatorID = indicatorlog.IndicatorID,
                        IndicatorCategoryID = indicatorlog.IndicatorCategoryID,
                        IndicatorName = indicatorlog.IndicatorName,

                    }).ToList();
                }
                // The category list is the result, so a successful call returns a list that is
                // never null and may be empty.
                _lstIndicatorModel = _lstIndicatorCategory;

            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "IndicatorRepository/GetAllIndicatorByCategory", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Indicator By Category");

                throw ex;
            }

            return _lstIndicatorModel;
        }

        #endregion
    }
}
