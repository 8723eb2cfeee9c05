/*
 * Reads, creates, renames, deletes and repoints attachment rows that belong to roadmap steps,
 * moving data between RoadmapStepAttachment entities and RoadmapStepAttachmentModel objects
 * through the inherited dataContext and BaseRepository helpers. Reads project each row into a
 * model and fill in the attachment type's name with a subquery for each row. Adding inserts the
 * row, then renames it from its key, step name and type name, and records a portal interaction.
 * Deleting records the interaction first and then removes the row, with the interaction text in
 * Dutch or English depending on SessionHelper.CurrentCulture. Every method except
 * UpdateRoadmapStepAttachment logs any exception through ErrorLogHandling and rethrows it; that
 * method logs only validation failures and returns false for them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using System.IO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Helper;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository for step attachments; the query, insert, update and delete work goes through
    /// dataContext and the AddNew, GetBy, Update and Delete helpers of BaseRepository.
    /// </summary>
    public class RoadmapStepAttachmentRepository : BaseRepository<RoadmapStepAttachment, CalvoVioDBContext>, IRoadmapStepAttachmentRepository
    {
        /// <summary>
        /// Returns every attachment of one step as models sorted by AttachmentName; a step with no
        /// attachments yields an empty list, not null.
        /// </summary>
        public IList<RoadmapStepAttachmentModel> GetRoadmapStepAttachmentByRoadmapstepID(int roadmapstepID)
        {
            try
            {
                // The whole projection, including the type-name subquery, runs as one LINQ query
                // and is materialised by ToList after ordering.
                List<RoadmapStepAttachmentModel> ResultSet = (from ra in dataContext.RoadmapStepAttachments
                                                              where ra.RoadmapstepID == roadmapstepID
                                                              select new RoadmapStepAttachmentModel
                                                              {
                                                                  RoadmapStepAttachmentID = ra.RoadmapStepAttachmentID,
                                                                  RoadmapstepID = ra.RoadmapstepID,
                                                                  RoadmapStepAttachmentPath = ra.RoadmapStepAttachmentPath,
                                                                  AttachmentName = ra.AttachmentName,
                                                                  AttachmentTypeID = ra.AttachmentTypeID,
                                                                  AttachmentTypeName = dataContext.AttachmentTypes.Where(at => at.AttachmentTypeID == ra.AttachmentTypeID).Select(at => at.AttachmentTypeName).FirstOrDefault(),
                                                                  CreatedAt = ra.CreatedAt,
                                                                  CreatedUser = ra.CreatedUser,
                                                                  UpdatedAt = ra.UpdatedAt,
                                                                  UpdatedUser = ra.UpdatedUser
                                                              }).OrderBy(a => a.AttachmentName).ToList();
                return ResultSet;
            }
            catch (Exception ErrorMsg)
            {
                // Logs the stack trace, message and a fixed description under this method's path,
                // then rethrows so the caller still sees the failure.
                ErrorLogHandling ErrorLog = new ErrorLogHandling();
                ErrorLog.SaveError("", "System", "RoadmapStepAttachmentRepository/GetRoadmapStepAttachmentByRoadmapstepID", ErrorMsg.StackTrace.ToString(), ErrorMsg.Message.ToString(), "Error generating at Get Roadmap Step Attachment By Roadmapstep ID");
                throw ErrorMsg;
            }
        }

        /// <summary>
        /// Returns the single attachment with the given key as a model, or null when no row has
        /// that key.
        /// </summary>
        public RoadmapStepAttachmentModel GetRoadmapStepAttachmentByRoadmapStepAttachmentID(int roadmapStepAttachmentId)
        {
            try
            {
                // Same projection as the step query, including the type-name lookup, so both reads
                // return models filled the same way.
                var roadmapstepAttachmentData = (from ra in dataContext.RoadmapStepAttachments
                                                 where ra.RoadmapStepAttachmentID == roadmapStepAttachmentId
                                                 select new RoadmapStepAttachmentModel
                                                 {
                                                     RoadmapStepAttachmentID = ra.RoadmapStepAttachmentID,
                                                     RoadmapstepID = ra.RoadmapstepID,
                                                     RoadmapStepAttachmentPath = ra.RoadmapStepAttachmentPath,
                                                     AttachmentName = ra.AttachmentName,
                                                     AttachmentTypeID = ra.AttachmentTypeID,
                                                     AttachmentTypeName = dataContext.AttachmentTypes.Where(at => at.AttachmentTypeID == ra.AttachmentTypeID).Select(at => at.AttachmentTypeName).FirstOrDefault(),
                                                     CreatedAt = ra.CreatedAt,
                                                     CreatedUser = ra.CreatedUser,
                                                     UpdatedAt = ra.UpdatedAt,
                                                     UpdatedUser = ra.UpdatedUser
                                                 }).FirstOrDefault();
                return roadmapstepAttachmentData;
            }
            catch (Exception ErrorMsg)
            {
                ErrorLogHandling ErrorLog = new ErrorLogHandling();
                ErrorLog.SaveError("", "System", "RoadmapStepAttachmentRepository/GetRoadmapStepAttachmentByRoadmapStepAttachmentID", ErrorMsg.StackTrace.ToString(), ErrorMsg.Message.ToString(), "Error generating at Get Roadmap Step Attachment By Roadmap Step Attachment ID");
                throw ErrorMsg;
            }
        }

        /// <summary>
        /// Inserts a new attachment, renames it from its stored key, step name and type name,
        /// writes a portal interaction, and returns the attachment's key.
        /// </summary>
        public int AddNewRoadmapStepAttachment(RoadmapStepAttachmentModel roadmapStepAttachmentModel)
        {
            try
            {
                RoadmapStepAttachment roadmapstepAttachmentData = new RoadmapStepAttachment();

                roadmapstepAttachmentData.RoadmapstepID = roadmapStepAttachmentModel.RoadmapstepID;
                // The key from the model is copied into the entity; the rename and the return
                // value read the entity's RoadmapStepAttachmentID as it stands after AddNew.
                roadmapstepAttachmentData.RoadmapStepAttachmentID = roadmapStepAttachmentModel.RoadmapStepAttachmentID;
                roadmapstepAttachmentData.AttachmentTypeID = roadmapStepAttachmentModel.AttachmentTypeID;
                roadmapstepAttachmentData.RoadmapStepAttachmentPath = roadmapStepAttachmentModel.RoadmapStepAttachmentPath;
                roadmapstepAttachmentData.AttachmentName = roadmapStepAttachmentModel.AttachmentName;
                roadmapstepAttachmentData.CreatedUser = roadmapStepAttachmentModel.CreatedUser;
                // CreatedAt is always taken from the server clock, whatever the model carries.
                roadmapstepAttachmentData.CreatedAt = DateTime.Now;
                roadmapstepAttachmentData.UpdatedUser = roadmapStepAttachmentModel.UpdatedUser;

                // The row must exist before the lookups below, because the rename step reloads it
                // by key.
                AddNew(roadmapstepAttachmentData);

                // The step and type names are also written back onto the caller's model, so the
                // caller can read them after the call.
                roadmapStepAttachmentModel.RoadmapstepName = dataContext.RoadmapSteps.Where(i => i.RoadmapstepID == roadmapstepAttachmentData.RoadmapstepID).FirstOrDefault().RoadmapstepName;
                roadmapStepAttachmentModel.AttachmentTypeName = dataContext.AttachmentTypes.Where(at => at.AttachmentTypeID == roadmapstepAttachmentData.AttachmentTypeID).FirstOrDefault().AttachmentTypeName;

                // Reloads the inserted row by key so its AttachmentName can be replaced with the
                // generated name.
                RoadmapStepAttachment refile = dataContext.RoadmapStepAttachments.Where(ia => ia.RoadmapStepAttachmentID == roadmapstepAttachmentData.RoadmapStepAttachmentID).FirstOrDefault();
                string refileName = "";
                string fileExt = "";

                if (refile != null)
                {
                    // The extension is whatever follows the last dot: "report.final.pdf" gives
                    // "pdf", and a name with no dot gives the whole name.
                    fileExt = refile.AttachmentName.Split('.').Last();
                    // Example: key 12, step "Intro", type "Video", original name "clip.mp4" gives
                    // "12_Intro_Video.mp4".
                    refileName = roadmapstepAttachmentData.RoadmapStepAttachmentID + "_" + roadmapStepAttachmentModel.RoadmapstepName + "_" + roadmapStepAttachmentModel.AttachmentTypeName+ "." +fileExt;
                    refile.AttachmentName = refileName;
                    // Marks the row as modified so that SaveChanges writes the new name.
                    dataContext.Entry(refile).State = System.Data.Entity.EntityState.Modified;
                    dataContext.SaveChanges();
                }

                ISynergyPortalInteractionRepository synergyPortalInteractionRepository = new SynergyPortalInteractionRepository();
                SynergyPortalInteractionModel synergyPortalInteractionModel = new SynergyPortalInteractionModel();
                // The culture only chooses the language of Remarks; RoadmapID, Status and
                // CreatedUser are set the same way in both branches.
                if (SessionHelper.CurrentCulture == "nl")
                {
                    synergyPortalInteractionModel.RoadmapID = dataContext.RoadmapSteps.
                        Where(rs => rs.RoadmapstepID == roadmapStepAttachmentModel.RoadmapstepID).
                        Select(rs => rs.RoadmapID).FirstOrDefault();
                    // Uses the model's AttachmentName, which the rename above did not change, so
                    // the log shows the name as uploaded rather than the generated one.
                    synergyPortalInteractionModel.Remarks = "Nieuw bestand '" + roadmapStepAttachmentModel.AttachmentName + "' toegevoegd aan stap " + dataContext.RoadmapSteps.
                        Where(rs => rs.RoadmapstepID == roadmapStepAttachmentModel.RoadmapstepID).
                        Select(rs => rs.RoadmapstepName).FirstOrDefault();
                    synergyPortalInteractionModel.Status = null;
                    synergyPortalInteractionModel.CreatedUser = SessionHelper.UserID;
                }
                else
                {
                    synergyPortalInteractionModel.RoadmapID = dataContext.RoadmapSteps.
                        Where(rs => rs.RoadmapstepID == roadmapStepAttachmentModel.RoadmapstepID).
                        Select(rs => rs.RoadmapID).FirstOrDefault();
                    synergyPortalInteractionModel.Remarks = "New file '" + roadmapStepAttachmentModel.AttachmentName + "' added to RoadmapStep " + dataContext.RoadmapSteps.
                        Where(rs => rs.RoadmapstepID == roadmapStepAttachmentModel.RoadmapstepID).
                        Select(rs => rs.RoadmapstepName).FirstOrDefault();
                    synergyPortalInteractionModel.Status = null;
                    synergyPortalInteractionModel.CreatedUser = SessionHelper.UserID;
                }

                // The interaction is written after the attachment is saved and renamed, so a
                // failure here leaves the renamed attachment in place while the exception still
                // propagates.
                synergyPortalInteractionRepository.AddNewSynergyPortalInteraction(synergyPortalInteractionModel);

                return roadmapstepAttachmentData.RoadmapStepAttachmentID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbex)
            {
                // Builds a readable summary of the entity validation errors for the log, one line
                // for each failing property under its entity header.
                string sFailureMessage = "";
                foreach (var eve in dbex.EntityValidationErrors)
                {
                    sFailureMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        sFailureMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling ErrorLog = new ErrorLogHandling();
                ErrorLog.SaveError("", "System", "RoadmapStepAttachmentRepository/AddNewRoadmapStepAttachment", dbex.StackTrace.ToString(), dbex.Message.ToString(), sFailureMessage);
                // Rethrows the validation exception after logging; the general catch below does
                // not handle it a second time.
                throw dbex;
            }
            catch (Exception ErrorMsg)
            {
                ErrorLogHandling ErrorLog = new ErrorLogHandling();
                ErrorLog.SaveError("", "System", "RoadmapStepAttachmentRepository/AddNewRoadmapStepAttachment", ErrorMsg.StackTrace.ToString(), ErrorMsg.Message.ToString(), "Error generating at Add New Roadmap Step Attachment");
                throw ErrorMsg;
            }
        }

        /// <summary>
        /// Removes one attachment and records the removal as a portal interaction; returns true
        /// whether or not a row with that key existed.
        /// </summary>
        public bool DeleteRoadmapStepAttachment(int roadmapStepAttachmentId)
        {
            try
            {
                // The row is read before deletion so its step and stored name can go into the
                // interaction text.
                var roadmapstepAttachmentData = GetBy(ia => ia.RoadmapStepAttachmentID == roadmapStepAttachmentId);

                ISynergyPortalInteractionRepository synergyPortalInteractionRepository = new SynergyPortalInteractionRepository();
                SynergyPortalInteractionModel synergyPortalInteractionModel = new SynergyPortalInteractionModel();

                // An unknown key skips both the interaction and the delete, and the method still
                // returns true.
                if (roadmapstepAttachmentData != null)
                {
                    if (SessionHelper.CurrentCulture == "nl")
                    {
                        synergyPortalInteractionModel.RoadmapID = dataContext.RoadmapSteps.
                            Where(rs => rs.RoadmapstepID == roadmapstepAttachmentData.RoadmapstepID).
                            Select(rs => rs.RoadmapID).FirstOrDefault();
                        // Uses the stored AttachmentName, which after AddNewRoadmapStepAttachment
                        // is the generated name such as "12_Intro_Video.mp4".
                        synergyPortalInteractionModel.Remarks = "Bestand  '" + roadmapstepAttachmentData.AttachmentName + "' verwijderd van stap " + dataContext.RoadmapSteps.
                            Where(rs => rs.RoadmapstepID == roadmapstepAttachmentData.RoadmapstepID).
                            Select(rs => rs.RoadmapstepName).FirstOrDefault();
                        synergyPortalInteractionModel.Status = null;
                        synergyPortalInteractionModel.CreatedUser = SessionHelper.UserID;
                    }
                    else
                    {
                        synergyPortalInteractionModel.RoadmapID = dataContext.RoadmapSteps.
                            Where(rs => rs.RoadmapstepID == roadmapstepAttachmentData.RoadmapstepID).
                            Select(rs => rs.RoadmapID).FirstOrDefault();
                        synergyPortalInteractionModel.Remarks = "File '" + roadmapstepAttachmentData.AttachmentName + "' deleted from step " + dataContext.RoadmapSteps.
                            Where(rs => rs.RoadmapstepID == roadmapstepAttachmentData.RoadmapstepID).
                            Select(rs => rs.RoadmapstepName).FirstOrDefault();
                        synergyPortalInteractionModel.Status = null;
                        synergyPortalInteractionModel.CreatedUser = SessionHelper.UserID;
                    }

                    // The interaction is saved before the delete, so if Delete throws, the removal
                    // is already logged even though the row remains.
                    synergyPortalInteractionRepository.AddNewSynergyPortalInteraction(synergyPortalInteractionModel);

                    Delete(roadmapstepAttachmentData);
                }

                return true;
            }
            catch (Exception ErrorMsg)
            {
                ErrorLogHandling ErrorLog = new ErrorLogHandling();
                ErrorLog.SaveError("", "System", "RoadmapStepAttachmentRepository/DeleteRoadmapStepAttachment", ErrorMsg.StackTrace.ToString(), ErrorMsg.Message.ToString(), "Error generating at Delete Roadmap Step Attachment");
                throw ErrorMsg;
            }
        }

        /// <summary>
        /// Points an existing attachment's path at a video by putting a fixed prefix in front of
        /// the given FilePath, e.g. FilePath "12345" becomes the prefix followed by "12345".
        /// </summary>
        public bool UpdateRoadmapStepAttachment(int FileId, string FilePath)
        {
            try
            {
                var roadmapstepAttachmentData = dataContext.RoadmapStepAttachments.
                                                       Where(q => q.RoadmapStepAttachmentID == FileId).
                                                       FirstOrDefault();
                // Assigns the key it was just looked up by, so the value does not change.
                roadmapstepAttachmentData.RoadmapStepAttachmentID = FileId;
                roadmapstepAttachmentData.RoadmapStepAttachmentPath = "https://player.vimeo.com/video/" + FilePath;
                // Saved through the BaseRepository Update helper; true is returned once that call
                // completes.
                Update(roadmapstepAttachmentData);
                return true;

            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbex)
            {
                string sFailureMessage = "";
                foreach (var eve in dbex.EntityValidationErrors)
                {
                    sFailureMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        sFailureMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling ErrorLog = new ErrorLogHandling();
                ErrorLog.SaveError("", "System", "RoadmapStepAttachmentRepository/UpdateRoadmapStepAttachment", dbex.StackTrace.ToString(), dbex.Message.ToString(), sFailureMessage);
                // Validation failures are logged and reported as false rather than thrown, unlike
                // the other methods.
                return false;
            }
            catch (Exception exMsg)
            {
                // Any other exception is rethrown without being written to the error log.
                throw exMsg;
            }

        }
    }
}
