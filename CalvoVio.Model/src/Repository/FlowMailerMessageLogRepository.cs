/*
 * Reads and writes message log rows through the Entity Framework context that BaseRepository
 * supplies, copying each entity into a FlowMailerMessageLogModel one field at a time. One read
 * looks up a single row by its key. The other read runs a stored procedure and returns whatever
 * rows it yields. The add method inserts only when no row with the same message ID, key field, key
 * value and status exists, and returns the ID it found or created. The read methods and entity
 * validation failures on insert are written to ErrorLogHandling before the exception is rethrown;
 * other insert failures are rethrown without a log entry.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// The base class is typed to the FlowmailerMessageLog entity and CalvoVioDBContext, and
    /// provides the dataContext field and the AddNew method used below.
    /// </summary>
    public class FlowMailerMessageLogRepository : BaseRepository<FlowmailerMessageLog, CalvoVioDBContext>, IFlowMailerMessageLogRepository
    {

        /// <summary>
        /// Get Flow Mailler Messaage Log By FlowMailerMessageLogID
        /// </summary>
        /// <param name="flowMailerMessageLogID">request key (FlowmailerMessageLogID)</param>
        /// <returns>Flow Mailler Messaage Log By FlowMailerMessageLogID model object</returns>
        public FlowMailerMessageLogModel GetFlowMailerMessageLogByFlowMailerMessageLogID(int flowMailerMessageLogID)
        {
            // Declared outside the try so it can be returned after it; it stays null when no row
            // has the requested ID.
            FlowMailerMessageLogModel flowMailerMessageLogModel;
            try
            {
                // Where, Select and FirstOrDefault form one query, so the filter and the
                // projection into the model run in the database and at most one row comes back.
                flowMailerMessageLogModel = dataContext.FlowmailerMessageLogs.Where(form => form.FlowmailerMessageLogID == flowMailerMessageLogID).Select(form => new FlowMailerMessageLogModel
                {
                    FlowmailerMessageLogID = form.FlowmailerMessageLogID,
                    FlowmailerMessageID = form.FlowmailerMessageID,
                    IsSuccessful = form.IsSuccessful,
                    CreatedUser = form.CreatedUser,
                    UpdatedUser = form.UpdatedUser,
                    CreatedAt = form.CreatedAt,
                    Status = form.Status,
                    KeyFiled = form.KeyFiled,
                    KeyValue = form.KeyValue,
                    LinkTarget = form.LinkTarget,
                    LinkName = form.LinkName,
                    Snippet = form.Snippet,
                    FlowmailerEventID = form.FlowmailerEventID,
                    ReceivedAt = form.ReceivedAt,
                    UpdatedAt = form.UpdatedAt
                }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLogHandling = new ErrorLogHandling();
                // The log call receives an empty first argument, "System" as the user, this
                // method's path, and the stack trace and message of the caught exception.
                _errorLogHandling.SaveError("", "System", "FlowMailerMessageLogRepository/GetFlowMailerMessageLogByFlowMailerMessageLogID",
                                                                                      ex.StackTrace.ToString(),
                                                                                      ex.Message.ToString(),
                                                                                      "Error generating at Get FlowMailerMessageLogBy FlowMailerMessageLogID");
                // Rethrown after logging, so callers still see the failure.
                throw ex;
            }
            // A null result means no match; callers must check for it.
            return flowMailerMessageLogModel;
        }


        /// <summary>
        /// Get One Received From Flow Mailler Messaage Log
        /// </summary>
        /// <returns>List of Flow Mailler Messaage Logs returned by the stored procedure</returns>
        public List<FlowMailerMessageLogModel> GetTopOneReceivedFromFlowMailerMessageLog()
        {
            List<FlowMailerMessageLogModel> lstFlowMailerMessageLog;
            try
            {
                // SqlQuery sends the procedure name as raw SQL and builds FlowmailerMessageLog
                // entities from the result, so the returned columns must match the entity's
                // properties. The Select then maps the loaded entities in memory. The list is
                // empty when the procedure returns no rows, and its length depends only on the
                // procedure.
                lstFlowMailerMessageLog = dataContext.FlowmailerMessageLogs.SqlQuery("dbo.GetTopOneReceivedFromFlowMailerMessageLog").Select(form => new FlowMailerMessageLogModel
                {
                    FlowmailerMessageLogID = form.FlowmailerMessageLogID,
                    FlowmailerMessageID = form.FlowmailerMessageID,
                    IsSuccessful = form.IsSuccessful,
                    CreatedUser = form.CreatedUser,
                    UpdatedUser = form.UpdatedUser,
                    CreatedAt = form.CreatedAt,
                    Status = form.Status,
                    KeyFiled = form.KeyFiled,
                    KeyValue = form.KeyValue,
                    LinkTarget = form.LinkTarget,
                    LinkName = form.LinkName,
                    Snippet = form.Snippet,
                    FlowmailerEventID = form.FlowmailerEventID,
                    ReceivedAt = form.ReceivedAt,
                    UpdatedAt = form.UpdatedAt
                }).ToList();
                return lstFlowMailerMessageLog;
            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLogHandling = new ErrorLogHandling();
                _errorLogHandling.SaveError("", "System", "FlowMailerMessageLogRepository/GetTopOneReceivedFromFlowMailerMessageLog",
                                                                                      ex.StackTrace.ToString(),
                                                                                      ex.Message.ToString(),
                                                                                      "Error generating at Get Top One Received From FlowMailerMessageLog");
                // As with the lookup by ID, the error is logged first and then rethrown to the
                // caller.
                throw ex;
            }
        }

        /// <summary>
        /// To Add New Flow Mailer Message Log
        /// </summary>
        /// <param name='flowMailerMessageLogModel'></param>
        /// <returns>ID of the existing or newly added Flow Mailer Message Log</returns>
        public int AddNewFlowMailerMessageLog(FlowMailerMessageLogModel flowMailerMessageLogModel)
        {
            int flowMailerMessageLogID;
            try
            {
                // Duplicate check on four fields. FirstOrDefault over an int projection gives 0
                // when nothing matches. For example, a second call with the same
                // FlowmailerMessageID, KeyFiled, KeyValue and Status returns the first row's ID
                // and inserts nothing, even if Snippet or ReceivedAt differ.
                flowMailerMessageLogID = dataContext.FlowmailerMessageLogs.Where(fml => fml.FlowmailerMessageID == flowMailerMessageLogModel.FlowmailerMessageID
                                                                                            && fml.KeyFiled == flowMailerMessageLogModel.KeyFiled
                                                                                            && fml.KeyValue == flowMailerMessageLogModel.KeyValue
                                                                                            && fml.Status == flowMailerMessageLogModel.Status).Select(fml => fml.FlowmailerMessageLogID).FirstOrDefault();
                // Zero is taken to mean "not found", so this works only while no stored row has ID
                // 0.
                if (flowMailerMessageLogID == 0)
                {
                    FlowmailerMessageLog flowMailerMessageLog = new FlowmailerMessageLog();
                    flowMailerMessageLog.FlowmailerMessageID = flowMailerMessageLogModel.FlowmailerMessageID;
                    flowMailerMessageLog.IsSuccessful = flowMailerMessageLogModel.IsSuccessful;
                    // The creation and update times come from the local clock at insert time; the
                    // model's own CreatedAt and UpdatedAt are ignored. The two DateTime.Now calls
                    // are separate, so the two values can differ slightly.
                    flowMailerMessageLog.CreatedAt = DateTime.Now;
                    flowMailerMessageLog.CreatedUser = flowMailerMessageLogModel.CreatedUser;
                    flowMailerMessageLog.UpdatedAt = DateTime.Now;
                    flowMailerMessageLog.UpdatedUser = flowMailerMessageLogModel.UpdatedUser;
                    flowMailerMessageLog.Status = flowMailerMessageLogModel.Status;
                    flowMailerMessageLog.KeyFiled = flowMailerMessageLogModel.KeyFiled;
                    flowMailerMessageLog.KeyValue = flowMailerMessageLogModel.KeyValue;
                    flowMailerMessageLog.LinkTarget = flowMailerMessageLogModel.LinkTarget;
                    flowMailerMessageLog.LinkName = flowMailerMessageLogModel.LinkName;
                    flowMailerMessageLog.FlowmailerEventID = flowMailerMessageLogModel.FlowmailerEventID;
                    flowMailerMessageLog.ReceivedAt = flowMailerMessageLogModel.ReceivedAt;
                    flowMailerMessageLog.Snippet = flowMailerMessageLogModel.Snippet;
                    AddNew(flowMailerMessageLog);
                    // The returned ID is whatever FlowmailerMessageLogID holds on the entity once
                    // AddNew returns.
                    flowMailerMessageLogID = flowMailerMessageLog.FlowmailerMessageLogID;
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // Each entity gets a header line naming its type and state, followed by one
                    // line per failing property. For example, one Added FlowmailerMessageLog with
                    // one bad property produces the header plus a single "- Property: ..., Error:
                    // ..." line.
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                                     validationErrors.Entry.Entity.GetType().Name,
                                                     validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                           validationError.PropertyName,
                                                           validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objelmt = new ErrorLogHandling();
                // The assembled validation text is passed as the last argument, in the same place
                // where the read methods pass a fixed description.
                objelmt.SaveError("", "System",
                                         "FlowMailerMessageLogRepository/AddNewFlowMailerMessageLog",
                                          dbEx.StackTrace.ToString(),
                                         dbEx.Message.ToString(),
                                         fullErrorMessage);

                throw dbEx;
            }
            catch (Exception ex)
            {
                // Exceptions other than validation errors go straight to the caller without an
                // ErrorLogHandling entry.
                throw ex;
            }
            // The result is the ID of a matching existing row or of the newly added one.
            return flowMailerMessageLogID;
        }
    }
}
