/*
 * Returns the statuses that belong to one application module, with the module chosen from a
 * numeric security id. Each recognised id maps to a fixed key string. That key is the single
 * parameter of the GetAllStatusByModule stored procedure, and each row it returns is copied into a
 * DTO.StatusModel. During the copy every nullable module flag becomes false instead of null, and
 * the list is then sorted by Name. Only the id-1 branch filters the returned rows further, and
 * only id 141 reads the policy flag. Any exception is written to the error log and thrown again to
 * the caller.
 */
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public partial class StatusRepository : BaseRepository<DAL.Entity.Status, DAL.CalvoVioDBContext>, IStatusRepository
    {
        /// <summary>
        /// securityId picks a branch by exact match against 1, 2, 12, 35, 71, 127, 141, 273 or 197.
        /// Every call builds a new list, sorted by Name. For any other id that list is empty rather
        /// than null. IsPolicyStatus is read only when securityId is 141. For example, securityId
        /// 35 with IsPolicyStatus true still uses the ModuleLeadsWithDelete key, because no other
        /// branch looks at the flag.
        /// </summary>
        public IList<DTO.StatusModel> GetAllStatusBySecurityId(int securityId, bool IsPolicyStatus)
        {
            try
            {
                // The list starts empty so that the final else branch can return it without
                // querying the database.
                List<DTO.StatusModel> status = new List<DTO.StatusModel>();

                // Each branch returns directly. At most one stored procedure call happens per
                // invocation, and results from different keys are never combined.
                if (securityId == 1)
                {
                    // This key string is the only input the stored procedure receives, so it
                    // decides which rows come back. Changing its text changes or empties the
                    // result.
                    var AccountTypeBySecurityId = "ModuleProcessingWithDelete";
                    // The procedure's rows are filtered before mapping. A row is kept only when
                    // ModuleProcessing is exactly true and IsDeleted is exactly false, so a row
                    // whose ModuleProcessing is null is dropped, as is one flagged deleted. Each
                    // module flag is then copied with null turned into false, so a ModuleLeads of
                    // null reaches the DTO as false. The list is ordered by Name, and ToList
                    // materialises the results.
                    status = dataContext.Status.SqlQuery("GetAllStatusByModule @p0", AccountTypeBySecurityId).Where(log => log.ModuleProcessing == true && log.IsDeleted == false)
                      .Select(log => new DTO.StatusModel
                      {
                          Id = log.Id,
                          IsFinal = log.IsFinal,
                          IsSuccesful = log.IsSuccesful,
                          ModuleProcessing = (log.ModuleProcessing == null ? false : log.ModuleProcessing),
                          ModuleLeads = (log.ModuleLeads == null ? false : log.ModuleLeads),
                          ModuleAdvisor = (log.ModuleAdvisor == null ? false : log.ModuleAdvisor),
                          ModuleIssueTracker = (log.ModuleIssueTracker == null ? false : log.ModuleIssueTracker),
                          ModuleTestFlows = (log.ModuleTestFlows == null ? false : log.ModuleTestFlows),
                          ModuleWebForms = (log.ModuleWebForms == null ? false : log.ModuleWebForms),
                          ModuleQuestionnaires = (log.ModuleQuestionnaires == null ? false : log.ModuleQuestionnaires),
                          ModuleSales = (log.ModuleSales == null ? false : log.ModuleSales),
                          ModuleSynergyPortal = (log.ModuleSynergyPortal == null ? false : log.ModuleSynergyPortal),
                          SecurityKeyID = log.SecurityKeyID,
                          IsPolicyStatus = log.IsPolicyStatus,
                          CreatedAt = log.CreatedAt,
                          UpdatedAt = log.UpdatedAt,
                          Name = log.Name,
                          Color = log.Color,
                          IsActive = log.IsActive,
                          IsDeleted = log.IsDeleted,
                      }).OrderBy(s => s.Name).ToList();

                    // The list may be empty if the procedure returns nothing for this key or no
                    // row passes the two checks above.
                    return status;
                }
                else if (securityId == 2)
                {
                    // Unlike the id-1 branch, no Where follows here. Every row the procedure
                    // returns for this key reaches the caller, whatever its IsDeleted or module
                    // flags hold.
                    var AccountTypeBySecurityId = "ModuleWebFormsWithDelete";
                    // The fields are assigned in a different order from the id-1 branch, but the
                    // same fields are copied with the same null-to-false rule. Every branch
                    // therefore produces DTOs of the same shape.
                    status = dataContext.Status.SqlQuery("GetAllStatusByModule @p0", AccountTypeBySecurityId)
                     .Select(log => new DTO.StatusModel
                     {
                         Id = log.Id,
                         IsFinal = log.IsFinal,
                         IsSuccesful = log.IsSuccesful,
                         ModuleProcessing = (log.ModuleProcessing == null ? false : log.ModuleProcessing),
                         ModuleLeads = (log.ModuleLeads == null ? false : log.ModuleLeads),
                         ModuleAdvisor = (log.ModuleAdvisor == null ? false : log.ModuleAdvisor),
                         ModuleWebForms = (log.ModuleWebForms == null ? false : log.ModuleWebForms),
                         ModuleTestFlows = (log.ModuleTestFlows == null ? false : log.ModuleTestFlows),
                         ModuleIssueTracker = (log.ModuleIssueTracker == null ? false : log.ModuleIssueTracker),
                         ModuleQuestionnaires = (log.ModuleQuestionnaires == null ? false : log.ModuleQuestionnaires),
                         ModuleSales = (log.ModuleSales == null ? false : log.ModuleSales),
                         ModuleSynergyPortal = (log.ModuleSynergyPortal == null ? false : log.ModuleSynergyPortal),
                         IsPolicyStatus = log.IsPolicyStatus,
                         SecurityKeyID = log.SecurityKeyID,
                         CreatedAt = log.CreatedAt,
                         UpdatedAt = log.UpdatedAt,
                         Name = log.Name,
                         Color = log.Color,
                         IsActive = log.IsActive,
                         IsDeleted = log.IsDeleted,
                     }).OrderBy(s => s.Name).ToList();

                    return status;
                }
                else if(securityId == 12)
                {
                    // Id 12 uses the test-flows key. As with ids 2, 35, 71, 127 and 197, the only
                    // changes to the rows are the null-to-false mapping and the Name sort.
                    var AccountTypeBySecurityId = "ModuleTestFlowsWithDelete";
                    status = dataContext.Status.SqlQuery("GetAllStatusByModule @p0", AccountTypeBySecurityId)
                     .Select(log => new DTO.StatusModel
                     {
                         Id = log.Id,
                         IsFinal = log.IsFinal,
                         IsSuccesful = log.IsSuccesful,
                         ModuleProcessing = (log.ModuleProcessing == null ? false : log.ModuleProcessing),
                         ModuleLeads = (log.ModuleLeads == null ? false : log.ModuleLeads),
                         ModuleAdvisor = (log.ModuleAdvisor == null ? false : log.ModuleAdvisor),
                         ModuleWebForms = (log.ModuleWebForms == null ? false : log.ModuleWebForms),
                         ModuleTestFlows = (log.ModuleTestFlows == null ? false : log.ModuleTestFlows),
                         ModuleIssueTracker = (log.ModuleIssueTracker == null ? false : log.ModuleIssueTracker),
                         ModuleQuestionnaires = (log.ModuleQuestionnaires == null ? false : log.ModuleQuestionnaires),
                         ModuleSales = (log.ModuleSales == null ? false : log.ModuleSales),
                         ModuleSynergyPortal = (log.ModuleSynergyPortal == null ? false : log.ModuleSynergyPortal),
                         SecurityKeyID = log.SecurityKeyID,
                         IsPolicyStatus = log.IsPolicyStatus,
                         CreatedAt = log.CreatedAt,
                         UpdatedAt = log.UpdatedAt,
                         Name = log.Name,
                         Color = log.Color,
                         IsActive = log.IsActive,
                         IsDeleted = log.IsDeleted,
                     }).OrderBy(s => s.Name).ToList();

                    return status;
                }
                else if (securityId == 35)
                {
                    // Id 35 uses the leads key, and its rows reach the caller unfiltered.
                    var AccountTypeBySecurityId = "ModuleLeadsWithDelete";
                    status = dataContext.Status.SqlQuery("GetAllStatusByModule @p0", AccountTypeBySecurityId)
                      .Select(log => new DTO.StatusModel
                      {
                          Id = log.Id,
                          IsFinal = log.IsFinal,
                          IsSuccesful = log.IsSuccesful,
                          ModuleProcessing = (log.ModuleProcessing == null ? false : log.ModuleProcessing),
                          ModuleLeads = (log.ModuleLeads == null ? false : log.ModuleLeads),
                          ModuleAdvisor = (log.ModuleAdvisor == null ? false : log.ModuleAdvisor),
                          ModuleWebForms = (log.ModuleWebForms == null ? false : log.ModuleWebForms),
                          ModuleTestFlows = (log.ModuleTestFlows == null ? false : log.ModuleTestFlows),
                          ModuleIssueTracker = (log.ModuleIssueTracker == null ? false : log.ModuleIssueTracker),
                          ModuleQuestionnaires = (log.ModuleQuestionnaires == null ? false : log.ModuleQuestionnaires),
                          ModuleSales = (log.ModuleSales == null ? false : log.ModuleSales),
                          ModuleSynergyPortal = (log.ModuleSynergyPortal == null ? false : log.ModuleSynergyPortal),
                          SecurityKeyID = log.SecurityKeyID,
                          IsPolicyStatus = log.IsPolicyStatus,
                          CreatedAt = log.CreatedAt,
                          UpdatedAt = log.UpdatedAt,
                          Name = log.Name,
                          Color = log.Color,
                          IsActive = log.IsActive,
                          IsDeleted = log.IsDeleted,
                      }).OrderBy(s => s.Name).ToList();

                    return status;
                }
                else if (securityId == 71)
                {
                    // Id 71 uses the issue-tracker key, and its rows reach the caller unfiltered.
                    var AccountTypeBySecurityId = "ModuleIssueTrackerWithDelete";
                    status = dataContext.Status.SqlQuery("GetAllStatusByModule @p0", AccountTypeBySecurityId)
                      .Select(log => new DTO.StatusModel
                      {
                          Id = log.Id,
                          IsFinal = log.IsFinal,
                          IsSuccesful = log.IsSuccesful,
                          ModuleProcessing = (log.ModuleProcessing == null ? false : log.ModuleProcessing),
                          ModuleLeads = (log.ModuleLeads == null ? false : log.ModuleLeads),
                          ModuleAdvisor = (log.ModuleAdvisor == null ? false : log.ModuleAdvisor),
                          ModuleWebForms = (log.ModuleWebForms == null ? false : log.ModuleWebForms),
                          ModuleTestFlows = (log.ModuleTestFlows == null ? false : log.ModuleTestFlows),
                          ModuleIssueTracker = (log.ModuleIssueTracker == null ? false : log.ModuleIssueTracker),
                          ModuleQuestionnaires = (log.ModuleQuestionnaires == null ? false : log.ModuleQuestionnaires),
                          ModuleSales = (log.ModuleSales == null ? false : log.ModuleSales),
                          ModuleSynergyPortal = (log.ModuleSynergyPortal == null ? false : log.ModuleSynergyPortal),
                          SecurityKeyID = log.SecurityKeyID,
                          IsPolicyStatus = log.IsPolicyStatus,
                          CreatedAt = log.CreatedAt,
                          UpdatedAt = log.UpdatedAt,
                          Name = log.Name,
                          Color = log.Color,
                          IsActive = log.IsActive,
                          IsDeleted = log.IsDeleted,
                      }).OrderBy(s => s.Name).ToList();

                    return status;
                }
                else if (securityId == 127)
                {
                    // Id 127 uses the questionnaires key, and its rows reach the caller
                    // unfiltered.
                    var AccountTypeBySecurityId = "ModuleQuestionnairesWithDelete";
                    status = dataContext.Status.SqlQuery("GetAllStatusByModule @p0", AccountTypeBySecurityId)
                      .Select(log => new DTO.StatusModel
                      {
                          Id = log.Id,
                          IsFinal = log.IsFinal,
                          IsSuccesful = log.IsSuccesful,
                          ModuleProcessing = (log.ModuleProcessing == null ? false : log.ModuleProcessing),
                          ModuleLeads = (log.ModuleLeads == null ? false : log.ModuleLeads),
                          ModuleAdvisor = (log.ModuleAdvisor == null ? false : log.ModuleAdvisor),
                          ModuleWebForms = (log.ModuleWebForms == null ? false : log.ModuleWebForms),
                          ModuleTestFlows = (log.ModuleTestFlows == null ? false : log.ModuleTestFlows),
                          ModuleIssueTracker = (log.ModuleIssueTracker == null ? false : log.ModuleIssueTracker),
                          ModuleQuestionnaires = (log.ModuleQuestionnaires == null ? false : log.ModuleQuestionnaires),
                          ModuleSales = (log.ModuleSales == null ? false : log.ModuleSales),
                          ModuleSynergyPortal = (log.ModuleSynergyPortal == null ? false : log.ModuleSynergyPortal),
                          SecurityKeyID = log.SecurityKeyID,
                          IsPolicyStatus = log.IsPolicyStatus,
                          CreatedAt = log.CreatedAt,
                          UpdatedAt = log.UpdatedAt,
                          Name = log.Name,
                          Color = log.Color,
                          IsActive = log.IsActive,
                          IsDeleted = log.IsDeleted,
                      }).OrderBy(s => s.Name).ToList();

                    return status;
                }
                else if (securityId == 141)
                {
                    // Id 141 is the only branch where the caller's IsPolicyStatus argument chooses
                    // between two keys. False selects the sales statuses and true selects the
                    // policy statuses.
                    if (IsPolicyStatus == false)
                    {
                        // This sales key is used only for securityId 141 with IsPolicyStatus
                        // false. No other id reaches it.
                        var AccountTypeBySecurityId = "ModuleSalesWithDelete";
                        status = dataContext.Status.SqlQuery("GetAllStatusByModule @p0", AccountTypeBySecurityId)
                      .Select(log => new DTO.StatusModel
                      {
                          Id = log.Id,
                          IsFinal = log.IsFinal,
                          IsSuccesful = log.IsSuccesful,
                          ModuleProcessing = (log.ModuleProcessing == null ? false : log.ModuleProcessing),
                          ModuleLeads = (log.ModuleLeads == null ? false : log.ModuleLeads),
                          ModuleAdvisor = (log.ModuleAdvisor == null ? false : log.ModuleAdvisor),
                          ModuleWebForms = (log.ModuleWebForms == null ? false : log.ModuleWebForms),
                          ModuleTestFlows = (log.ModuleTestFlows == null ? false : log.ModuleTestFlows),
                          ModuleIssueTracker = (log.ModuleIssueTracker == null ? false : log.ModuleIssueTracker),
                          ModuleQuestionnaires = (log.ModuleQuestionnaires == null ? false : log.ModuleQuestionnaires),
                          ModuleSales = (log.ModuleSales == null ? false : log.ModuleSales),
                          ModuleSynergyPortal = (log.ModuleSynergyPortal == null ? false : log.ModuleSynergyPortal),
                          SecurityKeyID = log.SecurityKeyID,
                          IsPolicyStatus = log.IsPolicyStatus,
                          CreatedAt = log.CreatedAt,
                          UpdatedAt = log.UpdatedAt,
                          Name = log.Name,
                          Color = log.Color,
                          IsActive = log.IsActive,
                          IsDeleted = log.IsDeleted,
                      }).OrderBy(s => s.Name).ToList();

                        return status;
                    }
                    else
                    {
                        // This is the same key that id 273 uses. So securityId 141 with
                        // IsPolicyStatus true returns the same rows as securityId 273 with either
                        // flag value.
                        var AccountTypeBySecurityId = "IsPolicyStatusWithDelete";
                        status = dataContext.Status.SqlQuery("GetAllStatusByModule @p0", AccountTypeBySecurityId)
                       .Select(log => new DTO.StatusModel
                       {
                           Id = log.Id,
                           IsFinal = log.IsFinal,
                           IsSuccesful = log.IsSuccesful,
                           ModuleProcessing = (log.ModuleProcessing == null ? false : log.ModuleProcessing),
                           ModuleLeads = (log.ModuleLeads == null ? false : log.ModuleLeads),
                           ModuleAdvisor = (log.ModuleAdvisor == null ? false : log.ModuleAdvisor),
                           ModuleWebForms = (log.ModuleWebForms == null ? false : log.ModuleWebForms),
                           ModuleTestFlows = (log.ModuleTestFlows == null ? false : log.ModuleTestFlows),
                           ModuleIssueTracker = (log.ModuleIssueTracker == null ? false : log.ModuleIssueTracker),
                           ModuleQuestionnaires = (log.ModuleQuestionnaires == null ? false : log.ModuleQuestionnaires),
                           ModuleSales = (log.ModuleSales == null ? false : log.ModuleSales),
                           ModuleSynergyPortal = (log.ModuleSynergyPortal == null ? false : log.ModuleSynergyPortal),
                           SecurityKeyID = log.SecurityKeyID,
                           IsPolicyStatus = log.IsPolicyStatus,
                           CreatedAt = log.CreatedAt,
                           UpdatedAt = log.UpdatedAt,
                           Name = log.Name,
                           Color = log.Color,
                           IsActive = log.IsActive,
                           IsDeleted = log.IsDeleted,
                       }).OrderBy(s => s.Name).ToList();

                        return status;
                    }                   
                }
                else if (securityId == 273)
                {
                    // Id 273 always uses the policy key. The IsPolicyStatus argument is not read
                    // in this branch, so true and false give the same list.
                    var AccountTypeBySecurityId = "IsPolicyStatusWithDelete";
                    status = dataContext.Status.SqlQuery("GetAllStatusByModule @p0", AccountTypeBySecurityId)
                      .Select(log => new DTO.StatusModel
                      {
                          Id = log.Id,
                          IsFinal = log.IsFinal,
                          IsSuccesful = log.IsSuccesful,
                          ModuleProcessing = (log.ModuleProcessing == null ? false : log.ModuleProcessing),
                          ModuleLeads = (log.ModuleLeads == null ? false : log.ModuleLeads),
                          ModuleAdvisor = (log.ModuleAdvisor == null ? false : log.ModuleAdvisor),
                          ModuleWebForms = (log.ModuleWebForms == null ? false : log.ModuleWebForms),
                          ModuleTestFlows = (log.ModuleTestFlows == null ? false : log.ModuleTestFlows),
                          ModuleIssueTracker = (log.ModuleIssueTracker == null ? false : log.ModuleIssueTracker),
                          ModuleQuestionnaires = (log.ModuleQuestionnaires == null ? false : log.ModuleQuestionnaires),
                          ModuleSales = (log.ModuleSales == null ? false : log.ModuleSales),
                          ModuleSynergyPortal = (log.ModuleSynergyPortal == null ? false : log.ModuleSynergyPortal),
                          SecurityKeyID = log.SecurityKeyID,
                          IsPolicyStatus = log.IsPolicyStatus,
                          CreatedAt = log.CreatedAt,
                          UpdatedAt = log.UpdatedAt,
                          Name = log.Name,
                          Color = log.Color,
                          IsActive = log.IsActive,
                          IsDeleted = log.IsDeleted,
                      }).OrderBy(s => s.Name).ToList();

                    return status;
                }
                else if (securityId == 197)
                {
                    // Id 197 uses the synergy-portal key. It is tested after 273, but every test
                    // is an exact equality, so reordering the else-if chain would not change which
                    // branch runs.
                    var AccountTypeBySecurityId = "ModuleSynergyPortalWithDelete";
                    status = dataContext.Status.SqlQuery("GetAllStatusByModule @p0", AccountTypeBySecurityId)
                      .Select(log => new DTO.StatusModel
                      {
                          Id = log.Id,
                          IsFinal = log.IsFinal,
                          IsSuccesful = log.IsSuccesful,
                          ModuleProcessing = (log.ModuleProcessing == null ? false : log.ModuleProcessing),
                          ModuleLeads = (log.ModuleLeads == null ? false : log.ModuleLeads),
                          ModuleAdvisor = (log.ModuleAdvisor == null ? false : log.ModuleAdvisor),
                          ModuleWebForms = (log.ModuleWebForms == null ? false : log.ModuleWebForms),
                          ModuleTestFlows = (log.ModuleTestFlows == null ? false : log.ModuleTestFlows),
                          ModuleIssueTracker = (log.ModuleIssueTracker == null ? false : log.ModuleIssueTracker),
                          ModuleQuestionnaires = (log.ModuleQuestionnaires == null ? false : log.ModuleQuestionnaires),
                          ModuleSales = (log.ModuleSales == null ? false : log.ModuleSales),
                          ModuleSynergyPortal = (log.ModuleSynergyPortal == null ? false : log.ModuleSynergyPortal),
                          SecurityKeyID = log.SecurityKeyID,
                          IsPolicyStatus = log.IsPolicyStatus,
                          CreatedAt = log.CreatedAt,
                          UpdatedAt = log.UpdatedAt,
                          Name = log.Name,
                          Color = log.Color,
                          IsActive = log.IsActive,
                          IsDeleted = log.IsDeleted,
                      }).OrderBy(s => s.Name).ToList();

                    return status;
                }
                else
                {
                    // Any id not matched above, such as 0, 3 or a negative number, gets the empty
                    // list created at the start. There is no database call and nothing is logged.
                    return status;
                }
                
                

            }
            catch (Exception e)
            {
                // A logger is created only when something has failed. The method keeps no logging
                // state between calls.
                ErrorHanddling.ErrorLogHandling objError = new ErrorHanddling.ErrorLogHandling();
                // The log entry holds an empty first value, the fixed text "System", this method's
                // location string, the stack trace, the exception message and a fixed description.
                // If SaveError itself throws, that new exception leaves the method instead of the
                // original one.
                objError.SaveError("", "System", "StatusRepository/GetAllStatusBySecurityId", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get All Status By Security Id");
                // Rethrowing after logging means a failed query never produces a partial or empty
                // list. Callers see the exception and must handle it themselves, and it is logged
                // once here before it leaves.
                throw e;
            }
        }
    }
}
