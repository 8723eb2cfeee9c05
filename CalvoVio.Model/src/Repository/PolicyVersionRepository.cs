/*
 * Reads and writes policy versions through Entity Framework, mapping PolicyVersion rows to
 * PolicyVersionModel objects and back on top of the base repository's dataContext, AddNew, Update,
 * Delete and GetBy. Each version belongs to a policy by PolicyID and carries a dotted name;
 * AddNewFinalPolicyVersion builds that name from the policy's newest version through
 * GetNewVersionModel. The approval methods first clear IsApproved through
 * UpdatePolicyVersionIsApprovedFalse, then approve the chosen version, record a PolicyInteraction
 * and evict that policy's cached interaction list. Write methods other than DeletePolicyVersion
 * log entity validation failures and report them as 0 or false, and rethrow any other exception.
 */
namespace CalvoVio.Model.Repository
{
    using CalvoVio.DAL.Entity;
    using CalvoVio.Model.DTO;
    using CalvoVio.Model.Helper;
    using CalvoVio.Model.Repository.Interface;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    using CalvoVio.ErrorHanddling;
    using System.Data.Entity.Validation;

    /// <summary>
    /// Repository for PolicyVersion entities. The methods here hand out PolicyVersionModel objects
    /// and never return tracked entities to callers.
    /// </summary>
    public class PolicyVersionRepository : BaseRepository<PolicyVersion, CalvoVio.DAL.CalvoVioDBContext>, IPolicyVersionRepository
    {
        /// <summary>
        /// Each repository instance gets its own CacheProvider. It is used only to remove the
        /// "GetAllPolicyInteraction_" key for a policy after a PolicyInteraction row is saved, so
        /// the next read of that policy's interactions is loaded again.
        /// </summary>
        private CacheProvider cacheProvider = new CacheProvider();

        #region "CRUD"

        /// <summary>
        /// Get Policy Version By Policy Version ID
        /// </summary>
        /// <param name="policyVersionID"></param>
        /// <returns></returns>
        public PolicyVersionModel GetPolicyVersionByPolicyVersionID(int policyVersionID)
        {
            // Errors are logged under this method's name before being rethrown, so the caller
            // still sees the failure.
            try
            {
                // The projection runs inside the query, so only the listed columns are read.
                // FirstOrDefault yields null when no row has this ID, and the method then returns
                // null rather than throwing.
                var policyVerdetail = dataContext.PolicyVersions.Where(policydetail => policydetail.PolicyVersionID == policyVersionID).Select(policydetail => new PolicyVersionModel
                {
                    PolicyVersionID = policydetail.PolicyVersionID,
                    PolicyID = policydetail.PolicyID,
                    PolicyVersionDate = policydetail.PolicyVersionDate,
                    ItemsComments = policydetail.ItemsComments,
                    PublicComments = policydetail.PublicComments,
                    QuoteKindID = policydetail.QuoteKindID,
                    SumItems = policydetail.SumItems,
                    PolicyVersionName = policydetail.PolicyVersionName,
                    ManualDiscount = policydetail.ManualDiscount,
                    SumItemsAdditions = policydetail.SumItemsAdditions,
                    SumItemsDeductions = policydetail.SumItemsDeductions,
                    SumFlatPrice = policydetail.SumFlatPrice,
                    SumRecurrentPrice = policydetail.SumRecurrentPrice,
                    UpdatedAt = policydetail.UpdatedAt,
                    CreatedAt = policydetail.CreatedAt,
                    CreatedUser = policydetail.CreatedUser,
                    UpdatedUser = policydetail.UpdatedUser,
                    SignaturePath = policydetail.SignaturePath,
                    IsApproved = policydetail.IsApproved,
                    IsSigned = policydetail.IsSigned
                }).FirstOrDefault();

                // Unlike the list methods, this result includes PublicComments as well as
                // SignaturePath, IsApproved and IsSigned.
                return policyVerdetail;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objerr = new ErrorLogHandling();
                objerr.SaveError("", "System", "PolicyVersionRepository/GetPolicyVersionByPolicyVersionID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Policy Version By Policy Version ID");
                throw ex;
            }
        }

        /// <summary>
        /// Get All Policy Version
        /// </summary>
        /// <returns></returns>
        public IList<PolicyVersionModel> GetAllPolicyVersion()
        {
            // Any failure during the query or ToList is logged with this method's name and then
            // rethrown.
            try
            {
                // This projection leaves out PublicComments, SignaturePath, IsApproved and
                // IsSigned, so those members stay at their default values in every returned model.
                var policyVerdetail = dataContext.PolicyVersions.
                Select(policydetail => new PolicyVersionModel
                {
                    PolicyVersionID = policydetail.PolicyVersionID,
                    PolicyID = policydetail.PolicyID,
                    PolicyVersionDate = policydetail.PolicyVersionDate,
                    ItemsComments = policydetail.ItemsComments,
                    QuoteKindID = policydetail.QuoteKindID,
                    SumItems = policydetail.SumItems,
                    PolicyVersionName = policydetail.PolicyVersionName,
                    ManualDiscount = policydetail.ManualDiscount,
                    SumItemsAdditions = policydetail.SumItemsAdditions,
                    SumItemsDeductions = policydetail.SumItemsDeductions,
                    SumFlatPrice = policydetail.SumFlatPrice,
                    SumRecurrentPrice = policydetail.SumRecurrentPrice,
                    UpdatedAt = policydetail.UpdatedAt,
                    CreatedAt = policydetail.CreatedAt,
                    CreatedUser = policydetail.CreatedUser,
                    UpdatedUser = policydetail.UpdatedUser,
                });

                // The query runs only at ToList. Sorting compares the name as text: "1.0.9" comes
                // before "1.1.0", as in version order, but that match holds only while every part
                // of the name has a single digit.
                var model = policyVerdetail.OrderBy(p => p.PolicyVersionName).ToList();
                return model;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objerr = new ErrorLogHandling();
                objerr.SaveError("", "System", "PolicyVersionRepository/GetAllPolicyVersion", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Policy Version");
                throw ex;
            }
        }

        /// <summary>
        /// Add Policy Version
        /// </summary>
        /// <param name="policyversionModel"></param>
        public int AddPolicyVersion(PolicyVersionModel policyversionModel)
        {
            // Validation failures are logged and turned into a return value of 0. Every other
            // exception is rethrown unchanged.
            try
            {
                // PolicyVersionDate and CreatedAt are stamped with the server's local time, and
                // any dates on the model are ignored. UpdatedAt and UpdatedUser are not set, and
                // neither are the approval or signature fields.
                var policyversion = new PolicyVersion
                {
                    PolicyVersionID = policyversionModel.PolicyVersionID,
                    PolicyID = policyversionModel.PolicyID,
                    PolicyVersionDate = DateTime.Now,
                    PublicComments = policyversionModel.PublicComments,
                    ItemsComments = policyversionModel.ItemsComments,
                    QuoteKindID = policyversionModel.QuoteKindID,
                    SumItems = policyversionModel.SumItems,
                    PolicyVersionName = policyversionModel.PolicyVersionName,
                    ManualDiscount = policyversionModel.ManualDiscount,
                    SumItemsAdditions = policyversionModel.SumItemsAdditions,
                    SumItemsDeductions = policyversionModel.SumItemsDeductions,
                    SumFlatPrice = policyversionModel.SumFlatPrice,
                    SumRecurrentPrice = policyversionModel.SumRecurrentPrice,
                    CreatedAt = DateTime.Now,
                    CreatedUser = policyversionModel.CreatedUser,
                };

                this.AddNew(policyversion);
                // This returns the entity's PolicyVersionID as it stands after AddNew. A caller
                // should treat 0 as the failure result from the validation handler below.
                return policyversion.PolicyVersionID;
            }
            catch (DbEntityValidationException e)
            {
                // This builds a readable text for the error log: a header line naming the entity
                // type and its state, then one "- Property" line per failing property.
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                         eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objerr = new ErrorLogHandling();
                objerr.SaveError("", "System", "PolicyVersionRepository/AddPolicyVersion", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
                // Callers receive 0 instead of an exception, so they must check the returned ID.
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update Policy Version
        /// </summary>
        /// <param name="policyversionModel"></param>
        /// <returns></returns>
        public bool UpdatePolicyVersion(PolicyVersionModel policyversionModel)
        {
            // This overwrites an existing row with the model's values. The result is false when no
            // row has the model's PolicyVersionID, and also when validation fails.
            try
            {
                // The row is loaded through dataContext so that the changes below apply to the
                // tracked entity before Update is called.
                PolicyVersion policyVer = dataContext.PolicyVersions.FirstOrDefault(policyversionObj => policyversionObj.PolicyVersionID == policyversionModel.PolicyVersionID);

                if (policyVer != null)
                {
                    policyVer.PolicyVersionID = policyversionModel.PolicyVersionID;
                    policyVer.PolicyID = policyversionModel.PolicyID;
                    // The version date is reset to the current time on every update, not kept from
                    // creation.
                    policyVer.PolicyVersionDate = DateTime.Now;
                    policyVer.ItemsComments = policyversionModel.ItemsComments;
                    policyVer.PublicComments = policyversionModel.PublicComments;
                    policyVer.QuoteKindID = policyversionModel.QuoteKindID;
                    policyVer.SumItems = policyversionModel.SumItems;
                    policyVer.PolicyVersionName = policyversionModel.PolicyVersionName;
                    policyVer.ManualDiscount = policyversionModel.ManualDiscount;
                    policyVer.SumItemsAdditions = policyversionModel.SumItemsAdditions;
                    policyVer.SumItemsDeductions = policyversionModel.SumItemsDeductions;
                    policyVer.SumFlatPrice = policyversionModel.SumFlatPrice;
                    policyVer.SumRecurrentPrice = policyversionModel.SumRecurrentPrice;
                    policyVer.UpdatedAt = DateTime.Now;
                    // The updating user comes from the session, not from the model. CreatedAt and
                    // CreatedUser are left untouched.
                    policyVer.UpdatedUser = SessionHelper.UserID;
                    // IsApproved, IsSigned and SignaturePath are not copied from the model.
                    // Approval and signature changes go only through the dedicated methods further
                    // down.
                    this.Update(policyVer);
                    return true;
                }
                return false;
            }
            catch (DbEntityValidationException e)
            {
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                         eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                // This logs the collected validation text under this method's name, and the caller
                // receives false.
                ErrorLogHandling objerr = new ErrorLogHandling();
                objerr.SaveError("", "System", "PolicyVersionRepository/UpdatePolicyVersion", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Delete policy version
        /// </summary>
        /// <param name="policyversionID"></param>
        /// <returns></returns>
        public bool DeletePolicyVersion(int policyversionID)
        {
            // Deleting an ID that does not exist is not an error. The method skips the Delete call
            // and still returns true.
            try
            {
                // GetBy comes from the base repository and is expected to yield null when no
                // version matches the predicate.
                PolicyVersion policyversion = this.GetBy(pv => pv.PolicyVersionID == policyversionID);
                if (policyversion != null)
                {
                    this.Delete(policyversion);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Failures here, including ones raised by Delete, are logged and then rethrown.
                // This method has no separate validation handler.
                ErrorLogHandling objerr = new ErrorLogHandling();
                objerr.SaveError("", "System", "PolicyVersionRepository/DeletePolicyVersion", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Policy Version");
                throw ex;
            }
        }

        /// <summary>
        /// AddNewFinalPolicyVersion for Final Offert
        /// </summary>
        /// <param name="policyversionModel"></param>
        /// <returns></returns>
        public int AddNewFinalPolicyVersion(PolicyVersionModel policyversionModel)
        {
            // This works like AddPolicyVersion, but it first assigns the next version name for the
            // policy. It also writes that name back onto the caller's model object.
            try
            {
                // The "newest" version is the one with the highest PolicyVersionID for this
                // policy, not the one with the highest name.
                var lastPolicyVersion = dataContext.PolicyVersions.Where(p => p.PolicyID == policyversionModel.PolicyID).OrderByDescending(p => p.PolicyVersionID).FirstOrDefault();
                if (lastPolicyVersion == null)
                {
                    // The first version of a policy always starts at "1.0.0", whatever name the
                    // caller supplied.
                    policyversionModel.PolicyVersionName = "1.0.0";
                }
                else
                {
                    // For example, if the newest version is named "1.0.9", the new version becomes
                    // "1.1.0".
                    policyversionModel.PolicyVersionName = GetNewVersionModel(lastPolicyVersion.PolicyVersionName);
                }

                // Unlike AddPolicyVersion, this entity also copies UpdatedUser from the model.
                var policyversion = new PolicyVersion
                {
                    PolicyVersionID = policyversionModel.PolicyVersionID,
                    PolicyID = policyversionModel.PolicyID,
                    PolicyVersionDate = DateTime.Now,
                    PublicComments = policyversionModel.PublicComments,
                    ItemsComments = policyversionModel.ItemsComments,
                    QuoteKindID = policyversionModel.QuoteKindID,
                    SumItems = policyversionModel.SumItems,
                    PolicyVersionName = policyversionModel.PolicyVersionName,
                    ManualDiscount = policyversionModel.ManualDiscount,
                    SumItemsAdditions = policyversionModel.SumItemsAdditions,
                    SumItemsDeductions = policyversionModel.SumItemsDeductions,
                    SumFlatPrice = policyversionModel.SumFlatPrice,
                    SumRecurrentPrice = policyversionModel.SumRecurrentPrice,
                    CreatedAt = DateTime.Now,
                    CreatedUser = policyversionModel.CreatedUser,
                    UpdatedUser = policyversionModel.UpdatedUser
                };
                this.AddNew(policyversion);
                return policyversion.PolicyVersionID;
            }
            catch (DbEntityValidationException e)
            {
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                         eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objerr = new ErrorLogHandling();
                objerr.SaveError("", "System", "PolicyVersionRepository/AddNewFinalPolicyVersion", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
                // As in AddPolicyVersion, 0 signals a validation failure that has already been
                // logged.
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This increments a three-part dotted name with carries. The last part goes up by one
        /// unless it is exactly 9. At 9 it resets to 0 and the middle part goes up; if the middle
        /// part is also 9, it resets too and the first part goes up. For example, "1.0.0" becomes
        /// "1.0.1", "1.0.9" becomes "1.1.0", and "1.9.9" becomes "2.0.0".
        /// </summary>
        public string GetNewVersionModel(string oldVersion)
        {
            var newVersion = string.Empty;
            // A null or empty name skips the arithmetic, and the fixed string returned at the end
            // of the method is used instead.
            if (!string.IsNullOrEmpty(oldVersion))
            {
                // The name must have at least three dot-separated parts that parse as integers.
                // Fewer parts raise IndexOutOfRangeException, and non-numeric parts raise
                // FormatException from Convert.ToInt32. Any parts after the third are dropped.
                var result = oldVersion.Split('.');
                // Only the exact value 9 triggers the carry. A last part of 12 simply becomes 13,
                // so "1.0.12" turns into "1.0.13".
                if (Convert.ToInt32(result[2]) != 9)
                {
                    var third = Convert.ToInt32(result[2]) + 1;
                    // The first two parts are copied back as the original text, so any leading
                    // zeros or spaces in them are kept.
                    newVersion = Convert.ToString(result[0]) + "." + Convert.ToString(result[1]) + "." + Convert.ToString(third);
                }
                else
                {
                    var third = 0;
                    if (Convert.ToInt32(result[1]) != 9)
                    {
                        int second = Convert.ToInt32(result[1]) + 1;
                        newVersion = Convert.ToString(result[0]) + "." + Convert.ToString(second) + "." + Convert.ToString(third);
                    }
                    else
                    {
                        int second = 0;
                        int first = Convert.ToInt32(result[0]) + 1;
                        // When both lower parts are 9, the first part goes up by one and both
                        // lower parts become 0. For example, "3.9.9" becomes "4.0.0".
                        newVersion = Convert.ToString(first) + "." + Convert.ToString(second) + "." + Convert.ToString(third);
                    }
                }
                return newVersion;
            }
            return "7.9.9";
        }

        /// <summary>
        /// Get All Policy Version by PolicyID
        /// </summary>
        /// <returns></returns>
        public IList<PolicyVersionModel> GetAllPolicyVersionByPolicyID(int policyId)
        {
            // This lists every version of one policy, sorted by name. An unknown policyId gives an
            // empty list, not null.
            try
            {

                // Nothing runs yet at this point. The filter and the projection below are combined
                // into a single query when ToList is called.
                var policyVerdetail = dataContext.PolicyVersions.Where(policydetail => policydetail.PolicyID == policyId);

                var policyVerdetail1 = policyVerdetail.Select(policydetail => new PolicyVersionModel
                {
                    PolicyVersionID = policydetail.PolicyVersionID,
                    PolicyID = policydetail.PolicyID,
                    PolicyVersionDate = policydetail.PolicyVersionDate,
                    ItemsComments = policydetail.ItemsComments,
                    QuoteKindID = policydetail.QuoteKindID,
                    QuoteKindName = dataContext.QuoteKinds.Where(k => k.QuoteKindID == policydetail.QuoteKindID).Select(k => k.QuoteKindName).FirstOrDefault(),
                    SumItems = policydetail.SumItems,
                    PolicyVersionName = policydetail.PolicyVersionName,
                    ManualDiscount = policydetail.ManualDiscount,
                    SumItemsAdditions = policydetail.SumItemsAdditions,
                    SumItemsDeductions = policydetail.SumItemsDeductions,
                    SumFlatPrice = policydetail.SumFlatPrice,
                    SumRecurrentPrice = policydetail.SumRecurrentPrice,
                    UpdatedAt = policydetail.UpdatedAt,
                    CreatedAt = policydetail.CreatedAt,
                    CreatedUser = policydetail.CreatedUser,
                    UpdatedUser = policydetail.UpdatedUser,
                    IsApproved = policydetail.IsApproved,
                    IsSigned = policydetail.IsSigned,
                    SignaturePath = policydetail.SignaturePath,
                });

                // The sort is on the text of the name, so it matches version order only while
                // every part has one digit. This list also leaves out PublicComments.
                var model = policyVerdetail1.OrderBy(p => p.PolicyVersionName).ToList();
                return model;
            }
            catch (Exception ex)
            {
                // Errors are logged with this method's name and then rethrown to the caller.
                ErrorLogHandling objerr = new ErrorLogHandling();
                objerr.SaveError("", "System", "PolicyVersionRepository/GetAllPolicyVersionByPolicyID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Policy Version By PolicyID");
                throw ex;
            }
        }

        /// <summary>
        /// Update Policy Version For IsApproved
        /// </summary>
        /// <param name="id"></param>
        /// <param name="pid"></param>
        /// <returns></returns>
        public bool UpdatePolicyVersionForIsApproved(int id, int pid)
        {
            // This makes version id the approved version of policy pid and records the approval as
            // a PolicyInteraction. It returns false when id does not exist or when validation
            // fails.
            try
            {

                // Only the first approved version found for pid is cleared here. If several
                // versions of the policy are flagged, the others keep their flag;
                // UpdatePolicyVersionForFinalizePolicy instead clears all of them.
                PolicyVersion policyVersionObj = dataContext.PolicyVersions.FirstOrDefault(policyversionObj => policyversionObj.IsApproved == true && policyversionObj.PolicyID == pid);
                if (policyVersionObj != null)
                {
                    // Clearing happens before approving. If id is the version that was already
                    // approved, it is switched off here and then set back to true below.
                    UpdatePolicyVersionIsApprovedFalse(policyVersionObj.PolicyVersionID);
                }
                // Version id is loaded by its ID alone, without checking that it belongs to pid.
                // The interaction below uses this version's own PolicyID.
                PolicyVersion policyVer = dataContext.PolicyVersions.FirstOrDefault(policyversionObj => policyversionObj.PolicyVersionID == id);
                if (policyVer != null)
                {
                    policyVer.UpdatedAt = DateTime.Now;
                    policyVer.UpdatedUser = SessionHelper.UserID;
                    policyVer.IsApproved = true;
                    this.Update(policyVer);

                    var language = SessionHelper.CurrentCulture;
                    var policyinteraction = new PolicyInteraction();
                    policyinteraction.PolicyID = Convert.ToInt32(policyVer.PolicyID);
                    // A culture of "en" in any letter case gets the English remark. Any other
                    // culture gets the Dutch remark.
                    if ((language.ToLower() == "en"))

                    {
                        policyinteraction.Remarks = "The Policy is finalized and the version\u00A0" + policyVer.PolicyVersionName + " has been approved";
                    }
                    else
                    {
                        policyinteraction.Remarks = "De offerte is afgesloten en de versie " + policyVer.PolicyVersionName + " is geaccordeerd";
                    }

                    policyinteraction.CreatedUser = SessionHelper.UserID;
                    policyinteraction.CreatedAt = DateTime.Now;
                    dataContext.PolicyInteractions.Add(policyinteraction);
                    // This SaveChanges call stores the interaction. Anything else still pending on
                    // the shared dataContext is saved along with it.
                    dataContext.SaveChanges();
                    var policyID = policyinteraction.PolicyID;
                    // The cached interaction list for this policy is evicted only after the save
                    // succeeds, so readers cannot reload a list that lacks the new row.
                    cacheProvider.Remove("GetAllPolicyInteraction_" + policyinteraction.PolicyID);
                    return true;
                }
                return false;
            }
            catch (DbEntityValidationException e)
            {
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                         eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objerr = new ErrorLogHandling();
                objerr.SaveError("", "System", "PolicyVersionRepository/UpdatePolicyVersionForIsApproved", e.StackTrace.ToString(), e.Message.ToString(), outputLines);

                // A validation failure from this method's own save is logged and reported as
                // false. By then the earlier un-approval may already have been applied by its own
                // Update call.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update Policy Version IsApproved to False 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool UpdatePolicyVersionIsApprovedFalse(int id)
        {
            // This clears the approval flag of one version and stamps the updating user and time.
            // It returns false when the ID is unknown or when validation fails.
            try
            {
                PolicyVersion policyVersionObj = dataContext.PolicyVersions.FirstOrDefault(policyversionObj => policyversionObj.PolicyVersionID == id);
                if (policyVersionObj != null)
                {
                    policyVersionObj.UpdatedAt = DateTime.Now;
                    policyVersionObj.UpdatedUser = SessionHelper.UserID;
                    policyVersionObj.IsApproved = false;
                    // The other approval methods call this once for each version they un-approve,
                    // so each call loads the row and runs Update separately.
                    this.Update(policyVersionObj);
                    return true;
                }
                return false;
            }
            catch (DbEntityValidationException e)
            {
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                         eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objerr = new ErrorLogHandling();
                objerr.SaveError("", "System", "PolicyVersionRepository/UpdatePolicyVersionIsApprovedFalse", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
                // When this method is called from the approval methods, they ignore a false result
                // here and go on to approve the target version anyway.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update Policy Version For Finalize Policy
        /// </summary>
        /// <param name="id"></param>
        /// <param name="pid"></param>
        /// <returns></returns>
        public bool UpdatePolicyVersionForFinalizePolicy(int id, int pid)
        {
            // This works like UpdatePolicyVersionForIsApproved, except that it clears IsApproved
            // on every version of policy pid, not just the first approved one.
            try
            {

                // The full list is loaded first, and each version is then updated one by one
                // through UpdatePolicyVersionIsApprovedFalse. That means one lookup and one Update
                // per version.
                IList<PolicyVersion> policyVersionObj = dataContext.PolicyVersions.Where(policyversionObj => policyversionObj.PolicyID == pid).ToList();
                // The target is read before the clearing loop. If it belongs to pid, its tracked
                // entity is set to false by the loop and then set back to true below.
                var policyVersObject = dataContext.PolicyVersions.Where(pv => pv.PolicyVersionID == id).FirstOrDefault();
                foreach (PolicyVersion p in policyVersionObj)
                {
                    UpdatePolicyVersionIsApprovedFalse(p.PolicyVersionID);
                }

                if (policyVersObject != null)
                {
                    policyVersObject.UpdatedAt = DateTime.Now;
                    policyVersObject.UpdatedUser = SessionHelper.UserID;
                    policyVersObject.IsApproved = true;
                    this.Update(policyVersObject);
                    var language = SessionHelper.CurrentCulture;
                    var policyinteraction = new PolicyInteraction();
                    policyinteraction.PolicyID = Convert.ToInt32(policyVersObject.PolicyID);
                    // The remark uses the same language rule as UpdatePolicyVersionForIsApproved:
                    // "en" gets English text, and everything else gets Dutch.
                    if ((language.ToLower() == "en"))
                    {
                        policyinteraction.Remarks = "The Policy is finalized and the version\u00A0" + policyVersObject.PolicyVersionName + " has been approved";
                    }
                    else
                    {
                        policyinteraction.Remarks = "De offerte is afgesloten en de versie " + policyVersObject.PolicyVersionName + " is geaccordeerd";
                    }

                    policyinteraction.CreatedUser = SessionHelper.UserID;
                    policyinteraction.CreatedAt = DateTime.Now;
                    dataContext.PolicyInteractions.Add(policyinteraction);
                    dataContext.SaveChanges();
                    var policyID = policyinteraction.PolicyID;
                    // The cached interaction list for this policy is removed after the save, so
                    // the new remark appears on the next read.
                    cacheProvider.Remove("GetAllPolicyInteraction_" + policyinteraction.PolicyID);
                    return true;
                }
                return false;
            }
            catch (DbEntityValidationException e)
            {
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                         eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objerr = new ErrorLogHandling();
                objerr.SaveError("", "System", "PolicyVersionRepository/UpdatePolicyVersionForFinalizePolicy", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update Policy Version Signature
        /// </summary>
        /// <param name="policyversionModel"></param>
        /// <returns></returns>
        public bool UpdatePolicyVersionSignature(PolicyVersionModel policyversionModel)
        {
            // When the model carries a signature, it is saved as a PNG file, and the version is
            // marked as signed and approved with an interaction recorded. When the signature is
            // null, the stored path is cleared and IsSigned is set to false. The result is false
            // only when the version is missing or validation fails.
            try
            {
                PolicyVersion policyVer = dataContext.PolicyVersions.FirstOrDefault(policyversionObj => policyversionObj.PolicyVersionID == policyversionModel.PolicyVersionID);
                if (policyVer != null)
                {
                    if (policyversionModel.SignaturePath != null)
                    {
                        policyVer.PolicyVersionID = policyversionModel.PolicyVersionID;

                        IQuoteSettingRepository quoteSettingRepository = new QuoteSettingRepository();
                        var quoteSetting = new QuoteSettingModel();
                        // The signature folder comes from the first quote configuration setting.
                        // This code assumes such a setting exists and that its SignatureUNCPath is
                        // not null.
                        quoteSetting = quoteSettingRepository.GetAllQuoteConfigurationSetting().FirstOrDefault();

                        var unc = quoteSetting.SignatureUNCPath;
                        // Each double backslash becomes a single one. For a setting of
                        // "\\host\share\", this gives "\host\share\"; because there is no drive
                        // colon, one backslash is added back below, giving "\\host\share\". A
                        // drive path such as "D:\sig\" is left unchanged.
                        unc = unc.Replace(@"\\", @"\");
                        // The file is named after the version ID, so signing the same version
                        // again overwrites its earlier image.
                        var filename = policyVer.PolicyVersionID + ".png";

                        if (!unc.Contains(":"))
                        {
                            unc = @"\" + unc;
                        }
                        // SignaturePath is expected to be a data URL of the form
                        // "prefix,base64data". The part after the first comma is decoded; if there
                        // is no comma, indexing it raises IndexOutOfRangeException.
                        var path = policyversionModel.SignaturePath.Split(',');
                        var imgString = path[1].ToString();
                        byte[] bytes =
                            Convert.FromBase64String(imgString);

                        // The folder and the file name are simply joined together, so the
                        // configured path must end with a backslash. An invalid Base64 string or
                        // an I/O error ends up in the general handler, which logs it and rethrows.
                        System.IO.File.WriteAllBytes(unc + filename, bytes);
                        // The caller's model is updated with the full path of the file, and the
                        // entity stores that same path.
                        policyversionModel.SignaturePath = unc + filename;
                        policyVer.SignaturePath = policyversionModel.SignaturePath;

                        policyVer.IsSigned = true;
                        // Signing also approves this version, but it does not clear IsApproved on
                        // the policy's other versions.
                        policyVer.IsApproved = true;
                        policyVer.UpdatedAt = DateTime.Now;
                        policyVer.UpdatedUser = SessionHelper.UserID;
                        this.Update(policyVer);

                        var policyinteraction = new PolicyInteraction();
                        // The interaction's PolicyID is taken from the model, not from the stored
                        // entity.
                        policyinteraction.PolicyID = Convert.ToInt32(policyversionModel.PolicyID);

                        TranslatorHelper objTranslator = new TranslatorHelper();
                        List<ResourceEntry> ListResource = objTranslator.GetAllResources().ToList();
                        var keymsg = "Policy.ExternalPage.ApprovedMsg";
                        // The remark is the translated resource "Policy.ExternalPage.ApprovedMsg".
                        // The fixed English text below is used when that resource is missing or
                        // empty.
                        var _msg = ListResource.Where(i => i.Name == keymsg).Select(i => i.Value).FirstOrDefault();
                        if ((string.IsNullOrEmpty(_msg)))
                        {
                            _msg = "Policy agreed and signed online by customer";
                        }
                        policyinteraction.Remarks = _msg;
                        policyinteraction.CreatedUser = SessionHelper.UserID;
                        policyinteraction.CreatedAt = DateTime.Now;
                        dataContext.PolicyInteractions.Add(policyinteraction);
                        dataContext.SaveChanges();
                        var policyID = policyinteraction.PolicyID;
                        // The cached interaction list for the policy is evicted after the save, so
                        // the new "signed" remark becomes visible.
                        cacheProvider.Remove("GetAllPolicyInteraction_" + policyinteraction.PolicyID);
                        return true;
                    }
                    else
                    {
                        // In this branch SignaturePath is null, so the stored path is cleared.
                        // IsApproved keeps its current value, and no interaction is recorded.
                        policyVer.SignaturePath = policyversionModel.SignaturePath;
                        policyVer.IsSigned = false;
                        policyVer.UpdatedAt = DateTime.Now;
                        policyVer.UpdatedUser = SessionHelper.UserID;
                        this.Update(policyVer);
                        return true;
                    }
                }
                return false;
            }
            catch (DbEntityValidationException e)
            {
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                         eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objerr = new ErrorLogHandling();
                objerr.SaveError("", "System", "PolicyVersionRepository/UpdatePolicyVersionSignature", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
                return false;
            }
            catch (Exception ex)
            {
                // Unlike most methods here, this one logs non-validation errors such as file or
                // Base64 failures before rethrowing them.
                ErrorLogHandling objerr = new ErrorLogHandling();
                objerr.SaveError("", "System", "PolicyVersionRepository/UpdatePolicyVersionSignature", ex.StackTrace.ToString(), ex.Message.ToString(), "UpdatePolicyVersionSignature");
                throw ex;
            }
        }

        /// <summary>
        /// This creates a bare first version named "1.0.0" only when the policy has no versions
        /// yet, and returns its ID. For a policy that already has versions it adds nothing and
        /// returns 0.
        /// </summary>
        public int AddNewFinalPolicyVersionbyPolicyId(int policyId)
        {
            try
            {
                var policyversion = new PolicyVersion();
                // Only whether any version exists matters here. The newest row is fetched but none
                // of its values are used.
                var policyVersionObj = dataContext.PolicyVersions.Where(p => p.PolicyID == policyId).OrderByDescending(p => p.PolicyVersionID).FirstOrDefault();
                if (policyVersionObj == null)
                {
                    policyversion.PolicyID = policyId;
                    policyversion.PolicyVersionName = "1.0.0";
                    policyversion.CreatedAt = DateTime.Now;
                    policyversion.CreatedUser = SessionHelper.UserID;
                    // The new row has only PolicyID, name, creation time and session user set. All
                    // other fields keep their defaults.
                    this.AddNew(policyversion);
                    return policyversion.PolicyVersionID;
                }
                return 0;
            }
            catch (DbEntityValidationException e)
            {
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                         eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objerr = new ErrorLogHandling();
                objerr.SaveError("", "System", "PolicyVersionRepository/AddNewFinalPolicyVersionbyPolicyId", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
                // A validation failure also returns 0, so callers cannot tell it apart from "the
                // policy already has versions" by the return value alone.
                return 0;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objerr = new ErrorLogHandling();
                objerr.SaveError("", "System", "PolicyVersionRepository/AddNewFinalPolicyVersionbyPolicyId", ex.StackTrace.ToString(), ex.Message.ToString(), "AddNewFinalPolicyVersionbyPolicyId");
                // Other errors are logged under this method's name and then rethrown.
                throw ex;
            }
        }
        #endregion
    }
}
