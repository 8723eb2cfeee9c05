/*
 * Maps ProcessingSource rows to and from ProcessingSourceModel objects through the inherited
 * dataContext and the base helpers AddNew, Update, GetBy, Delete and GetifAny. Reads project rows
 * straight into models, and writes copy Id and Name from a model into a new entity before passing
 * it to the base class. Failures are logged through ErrorLogHandling.SaveError with a per-method
 * location string and then rethrown. The exception is add and update: they log only entity
 * validation failures, and report them through the return value rather than an exception.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class ProcessingSourceRepository : BaseRepository<ProcessingSource, CalvoVioDBContext>, IProcessingSourceRepository
    {

        public ProcessingSourceModel GetAllProcessingSourceByProcessingSourceId(int processingSourceId)
        {
            try
            {
                // Filters on Id, projects to the model in the query, then orders by Name so that
                // if several rows match, the one with the first Name wins; returns null when no
                // row has this Id.
                return dataContext.ProcessingSources.Where(log => log.Id == processingSourceId).Select(log => new ProcessingSourceModel
                {
                    Id = log.Id,
                    Name = log.Name
                }).OrderBy(ps => ps.Name).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "ProcessingSourceRepository/GetAllProcessingSourceByProcessingSourceId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Processing Source By Processing Source Id");
                throw ex;
            }
        }

        public IList<ProcessingSourceModel> GetAllProcessingSource()
        {
            try
            {
                // Returns every row in whatever order the query yields, with no sorting; an empty
                // table gives an empty list, not null.
                return dataContext.ProcessingSources.Select(log => new ProcessingSourceModel
                {
                    Id = log.Id,
                    Name = log.Name
                }).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "ProcessingSourceRepository/GetAllProcessingSource", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Processing Source");
                throw ex;
            }
        }

       

        public int AddNewProcessingSource(ProcessingSourceModel processingSourceModel)
        {
            try
            {
                // A fresh entity is built rather than loaded, so only Id and Name are carried over
                // from the model.
                ProcessingSource entity = new ProcessingSource();
                entity.Id = processingSourceModel.Id;
                entity.Name = processingSourceModel.Name;
                AddNew(entity);
                // Returns whatever Id the entity holds once AddNew has finished.
                return entity.Id;
            }
            catch (DbEntityValidationException e)
            {
                string errorMessage = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    // The message is reassigned for each failing entity, so when several entities
                    // fail, the logged text holds only the last one's header and property errors.
                    errorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // The validation failure is logged but not rethrown, so control falls through to
                // return 0.
                objErrorLogHandling.SaveError("", "System", "ProcessingSourceRepository/AddNewProcessingSource", e.StackTrace.ToString(), e.Message.ToString(), errorMessage);
            }
            catch (Exception ex)
            {
                // Any other exception is rethrown without being logged here.
                throw ex;
            }
            // Only reached after a logged validation failure; callers see 0 instead of an Id.
            return 0;
        }

        public bool UpdateProcessingSource(ProcessingSourceModel processingSourceModel)
        {
            try
            {
                // As with adding, a new entity carrying only Id and Name is handed to Update; the
                // row to change is identified by that Id.
                ProcessingSource entity = new ProcessingSource();
                entity.Id = processingSourceModel.Id;
                entity.Name = processingSourceModel.Name;
                Update(entity);
                return true;
            }
            catch (DbEntityValidationException e)
            {
                string errorMessage = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    errorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // Logged and swallowed; the method then returns false.
                objErrorLogHandling.SaveError("", "System", "ProcessingSourceRepository/UpdateProcessingSource", e.StackTrace.ToString(), e.Message.ToString(), errorMessage);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // False only means a validation failure; other errors propagate as exceptions.
            return false;
        }

        public bool DeleteProcessingSourcee(int processingSourceId)
        {
            try
            {
                // Looks the row up first so Delete is called only with an entity that GetBy
                // actually returned.
                ProcessingSource oWorkflow = GetBy(wf => wf.Id == processingSourceId);
                if (oWorkflow != null)
                    Delete(oWorkflow);
                // True is returned whether or not a matching row existed, so a missing Id is not
                // reported.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "ProcessingSourceRepository/DeleteProcessingSourcee", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Processing Sourcee");
                throw ex;
            }
        }

        public bool ProcessingSourceExists(int id)
        {
            try
            {
                // The result is whatever GetifAny gives for the Id predicate; errors are logged
                // and rethrown.
                return GetifAny(ps => ps.Id == id);
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "ProcessingSourceRepository/ProcessingSourceExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Processing Source Exists or Not");
                throw ex;
            }
        }
    }
}
