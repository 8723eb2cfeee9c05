/*
 * Reads and replaces the ordered tab rows attached to one policy configuration, mapping database
 * entities to PolicyConfigurationTabModel objects. The read filters by configuration ID and sorts
 * by DisplayOrder. The update deletes every existing row for the configuration taken from the
 * first model, then adds one new row per model with renumbered orders. Both methods log failures
 * through ErrorLogHandling, but the read rethrows while the update reports failure by returning
 * false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository
{
    public class PolicyConfigurationTabRepository : BaseRepository<PolicyConfigurationTab, CalvoVioDBContext>, IPolicyConfigurationTabRepository
    {


        /// <summary>
        /// The projection runs inside the query, so only the four listed fields are filled. An ID
        /// with no rows gives an empty list, not null.
        /// </summary>
        public IList<PolicyConfigurationTabModel> GetAllPolicyConfigurationTabByConfigurationID(int configurationID)
        {
            List<PolicyConfigurationTabModel> configurationTabs;
            try
            {
                configurationTabs = dataContext.PolicyConfigurationTabs.Where(pct => pct.PolicyConfigurationID == configurationID)
                                                                        .Select(p => new PolicyConfigurationTabModel()
                                                                        {
                                                                            PolicyConfigurationTabID = p.PolicyConfigurationTabID,
                                                                            PolicyConfigurationID = p.PolicyConfigurationID,
                                                                            DisplayOrder = p.DisplayOrder,
                                                                            TabID = p.TabID
                                                                        })
                                                                        .OrderBy(p => p.DisplayOrder).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "PolicyConfigurationTabRepository/GetAllPolicyConfigurationTabByConfigurationID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Policy Configuration Tab By ConfigurationID in Policy Configuration Tab Repository");
                // The caller still receives the exception after it has been logged.
                throw ex;
            }
            return configurationTabs;
           
        }
        public bool UpdatePolicyConfigurationTabData(List<PolicyConfigurationTabModel> policyconfigurationTabs)
        {
            try
            {
                int id = policyconfigurationTabs.FirstOrDefault().PolicyConfigurationID;
                List<PolicyConfigurationTab> del = dataContext.PolicyConfigurationTabs.Where(p => p.PolicyConfigurationID == id).ToList();
                foreach (PolicyConfigurationTab t in del)
                {
                    this.Delete(t);
                }
                // Incoming DisplayOrder values are ignored and replaced by list position, starting
                // at 2. For example, three models become 2, 3 and 4.
                int i = 2;

                foreach (PolicyConfigurationTabModel j in policyconfigurationTabs)
                {
                    PolicyConfigurationTab m = new PolicyConfigurationTab();
                    m.PolicyConfigurationID = j.PolicyConfigurationID;
                    m.TabID = j.TabID;
                    m.DisplayOrder = i;
                    this.AddNew(m);
                    i++;
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "PolicyConfigurationTabRepository/UpdatePolicyConfigurationTabData", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Policy Configuration Tab Data in Policy Configuration Tab Repository");
                // Callers see only false because the exception is swallowed. This method makes no
                // attempt to restore rows already passed to Delete before the failure.
                return false;
            }
        }

    }
}
