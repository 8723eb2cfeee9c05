/*
 * Reads and writes lead source channel rows through the Entity Framework context that comes from
 * BaseRepository, and maps each entity to a LeadSourceChannelModel for callers. The full list of
 * non-deleted channels is cached under the key "GetAllLeadSourceChannel" through a CacheProvider.
 * The add, update and delete methods remove that key so the next read reloads from the database.
 * Adding and updating also replace a channel's origin and cancellation-reason link rows, parsed
 * from comma-separated ID strings on the model, and clear the per-channel cancellation-reason
 * cache key. Every public method logs a failure through ErrorLogHandling and then rethrows it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Helper;
using CalvoVio.ErrorHanddling;
using System.Data.Entity.Validation;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Uses dataContext, AddNew, Update and GetBy from the base class, which is typed to the
    /// LeadSourceChannel entity and CalvoVioDBContext.
    /// </summary>
    public class LeadSourceChannelRepository: BaseRepository<LeadSourceChannel,CalvoVioDBContext>, ILeadSourceChannelRepository
    {
        /// <summary>
        /// The cache read in GetAllLeadSourceChannel and the Remove calls in the write methods all
        /// go through this one field.
        /// </summary>
        CacheProvider cacheProvider = new CacheProvider();

        /// <summary>
        /// The projection runs inside the query, so only the mapped columns are selected, and the
        /// result is null when no row has the ID. There is no IsDeleted filter, so soft-deleted
        /// channels are still returned. LeadSourceOriginID and CancellationReasonIds are not filled
        /// here and keep their defaults.
        /// </summary>
        public LeadSourceChannelModel GetLeadSourceChannelByLeadSourceChannelID(int leadSourceChannelId)
        {
            try
            {

                LeadSourceChannelModel leadsourcechannelmodel = dataContext.LeadSourceChannels.Where(lsc => lsc.LeadSourceChannelID == leadSourceChannelId)
                                                                .Select(lsc => new LeadSourceChannelModel
                                                                {
                                                                    LeadSourceChannelID = lsc.LeadSourceChannelID,
                                                                    ChannelDescription = lsc.ChannelDescription,
                                                                    CreatedAt = lsc.CreatedAt,
                                                                    CreatedUser = lsc.CreatedUser,
                                                                    UpdatedAt = lsc.UpdatedAt,
                                                                    IsActive = lsc.IsActive,
                                                                    UpdatedUser = lsc.UpdatedUser,
                                                                    IsDeleted = lsc.IsDeleted,
                                                                    IsAllowManualSelection=lsc.IsAllowManualSelection

                                                                }).FirstOrDefault();

                return leadsourcechannelmodel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Logs the stack trace and message, with this method's path as the source and
                // "System" as the user, then rethrows so callers still see the failure.
                errorLog.SaveError("", "System", "LeadSourceChannelRepository/GetLeadSourceChannelByLeadSourceChannelID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Lead Source Action By Lead Source Channel ID");
                throw ex;
            }
        }

        /// <summary>
        /// Returns channels with IsDeleted false, sorted by ChannelDescription, and serves them
        /// from the cache when the key is set. Inactive channels are included, because only
        /// IsDeleted filters the list.
        /// </summary>
        public IList<LeadSourceChannelModel> GetAllLeadSourceChannel()
        {
            try
            {
                List<LeadSourceChannelModel> listLeadSourceChannel = new List<LeadSourceChannelModel>();
                // This key is the same text that the write methods remove, so renaming it here
                // means renaming it in every Remove call.
                string key="";
                key = "GetAllLeadSourceChannel";
                // Two switches can keep the list out of the cache: a global flag from
                // CommanMethods and the DisableCacheByKey app setting. Neither is checked on the
                // read path, so an entry that is already set is still served.
                bool isDisableCache = CommanMethods.IsDisableCache();
                string isDisabled = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                if (cacheProvider.IsSet(key))
                {
                    listLeadSourceChannel = (List<LeadSourceChannelModel>)cacheProvider.Get(key);

                }
                else
                {
                    listLeadSourceChannel = dataContext.LeadSourceChannels.Where(lsc => lsc.IsDeleted == false).Select(lsc => new LeadSourceChannelModel
                    {
                        LeadSourceChannelID = lsc.LeadSourceChannelID,
                        ChannelDescription = lsc.ChannelDescription,
                        CreatedAt = lsc.CreatedAt,
                        CreatedUser = lsc.CreatedUser,
                        UpdatedAt = lsc.UpdatedAt,
                        IsActive = lsc.IsActive,
                        UpdatedUser = lsc.UpdatedUser,
                        IsDeleted = lsc.IsDeleted,
                        IsAllowManualSelection=lsc.IsAllowManualSelection
                    }).OrderBy(lsc => lsc.ChannelDescription).ToList();
                    // The key test is a case-insensitive substring match against the setting. For
                    // example, a setting of "getallleadsourcechannel,otherkey" stops this list
                    // from being cached, because the lowered setting contains the lowered key.
                    if (!isDisableCache && !isDisabled.ToLower().Contains(key.ToLower()))
                    {
                        // Only a database load reaches this point, so a cache hit never refreshes
                        // the entry; only a Remove in a write method forces a reload.
                        cacheProvider.Set(key, listLeadSourceChannel, 1440);
                    }
                }

                return listLeadSourceChannel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "LeadSourceChannelRepository/GetAllLeadSourceChannel", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Lead Source Channel");
                throw ex;
            }
        }


        /// <summary>
        /// Rows come from running the SQL text "GetAllLeadSourceChannel" through SqlQuery on the
        /// LeadSourceChannels set, so that command alone decides which rows come back. AsEnumerable
        /// moves the mapping and the sort by ChannelDescription into memory. Nothing is cached.
        /// </summary>
        public IList<LeadSourceChannelModel> GetAllActiveLeadSourceChannel()
        {
            try
            {
                List<LeadSourceChannelModel> listLeadSourceChannel = new List<LeadSourceChannelModel>();
               
                    listLeadSourceChannel = dataContext.LeadSourceChannels.SqlQuery("GetAllLeadSourceChannel").AsEnumerable().Select(lsc => new LeadSourceChannelModel
                    {
                        LeadSourceChannelID = lsc.LeadSourceChannelID,
                        ChannelDescription = lsc.ChannelDescription,
                        CreatedAt = lsc.CreatedAt,
                        CreatedUser = lsc.CreatedUser,
                        UpdatedAt = lsc.UpdatedAt,
                        IsActive = lsc.IsActive,
                        UpdatedUser = lsc.UpdatedUser,
                        IsDeleted = lsc.IsDeleted,
                        IsAllowManualSelection=lsc.IsAllowManualSelection
                    }).OrderBy(lsc => lsc.ChannelDescription).ToList();

              
                return listLeadSourceChannel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "LeadSourceChannelRepository/GetAllActiveLeadSourceChannel", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllActiveLeadSourceChannel");
                throw ex;
            }
        }



        /// <summary>
        /// Inserts a channel, then its origin links, then its cancellation-reason links, and
        /// returns the channel's ID as held by the entity after these saves.
        /// </summary>
        public int AddNewLeadSourceChannel(LeadSourceChannelModel leadSourceChannelModel)
        {
            try
            {
                // These start as empty arrays, so when the model's ID string is null the link
                // loops below add nothing.
                string[] arrLeadsourceoriginids = new string[0];
                if (leadSourceChannelModel.LeadSourceOriginID != null)
                {
                    // Trailing commas are trimmed before the split, so "3,7," becomes ["3","7"]
                    // with no empty last entry. The trimmed string is also written back onto the
                    // caller's model.
                    leadSourceChannelModel.LeadSourceOriginID = leadSourceChannelModel.LeadSourceOriginID.TrimEnd(',');
                    arrLeadsourceoriginids = leadSourceChannelModel.LeadSourceOriginID.Split(',');
                }

                string[] arrcancellationreason = new string[0];
                if (leadSourceChannelModel.CancellationReasonIds != null)
                {
                    leadSourceChannelModel.CancellationReasonIds = leadSourceChannelModel.CancellationReasonIds.TrimEnd(',');
                    arrcancellationreason = leadSourceChannelModel.CancellationReasonIds.Split(',');
                }


                LeadSourceChannel leadsourcechannel = new LeadSourceChannel();
                leadsourcechannel.LeadSourceChannelID = leadSourceChannelModel.LeadSourceChannelID;                
                leadsourcechannel.ChannelDescription = leadSourceChannelModel.ChannelDescription;
                leadsourcechannel.CreatedUser = leadSourceChannelModel.CreatedUser;
                // Only CreatedAt gets the current local time on insert; UpdatedAt is left unset
                // here.
                leadsourcechannel.CreatedAt = DateTime.Now;
                leadsourcechannel.UpdatedUser = leadSourceChannelModel.UpdatedUser;
                leadsourcechannel.IsActive = leadSourceChannelModel.IsActive;               
                leadsourcechannel.IsAllowManualSelection = leadSourceChannelModel.IsAllowManualSelection;
                // A new row always starts as not deleted, whatever the model says.
                leadsourcechannel.IsDeleted = false;
                AddNew(leadsourcechannel);
                // The cached full list is removed right after AddNew, before the link rows are
                // saved.
                cacheProvider.Remove("GetAllLeadSourceChannel");

                foreach (string strlsoid in arrLeadsourceoriginids)
                {
                    // Skips empty entries, such as the middle one in "3,,7". An entry that is not
                    // numeric makes Convert.ToInt32 throw a FormatException, which reaches the
                    // general catch.
                    if (string.IsNullOrEmpty(strlsoid))
                        continue;
                    LeadSourceChannelOrigin leadsourcechannelorigin = new LeadSourceChannelOrigin();
                    // Takes the ID the channel entity holds after AddNew has run, so each link
                    // points at the row just added.
                    leadsourcechannelorigin.LeadSourceChannelID = leadsourcechannel.LeadSourceChannelID;
                    leadsourcechannelorigin.LeadSourceOriginID = Convert.ToInt32(strlsoid);

                    dataContext.LeadSourceChannelOrigins.Add(leadsourcechannelorigin);
                }

                // Saves all origin links in one call, before the cancellation-reason links are
                // built and saved in a second call.
                dataContext.SaveChanges();


                foreach (string strCancellationReason in arrcancellationreason)
                {
                    // Uses the same skip rule as the origin loop, written as explicit empty and
                    // null checks.
                    if (strCancellationReason != "" && strCancellationReason != null)
                    {
                        LeadSourceChannelCancellationReason leadsourcechannelCancellationReason = new LeadSourceChannelCancellationReason();
                        leadsourcechannelCancellationReason.LeadSourceChannelID = leadsourcechannel.LeadSourceChannelID;
                        leadsourcechannelCancellationReason.CancellationReasonID = Convert.ToInt32(strCancellationReason);

                        dataContext.LeadSourceChannelCancellationReasons.Add(leadsourcechannelCancellationReason);
                    }
                }

                dataContext.SaveChanges();
                // Clears the per-channel cancellation-reason cache. Its key is this prefix plus
                // the channel ID, so ID 12 gives
                // "GetAllLeadCancellationReasonByLeadSourceChannelId_12".
                cacheProvider.Remove("GetAllLeadCancellationReasonByLeadSourceChannelId_" + leadsourcechannel.LeadSourceChannelID);
                return leadsourcechannel.LeadSourceChannelID;

            }
            catch (DbEntityValidationException dbEx)
            {
                // Builds readable text from Entity Framework's validation results. Each failing
                // entity's header replaces the text built so far, so the logged message holds the
                // last entity's header and that entity's property errors.
                string sExceptionMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    sExceptionMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        // Adds each property error on its own line, in the form - Property:
                        // "Name", Error: "message".
                        sExceptionMessage += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "LeadSourceChannelRepository/AddNewLeadSourceChannel", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), sExceptionMessage);
                // Rethrown from inside a catch, so the general Exception catch below does not log
                // it a second time.
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "LeadSourceChannelRepository/AddNewLeadSourceChannel", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Lead Source Channel");
                throw ex;
            }
        }


        /// <summary>
        /// Overwrites the stored channel's fields from the model and replaces all of its origin and
        /// cancellation-reason links with those parsed from the model's ID strings. Returns true
        /// when it finishes; a failure throws instead of returning false.
        /// </summary>
        public bool UpdateLeadSourceChannel(LeadSourceChannelModel leadSourceChannelModel)
        {
            try
            {
                string[] arrLeadsourceoriginids = new string[0];
                if (leadSourceChannelModel.LeadSourceOriginID != null)
                {
                    // Parses the same way as AddNewLeadSourceChannel: trailing commas are trimmed,
                    // the trimmed string is written back onto the model, and a null string gives
                    // no links.
                    leadSourceChannelModel.LeadSourceOriginID = leadSourceChannelModel.LeadSourceOriginID.TrimEnd(',');
                    arrLeadsourceoriginids = leadSourceChannelModel.LeadSourceOriginID.Split(',');
                }

                string[] arrcancellationreason = new string[0];
                if (leadSourceChannelModel.CancellationReasonIds != null)
                {
                    leadSourceChannelModel.CancellationReasonIds = leadSourceChannelModel.CancellationReasonIds.TrimEnd(',');
                    arrcancellationreason = leadSourceChannelModel.CancellationReasonIds.Split(',');
                }

                // The model's ID must match an existing row, because the assignments below use the
                // result without a null check.
                LeadSourceChannel leadsourcechannel = dataContext.LeadSourceChannels.FirstOrDefault(leadchannel => leadchannel.LeadSourceChannelID == leadSourceChannelModel.LeadSourceChannelID);
                
                leadsourcechannel.LeadSourceChannelID = leadSourceChannelModel.LeadSourceChannelID;                
                leadsourcechannel.ChannelDescription = leadSourceChannelModel.ChannelDescription;
                leadsourcechannel.CreatedUser = leadSourceChannelModel.CreatedUser;
                // Only UpdatedAt is stamped. CreatedAt keeps its stored value, while CreatedUser
                // is taken from the model.
                leadsourcechannel.UpdatedAt = DateTime.Now;
                leadsourcechannel.UpdatedUser = leadSourceChannelModel.UpdatedUser;
                leadsourcechannel.IsActive = leadSourceChannelModel.IsActive;               
                leadsourcechannel.IsAllowManualSelection = leadSourceChannelModel.IsAllowManualSelection;
                // This method always clears IsDeleted, so updating a soft-deleted channel makes it
                // visible in GetAllLeadSourceChannel again.
                leadsourcechannel.IsDeleted = false;
                // The per-channel cancellation-reason key is removed before any save, while the
                // full-list key is removed only after the last SaveChanges.
                cacheProvider.Remove("GetAllLeadCancellationReasonByLeadSourceChannelId_" + leadsourcechannel.LeadSourceChannelID);
                Update(leadsourcechannel);

                // Every existing origin link for the channel is loaded and marked for removal, so
                // the model's list fully replaces them. A null or empty ID string therefore leaves
                // the channel with no origins.
                var listqrm = dataContext.LeadSourceChannelOrigins.Where(qrm => qrm.LeadSourceChannelID == leadSourceChannelModel.LeadSourceChannelID).ToList();
                foreach (var objqrm in listqrm)
                {
                    dataContext.LeadSourceChannelOrigins.Remove(objqrm);
                }


                foreach (string strlsoid in arrLeadsourceoriginids)
                {
                    if (string.IsNullOrEmpty(strlsoid))
                        continue;
                    LeadSourceChannelOrigin leadsourcechannelorigin = new LeadSourceChannelOrigin();
                    leadsourcechannelorigin.LeadSourceChannelID = leadsourcechannel.LeadSourceChannelID;
                    leadsourcechannelorigin.LeadSourceOriginID = Convert.ToInt32(strlsoid);
                    dataContext.LeadSourceChannelOrigins.Add(leadsourcechannelorigin);
                }

                // This one call saves the field changes, the origin removals and the new origin
                // links together.
                dataContext.SaveChanges();



                // Cancellation-reason links follow the same remove-all-then-add pattern, and a
                // second SaveChanges saves them after the origin changes are already stored.
                var listqrmlsscr = dataContext.LeadSourceChannelCancellationReasons.Where(qrm => qrm.LeadSourceChannelID == leadSourceChannelModel.LeadSourceChannelID).ToList();

                foreach (var objqrmlsscr in listqrmlsscr)
                {
                    dataContext.LeadSourceChannelCancellationReasons.Remove(objqrmlsscr);
                }

                foreach (string strCancellationReason in arrcancellationreason)
                {
                    if (strCancellationReason != "" && strCancellationReason != null)
                    {
                        LeadSourceChannelCancellationReason leadsourcechannelCancellationReason = new LeadSourceChannelCancellationReason();
                        leadsourcechannelCancellationReason.LeadSourceChannelID = leadsourcechannel.LeadSourceChannelID;
                        leadsourcechannelCancellationReason.CancellationReasonID = Convert.ToInt32(strCancellationReason);

                        dataContext.LeadSourceChannelCancellationReasons.Add(leadsourcechannelCancellationReason);
                    }
                }
                dataContext.SaveChanges();
                cacheProvider.Remove("GetAllLeadSourceChannel");
                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                string sExceptionMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    sExceptionMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        sExceptionMessage += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "LeadSourceChannelRepository/UpdateLeadSourceChannel", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), sExceptionMessage);
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "LeadSourceChannelRepository/UpdateLeadSourceChannel", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update_FlexChartSetting Lead Source Channel");
                throw ex;
            }
        }




        /// <summary>
        /// Soft-deletes a channel only when no Lead refers to it. It returns true after setting
        /// IsDeleted and clearing IsActive, and false when the channel does not exist or is in use.
        /// The row itself is never removed.
        /// </summary>
        public bool DeleteLeadSourceChannel(int leadSourceChannelId)
        {
            try
            {
                LeadSourceChannel leadsourcechannel = GetBy(lsc => lsc.LeadSourceChannelID == leadSourceChannelId);
                if (leadsourcechannel != null)
                {

                    // One lead with this channel ID is enough to block the delete, so
                    // FirstOrDefault only has to find the first one.
                    Lead lead = dataContext.Leads.Where(lsc => lsc.LeadSourceChannelID == leadsourcechannel.LeadSourceChannelID).FirstOrDefault();

                    if (lead == null)
                    {

                        leadsourcechannel.IsDeleted = true;
                        leadsourcechannel.IsActive = false;
                        Update(leadsourcechannel);
                        cacheProvider.Remove("GetAllLeadSourceChannel");

                        return true;
                    }
                    else
                    {
                        // The full-list key is removed in this branch too, even though no row
                        // changed.
                        cacheProvider.Remove("GetAllLeadSourceChannel");
                        return false;
                    }
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "LeadSourceChannelRepository/DeleteLeadSourceChannel", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Lead Source Channel");
                throw ex;
            }
        }

        /// <summary>
        /// Unlike DeleteLeadSourceChannel, this sets only IsDeleted, leaves IsActive as it is, and
        /// does not check for leads that use the channel. It returns false only when no row has the
        /// ID.
        /// </summary>
        public bool UpdateIsDeletedLeadSourceChannel(int leadSourceChannelId)
        {
            try
            {

                LeadSourceChannel leadsourcechannel = dataContext.LeadSourceChannels.FirstOrDefault(l => l.LeadSourceChannelID == leadSourceChannelId);
                if (leadsourcechannel != null)
                {
                    leadsourcechannel.IsDeleted = true;
                    Update(leadsourcechannel);
                    cacheProvider.Remove("GetAllLeadSourceChannel");

                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "LeadSourceChannelRepository/UpdateIsDeletedLeadSourceChannel", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted Lead Source Channel");
                throw ex;
            }
        }
    }
}
