/*
 * Manages roadmap step rows through the Entity Framework context of its base repository. It reads
 * steps and projects them into RoadmapStepModel, and it creates, edits, reorders, completes and
 * deletes them. Creating, editing, completing or deleting a step also writes an interaction record
 * through SynergyPortalInteractionRepository, stamped with SessionHelper.UserID; the remark is in
 * Dutch when SessionHelper.CurrentCulture is "nl" and in English otherwise. Plan date edits are
 * also passed to RoadmapStepDetailRepository. Deletion only sets IsDeleted when detail or
 * attachment rows exist, and removes the row otherwise. Most methods log failures through
 * ErrorLogHandling.SaveError and rethrow, while entity validation failures yield 0 or false
 * instead.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using CalvoVio.ErrorHanddling;
using Newtonsoft.Json;
using CalvoVio.Model.Helper;
using System.Globalization;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// The base class supplies dataContext and the AddNew, Update, Delete, GetBy and GetifAny
    /// calls. The lookups here share that context, while the interaction and detail repositories
    /// are created fresh with new inside each method.
    /// </summary>
    public class RoadmapStepRepository : BaseRepository<RoadmapStep, CalvoVioDBContext>, IRoadmapStepRepository
    {
        /// <summary>
        /// Returns the matching step as a model, or null when no row has this ID, because
        /// FirstOrDefault runs on the projected query. Rows flagged IsDeleted are not filtered out
        /// here.
        /// </summary>
        public RoadmapStepModel GetRoadmapStepByRoadmapStepID(int roadmapStepId)
        {
            try
            {
                // The projection into RoadmapStepModel is part of the query, so only these six
                // columns are read for the row.
                return dataContext.RoadmapSteps.Where(roadmapstep => roadmapstep.RoadmapstepID == roadmapStepId).Select(roadmapstep => new RoadmapStepModel
                {
                    RoadmapstepID = roadmapstep.RoadmapstepID,
                    RoadmapstepName = roadmapstep.RoadmapstepName,
                    RoadmapID = roadmapstep.RoadmapID,
                    DisplayOrder = roadmapstep.DisplayOrder,
                    PlanDate = roadmapstep.PlanDate,
                    IsCompleted = roadmapstep.IsCompleted
                }).FirstOrDefault();
            }
            catch (Exception err)
            {
                // The catch blocks in this class call SaveError in the same shape: an empty first
                // argument, "System", a "Repository/Method" label, the stack trace, the message
                // and a fixed description.
                ErrorLogHandling thow = new ErrorLogHandling();
                thow.SaveError("", "System", "RoadmapStepRepository/GetRoadmapStepByRoadmapStepID", err.StackTrace.ToString(), err.Message.ToString(), "Error generating at Get Roadmap Step By RoadmapStepID");
                // The exception is rethrown after logging, so the caller still sees the failure.
                throw err;
            }
        }

        /// <summary>
        /// Returns every step of every roadmap, including rows flagged IsDeleted. They are sorted
        /// by name rather than by DisplayOrder.
        /// </summary>
        public IList<RoadmapStepModel> GetAllRoadmapStep()
        {
            try
            {
                var roleobjs = from s in dataContext.RoadmapSteps
                               select new RoadmapStepModel
                               {
                                   RoadmapstepID = s.RoadmapstepID,
                                   RoadmapstepName = s.RoadmapstepName,
                                   RoadmapID = s.RoadmapID,
                                   DisplayOrder = s.DisplayOrder,
                                   PlanDate = s.PlanDate,
                                   IsCompleted = s.IsCompleted
                               };

                // OrderBy is applied to the query before ToList, so the sort is part of the
                // database query and the rows are read once.
                return roleobjs.OrderBy(r => r.RoadmapstepName).ToList();
            }
            catch (Exception err)
            {
                ErrorLogHandling thow = new ErrorLogHandling();
                thow.SaveError("", "System", "RoadmapStepRepository/GetAllRoadmapStep", err.StackTrace.ToString(), err.Message.ToString(), "Error generating at Get All RoadmapStep");
                throw err;
            }
        }

        /// <summary>
        /// Creates a step from the model and writes a creation remark. The return value is the
        /// parent RoadmapID copied from the model, not the new step's own ID. The
        /// validation-failure path returns 0, and so does a model that carried RoadmapID 0.
        /// </summary>
        public int AddNewRoadmapStep(Model.DTO.RoadmapStepModel roadmapStepModel)
        {

            try
            {
                RoadmapStep roadmapstepEntity = new RoadmapStep();
                roadmapstepEntity.RoadmapstepID = roadmapStepModel.RoadmapstepID;
                roadmapstepEntity.RoadmapstepName = roadmapStepModel.RoadmapstepName;
                roadmapstepEntity.RoadmapID = roadmapStepModel.RoadmapID;
                // A new step always starts at DisplayOrder 0, not completed and not deleted,
                // whatever the model carries. Its position can be changed afterwards through
                // PutDisplayOrderOfRoadmapStep.
                roadmapstepEntity.DisplayOrder = 0;
                roadmapstepEntity.PlanDate = roadmapStepModel.PlanDate;
                roadmapstepEntity.IsCompleted = false;
                roadmapstepEntity.IsDeleted = false;
                // The entity goes to the base AddNew before the remark is built, so an exception
                // thrown there means no creation remark is written.
                this.AddNew(roadmapstepEntity);

                ISynergyPortalInteractionRepository repositorysynergyportalinteraction = new SynergyPortalInteractionRepository();
                Model.DTO.SynergyPortalInteractionModel modelsynergyportalinteraction = new Model.DTO.SynergyPortalInteractionModel();
                // Both branches set the same RoadmapID, a null Status and the session user. Only
                // the remark text, which quotes the step name, differs by culture.
                if (SessionHelper.CurrentCulture == "nl")
                {
                    modelsynergyportalinteraction.RoadmapID = roadmapStepModel.RoadmapID;
                    modelsynergyportalinteraction.Remarks = "Roadmap stap '" + roadmapStepModel.RoadmapstepName + "' is aangemaakt";
                    modelsynergyportalinteraction.Status = null;
                    modelsynergyportalinteraction.CreatedUser = SessionHelper.UserID;
                }
                else
                {
                    modelsynergyportalinteraction.RoadmapID = roadmapStepModel.RoadmapID;
                    modelsynergyportalinteraction.Remarks = "RoadmapStep '" + roadmapStepModel.RoadmapstepName + "' has been created";
                    modelsynergyportalinteraction.Status = null;
                    modelsynergyportalinteraction.CreatedUser = SessionHelper.UserID;
                }
                repositorysynergyportalinteraction.AddNewSynergyPortalInteraction(modelsynergyportalinteraction);
                // The remark is sent after AddNew, so reaching this return means both calls
                // completed without throwing.
                return roadmapstepEntity.RoadmapID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e1)
            {
                // On an entity validation failure, the errors are formatted into one text with an
                // entity header and one line per property error. The text is logged and 0 is
                // returned instead of rethrowing.
                string errostring = string.Empty;

                foreach (var eve in e1.EntityValidationErrors)
                {
                    errostring = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errostring = errostring + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling thow = new ErrorLogHandling();
                thow.SaveError("", "System", "RoadmapStepRepository/AddNewRoadmapStep", e1.StackTrace.ToString(), e1.Message.ToString(), errostring);
                return 0;
            }
            catch (Exception err)
            {
                ErrorLogHandling thow = new ErrorLogHandling();
                // Any other exception is logged with a fixed description and rethrown, unlike the
                // validation case.
                thow.SaveError("", "System", "RoadmapStepRepository/AddNewRoadmapStep", err.StackTrace.ToString(), err.Message.ToString(), "Error generating atAdd New Roadmap Step");
                throw err;
            }
        }

        /// <summary>
        /// Copies the model over the stored step, passes the plan date on for the step's details,
        /// and writes one or two interaction remarks. Returns true on success and false on an
        /// entity validation failure. Other exceptions, including a step ID with no row, are logged
        /// and rethrown.
        /// </summary>
        public bool UpdateRoadmapStep(RoadmapStepModel roadmapStepModel)
        {
            try
            {
                // The date arrives as text split on '-'. The three parts are first parsed in the
                // order received. If that parse throws, the first two parts are swapped and parsed
                // again. Both parses read day-first, whatever the server culture, so day-first
                // input loads as sent and month-first input loads through the swap. A third
                // failure escapes to the outer handler.
                if (!string.IsNullOrEmpty(roadmapStepModel.stringPlanDate))
                {
                    try
                    {
                        string[] arrPlanDate = roadmapStepModel.stringPlanDate.Split('-');
                        // Only the first three parts are rejoined, so anything after a third '-'
                        // is ignored. Fewer than three parts throws an index error and falls into
                        // the swap attempt below.
                        string validdate = arrPlanDate[0] + "-" + arrPlanDate[1] + "-" + arrPlanDate[2];
                        roadmapStepModel.PlanDate = DateTime.Parse(validdate, new CultureInfo("nl-NL"));
                    }
                    catch
                    {
                        string[] arrPlanDate = roadmapStepModel.stringPlanDate.Split('-');
                        string validdate = arrPlanDate[1] + "-" + arrPlanDate[0] + "-" + arrPlanDate[2];
                        roadmapStepModel.PlanDate = DateTime.Parse(validdate, new CultureInfo("nl-NL"));
                    }
                }
                // There is no null check here. If no step has this ID, reading PlanDate on the
                // next line throws, and the general catch logs the error and rethrows it.
                RoadmapStep roadmapstepEntity = dataContext.RoadmapSteps.FirstOrDefault(roleobj => roleobj.RoadmapstepID == roadmapStepModel.RoadmapstepID);

                // The stored plan date is captured before the entity is overwritten so the remark
                // can show the old value. When it is null, previousPlandate stays null and
                // concatenates as empty text.
                DateTime? currentPlandate = roadmapstepEntity.PlanDate;
                DateTime? previousPlandate = null;

                if (currentPlandate != null)
                {
                   previousPlandate = Convert.ToDateTime(currentPlandate);
                   
                }

                // The old name is kept for the rename check further down, which writes a second
                // remark only when the name changed.
                string previousRoadmapstepName = roadmapstepEntity.RoadmapstepName;

                roadmapstepEntity.RoadmapstepID = roadmapStepModel.RoadmapstepID;
                roadmapstepEntity.RoadmapstepName = roadmapStepModel.RoadmapstepName;
                roadmapstepEntity.RoadmapID = roadmapStepModel.RoadmapID;
                roadmapstepEntity.DisplayOrder = roadmapStepModel.DisplayOrder;
                roadmapstepEntity.PlanDate = roadmapStepModel.PlanDate;
                // An update always resets IsCompleted and IsDeleted to false, so editing a
                // completed or soft-deleted step reopens and restores it.
                roadmapstepEntity.IsCompleted = false;
                roadmapstepEntity.IsDeleted = false;
                this.Update(roadmapstepEntity);

                IRoadmapStepDetailRepository repositoryroadmapstepdetail = new RoadmapStepDetailRepository();
                // The plan date, possibly just parsed from stringPlanDate, is handed to
                // UpdateRoadmapStepPlanDate with the step ID. This runs after the step's Update,
                // so a throw here comes after the step was already passed to Update.
                repositoryroadmapstepdetail.UpdateRoadmapStepPlanDate(roadmapStepModel.RoadmapstepID, roadmapStepModel.PlanDate);


                ISynergyPortalInteractionRepository repositorysynergyportalinteraction = new SynergyPortalInteractionRepository();
                Model.DTO.SynergyPortalInteractionModel modelsynergyportalinteraction = new Model.DTO.SynergyPortalInteractionModel();
                // A plan-date remark is written on every update, even when the date did not
                // change. Any non-null stringPlanDate gives the "changed" text, including an empty
                // one that skipped parsing. The Dutch branch leaves Status at its default instead
                // of setting it to null.
                if (roadmapStepModel.stringPlanDate != null)
                {
                    if (SessionHelper.CurrentCulture == "nl")
                    {
                        modelsynergyportalinteraction.RoadmapID = roadmapStepModel.RoadmapID;
                        modelsynergyportalinteraction.Remarks = "Plandatum " + previousPlandate + " is gewijzigd naar " + roadmapStepModel.stringPlanDate + " bij stap " + roadmapStepModel.RoadmapstepName;
                        modelsynergyportalinteraction.CreatedUser = SessionHelper.UserID;
                    }
                    else
                    {
                        modelsynergyportalinteraction.RoadmapID = roadmapStepModel.RoadmapID;
                        modelsynergyportalinteraction.Remarks = "RoadmapStep " + roadmapStepModel.RoadmapstepName + " plandate has been changed to " + roadmapStepModel.stringPlanDate + " from " + previousPlandate;
                        modelsynergyportalinteraction.Status = null;
                        modelsynergyportalinteraction.CreatedUser = SessionHelper.UserID;
                    }
                }
                else if (roadmapStepModel.stringPlanDate == null)
                {
                    // This branch is reached only when stringPlanDate is null, so the date in the
                    // remark is empty text. For example, the English text ends with "plandate set
                    // to " and nothing after it.
                    if (SessionHelper.CurrentCulture == "nl")
                    {
                        modelsynergyportalinteraction.RoadmapID = roadmapStepModel.RoadmapID;
                        modelsynergyportalinteraction.Remarks = "Plandatum  " + roadmapStepModel.stringPlanDate + " is toegevoegd aan stap " + roadmapStepModel.RoadmapstepName;
                        modelsynergyportalinteraction.CreatedUser = SessionHelper.UserID;
                    }
                    else
                    {
                        modelsynergyportalinteraction.RoadmapID = roadmapStepModel.RoadmapID;
                        modelsynergyportalinteraction.Remarks = "RoadmapStep " + roadmapStepModel.RoadmapstepName + " plandate set to " + roadmapStepModel.stringPlanDate;
                        modelsynergyportalinteraction.CreatedUser = SessionHelper.UserID;
                    }
                }
                
                // The plan-date remark is sent unconditionally, because one of the two branches
                // above always fills it.
                repositorysynergyportalinteraction.AddNewSynergyPortalInteraction(modelsynergyportalinteraction);

                // A second model carries the rename remark, so it becomes a record separate from
                // the plan-date one.
                Model.DTO.SynergyPortalInteractionModel modelsynergyportalinteraction1 = new Model.DTO.SynergyPortalInteractionModel();

                // C# string inequality is ordinal and case-sensitive, so a change in letter case
                // alone counts as a rename and writes a remark.
                if (previousRoadmapstepName != roadmapStepModel.RoadmapstepName)
                {
                    if (SessionHelper.CurrentCulture == "nl")
                    {
                        modelsynergyportalinteraction1.RoadmapID = roadmapStepModel.RoadmapID;
                        modelsynergyportalinteraction1.Remarks = "Stap " + previousRoadmapstepName + " is aangepast naar " + roadmapStepModel.RoadmapstepName;
                        modelsynergyportalinteraction1.CreatedUser = SessionHelper.UserID;
                    }
                    else
                    {
                        modelsynergyportalinteraction1.RoadmapID = roadmapStepModel.RoadmapID;
                        modelsynergyportalinteraction1.Remarks = "RoadmapStepName " + previousRoadmapstepName + " has been changed to " + roadmapStepModel.RoadmapstepName;
                        modelsynergyportalinteraction1.Status = null;
                        modelsynergyportalinteraction1.CreatedUser = SessionHelper.UserID;
                    }
                    repositorysynergyportalinteraction.AddNewSynergyPortalInteraction(modelsynergyportalinteraction1);
                }

                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e1)
            {
                string errostring = string.Empty;

                foreach (var eve in e1.EntityValidationErrors)
                {
                    errostring = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errostring = errostring + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling thow = new ErrorLogHandling();
                thow.SaveError("", "System", "RoadmapStepRepository/UpdateRoadmapStep", e1.StackTrace.ToString(), e1.Message.ToString(), errostring);
                // A validation failure is logged and reported as false rather than thrown.
                return false;
            }
            catch (Exception err)
            {
                ErrorLogHandling thow = new ErrorLogHandling();
                thow.SaveError("", "System", "RoadmapStepRepository/UpdateRoadmapStep", err.StackTrace.ToString(), err.Message.ToString(), "Error generating at Update Roadmap Step");
                throw err;
            }
        }

        /// <summary>
        /// Returns true when another step in the same roadmap already has this name. Excluding the
        /// step's own ID means an edit that keeps its name is not reported as a clash. Rows flagged
        /// IsDeleted are not excluded and still count.
        /// </summary>
        public bool IsRoadmapStepNameExists(int roadmapStepId, string roadmapStepName, int roadmapId)
        {
            try
            {
                // For example, renaming step 5 to "Intake" in roadmap 2 matches any row whose ID
                // is not 5, whose name is "Intake" and whose RoadmapID is 2.
                return this.GetifAny(r => r.RoadmapstepID != roadmapStepId && r.RoadmapstepName == roadmapStepName && r.RoadmapID == roadmapId);
            }
            catch (Exception err)
            {
                ErrorLogHandling thow = new ErrorLogHandling();
                thow.SaveError("", "System", "RoadmapStepRepository/IsRoadmapStepNameExists", err.StackTrace.ToString(), err.Message.ToString(), "Error generating at Is Roadmap Step Name Exists Or Not");
                throw err;
            }
        }

        /// <summary>
        /// Lists the non-deleted steps of one roadmap in DisplayOrder. PlanDate here comes from a
        /// RoadmapStepDetails row of the step rather than from the step's own column, so it is the
        /// default when the step has no detail row. With several detail rows, FirstOrDefault
        /// without an ordering does not fix which row supplies the date.
        /// </summary>
        public IList<RoadmapStepModel> GetRoadmapStepByRoadmapID(int roadmapId)
        {
            try
            {
                var roadmapstep = from roadmap in dataContext.RoadmapSteps where (roadmap.RoadmapID == roadmapId && roadmap.IsDeleted == false)
                                 select new RoadmapStepModel
                                 {
                                     RoadmapstepID = roadmap.RoadmapstepID,
                                     RoadmapstepName = roadmap.RoadmapstepName,
                                     RoadmapID = roadmap.RoadmapID,
                                     DisplayOrder = roadmap.DisplayOrder,
                                     PlanDate = dataContext.RoadmapStepDetails.Where(rs => rs.RoadmapstepID == roadmap.RoadmapstepID).Select(rs => rs.PlanDate).FirstOrDefault(),
                                     IsCompleted = roadmap.IsCompleted
                                 };

                // The detail lookup is part of the query expression, so it is translated along
                // with the rest when ToList runs, not issued as a separate call per step.
                return roadmapstep.OrderBy(r => r.DisplayOrder).ToList();
            }
            catch (Exception err)
            {
                ErrorLogHandling thow = new ErrorLogHandling();
                thow.SaveError("", "System", "RoadmapStepRepository/GetRoadmapStepByRoadmapID", err.StackTrace.ToString(), err.Message.ToString(), "Error generating at Get RoadmapStep By RoadmapID");
                throw err;
            }
        }

        /// <summary>
        /// Takes a JSON array of step models and copies each one's DisplayOrder onto the stored
        /// step with the same RoadmapstepID; other fields in the JSON are ignored. For example,
        /// [{"RoadmapstepID":7,"DisplayOrder":1},{"RoadmapstepID":9,"DisplayOrder":2}] sets step 7
        /// to 1 and step 9 to 2. No remark is written for reordering.
        /// </summary>
        public bool PutDisplayOrderOfRoadmapStep(string roadmapStepModel)
        {
            try
            {
                // The JSON text "null" deserializes to null, and the foreach then throws. An empty
                // array "[]" changes nothing and still returns true.
                List<RoadmapStepModel> RoadmapStepList2 = JsonConvert.DeserializeObject<List<RoadmapStepModel>>(roadmapStepModel);

                foreach (RoadmapStepModel roadmapstep in RoadmapStepList2)
                {
                    // Items are looked up and passed to Update one at a time. An ID with no row
                    // throws on the next line, after the earlier items were already passed to
                    // Update.
                    RoadmapStep roadmapstepEntity = dataContext.RoadmapSteps.FirstOrDefault(roleobj => roleobj.RoadmapstepID == roadmapstep.RoadmapstepID);
                    roadmapstepEntity.DisplayOrder = roadmapstep.DisplayOrder;
                    Update(roadmapstepEntity);
                }
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e1)
            {
                string errostring = string.Empty;

                foreach (var eve in e1.EntityValidationErrors)
                {
                    errostring = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errostring = errostring + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling thow = new ErrorLogHandling();
                thow.SaveError("", "System", "RoadmapStepRepository/PutDisplayOrderOfRoadmapStep", e1.StackTrace.ToString(), e1.Message.ToString(), errostring);
                // Only entity validation failures turn into false; every other error is rethrown.
                return false;
            }
            catch (Exception err)
            {
                ErrorLogHandling thow = new ErrorLogHandling();
                thow.SaveError("", "System", "RoadmapStepRepository/PutDisplayOrderOfRoadmapStep", err.StackTrace.ToString(), err.Message.ToString(), "Error generating at Put Display Order Of Roadmap Step");
                throw err;
            }
        }

        /// <summary>
        /// Removes a step outright when no detail or attachment row refers to it, and otherwise
        /// only flags it IsDeleted. Both paths write a deletion remark and return true.
        /// </summary>
        public bool DeleteRoadmapStep(int roadmapStepId)
        {
            try
            {
                // Only existence matters here. FirstOrDefault reads at most one detail row and one
                // attachment row, and finding either one sends the step down the soft-delete path.
                RoadmapStepDetail roadmapstepDetail = dataContext.RoadmapStepDetails.Where(u => u.RoadmapstepID == roadmapStepId).FirstOrDefault();
                RoadmapStepAttachment roadmapstepAttachment = dataContext.RoadmapStepAttachments.Where(u => u.RoadmapstepID == roadmapStepId).FirstOrDefault();

                if (roadmapstepDetail == null && roadmapstepAttachment == null)
                {
                    // In the hard-delete path, the step is fetched through the base GetBy. The
                    // remark's name is read by a separate query before Delete runs, so the row
                    // still exists when its name is looked up.
                    RoadmapStep roadmapstepEntity = GetBy(wf => wf.RoadmapstepID == roadmapStepId);

                    ISynergyPortalInteractionRepository repositorysynergyportalinteraction = new SynergyPortalInteractionRepository();
                    Model.DTO.SynergyPortalInteractionModel modelsynergyportalinteraction = new Model.DTO.SynergyPortalInteractionModel();
                    if (SessionHelper.CurrentCulture == "nl")
                    {
                        modelsynergyportalinteraction.RoadmapID = roadmapstepEntity.RoadmapID;
                        modelsynergyportalinteraction.Remarks = "Stap '" + dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapStepId).Select(rs => rs.RoadmapstepName).FirstOrDefault() + "' is verwijderd";
                        modelsynergyportalinteraction.Status = null;
                        modelsynergyportalinteraction.CreatedUser = SessionHelper.UserID;
                    }
                    else
                    {
                        modelsynergyportalinteraction.RoadmapID = roadmapstepEntity.RoadmapID;
                        modelsynergyportalinteraction.Remarks = "RoadmapStep '" + dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapStepId).Select(rs => rs.RoadmapstepName).FirstOrDefault() + "' has been deleted";
                        modelsynergyportalinteraction.Status = null;
                        modelsynergyportalinteraction.CreatedUser = SessionHelper.UserID;
                    }
                    // The remark is written before Delete, so it is already recorded if the delete
                    // then fails.
                    repositorysynergyportalinteraction.AddNewSynergyPortalInteraction(modelsynergyportalinteraction);

                    if (roadmapstepEntity != null)
                    {
                        this.Delete(roadmapstepEntity);
                    }
                    return true;
                }
                else
                {
                    // In the soft-delete path, the row is kept and only flagged.
                    // GetRoadmapStepByRoadmapID and GetRoadmapStepDetailsdataByRoadmapID skip
                    // flagged rows, while GetAllRoadmapStep and IsRoadmapStepNameExists still see
                    // them.
                    RoadmapStep roadmapstep = dataContext.RoadmapSteps.FirstOrDefault(l => l.RoadmapstepID == roadmapStepId);
                    roadmapstep.IsDeleted = true;

                    ISynergyPortalInteractionRepository repositorysynergyportalinteraction = new SynergyPortalInteractionRepository();
                    Model.DTO.SynergyPortalInteractionModel modelsynergyportalinteraction = new Model.DTO.SynergyPortalInteractionModel();
                    if (SessionHelper.CurrentCulture == "nl")
                    {
                        modelsynergyportalinteraction.RoadmapID = roadmapstep.RoadmapID;
                        modelsynergyportalinteraction.Remarks = "Stap '" + dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapStepId).Select(rs => rs.RoadmapstepName).FirstOrDefault() + "' is verwijderd";
                        modelsynergyportalinteraction.Status = null;
                        modelsynergyportalinteraction.CreatedUser = SessionHelper.UserID;
                    }
                    else
                    {
                        modelsynergyportalinteraction.RoadmapID = roadmapstep.RoadmapID;
                        modelsynergyportalinteraction.Remarks = "RoadmapStep '" + dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapStepId).Select(rs => rs.RoadmapstepName).FirstOrDefault() + "' has been deleted";
                        modelsynergyportalinteraction.Status = null;
                        modelsynergyportalinteraction.CreatedUser = SessionHelper.UserID;
                    }
                    repositorysynergyportalinteraction.AddNewSynergyPortalInteraction(modelsynergyportalinteraction);

                    // The IsDeleted change is made on the entity loaded above, but it is passed to
                    // the base Update only here, after the remark has been sent.
                    this.Update(roadmapstep);
                    return true;
                }
            }
            catch (Exception err)
            {
                ErrorLogHandling thow = new ErrorLogHandling();
                thow.SaveError("", "System", "RoadmapStepRepository/DeleteRoadmapStep", err.StackTrace.ToString(), err.Message.ToString(), "Error generating at Delete Roadmap Step");
                throw err;
            }
        }

        /// <summary>
        /// Builds one roadmap's view: its non-deleted steps in DisplayOrder, each with its detail
        /// model attached. Unlike most methods here it has no try/catch, so errors reach the caller
        /// without being logged.
        /// </summary>
        public RoadmapStepDetailsModel GetRoadmapStepDetailsdataByRoadmapID(int roadmapId)
        {            
            // modelrsd and roleobjs refer to the same object. Filling roleobjs.roadmapstepList
            // below is what the loop over modelrsd.roadmapstepList reads, and it is what gets
            // returned.
            RoadmapStepDetailsModel modelrsd = new RoadmapStepDetailsModel();
            RoadmapStepDetailRepository repositoryrsd = new RoadmapStepDetailRepository();
            RoadmapStepDetailsModel roleobjs = modelrsd;
            // PlanDate here is the step's own column, unlike GetRoadmapStepByRoadmapID, which
            // takes it from a detail row.
            var roadmapstep = from roadmap in dataContext.RoadmapSteps
                                  where (roadmap.RoadmapID == roadmapId && roadmap.IsDeleted == false)
                              select new RoadmapStepModel
                              {
                                  RoadmapstepID = roadmap.RoadmapstepID,
                                  RoadmapstepName = roadmap.RoadmapstepName,
                                  RoadmapID = roadmap.RoadmapID,
                                  DisplayOrder = roadmap.DisplayOrder,
                                  PlanDate = roadmap.PlanDate,
                                  IsCompleted = roadmap.IsCompleted
                              };

            roleobjs.roadmapstepList = roadmapstep.OrderBy(r => r.DisplayOrder).ToList();

            // Details are fetched one step at a time with a fresh repository on each pass. A
            // roadmap with n steps costs one list query plus n detail lookups, and an empty
            // roadmap returns the model with an empty list.
            foreach (RoadmapStepModel roadmapstepmodel in modelrsd.roadmapstepList)
            {
                IRoadmapStepDetailRepository repository1 = new RoadmapStepDetailRepository();
                roadmapstepmodel.roadmapstepdetailModel = repository1.GetRoadmapStepDetailByroadmapstepId(roadmapstepmodel.RoadmapstepID);
            }

            return modelrsd;
        }

        /// <summary>
        /// Sets or clears a step's completion flag and writes a remark. An ID of 0 returns false
        /// without touching the database. Any other ID with no row throws on the flag assignment,
        /// and without a try/catch that error is not logged here.
        /// </summary>
        public bool UpdateRoadmapStepIsComplete(int roadmapStepId, bool iscompleted)
        {
            if (roadmapStepId != 0)
            {
                RoadmapStep roadmapstepEntity = dataContext.RoadmapSteps.FirstOrDefault(roleobj => roleobj.RoadmapstepID == roadmapStepId);
                roadmapstepEntity.IsCompleted = iscompleted;
                this.Update(roadmapstepEntity);

                ISynergyPortalInteractionRepository repositorysynergyportalinteraction = new SynergyPortalInteractionRepository();
                Model.DTO.SynergyPortalInteractionModel modelsynergyportalinteraction = new Model.DTO.SynergyPortalInteractionModel();
                // The remark follows the new value without comparing it to the old one, so setting
                // the same value twice writes two remarks. Clearing the flag reads "In Progress"
                // in English and "reopened" wording in Dutch.
                if (iscompleted)
                {
                    if (SessionHelper.CurrentCulture == "nl")
                    {
                        modelsynergyportalinteraction.RoadmapID = roadmapstepEntity.RoadmapID;
                        modelsynergyportalinteraction.Remarks = roadmapstepEntity.RoadmapstepName + " als voltooid gemarkeerd";
                        modelsynergyportalinteraction.Status = null;
                        modelsynergyportalinteraction.CreatedUser = SessionHelper.UserID;
                    }
                    else
                    {
                        modelsynergyportalinteraction.RoadmapID = roadmapstepEntity.RoadmapID;
                        modelsynergyportalinteraction.Remarks = roadmapstepEntity.RoadmapstepName + " marked as Completed";
                        modelsynergyportalinteraction.Status = null;
                        modelsynergyportalinteraction.CreatedUser = SessionHelper.UserID;
                    }
                }
                else
                {
                    if (SessionHelper.CurrentCulture == "nl")
                    {
                        modelsynergyportalinteraction.RoadmapID = roadmapstepEntity.RoadmapID;
                        modelsynergyportalinteraction.Remarks = roadmapstepEntity.RoadmapstepName + " is opnieuw geopend";
                        modelsynergyportalinteraction.Status = null;
                        modelsynergyportalinteraction.CreatedUser = SessionHelper.UserID;
                    }
                    else
                    {
                        modelsynergyportalinteraction.RoadmapID = roadmapstepEntity.RoadmapID;
                        modelsynergyportalinteraction.Remarks = roadmapstepEntity.RoadmapstepName + " marked as In Progress";
                        modelsynergyportalinteraction.Status = null;
                        modelsynergyportalinteraction.CreatedUser = SessionHelper.UserID;
                    }
                }
                // The remark is added after the flag change has been passed to Update.
                repositorysynergyportalinteraction.AddNewSynergyPortalInteraction(modelsynergyportalinteraction);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads one step's IsCompleted flag without changing anything.
        /// </summary>
        public bool GetRoadmapStepIsComplete(int roadmapStepId)
        {
            try
            {
                // Convert.ToBoolean turns a null argument into false, and FirstOrDefault gives
                // null or false when no row matches. An unknown ID therefore reads as not
                // completed rather than throwing.
                var IsComplete = Convert.ToBoolean(dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapStepId)
                                                          .Select(rs => rs.IsCompleted).FirstOrDefault());

                return IsComplete;
            }
            catch (Exception err)
            {
                ErrorLogHandling thow = new ErrorLogHandling();
                thow.SaveError("", "System", "RoadmapStepRepository/DeleteRoadmapStep", err.StackTrace.ToString(), err.Message.ToString(), "Error generating at Delete Roadmap Step");
                throw err;
            }
        }
    }
}
