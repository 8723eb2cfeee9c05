/*
 * Links questionnaires to lead flows: it lists the questionnaires that are linked to a flow and
 * the ones that are not, and it adds, updates and deletes single links or all links of a flow.
 * Reads either run stored procedures through raw SQL or query entity sets, copy each row into a
 * LeadFlowQuestionnairePermissionModel and mostly sort the result by Title. Writes first look up a
 * link by questionnaire, relation type and lead flow, then pass the entity to the base class's
 * AddNew, Update or Delete. Every method works on the inherited dataContext. Most failures are
 * logged through ErrorLogHandling and rethrown, but entity validation errors in
 * UpdateLeadFlowQuestionnairePermission return false instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Helper;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.Configuration;
using System.Linq.Expressions;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.Helper;
using System.Data.Entity;
using System.Data.Entity.Validation;
using CalvoVio.Model.DTO;
using CalvoVio.ErrorHanddling;
namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// dataContext, AddNew, Update and Delete all come from BaseRepository. Only the first read
    /// casts dataContext to CalvoVioDBContext, because it needs Database.SqlQuery.
    /// </summary>
    public class LeadFlowQuestionnairePermissionRepository : BaseRepository<LeadFlowQuestionnairePermission, CalvoVioDBContext>, ILeadFlowQuestionnairePermissionRepository
    {

        /// <summary>
        /// Gets the questionnaire links that the stored procedure returns for a questionnaire and a
        /// lead flow. The procedure's columns are matched to model properties by name, and the rows
        /// are then copied into fresh models. LeadFlowID is not among the copied fields, so it
        /// keeps the model's default.
        /// </summary>
        public IList<LeadFlowQuestionnairePermissionModel> GetAssignQuestionnaireToLeadFlow(int questionaryID, int leadFlowId)
        {
            try
            {
                // The arguments bind by position: questionaryID goes to @p0 and leadFlowId to @p1.
                // The query runs only when it is enumerated by ToList below, so errors from the
                // procedure are raised there, still inside this try.
                var QuestionnaireMappingList = ((CalvoVioDBContext)dataContext).Database.SqlQuery<LeadFlowQuestionnairePermissionModel>("dbo.GetAssignQuestionnaireToLeadFlow @p0,@p1", questionaryID, leadFlowId);
                var categoryList =
                    from q in QuestionnaireMappingList
                    select new LeadFlowQuestionnairePermissionModel
                    {
                        QuestionaryID = q.QuestionaryID,
                        Title = q.Title,
                        RelationTypeID = q.RelationTypeID,
                        LeadFlowQuestionnairePermissionID = q.LeadFlowQuestionnairePermissionID,
                        OrderIndex = q.OrderIndex,
                        CreatedUser = q.CreatedUser,
                        UpdatedUser = q.UpdatedUser,
                        CreatedAt = q.CreatedAt,
                        UpdatedAt = q.UpdatedAt
                    };
                // The sort and the materialisation happen in memory, over the procedure's full
                // result.
                return categoryList.OrderBy(g => g.Title).ToList();
            }
            catch (Exception ex)
            {
                // Records the stack trace and message under a fixed user "System", then passes the
                // exception on to the caller.
                var err = new ErrorLogHandling();
                err.SaveError("", "System", "LeadQuestionnairePermissionRepository/GetQuestionnaireNotAssignToLeadFLow", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Assign Questionnaire To LeadFlow");
                throw ex;
            }
        }

        /// <summary>
        /// Returns the questionnaires that have no LeadFlow-type link to leadFlowID. Example: if
        /// flow 7 is linked to questionnaires 3 and 5, the result is every other questionnaire,
        /// sorted by Title. The questionaryID argument plays no part in the queries.
        /// </summary>
        public IList<LeadFlowQuestionnairePermissionModel> GetQuestionnaireNotAssignToLeadFLow(int questionaryID, int leadFlowID)
        {
            try
            {
                // Every questionnaire already linked to this flow is collected here. With an
                // empty list, every questionnaire passes the filter below.
                var quoteQuestionnaire = dataContext.LeadFlowQuestionnairePermissions.Where(q => q.RelationTypeID == (int)CalvoVio.Model.Helper.EnumareationHelper.RelationType.LeadFlow
                       && q.LeadFlowID == leadFlowID).Select(q => q.QuestionaryID).ToList();
                // This takes a second round trip. The ID list that was materialised above is sent
                // as a set-membership filter. Link fields such as
                // LeadFlowQuestionnairePermissionID and OrderIndex stay at their defaults here,
                // because these questionnaires have no link row.
                var QuestionnaireNotMapping = dataContext.Questionnaires.Where(gro => !quoteQuestionnaire.Contains(gro.QuestionaryID)).Select(gro => new LeadFlowQuestionnairePermissionModel()
                {
                    QuestionaryID = gro.QuestionaryID,
                    Title = gro.Title,
                    RelationTypeID = gro.RelationTypeID,
                    CreatedUser = gro.CreatedUser,
                    UpdatedUser = gro.UpdatedUser,
                    CreatedAt = gro.CreatedAt,
                    UpdatedAt = gro.UpdatedAt,
                });
                // The sort runs in the database, because the query is still IQueryable at this
                // point.
                var QuestionnairList = QuestionnaireNotMapping.OrderBy(g => g.Title).ToList();
                return QuestionnairList;
            }
            catch (Exception ex)
            {
                var err = new ErrorLogHandling();
                err.SaveError("", "System", "LeadQuestionnairePermissionRepository/GetQuestionnaireNotAssignToLeadFLow", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Questionnaire Not Assign To LeadFlow");
                throw ex;
            }
        }

        /// <summary>
        /// Inserts a link unless one already exists for the same questionnaire, relation type and
        /// lead flow. Calling it twice with the same key therefore doesn't add a second row. It
        /// returns true on both paths, and any failure is thrown.
        /// </summary>
        public bool AddLeadFlowQuestionnairePermission(LeadFlowQuestionnairePermissionModel leadFlowQuestionnaireModel)
        {
            try
            {
                var leadFlowQuestionnaireMapping = dataContext.LeadFlowQuestionnairePermissions.Where(qv => qv.QuestionaryID == leadFlowQuestionnaireModel.QuestionaryID
                                              && qv.RelationTypeID == leadFlowQuestionnaireModel.RelationTypeID
                                              && qv.LeadFlowID == leadFlowQuestionnaireModel.LeadFlowID).FirstOrDefault();
                // When a match is found, it goes to Update exactly as it was loaded. No values
                // from the model are copied onto it.
                if (leadFlowQuestionnaireMapping != null && leadFlowQuestionnaireMapping.QuestionaryID != null)
                {
                    this.Update(leadFlowQuestionnaireMapping);
                }
                else
                {
                    // The new row takes its CreatedAt from local server time and its CreatedUser
                    // from the session's user. OrderIndex and the updated fields are not set.
                    var newLeadFlowQuestionnaireMapping = new CalvoVio.DAL.Entity.LeadFlowQuestionnairePermission();
                    newLeadFlowQuestionnaireMapping.QuestionaryID = leadFlowQuestionnaireModel.QuestionaryID;
                    newLeadFlowQuestionnaireMapping.RelationTypeID = leadFlowQuestionnaireModel.RelationTypeID;
                    newLeadFlowQuestionnaireMapping.CreatedAt = System.DateTime.Now;
                    newLeadFlowQuestionnaireMapping.LeadFlowID = leadFlowQuestionnaireModel.LeadFlowID;
                    newLeadFlowQuestionnaireMapping.CreatedUser = CalvoVio.Model.Helper.SessionHelper.UserID;
                    this.AddNew(newLeadFlowQuestionnaireMapping);
                }
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                // Builds one readable message from EF validation results. Each entity gets a
                // heading with its type and state, followed by one line per failing property, and
                // the text is stored as the log's description.
                string fullErrorMessage = string.Empty;

                foreach (var eve in ex.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                         eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                var err = new ErrorLogHandling();
                err.SaveError("", "System", "LeadQuestionnairePermissionRepository/AddLeadFlowQuestionnairePermission", ex.StackTrace.ToString(), ex.Message.ToString(), fullErrorMessage);

                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Removes the one link that matches all three keys. If there is no match, nothing happens
        /// and no error is raised.
        /// </summary>
        public void DeleteQuestionnaireAssignToLeadFlow(int questionnaireID, int relationTypeID, int leadFlowID)
        {
            try
            {
                var leadflow = dataContext.LeadFlowQuestionnairePermissions.Where(ug => ug.QuestionaryID == questionnaireID && ug.RelationTypeID == relationTypeID &&
                                          ug.LeadFlowID == leadFlowID).FirstOrDefault();
                if (leadflow != null)
                {
                    Delete(leadflow);
                }
            }
            catch (Exception ex)
            {
                var err = new ErrorLogHandling();
                err.SaveError("", "System", "LeadQuestionnairePermissionRepository/DeleteQuestionnaireAssignToLeadFlow", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Questionnaire Assign To LeadFlow");
                throw ex;
            }
        }

        /// <summary>
        /// Removes every link of the flow, whatever its relation type or questionnaire.
        /// </summary>
        public bool DeleteAllQuestionnaireAssignToLeadFlow(int leadFlowID)
        {
            try
            {
                // ToList gives back an empty list rather than null. So the method returns true
                // whenever the query succeeds, even when the flow had no links.
                var leadFlowList = dataContext.LeadFlowQuestionnairePermissions.Where(ug => ug.LeadFlowID == leadFlowID).ToList();
                if (leadFlowList != null)
                {
                    foreach (var leadflow in leadFlowList)
                    {
                        Delete(leadflow);
                    }
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                var err = new ErrorLogHandling();
                err.SaveError("", "System", "LeadQuestionnairePermissionRepository/DeleteQuestionnaireAssignToLeadFlow", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Questionnaire Assign To LeadFlow");
                throw ex;
            }
        }

        /// <summary>
        /// Finds the link by questionnaire, relation type and lead flow, and overwrites its fields
        /// with the model's values, its permission ID included. If no link matches, the first
        /// assignment throws NullReferenceException, which is logged and rethrown by the general
        /// catch. Validation failures return false rather than throwing, so callers must check the
        /// result.
        /// </summary>
        public bool UpdateLeadFlowQuestionnairePermission(LeadFlowQuestionnairePermissionModel leadQuestionnaireModel)
        {
            try
            {
                var leadflownaireMapping = dataContext.LeadFlowQuestionnairePermissions.Where(ug => ug.QuestionaryID == leadQuestionnaireModel.QuestionaryID && ug.RelationTypeID == leadQuestionnaireModel.RelationTypeID && ug.LeadFlowID == leadQuestionnaireModel.LeadFlowID).FirstOrDefault();
                leadflownaireMapping.LeadFlowQuestionnairePermissionID = leadQuestionnaireModel.LeadFlowQuestionnairePermissionID;
                leadflownaireMapping.QuestionaryID = leadQuestionnaireModel.QuestionaryID;
                leadflownaireMapping.RelationTypeID = leadQuestionnaireModel.RelationTypeID;
                leadflownaireMapping.OrderIndex = leadQuestionnaireModel.OrderIndex;
                leadflownaireMapping.LeadFlowID = leadQuestionnaireModel.LeadFlowID;
                leadflownaireMapping.UpdatedUser = leadQuestionnaireModel.UpdatedUser;
                // UpdatedAt is always set to local server time here, whatever the model holds.
                leadflownaireMapping.UpdatedAt = System.DateTime.Now;
                this.Update(leadflownaireMapping);
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                string fullErrorMessage = string.Empty;

                foreach (var eve in ex.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                         eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                var err = new ErrorLogHandling();
                err.SaveError("", "System", "LeadQuestionnairePermissionRepository/UpdateLeadFlowQuestionnairePermission", ex.StackTrace.ToString(), ex.Message.ToString(), fullErrorMessage);

                // Unlike AddLeadFlowQuestionnairePermission, a validation failure here is logged
                // and reported as false instead of being rethrown.
                return false;
            }
            catch (Exception ex)
            {
                var err = new ErrorLogHandling();
                err.SaveError("", "System", "LeadQuestionnairePermissionRepository/UpdateLeadFlowQuestionnairePermission", ex.StackTrace.ToString(), ex.Message.ToString(), "Update LeadFlow Questionnaire Permission");
                throw ex;
            }
        }

        /// <summary>
        /// Looks up a single link by its primary key, here named quoteQuestionnaireID.
        /// FirstOrDefault returns null when no row matches. The projection is translated to SQL,
        /// and Title and LeadFlowID are left unfilled.
        /// </summary>
        public LeadFlowQuestionnairePermissionModel GetLeadFlowQuestionnaireByLeadFlowQuestionnaireID(int quoteQuestionnaireID)
        {
            try
            {
                var leadQuestionnaireModel = (from q in dataContext.LeadFlowQuestionnairePermissions
                                              where q.LeadFlowQuestionnairePermissionID == quoteQuestionnaireID
                                              select new LeadFlowQuestionnairePermissionModel
                                              {
                                                  LeadFlowQuestionnairePermissionID = q.LeadFlowQuestionnairePermissionID,
                                                  QuestionaryID = q.QuestionaryID,
                                                  RelationTypeID = q.RelationTypeID,
                                                  OrderIndex = q.OrderIndex,
                                                  CreatedAt = q.CreatedAt,
                                                  CreatedUser = q.CreatedUser,
                                                  UpdatedAt = q.UpdatedAt,
                                                  UpdatedUser = q.UpdatedUser,
                                              }).FirstOrDefault();
                return leadQuestionnaireModel;
            }
            catch (Exception ex)
            {
                var err = new ErrorLogHandling();
                err.SaveError("", "System", "QuoteQuestionnairePermissionRepository/GetLeadFlowQuestionnaireByLeadFlowQuestionnaireID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetL ead Questionnaire By Lead Questionnaire ID");
                throw ex;
            }
        }

        public IList<LeadFlowQuestionnairePermissionModel> GetLeadFlowFinalizeQuestionnaire(int leadFlowID)
        {
            try
            {
                var LeadFlowQuestionnairePermissionList = dataContext.LeadFlowQuestionnairePermissionDatas.SqlQuery("dbo.GetLeadFlowFinalizeQuestionnaireByLeadFlowID @p0", leadFlowID);
                var finalizeQuestionnaireList =
                    from gro in LeadFlowQuestionnairePermissionList
                    select new LeadFlowQuestionnairePermissionModel
                    {
                        QuestionaryID = gro.QuestionaryID,
                        Title = gro.Title,
                        RelationTypeID = gro.RelationTypeID,
                        LeadFlowQuestionnairePermissionID = gro.LeadFlowQuestionnairePermissionID,
                        OrderIndex = gro.OrderIndex,
                        CreatedUser = gro.CreatedUser,
                        UpdatedUser = gro.UpdatedUser,
                        CreatedAt = gro.CreatedAt,
                        UpdatedAt = gro.UpdatedAt,
                    };
                return finalizeQuestionnaireList.OrderBy(g => g.Title).ToList();
            }
            catch (Exception ex)
            {
                var err = new ErrorLogHandling();
                // The label logged here names GetAssignQuestionnaireToLeadFlow, not this method.
                // Search for that text when you trace these log entries.
                err.SaveError("", "System", "LeadQuestionnairePermissionRepository/GetAssignQuestionnaireToLeadFlow", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Assign Questionnaire To LeadFlow");
                throw ex;
            }
        }
    }
}
