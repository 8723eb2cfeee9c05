/*
 * Maps rows of the LeadSourceWebforms table, each linking one lead source ID to one webform ID, to
 * and from LeadSourceWebformModel objects, using the inherited dataContext and the base
 * repository's AddNew, Update, GetBy and Delete. Reads are LINQ queries that project straight into
 * the model. Writes copy model fields onto an entity before handing it to the base class. Every
 * failure is logged through ErrorLogHandling with the class and method name. The read methods then
 * rethrow, while the write methods swallow the error and report it as 0 or false.
 */
namespace CalvoVio.Model.Repository
{
    using CalvoVio.DAL;
    using CalvoVio.DAL.Entity;
    using CalvoVio.ErrorHanddling;
    using CalvoVio.Model.DTO;
    using CalvoVio.Model.Repository.Interface;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Validation;
    using System.Linq;

    /// <summary>
    /// Class for Lead Source Webform Repository
    /// </summary>
    public class LeadSourceWebformRepository : BaseRepository<LeadSourceWebform, CalvoVioDBContext>, ILeadSourceWebformRepository
    {
        /// <summary>
        /// Method for Get Lead Source Webform By LeadSourceWebformID
        /// </summary>
        /// <param name="leadSourceWebformId">Lead Source Webform Id</param>
        /// <returns>Lead Source Webform Model</returns>
        public LeadSourceWebformModel GetLeadSourceWebformByLeadSourceWebformID(int leadSourceWebformId)
        {
            try
            {
                // The projection is part of the database query, so only the three ID columns are
                // read and the results are plain models rather than tracked entities.
                var result = from leadSourceWebform in dataContext.LeadSourceWebforms
                             where leadSourceWebform.LeadSourceWebformID == leadSourceWebformId
                             select new LeadSourceWebformModel
                             {
                                 LeadSourceWebformID = leadSourceWebform.LeadSourceWebformID,
                                 LeadSourceID = leadSourceWebform.LeadSourceID,
                                 WebformID = leadSourceWebform.WebformID
                             };
                // FirstOrDefault yields null when no row has this ID, so callers must handle a
                // null model rather than an exception.
                return result.FirstOrDefault();
            }
            catch (Exception exObj)
            {
                // The log entry uses an empty first argument, "System" as the user and the method
                // path as its source; the exception is then rethrown so the caller still sees it.
                ErrorLogHandling handleLogObject = new ErrorLogHandling();
                handleLogObject.SaveError(string.Empty, "System", "LeadSourceWebformRepository/GetLeadSourceWebformByLeadSourceWebformID", exObj.StackTrace.ToString(), exObj.Message.ToString(), "Error generating at GetLeadSourceWebformByLeadSourceWebformID");
                throw exObj;
            }
        }

        /// <summary>
        /// Method for Add New  Lead Source Webform
        /// </summary>
        /// <param name="leadSourceWebformModel">Lead Source Webform Model</param>
        /// <returns>Int type</returns>
        public int AddNewLeadSourceWebform(LeadSourceWebformModel leadSourceWebformModel)
        {
            LeadSourceWebform leadSourceWebformObj;
            try
            {
                // Only the two link IDs are copied; LeadSourceWebformID is not set here but read
                // back from the entity after AddNew.
                leadSourceWebformObj = new LeadSourceWebform();
                leadSourceWebformObj.LeadSourceID = leadSourceWebformModel.LeadSourceID;
                leadSourceWebformObj.WebformID = leadSourceWebformModel.WebformID;

                AddNew(leadSourceWebformObj);
                // The result is whatever key the entity holds once AddNew returns; 0 is also what
                // both catch blocks return on failure.
                return leadSourceWebformObj.LeadSourceWebformID;
            }
            catch (DbEntityValidationException ex)
            {
                // Validation failures are turned into one text: a header naming the entity type
                // and its state, followed by one line per failing property and its message.
                string errorMessages = string.Empty;
                foreach (DbEntityValidationResult validationResult in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);
                    foreach (DbValidationError error in validationResult.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                // The built validation text is logged as the detail in place of a fixed message,
                // and the method returns 0 instead of rethrowing.
                ErrorLogHandling handleLogObject = new ErrorLogHandling();
                handleLogObject.SaveError(string.Empty, "System", "LeadSourceWebformRepository/AddNewLeadSourceWebform", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                return 0;
            }

            catch (Exception exObj)
            {
                // Any other failure, such as a database error during AddNew, is logged with a
                // fixed message and likewise yields 0.
                ErrorLogHandling handleLogObject = new ErrorLogHandling();
                handleLogObject.SaveError(string.Empty, "System", "LeadSourceWebformRepository/AddNewLeadSourceWebform", exObj.StackTrace.ToString(), exObj.Message.ToString(), "Error generating at AddNewLeadSourceWebform");
                return 0;
            }
        }

        /// <summary>
        /// Method for Update Lead Source Webform
        /// </summary>
        /// <param name="leadSourceWebformModel">Lead Source Webform</param>
        /// <returns>Bool Type</returns>
        public bool UpdateLeadSourceWebform(LeadSourceWebformModel leadSourceWebformModel)
        {
            // The row is found by the model's ID; if none matches, FirstOrDefault gives null, the
            // following assignment throws, and the general catch logs it and returns false.
            LeadSourceWebform leadSourceWebformObj;
            try
            {
                
                //Finding the Record
                leadSourceWebformObj = dataContext.LeadSourceWebforms.FirstOrDefault(lObj => lObj.LeadSourceWebformID == leadSourceWebformModel.LeadSourceWebformID);

                //Update New Value
                leadSourceWebformObj.LeadSourceWebformID = leadSourceWebformModel.LeadSourceWebformID;
                // Only the two link IDs can actually change, since the key assigned just above is
                // the same value used to find the row.
                leadSourceWebformObj.LeadSourceID = leadSourceWebformModel.LeadSourceID;
                leadSourceWebformObj.WebformID = leadSourceWebformModel.WebformID;
                // Persisting is left to the base class Update; true is returned only once it
                // completes without throwing.
                Update(leadSourceWebformObj);
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                // The validation text is built the same way as in AddNewLeadSourceWebform, but the
                // failure is reported as false.
                string errorMessages = string.Empty;
                foreach (DbEntityValidationResult validationResult in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);
                    foreach (DbValidationError error in validationResult.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                ErrorLogHandling handleLogObject = new ErrorLogHandling();
                handleLogObject.SaveError(string.Empty, "System", "LeadSourceWebformRepository/UpdateLeadSourceWebform", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                return false;
            }

            catch (Exception exObj)
            {
                // Other failures are logged with a fixed message and reported as false, not
                // rethrown.
                ErrorLogHandling handleLogObject = new ErrorLogHandling();
                handleLogObject.SaveError(string.Empty, "System", "LeadSourceWebformRepository/UpdateLeadSourceWebform", exObj.StackTrace.ToString(), exObj.Message.ToString(), "Error generating at UpdateLeadSourceWebform");
                return false;
            }
        }

        /// <summary>
        /// Method for Delete Lead Source Webform
        /// </summary>
        /// <param name="leadSourceWebformId">Lead Source Webform Id</param>
        /// <returns>Bool type</returns>
        public bool DeleteLeadSourceWebform(int leadSourceWebformId)
        {
            LeadSourceWebform leadSourceWebformObj;
            try
            {
                
                //Get LeadSourceWebform By LeadSourceWebformId
                leadSourceWebformObj = GetBy(p => p.LeadSourceWebformID == leadSourceWebformId);
                // When GetBy yields null, nothing is deleted and the method still returns true, so
                // an ID with no row counts as success.
                if (leadSourceWebformObj != null)
                {
                    //Delete LeadSourceWebform
                    Delete(leadSourceWebformObj);
                }
                return true;
            }
            catch (Exception exObj)
            {
                // Only a thrown error makes this return false; it is logged, not rethrown.
                ErrorLogHandling handleLogObject = new ErrorLogHandling();
                handleLogObject.SaveError(string.Empty, "System", "LeadSourceWebformRepository/DeleteLeadSourceWebform", exObj.StackTrace.ToString(), exObj.Message.ToString(), "Error generating at DeleteLeadSourceWebform");
                return false;
            }
        }
        
        /// <summary>
        /// Method for Get All Lead Source Webform By Lead Source Id 
        /// </summary>
        /// <param name="leadSourceId">Lead Source Id</param>
        /// <returns>IList Type</returns>
        public IList<LeadSourceWebformModel> GetAllLeadSourceWebformByLeadSourceId(int leadSourceId)
        {
            List<LeadSourceWebformModel> leadsourcewebformModellist;
            try
            {
                // Filters on LeadSourceID and projects to models inside the query, so an ID with
                // no rows yields an empty list, never null.
                var result = from leadSourceWebform in dataContext.LeadSourceWebforms
                             where leadSourceWebform.LeadSourceID == leadSourceId
                             select new LeadSourceWebformModel
                             {
                                 LeadSourceWebformID = leadSourceWebform.LeadSourceWebformID,
                                 LeadSourceID = leadSourceWebform.LeadSourceID,
                                 WebformID = leadSourceWebform.WebformID
                             };
                // ToList runs the deferred query inside the try, so database errors raised during
                // execution are caught and logged here before being rethrown.
                leadsourcewebformModellist = result.OrderBy(l => l.LeadSourceID).ToList<LeadSourceWebformModel>();

            }
            catch (Exception exObj)
            {
                ErrorLogHandling handleLogObject = new ErrorLogHandling();
                handleLogObject.SaveError(string.Empty, "System", "LeadSourceWebformRepository/GetAllLeadSourceWebformByLeadSourceId", exObj.StackTrace.ToString(), exObj.Message.ToString(), "Error generating at GetAllLeadSourceWebformByLeadSourceId");
                throw exObj;
            }
            return leadsourcewebformModellist;
        }
        
        /// <summary>
        /// Method for Get All Lead Source Webform By Web form Id
        /// </summary>
        /// <param name="webformID">Webform Id</param>
        /// <returns>IList Type</returns>
        public IList<LeadSourceWebformModel> GetAllLeadSourceWebformByWebformId(int webformID)
        {
            List<LeadSourceWebformModel> leadsourcewebformModellist;

            try
            {
                // Same shape as the lead source lookup, filtered on WebformID instead.
                var result = from leadSourceWebform in dataContext.LeadSourceWebforms
                             where leadSourceWebform.WebformID == webformID
                             select new LeadSourceWebformModel
                             {
                                 LeadSourceWebformID = leadSourceWebform.LeadSourceWebformID,
                                 LeadSourceID = leadSourceWebform.LeadSourceID,
                                 WebformID = leadSourceWebform.WebformID
                             };
                // Rows are ordered by WebformID, the value they were filtered on; ToList executes
                // the query within the try so execution errors are logged.
                leadsourcewebformModellist = result.OrderBy(l => l.WebformID).ToList<LeadSourceWebformModel>();
            }
            catch (Exception exObj)
            {
                // Logged and then rethrown, matching the other read methods.
                ErrorLogHandling handleLogObject = new ErrorLogHandling();
                handleLogObject.SaveError(string.Empty, "System", "LeadSourceWebformRepository/GetAllLeadSourceWebformByWebformId", exObj.StackTrace.ToString(), exObj.Message.ToString(), "Error generating at GetAllLeadSourceWebformByWebformId");
                throw exObj;
            }
            return leadsourcewebformModellist;
        }
    }
}
