/*
 * Reads, creates, updates and deletes dimension values through the base repository's shared
 * context, projecting entities into DimensionValueModel objects for callers. Read methods build
 * LINQ projections over dataContext.DimensionValues, and the list queries look up each value's
 * DimensionTitle in Dimensions through a per-row subquery. Writes copy model fields onto a
 * DimensionValue entity and hand it to the base AddNew, Update or Delete helpers. Entity
 * validation failures during a write are turned into a formatted error log and a sentinel return
 * value (0 or false). Most other exceptions are logged through ErrorLogHandling and rethrown.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository for DimensionValue entities; dataContext and the AddNew, Update, Delete, GetBy
    /// and GetifAny helpers come from BaseRepository.
    /// </summary>
    public class DimensionValueRepository : BaseRepository<DimensionValue, CalvoVioDBContext>, IDimensionValueRepository
    {
        #region "Get Single DimensionValue"
        /// <summary>
        /// Returns the matching row as a model, or null when no row has that ID; DimensionTitle and
        /// UserId are left unset here.
        /// </summary>
        public DimensionValueModel GetDimensionValueByDimensionValueID(int dimensionValueID)
        {
            try
            {
                DimensionValueModel dimensionValueModel = dataContext.DimensionValues.Where(dimensionvalue => dimensionvalue.DimensionValueID == dimensionValueID)
                                                                                     .Select(dimensionvalue => new DimensionValueModel()
                                                                                     {
                                                                                         DimensionValueID = dimensionvalue.DimensionValueID,
                                                                                         DimensionID = dimensionvalue.DimensionID,
                                                                                         Name = dimensionvalue.Name,
                                                                                         Description = dimensionvalue.Description,
                                                                                         CreatedUser = dimensionvalue.CreatedUser,
                                                                                         UpdatedUser = dimensionvalue.UpdatedUser,
                                                                                         CreatedAt = dimensionvalue.CreatedAt,
                                                                                         UpdatedAt = dimensionvalue.UpdatedAt
                                                                                     }).FirstOrDefault();

                return dimensionValueModel;
            }
            catch (Exception ex)
            {
                // Logs the failure with the method's location, stack trace and message, then
                // rethrows so the caller still sees the error.
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "DimensionValueRepository/GetDimensionValueByDimensionValueID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Dimension Value By Dimension Value ID");
                throw ex;
            }
        }
        #endregion

        #region "Get All DimensionValues"
        /// <summary>
        /// Returns every dimension value sorted by Name, each with its parent dimension's title
        /// attached.
        /// </summary>
        public IList<DimensionValueModel> GetAllDimensionValue()
        {
            try
            {
                var dimensionValue = (from dimensionvalue in dataContext.DimensionValues
                                      select new DimensionValueModel
                                      {
                                          // DimensionTitle comes from a correlated subquery;
                                          // FirstOrDefault yields null when no Dimension row has
                                          // that DimensionID, so orphaned values still appear in
                                          // the list.
                                          DimensionValueID = dimensionvalue.DimensionValueID,
                                          DimensionID = dimensionvalue.DimensionID,
                                          Name = dimensionvalue.Name,
                                          DimensionTitle = (from d in dataContext.Dimensions where d.DimensionID == dimensionvalue.DimensionID select d.DimensionTitle).FirstOrDefault(),
                                          Description = dimensionvalue.Description,
                                          CreatedUser = dimensionvalue.CreatedUser,
                                          UpdatedUser = dimensionvalue.UpdatedUser,
                                          CreatedAt = dimensionvalue.CreatedAt,
                                          UpdatedAt = dimensionvalue.UpdatedAt
                                      }).OrderBy(dv=>dv.Name).ToList();

                return dimensionValue;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "DimensionValueRepository/GetAllDimensionValue", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Dimension Value");
                throw ex;
            }
        }
        #endregion
        #region "Add New DimensionValue"
        /// <summary>
        /// Copies the model onto a new entity, stamps CreatedAt and returns the entity's
        /// DimensionValueID after AddNew; a validation failure returns 0, so callers can treat 0 as
        /// "not saved".
        /// </summary>
        public int AddNewDimensionValue(DimensionValueModel dimensionvalueModel)
        {
            try
            {
                DimensionValue dimensionvalueobj = new DimensionValue();
                // The model's DimensionValueID is copied across as given, so the value the caller
                // passes is what the entity holds before AddNew runs.
                dimensionvalueobj.DimensionValueID = dimensionvalueModel.DimensionValueID;
                dimensionvalueobj.DimensionID = dimensionvalueModel.DimensionID;
                dimensionvalueobj.Name = dimensionvalueModel.Name;
                dimensionvalueobj.Description = dimensionvalueModel.Description;
                dimensionvalueobj.CreatedUser = dimensionvalueModel.CreatedUser;
                dimensionvalueobj.UpdatedUser = dimensionvalueModel.UpdatedUser;
                // CreatedAt uses the server's local clock and ignores any value in the model;
                // UpdatedAt is not set on insert.
                dimensionvalueobj.CreatedAt = DateTime.Now;

                AddNew(dimensionvalueobj);

                return dimensionvalueobj.DimensionValueID;
            }
            catch (DbEntityValidationException eex)
            {
                // Builds the log text from the validation errors. For one entity with two bad
                // properties, it produces a header line naming the entity type and state, followed
                // by two "- Property: ..., Error: ..." lines.
                var outputLines = string.Empty;
                foreach (var eve in eex.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }

                }
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "DimensionValueRepository/AddNewDimensionValue", eex.StackTrace.ToString(), eex.Message.ToString(), outputLines);
                // Validation errors are logged, not rethrown; the caller only gets 0.
                return 0;
            }
            catch (Exception ex)
            {
                // Non-validation exceptions are rethrown without being logged here, unlike the
                // read methods.
                throw ex;
            }
        }
        #endregion

        #region "Update DimensionValue"

        /// <summary>
        /// Loads the stored row by ID, overwrites the editable fields and saves it through Update;
        /// returns true on success and false after logging a validation failure.
        /// </summary>
        public bool UpdateDimensionValue(DimensionValueModel dimensionvalueModel)
        {
            try
            {
                DimensionValue dimensionvalueobj = (from dimensionvalue in dataContext.DimensionValues
                                                    where dimensionvalue.DimensionValueID == dimensionvalueModel.DimensionValueID
                                              select dimensionvalue).FirstOrDefault();

                dimensionvalueobj.DimensionValueID = dimensionvalueModel.DimensionValueID;
                dimensionvalueobj.DimensionID = dimensionvalueModel.DimensionID;
                dimensionvalueobj.Name = dimensionvalueModel.Name;
                dimensionvalueobj.Description = dimensionvalueModel.Description;
                // Only UpdatedUser and UpdatedAt are touched, so CreatedUser and CreatedAt keep
                // their stored values.
                dimensionvalueobj.UpdatedUser = dimensionvalueModel.UpdatedUser;
                dimensionvalueobj.UpdatedAt = DateTime.Now;

                Update(dimensionvalueobj);
                return true;
            }
            catch (DbEntityValidationException eex)
            {
                var outputLines = string.Empty;
                foreach (var eve in eex.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }

                }
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "DimensionValueRepository/UpdateDimensionValue", eex.StackTrace.ToString(), eex.Message.ToString(), outputLines);
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region "Delete DimensionValue"

        /// <summary>
        /// Looks the row up with GetBy and deletes it only if found, so an ID with no row still
        /// returns true.
        /// </summary>
        public bool DeleteDimensionValue(int dimensionValueID)
        {
            try
            {
                DimensionValue dimensionvalue = GetBy(dv => dv.DimensionValueID == dimensionValueID);

                if (dimensionvalue != null)
                {
                    Delete(dimensionvalue);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "DimensionValueRepository/DeleteDimensionValue", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Dimension Value");
                // Any failure from the lookup or delete is logged, then rethrown.
                throw ex;
            }
        }

        #endregion

        #region "Is DimensionValue Name Exists Or Not"
        /// <summary>
        /// Checks for a name clash while ignoring the record with the given ID. When a record is
        /// edited without changing its name, it does not count as its own duplicate. Passing an ID
        /// that no row has checks the name against all rows.
        /// </summary>
        public bool IsDimensionValueNameExists(int dimensionValueID, string name)
        {
            try
            {
                return GetifAny(dv => dv.DimensionValueID != dimensionValueID && dv.Name == name);
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "DimensionValueRepository/IsDimensionValueNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Dimension Value Name Exists Or Not");
                throw ex;
            }
        }
        #endregion
        #region "Get Dimension Value By DimensionID"
        /// <summary>
        /// Returns the values belonging to one dimension, sorted by Name, with its title attached
        /// and userid copied onto every model. The userid parameter does not filter the query.
        /// </summary>
        public IList<DimensionValueModel> GetDimensionValueByDimensionID(int dimensionID, int userid)
        {
            try
            {
                var dimensionValue = (from dimensionvalue in dataContext.DimensionValues
                                      where dimensionvalue.DimensionID == dimensionID
                                      select new DimensionValueModel
                                      {
                                          DimensionValueID = dimensionvalue.DimensionValueID,
                                          Name = dimensionvalue.Name,
                                          DimensionID = dimensionvalue.DimensionID,
                                          DimensionTitle = (from s in dataContext.Dimensions where s.DimensionID == dimensionvalue.DimensionID select s.DimensionTitle).FirstOrDefault(),
                                          UserId = userid
                                      }).OrderBy(d => d.Name).ToList();

                return dimensionValue;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "DimensionValueRepository/GetDimensionValueByDimensionID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Dimension Value By DimensionID");
                throw ex;
            }
        }


        #endregion
        #region "Get Dimension Value By DimensionID For Job List"
        /// <summary>
        /// Accepts a comma-separated list of dimension IDs and gathers values for each through a
        /// stored procedure. For example, "3,5," is trimmed to "3,5", split into "3" and "5", and
        /// queried once per ID.
        /// </summary>
        public IList<DimensionValueModel> GetDimensionValueByDimensionIDForJobList(string dimensionID, int userid)
        {
            try
            {
                // A null, empty or "undefined" argument leaves this array empty, so the method
                // returns an empty list without querying.
                var dimList = new string[] { };

                if(dimensionID != null && dimensionID !="" && dimensionID != "undefined" )
                {
                    dimensionID = dimensionID.TrimEnd(',');
                    dimList = dimensionID.Split(',');
                }
                // Accumulates results across all IDs in the order the IDs were given.
                var _dimensionValueRepository = new List<DimensionValueModel>();

                foreach (string d in dimList) { 

                // A non-numeric or empty piece, such as the middle of "3,,5", makes
                // Convert.ToInt32 throw FormatException, which is logged and rethrown by the catch
                // below.
                var dimId = Convert.ToInt32(d);
                // Positional arguments bind in order: @p0 receives userid and @p1 receives the
                // dimension ID. Entity Framework maps result columns by name onto
                // DimensionValueModel properties.
                var djtemp = dataContext.Database.SqlQuery<DimensionValueModel>
                        ("dbo.GetAllDimensionValueByDimensionID @p0,@p1", userid, dimId).ToList();
               // Re-projects the procedure's rows to keep only ID, Name and DimensionID and to
               // stamp UserId, then sorts them by Name. DimensionTitle stays unset.
               var dj = (from _d in djtemp
                            select new DimensionValueModel
                            {
                                DimensionValueID = _d.DimensionValueID,
                                Name = _d.Name,
                                DimensionID = _d.DimensionID,
                                UserId = userid
                            }).OrderBy(d1 => d1.Name).ToList();

                    // Each ID's block is sorted on its own, so the combined list is grouped by
                    // input ID rather than sorted by Name overall.
                    _dimensionValueRepository.AddRange(dj);
                }
                return _dimensionValueRepository;
            }
            catch (Exception ex)
            {
                // Logs the failure, including parse errors from the ID list, and rethrows it.
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "DimensionValueRepository/GetDimensionValueByDimensionIDForJobList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Dimension Value By DimensionID For Job List");
                throw ex;
            }
        }
        #endregion
    }
}
