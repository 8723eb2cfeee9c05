/*
 * Plans attached to a quote version are read, inserted, deleted and replaced here through the
 * inherited data context and BaseRepository helpers (AddNew, GetBy, Delete, Update). Reads go
 * through a stored procedure and are mapped to QuoteVersionPlanModel. Writes build
 * QuoteVersionPlan entities from those models. PutQuoteVersionPlan and AddNewFinalQuoteVersionPlan
 * both funnel each insert through AddNewQuoteVersionPlan, so every inserted row gets its CreatedAt
 * stamped the same way. Failures are written through ErrorLogHandling and then rethrown, except in
 * DeleteQuoteVersionPlan, which reports them as false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity.Validation;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using QuoteVersionPlan = CalvoVio.DAL.Entity.QuoteVersionPlan;
using CalvoVio.Model.Repository;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model;
using CalvoVio.Model.Helper;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository for the plans attached to a quote version. It mirrors
    /// QuoteVersionPackageRepository.
    /// </summary>
    public class QuoteVersionPlanRepository : BaseRepository<QuoteVersionPlan, CalvoVioDBContext>, IQuoteVersionPlanRepository
    {
        /// <summary>
        /// Get QuoteVersionPlan by QuoteVersion ID
        /// </summary>
        /// <param name="quoteVersionID"></param>
        /// <returns></returns>
        public IList<QuoteVersionPlanModel> GetQuoteVersionPlanByQuoteVersionID(int quoteVersionID)
        {
            try
            {
                // The quote version ID is bound positionally to @p0, so the procedure receives it
                // as its first argument. The result is a deferred query and has not run yet.
                var GetQuoteVersionPlanList = dataContext.GetQuoteVersionPlanDatas.SqlQuery("dbo.GetQuoteVersionPlanByQuoteVersionID @p0", quoteVersionID);

                // The ToList at the end runs the procedure and the mapping inside this try block.
                // A database error therefore reaches the catch below and is logged, rather than
                // surfacing later when the caller enumerates the result.
                var quotaveVersionPlanlist = GetQuoteVersionPlanList.Select(quoteeversionplan => new QuoteVersionPlanModel
                {
                    QuoteVersionPlanID = quoteeversionplan.QuoteVersionPlanID,
                    QuoteVersionID = quoteeversionplan.QuoteVersionID,
                    PlanID = quoteeversionplan.PlanID,
                    PlanDescription = quoteeversionplan.PlanDescription,
                    PlanPrice = quoteeversionplan.PlanPrice,
                    CreatedUser = quoteeversionplan.CreatedUser,
                    UpdatedUser = quoteeversionplan.UpdatedUser,
                    CreatedAt = quoteeversionplan.CreatedAt,
                    UpdatedAt = quoteeversionplan.UpdatedAt

                }).OrderBy(q => q.QuoteVersionID).ToList();

                
                return quotaveVersionPlanlist;

            }
            catch (Exception ex)
            {
                var errorLogHandling = new ErrorLogHandling();
                // The stack trace and message are read from the exception before it is rethrown.
                // The empty first argument and "System" are passed unchanged on every call in this
                // class.
                errorLogHandling.SaveError("", "System", "QuoteVersionPlanRepository/GetQuoteVersionPlanByQuoteVersionID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Quote Version Plan By Quote Version ID");
                throw ex;
            }
        }

        /// <summary>
        /// Add new QuoteVersionPlan 
        /// </summary>
        /// <param name="quoteversionplanModel"></param>
        public int AddNewQuoteVersionPlan(QuoteVersionPlanModel quoteversionplanModel)
        {
            try
            {
                QuoteVersionPlan quoteversionplanObj = new QuoteVersionPlan();
                // The ID is copied from the model as given. Whether the stored key keeps this
                // value or takes a generated one depends on AddNew and the database, so the return
                // value below is the one to rely on.
                quoteversionplanObj.QuoteVersionPlanID = quoteversionplanModel.QuoteVersionPlanID;
                quoteversionplanObj.QuoteVersionID = quoteversionplanModel.QuoteVersionID;
                quoteversionplanObj.PlanID = quoteversionplanModel.PlanID;
                quoteversionplanObj.CreatedUser = quoteversionplanModel.CreatedUser;
                quoteversionplanObj.UpdatedUser = quoteversionplanModel.UpdatedUser;
                // CreatedAt uses the server's local clock rather than any value on the model.
                // UpdatedAt and PlanDescription are left unset on insert.
                quoteversionplanObj.CreatedAt = DateTime.Now;
                quoteversionplanObj.PlanPrice = quoteversionplanModel.PlanPrice;



                this.AddNew(quoteversionplanObj);
                // The ID is read from the entity after AddNew has handled it, not from the model,
                // so callers get whatever key the entity holds once the add is done.
                return quoteversionplanObj.QuoteVersionPlanID;
            }

            catch (DbEntityValidationException ex)
            {
                // This handler must stay above the general Exception catch, because C# rejects a
                // catch clause placed after one for a base type. Its purpose is to log the
                // per-property validation details that the general handler would lose.
                var errorMessages = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        // Each failing property adds its own line. For example, two bad properties
                        // produce a header line followed by two "- Property: ..., Error: ..."
                        // lines.
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuoteVersionPlanRepository/AddNewQuoteVersionPlan", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);

                throw ex;
            }
            catch (Exception ex)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuoteVersionPlanRepository/AddNewQuoteVersionPlan", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Quote Version Plan");

                throw ex;
            }
        }

        /// <summary>
        /// Delete QuoteVersionPlan 
        /// </summary>
        /// <param name="quoteversionPlanID"></param>
        /// <returns></returns>
        public bool DeleteQuoteVersionPlan(int quoteversionPlanID)
        {
            try
            {
                // The lookup is by primary key, so at most one row is expected.
                QuoteVersionPlan quoteversionplan = this.GetBy(quoteversionplanobj => quoteversionplanobj.QuoteVersionPlanID == quoteversionPlanID);
                // A missing row also yields true, so deleting an ID that does not exist counts as
                // success. Only a thrown exception gives false.
                if (quoteversionplan != null)
                {
                    this.Delete(quoteversionplan);
                    
                    return true;
                }
                else
                    return true;
            }
            catch (Exception ex)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuoteVersionPlanRepository/DeleteQuoteVersionPlan", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Quote Version Plan");
                // Exceptions are logged and then reported as false, so callers can tell a failed
                // delete from a successful one by the return value.
                return false;
            }

        }

        /// <summary>
        /// Update QuoteVersionPlan under temp
        /// </summary>
        /// <param name="quoteversionplanModellist"></param>
        /// <param name="quoteVersionId"></param>
        /// <returns></returns>
        public int PutQuoteVersionPlan(List<QuoteVersionPlanModel> quoteversionplanModellist, int quoteVersionId)
        {
            try
            {
                // ToList snapshots the rows before the loop, so deleting them does not modify the
                // sequence being enumerated. Every existing plan of the given quote version is
                // removed before the new list is applied.
                var deleteTempquoteVersionPlan = dataContext.QuoteVersionPlans.Where(c => c.QuoteVersionID == quoteVersionId).ToList();
                foreach (var quoteVersionPlanObj in deleteTempquoteVersionPlan)
                {
                    Delete(quoteVersionPlanObj);
                }
                // An empty list simply leaves the quote version with its plans removed and still
                // returns 1.
                foreach (var quoteversionplanModel in quoteversionplanModellist)
                {

                    // The match uses the model's own QuoteVersionID and PlanID, not the
                    // quoteVersionId parameter. A model pointing at another quote version can
                    // therefore update that version's row instead of inserting here.
                    var createdquoteversion = dataContext.QuoteVersionPlans.Where(c => c.QuoteVersionID == quoteversionplanModel.QuoteVersionID && c.PlanID == quoteversionplanModel.PlanID).FirstOrDefault();
                    if (createdquoteversion != null)
                    {
                        createdquoteversion.QuoteVersionID = quoteversionplanModel.QuoteVersionID;
                        createdquoteversion.PlanID = quoteversionplanModel.PlanID;
                        createdquoteversion.UpdatedAt = DateTime.Now;
                        // UpdatedUser comes from the current session, not from the model, and
                        // CreatedUser and CreatedAt are left untouched on update.
                        createdquoteversion.UpdatedUser = SessionHelper.UserID;
                        createdquoteversion.PlanPrice = quoteversionplanModel.PlanPrice;
                        
                        Update(createdquoteversion);


                    }
                    else
                    {
                        // The caller's model object is changed in place: its CreatedUser is
                        // overwritten with the session user before the insert.
                        quoteversionplanModel.CreatedUser = SessionHelper.UserID;
                        AddNewQuoteVersionPlan(quoteversionplanModel);
                    }

                }
                // The constant 1 signals that every model was processed. Any failure leaves this
                // method by rethrowing instead of returning a different code.
                return 1;
            }
            catch (DbEntityValidationException ex)
            {
                var errorMessages = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var errorLogHandling = new ErrorLogHandling();
                // An error raised inside AddNewQuoteVersionPlan has already been logged there and
                // is rethrown, so it is logged a second time under this method's name.
                errorLogHandling.SaveError("", "System", "QuoteVersionPlanRepository/PutQuoteVersionPlan", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);

                throw ex;
            }

            catch (Exception ex)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuoteVersionPlanRepository/PutQuoteVersionPlan", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Put Quote Version Plan");

                throw ex;
            }
        }
        /// <summary>
        /// if updated Copy QuoteVersionPlan to Final Entity
        /// </summary>
        /// <param name="quoteversionplanModellist"></param>
        /// <returns></returns>
        public int AddNewFinalQuoteVersionPlan(List<QuoteVersionPlanModel> quoteversionplanModellist)
        {
            try
            {

                // Every model is inserted as a new row with no check for an existing
                // QuoteVersionID and PlanID pair. Calling this twice with the same list adds the
                // plans twice.
                foreach (var quoteversionplanModel in quoteversionplanModellist)
                {
                    // As in PutQuoteVersionPlan, the caller's models are changed in place to carry
                    // the session user as creator.
                    quoteversionplanModel.CreatedUser = SessionHelper.UserID;
                    AddNewQuoteVersionPlan(quoteversionplanModel);
                }
                // If an insert throws partway through the list, the rows for earlier models have
                // already been passed to AddNew before the exception propagates.
                return 1;
            }
            catch (DbEntityValidationException ex)
            {
                var errorMessages = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuoteVersionPlanRepository/AddNewFinalQuoteVersionPlan", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);

                throw ex;
            }

            catch (Exception ex)
            {
                var errorLogHandling = new ErrorLogHandling();
                // As in the other write methods, an insert failure is logged once by
                // AddNewQuoteVersionPlan and again here before being rethrown.
                errorLogHandling.SaveError("", "System", "QuoteVersionPlanRepository/AddNewFinalQuoteVersionPlan", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Final QuoteVersion Plan");

                throw ex;
            }
        }
    }
}
