/*
 * Stores and reads the links between quote versions and policy versions, and keeps each quote
 * version's assigned-to-policy flag matched to those links through QuoteVersionRepository. Adding
 * a link sets the flag to true. Replacing the links for a policy version clears the flag on every
 * old link's quote version before deleting it, then adds the new list. Every method logs an error
 * through ErrorLogHandling and rethrows it instead of returning a failure value.
 */
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Model.Repository
{
   /// <summary>
   /// Repository for QuoteVersionAssignPolicy rows in CalvoVioDBContext, built on BaseRepository's
   /// AddNew, Delete and dataContext.
   /// </summary>
   public class QuoteVersionAssignPolicyRepository : BaseRepository<QuoteVersionAssignPolicy, CalvoVioDBContext>, IQuoteVersionAssignPolicyRepository
    {
        //Add new Quote Version Assign Policy
        public bool AddQuoteVersionAssignPolicyData(IList<QuoteVersionAssignPolicyModel> quoteVersionAssignPolicyModel)
        {
            try
            {
                // Each model becomes its own new entity, so the list is stored in order, one row
                // and one flag update per item.
                foreach (QuoteVersionAssignPolicyModel quoteVersionAssignPolicy in quoteVersionAssignPolicyModel)
                {
                    QuoteVersionAssignPolicy quoteVersionAssignPolicyData = new QuoteVersionAssignPolicy();

                    quoteVersionAssignPolicyData.PolicyID = quoteVersionAssignPolicy.PolicyID;
                    quoteVersionAssignPolicyData.QuoteID = quoteVersionAssignPolicy.QuoteID;
                    quoteVersionAssignPolicyData.PolicyVersionID = quoteVersionAssignPolicy.PolicyVersionID;
                    quoteVersionAssignPolicyData.QuoteVersionID = quoteVersionAssignPolicy.QuoteVersionID;
                    // The flag is always set to true here, whatever IsAssignPolicyVersion the
                    // incoming model carries.
                    quoteVersionAssignPolicyData.IsAssignPolicyVersion = true;
                    //save New Quote Version Assign Policy
                    AddNew(quoteVersionAssignPolicyData);

                    // The stored QuoteVersionID is converted to the int that
                    // UpdateQuoteVersionForAssigntoPolicy takes.
                    int quoteVersionId = Convert.ToInt32(quoteVersionAssignPolicyData.QuoteVersionID);

                    //Update  Quote Version is Assign Policy Version
                    QuoteVersionRepository qur = new QuoteVersionRepository();
                    qur.UpdateQuoteVersionForAssigntoPolicy(quoteVersionId, true);              
                }

                // The method only ever reaches true; any failure leaves through the rethrow below.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling elh = new ErrorLogHandling();
                // The log call uses an empty first argument and "System" as the user, with the
                // method path identifying the source.
                elh.SaveError("", "System", "QuoteVersionAssignPolicyRepository/AddQuoteVersionAssignPolicyData", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Quote Version Assign Policy Repository");
                throw ex;
            }
        }

        //Get all Quote Version Assign Policy by Policy Version Id
        public IList<QuoteVersionAssignPolicyModel> GetAllQuoteVersionAssignPolicyByPolicyVersionId(int policyVersionId)
        {
            try
            {
                // Returns every link whose PolicyVersionID matches, sorted by PolicyID, or an
                // empty list when none match.
                List<QuoteVersionAssignPolicyModel> quoteVersionAssignPolicyData = dataContext.QuoteVersionAssignPolicies.Where(qut => qut.PolicyVersionID == policyVersionId).Select(qut => new QuoteVersionAssignPolicyModel
                {
                    PolicyID = qut.PolicyID,
                    PolicyVersionID = qut.PolicyVersionID,
                    QuoteID = qut.QuoteID,
                    QuoteVersionAssignPolicyID = qut.QuoteVersionAssignPolicyID,
                    QuoteVersionID = qut.QuoteVersionID,
                    IsAssignPolicyVersion = qut.IsAssignPolicyVersion
                }).OrderBy(q => q.PolicyID).ToList();

                return quoteVersionAssignPolicyData;
            }
            catch (Exception ex)
            {
                ErrorLogHandling elh = new ErrorLogHandling();
                elh.SaveError("", "System", "QuoteVersionAssignPolicyRepository/GetAllQuoteVersionAssignPolicyByPolicyVersionId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All QuoteVersion Assign Policy By Policy Version Id");
                throw ex;
            }
        }

        //Update Quote Version Assign Policy
        public bool UpdateAssignQuoteVersionMultiple(int policyversionId, IList<QuoteVersionAssignPolicyModel> quoteVersionAssignPolicyModel)
        {
            try
            {
                foreach (QuoteVersionAssignPolicyModel quoteversionassignpolicymodel in quoteVersionAssignPolicyModel)
                {
                    // The removal of the stored links runs inside the loop over the incoming
                    // models. For an empty list nothing is removed, nothing is added below, and
                    // the call still returns true. For example, passing zero models keeps every
                    // existing link for policyversionId.
                    List<QuoteVersionAssignPolicy> quoteVersionAssign = dataContext.QuoteVersionAssignPolicies.Where(c=>c.PolicyVersionID == policyversionId).ToList();
                    foreach (QuoteVersionAssignPolicy dde in quoteVersionAssign)
                    {
                      int versionId = Convert.ToInt32(dde.QuoteVersionID);
                        //Update Quote Version is not Assign Version
                      QuoteVersionRepository qr = new QuoteVersionRepository();
                      // The quote version is marked as no longer assigned before its link row is
                      // deleted.
                      qr.UpdateQuoteVersionForAssigntoPolicy(versionId,false);
                      Delete(dde);
                    }
                }

                // The new list is stored through AddQuoteVersionAssignPolicyData, which sets the
                // flag back to true on each listed quote version.
                if (quoteVersionAssignPolicyModel.Count > 0)
                {
                    AddQuoteVersionAssignPolicyData(quoteVersionAssignPolicyModel);
                }

                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // msgErr is reassigned for each failing entity, so the logged text holds the last
                // entity's header followed by its property errors.
                string msgErr = string.Empty;
                foreach (var validation in dbEx.EntityValidationErrors)
                {
                    msgErr = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:"
                        , validation.Entry.Entity.GetType().Name, validation.Entry.State);

                    foreach (var errlist in validation.ValidationErrors)
                    {
                        msgErr += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\""
                          , errlist.PropertyName, errlist.ErrorMessage);
                    }
                }
                // The validation details built above are logged as the description text in place
                // of a fixed message.
                ErrorLogHandling elh = new ErrorLogHandling();
                elh.SaveError("", "System", "QuoteVersionAssignPolicyRepository/UpdateAssignQuoteVersionMultiple", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), msgErr);
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling elh = new ErrorLogHandling();
                elh.SaveError("", "System", "QuoteVersionAssignPolicyRepository/UpdateAssignQuoteVersionMultiple", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Assign Quote Version Multiple");
                throw ex;
            }
        }
    }
}
