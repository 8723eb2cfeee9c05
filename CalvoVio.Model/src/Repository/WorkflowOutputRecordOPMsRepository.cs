/*
 * Reads and inserts OPM output records through stored procedures on the dataContext inherited from
 * BaseRepository. The read runs dbo.GetWorkflowOutputRecordOPMDetails, copies each returned entity
 * into a WorkflowOutputRecordOPMModel and sorts the models by FileName. The insert passes nineteen
 * positional values to dbo.AddWorkflowOutputRecordOPM and then calls SaveChanges. Both methods log
 * failures through ErrorLogHandling. The insert reports entity validation failures by returning
 * false and rethrows every other exception.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class WorkflowOutputRecordOPMsRepository : BaseRepository<WorkflowOutputRecordsOPM, CalvoVioDBContext>, IWorkflowOutputRecordOPMsRepository
    {
        public IList<WorkflowOutputRecordOPMModel> GetAllWorkflowOutputRecordOPMs()
        {
            try
            {
                // SqlQuery on the set maps the procedure's result columns onto
                // WorkflowOutputRecordsOPM properties, so the procedure must return a column for
                // each mapped property. The Select and OrderBy that follow run in memory on the
                // returned rows, not in SQL.
                var result = dataContext.WorkflowOutputRecordOPMs.SqlQuery("dbo.GetWorkflowOutputRecordOPMDetails")
                .Select(form => new WorkflowOutputRecordOPMModel
                {
                    WorkflowOutputRecordOPMID = form.WorkflowOutputRecordOPMID,
                    WorkflowTaskStepType = form.WorkflowTaskStepType,
                    UNC = form.UNC,
                    ToEmail = form.ToEmail,
                    TemplateID = form.TemplateID,
                    KeyField = form.KeyField,
                    KeyValue = form.KeyValue,
                    Subject= form.Subject,
                    PrinterID = form.PrinterID,
                    FromEmail = form.FromEmail,
                    Phone = form.Phone,
                    CC = form.CC,
                    BCC = form.BCC,
                    ContentData = form.ContentData,
                    Attachments = form.Attachments,
                    FileName = form.FileName,
                    CreatedUser = form.CreatedUser,
                    UpdatedUser = form.UpdatedUser,
                    CreatedAt = form.CreatedAt,
                    UpdatedAt = form.UpdatedAt,
                })
                .OrderBy(w => w.FileName).ToList();
                // Models are ordered by FileName with the default string comparer, so null names
                // sort first: null, "a.pdf", "b.pdf". An empty result gives an empty list.
                return result;
            }
            catch (Exception ex)
            {
                ErrorLogHandling Obj = new ErrorLogHandling();
                Obj.SaveError("", "System", "WorkflowOutputRecordOPMsRepository/GetAllWorkflowOutputRecordOPMs", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Workflow OutputRecordOPMs");
                throw ex;
            }
        }
        public bool ADDWorkflowOutputRecordOPM(WorkflowOutputRecordOPMModel workflowOutputRecordOPMModel)
        {
            try
            {

                // Values bind by position only. @p0 is WorkflowTaskStepType, @p13 is the current
                // local time, @p14 and @p16 are always empty strings, and PrinterID and Phone sit
                // last at @p17 and @p18. Adding or moving a field means changing this list and the
                // procedure's parameter order together.
                dataContext.Database.ExecuteSqlCommand("dbo.AddWorkflowOutputRecordOPM @p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18", workflowOutputRecordOPMModel.WorkflowTaskStepType, workflowOutputRecordOPMModel.UNC, workflowOutputRecordOPMModel.FileName, workflowOutputRecordOPMModel.ToEmail, workflowOutputRecordOPMModel.FromEmail, workflowOutputRecordOPMModel.CC, workflowOutputRecordOPMModel.BCC, workflowOutputRecordOPMModel.Subject, workflowOutputRecordOPMModel.ContentData, workflowOutputRecordOPMModel.Attachments, workflowOutputRecordOPMModel.TemplateID, workflowOutputRecordOPMModel.KeyField, workflowOutputRecordOPMModel.KeyValue, DateTime.Now, "", workflowOutputRecordOPMModel.CreatedUser, "", workflowOutputRecordOPMModel.PrinterID, workflowOutputRecordOPMModel.Phone);
                // The procedure has already run by this point. SaveChanges only writes changes
                // that are pending on entities tracked by dataContext, and its validation of those
                // changes is where a DbEntityValidationException would come from.
                dataContext.SaveChanges();
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var x = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    x = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        x += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                                        validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling Obj = new ErrorLogHandling();
                Obj.SaveError("", "System", "WorkflowOutputRecordOPMsRepository/ADDWorkflowOutputRecordOPM", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), x);
                // The caller learns of a validation failure only through this false result.
                // Callers must check the return value as well as catch exceptions.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling Obj = new ErrorLogHandling();
                // Other exceptions are logged with an empty detail string and then rethrown, so
                // the method returns false only from the validation branch.
                Obj.SaveError("", "System", "WorkflowOutputRecordOPMsRepository/ADDWorkflowOutputRecordOPM", ex.StackTrace.ToString(), ex.Message.ToString(), "");
                throw ex;
            }
        }

    }
}
