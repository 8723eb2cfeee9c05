/*
 * Reads, creates and updates roadmap step details, and keeps each owning roadmap step and an
 * interaction log in line with them. The read methods build RoadmapStepDetailModel objects
 * directly inside the query. Adding and updating both turn an optional dash-separated date string
 * into PlanDate and write the detail. They then copy its PlanDate onto the matching RoadmapStep
 * rows and set those rows' IsCompleted flag from whether the required detail fields are filled.
 * Both also build SynergyPortalInteractionModel remarks, in Dutch or English depending on
 * SessionHelper.CurrentCulture, and pass them to a SynergyPortalInteractionRepository.
 * UpdateRoadmapStepPlanDate reuses the add path when a step has no detail yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Common;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using System.Data.Entity.Validation;
using System.Globalization;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Uses dataContext and the AddNew, Update and GetifAny helpers from BaseRepository, typed to
    /// the RoadmapStepDetail entity and CalvoVioDBContext. Every public method logs its failures
    /// through ErrorLogHandling under its own "RoadmapstepDetailRepository/..." source name, then
    /// rethrows or returns a failure value.
    /// </summary>
    public class RoadmapStepDetailRepository : BaseRepository<RoadmapStepDetail, CalvoVioDBContext>, IRoadmapStepDetailRepository
    {
        #region Get RoadmapStepDetailModel
        /// <summary>
        /// Get Roadmap Step
        /// </summary>
        /// <param name="roadmapstepdetailId"></param>
        /// <returns></returns>
        public RoadmapStepDetailModel GetRoadmapStepDetailByRoadmapStepDetailID(int roadmapstepdetailId)
        {
            try
            {
                // The Select is translated into the query, so only the listed columns are read and
                // no tracked entity is built. FirstOrDefault returns null when no row has this ID,
                // and IsRoadmapStepFinal keeps its default here.
                RoadmapStepDetailModel roadmapstepdetailmodel = dataContext.RoadmapStepDetails.Where(roadmapstepdetail => roadmapstepdetail.RoadmapstepDetailID == roadmapstepdetailId).Select(roadmapstepdetail => new RoadmapStepDetailModel
                {
                    RoadmapstepDetailID = roadmapstepdetail.RoadmapstepDetailID,
                    RoadmapstepID = roadmapstepdetail.RoadmapstepID,
                    Description = roadmapstepdetail.Description,
                    PlanDate = roadmapstepdetail.PlanDate,
                    Moment = roadmapstepdetail.Moment,
                    Location = roadmapstepdetail.Location,
                    Procedures = roadmapstepdetail.Procedures,
                    Necessities = roadmapstepdetail.Necessities,
                    MentorComments = roadmapstepdetail.MentorComments,
                    CreatedUser = roadmapstepdetail.CreatedUser,
                    UpdatedUser = roadmapstepdetail.UpdatedUser,
                    CreatedAt = roadmapstepdetail.CreatedAt,
                    UpdatedAt = roadmapstepdetail.UpdatedAt,
                   ExpertPlanofAction=roadmapstepdetail.ExpertPlanofAction,
                }).FirstOrDefault();
                // Callers must handle null for an unknown ID; only
                // GetRoadmapStepDetailByroadmapstepId replaces a missing row with an empty model.
                return roadmapstepdetailmodel;
            }
            catch (Exception ex)
            {
                // The error is logged before it is rethrown, so a failed read is recorded even if
                // the caller later swallows the exception.
                ErrorLogHandling errorloghandler = new ErrorLogHandling();
                errorloghandler.SaveError("", "System", "RoadmapstepDetailRepository/GetRoadmapStepDetailByRoadmapStepDetailID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get RoadmapStepDetail By RoadmapStepDetailID");
                throw ex;
            }
        }
        #endregion

        #region Get All RoadmapStepDetailModel
        /// <summary>
        /// Get All Roadmap Steps 
        /// </summary>
        /// <returns></returns>
        public IList<RoadmapStepDetailModel> GetAllRoadmapStepDetails()
        {
            try
            {
                // The empty list is replaced by the query result on the next statement; when the
                // table has no rows the result is still an empty list, not null.
                IList<RoadmapStepDetailModel> _UsersCategories = new List<RoadmapStepDetailModel>();
                // As in the single read, the projection runs in the query and ToList executes it
                // at once, so the returned list holds plain models, not entities.
                _UsersCategories = dataContext.RoadmapStepDetails.Select(roadmapstepdetail => new RoadmapStepDetailModel
                {
                    RoadmapstepDetailID=roadmapstepdetail.RoadmapstepDetailID,
                    RoadmapstepID = roadmapstepdetail.RoadmapstepID,
                    Description = roadmapstepdetail.Description,
                    PlanDate = roadmapstepdetail.PlanDate,
                    Moment = roadmapstepdetail.Moment,
                    Location = roadmapstepdetail.Location,
                    Procedures = roadmapstepdetail.Procedures,
                    Necessities = roadmapstepdetail.Necessities,
                    MentorComments = roadmapstepdetail.MentorComments,
                    CreatedUser = roadmapstepdetail.CreatedUser,
                    UpdatedUser = roadmapstepdetail.UpdatedUser,
                    CreatedAt = roadmapstepdetail.CreatedAt,
                    UpdatedAt = roadmapstepdetail.UpdatedAt,
                   ExpertPlanofAction=roadmapstepdetail.ExpertPlanofAction,
                }).ToList();

                return _UsersCategories;
            }
            catch (Exception ex)
            {
                // Same log-then-rethrow pattern as the single read.
                ErrorLogHandling errorloghandler = new ErrorLogHandling();
                errorloghandler.SaveError("", "System", "RoadmapstepDetailRepository/GetAllRoadmapStepDetails", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Roadmap Step Details");
                throw ex;
            }
        }

        #endregion

        #region Add New RoadmapStepDetail
        /// <summary>
        /// Add New RoadmapStepDetail.
        /// </summary>
        /// <param name="roadmapstepdetailModel"></param>
        /// <returns></returns>

        public int AddNewRoadmapStepDetails(RoadmapStepDetailModel roadmapstepdetailModel)
        {
            // The steps run in a fixed order: parse the date, set the completion flag on the step,
            // call AddNew, copy PlanDate to the step, then write one interaction entry. Each
            // SaveChanges commits its own part before the next part runs.
            try
            {
                // With no TempPlanDate, the model's own PlanDate is used unchanged; this is how
                // UpdateRoadmapStepPlanDate passes in a ready DateTime? value.
                if (!string.IsNullOrEmpty(roadmapstepdetailModel.TempPlanDate))
                {

                    // Only the first three dash-separated parts are used, so "5-6-2024-extra"
                    // becomes "5-6-2024". A string with fewer than three parts throws an index
                    // error here and again in the catch; it then leaves through the outer general
                    // catch, where it is logged and rethrown.
                    try
                    {

                        // The parts are first parsed in the order given, day first whatever the
                        // server culture. If DateTime.Parse rejects that, the catch below swaps the
                        // first two parts. For example, "12-25-2024" is retried as "25-12-2024".
                        var plandatestepwise = roadmapstepdetailModel.TempPlanDate.Split('-');

                        string plandate = plandatestepwise[0] + "-" + plandatestepwise[1] + "-" + plandatestepwise[2];

                        // A value that is valid day-first, such as "05-06-2024", parses here as 5
                        // June 2024 and is never swapped; only a string that fails this parse
                        // reaches the retry.
                        roadmapstepdetailModel.PlanDate = DateTime.Parse(plandate, new CultureInfo("nl-NL"));
                    }
                    catch
                    {

                        var plandatestepwise = roadmapstepdetailModel.TempPlanDate.Split('-');

                        // If the swapped string also fails, the exception escapes this catch to
                        // the outer handler; "31-31-2024", for example, is rejected both ways.
                        string plandate = plandatestepwise[1] + "-" + plandatestepwise[0] + "-" + plandatestepwise[2];

                        roadmapstepdetailModel.PlanDate = DateTime.Parse(plandate, new CultureInfo("nl-NL"));
                    }

                }
                // The new entity is filled field by field. CreatedUser and CreatedAt come from the
                // session and the server clock rather than from the model, and RoadmapstepDetailID
                // is not copied from the model.
                RoadmapStepDetail roadmapstepdetail = new RoadmapStepDetail();
                roadmapstepdetail.RoadmapstepID = roadmapstepdetailModel.RoadmapstepID;
                roadmapstepdetail.Description = roadmapstepdetailModel.Description;
                roadmapstepdetail.PlanDate = roadmapstepdetailModel.PlanDate;
                roadmapstepdetail.Moment = roadmapstepdetailModel.Moment;
                roadmapstepdetail.Location = roadmapstepdetailModel.Location;
                roadmapstepdetail.Procedures = roadmapstepdetailModel.Procedures;
                roadmapstepdetail.Necessities = roadmapstepdetailModel.Necessities;
                roadmapstepdetail.MentorComments = roadmapstepdetailModel.MentorComments;
                roadmapstepdetail.CreatedUser = SessionHelper.UserID;
                roadmapstepdetail.CreatedAt = DateTime.Now;
                roadmapstepdetail.ExpertPlanofAction=roadmapstepdetailModel.ExpertPlanofAction;

                // The step counts as complete only when RoadmapstepID is non-zero and Description,
                // PlanDate, Moment, Location, Procedures and MentorComments are all non-null.
                // Necessities and ExpertPlanofAction are not checked, and an empty string counts
                // as filled.
                if (roadmapstepdetail.RoadmapstepID!=0 && roadmapstepdetail.Description!=null && roadmapstepdetail.PlanDate!=null && roadmapstepdetail.Moment!=null && roadmapstepdetail.Location!=null&& roadmapstepdetail.Procedures!=null&& roadmapstepdetail.MentorComments!=null)
                {
                   // Every RoadmapStep with this ID is loaded, flagged and saved in a SaveChanges
                   // of its own, which runs before AddNew is called.
                   List<RoadmapStep> comple= dataContext.RoadmapSteps.Where(c => c.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).ToList();
                comple.ForEach(a => a.IsCompleted = true);
                dataContext.SaveChanges();

                }
                else
                {
                    // Any missing required field clears IsCompleted, so adding an incomplete
                    // detail reopens a step that was complete. With RoadmapstepID 0, no step
                    // matches and nothing changes.
                    List<RoadmapStep> comple1 = dataContext.RoadmapSteps.Where(c => c.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).ToList();
                    comple1.ForEach(a => a.IsCompleted = false);
                    dataContext.SaveChanges();
                }

                
                // AddNew runs only after the step flags are saved; the ID returned at the end is
                // read from this entity afterwards.
                AddNew(roadmapstepdetail);

                // The step's own PlanDate is overwritten with the detail's date, and with null
                // when no date was given. The Count check skips SaveChanges when the step ID
                // matches no row.
                var comple2 = dataContext.RoadmapSteps.Where(c => c.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).ToList();
				if (comple2.Count > 0)
				{
					comple2.ForEach(a => a.PlanDate = roadmapstepdetailModel.PlanDate);
					dataContext.SaveChanges();
				}

                #region Save Changes In SynergyPortal interaction

                // One interaction entry is written on every successful add. The four branches
                // below set RoadmapID, Status and CreatedUser in the same way and differ only in
                // Remarks.
                ISynergyPortalInteractionRepository synergyportalinteractionrepo = new SynergyPortalInteractionRepository();
                SynergyPortalInteractionModel synergyportalinmodel = new SynergyPortalInteractionModel();

                // A non-null MentorComments puts the comment text and the step name into the
                // remark; otherwise the remark only says the step changed. An empty comment string
                // still counts as non-null.
                if (roadmapstepdetailModel.MentorComments != null)
                {
                    // Only the exact value "nl" selects Dutch text; any other culture value,
                    // including null, falls through to English.
                    if (SessionHelper.CurrentCulture == "nl")
                    {
                        // RoadmapID is taken from the owning step, and if no step has this ID,
                        // FirstOrDefault yields the type's default. The step name comes from a
                        // separate query, and a missing name concatenates as an empty string.
                        synergyportalinmodel.RoadmapID = dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapID).FirstOrDefault();
                        synergyportalinmodel.Remarks = "Opermking mentor '" + roadmapstepdetailModel.MentorComments + "' bij stap '" + dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapstepName).FirstOrDefault() + "'";
                        synergyportalinmodel.Status = null;
                        synergyportalinmodel.CreatedUser = SessionHelper.UserID;
                    }
                    else
                    {
                        synergyportalinmodel.RoadmapID = dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapID).FirstOrDefault();
                        synergyportalinmodel.Remarks = "Mentor commented '" + roadmapstepdetailModel.MentorComments + "' on RoadmapStep '" + dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapstepName).FirstOrDefault() + "'";
                        synergyportalinmodel.Status = null;
                        synergyportalinmodel.CreatedUser = SessionHelper.UserID;
                    }
                    
                }
                else
                {
                    if (SessionHelper.CurrentCulture == "nl")
                    {
                        synergyportalinmodel.RoadmapID = dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapID).FirstOrDefault();
                        synergyportalinmodel.Remarks = "Stap " + dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapstepName).FirstOrDefault() + " is aangepast";
                        synergyportalinmodel.Status = null;
                        synergyportalinmodel.CreatedUser = SessionHelper.UserID;
                    }
                    else
                    {
                        synergyportalinmodel.RoadmapID = dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapID).FirstOrDefault();
                        synergyportalinmodel.Remarks = "RoadmapStep " + dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapstepName).FirstOrDefault() + " has been modified";
                        synergyportalinmodel.Status = null;
                        synergyportalinmodel.CreatedUser = SessionHelper.UserID;
                    }
                    
                }

                // If this call throws, the general catch logs and rethrows the exception, and the
                // step changes saved above stay committed.
                synergyportalinteractionrepo.AddNewSynergyPortalInteraction(synergyportalinmodel);

                #endregion

                // Returns whatever ID the entity holds after AddNew. A DbEntityValidationException
                // returns 0 instead, which UpdateRoadmapStepPlanDate treats as failure.
                return roadmapstepdetail.RoadmapstepDetailID;
            }
            catch (DbEntityValidationException a)
            {
                // Validation failures are not rethrown. The entity type and state, and each
                // failing property with its message, are written into the log text, and the method
                // returns 0.
                string erroremailFrom = string.Empty;
                foreach (var eve in a.EntityValidationErrors)
                {
                    erroremailFrom = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        erroremailFrom = erroremailFrom + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling errorloghandler = new ErrorLogHandling();
                errorloghandler.SaveError("", "System", "RoadmapstepDetailRepository/AddNewRoadmapStepDetails", a.StackTrace.ToString(), a.Message.ToString(), erroremailFrom);
                return 0;
            }
            catch (Exception a)
            {
                // Every other exception, including date parse failures, is logged and rethrown
                // rather than turned into 0.
                ErrorLogHandling errorloghandler = new ErrorLogHandling();
                errorloghandler.SaveError("", "System", "RoadmapstepDetailRepository/AddNewRoadmapStepDetails", a.StackTrace.ToString(), a.Message.ToString(), "Error generating at Add New Roadmap Step Details");
                throw a;
            }
        }
        #endregion

        #region Update RoadmapStep Details
        /// <summary>
        /// Update Roadmap
        /// </summary>
        /// <param name="roadmapstepdetailModel"></param>
        /// <returns></returns>

        public bool UpdateRoadmapStepDetails(RoadmapStepDetailModel roadmapstepdetailModel)
        {
            // Follows the add path's parse, write, step-sync and completion steps, but compares
            // old and new values first. A single call can therefore write up to four interaction
            // entries.
            try
            {
                // Same TempPlanDate handling as AddNewRoadmapStepDetails: the parts are parsed in
                // the given order first, then with the first two swapped if that parse fails.
                if (!string.IsNullOrEmpty(roadmapstepdetailModel.TempPlanDate))
                {

                    try
                    {
                        var plandatestepwise = roadmapstepdetailModel.TempPlanDate.Split('-');
                        string plandate = plandatestepwise[0] + "-" + plandatestepwise[1] + "-" + plandatestepwise[2];
                        roadmapstepdetailModel.PlanDate = DateTime.Parse(plandate, new CultureInfo("nl-NL"));
                    }
                    catch
                    {

                        var plandatestepwise = roadmapstepdetailModel.TempPlanDate.Split('-');
                        string plandate = plandatestepwise[1] + "-" + plandatestepwise[0] + "-" + plandatestepwise[2];
                        roadmapstepdetailModel.PlanDate = DateTime.Parse(plandate, new CultureInfo("nl-NL"));
                    }

                }
                // Records whether Description, Moment, Location, Procedures or Necessities
                // changed; PlanDate, MentorComments and ExpertPlanofAction get entries of their
                // own instead.
                bool IsSPRequired  = false;

                // The entity is loaded from the context, so the assignments below change it in
                // place. An unknown ID gives null, and the first assignment then throws into the
                // general catch, which logs and rethrows.
                RoadmapStepDetail roadmapstepdetail = dataContext.RoadmapStepDetails.FirstOrDefault(roadmapobj => roadmapobj.RoadmapstepDetailID == roadmapstepdetailModel.RoadmapstepDetailID);

                // RoadmapstepID is copied without a comparison, so moving a detail to another step
                // raises no entry on its own. All the step lookups below use the new ID.
                roadmapstepdetail.RoadmapstepID = roadmapstepdetailModel.RoadmapstepID;

                // Each comparison must run before the assignment after it, because once assigned
                // the values are always equal. For example, changing Location from "Hall A" to
                // "Hall B" sets the flag, while resending identical values leaves it false.
                if (roadmapstepdetail.Description != roadmapstepdetailModel.Description)
                    IsSPRequired = true;
                roadmapstepdetail.Description = roadmapstepdetailModel.Description;

                // The old date is kept before the overwrite because the plan-date entries further
                // down need both the old and the new value.
                var oldplandate = roadmapstepdetail.PlanDate;
                roadmapstepdetail.PlanDate = roadmapstepdetailModel.PlanDate;

                if (roadmapstepdetail.Moment != roadmapstepdetailModel.Moment)
                    IsSPRequired = true;
                roadmapstepdetail.Moment = roadmapstepdetailModel.Moment;

                if (roadmapstepdetail.Location != roadmapstepdetailModel.Location)
                    IsSPRequired = true;
                roadmapstepdetail.Location = roadmapstepdetailModel.Location;
                
                if (roadmapstepdetail.Procedures != roadmapstepdetailModel.Procedures)
                    IsSPRequired = true;
                roadmapstepdetail.Procedures = roadmapstepdetailModel.Procedures;

                if (roadmapstepdetail.Necessities != roadmapstepdetailModel.Necessities)
                    IsSPRequired = true;
                roadmapstepdetail.Necessities = roadmapstepdetailModel.Necessities;

                // The old comment is kept for the same reason: without this copy, the change check
                // below would compare the new value with itself.
                var oldMentorComments = roadmapstepdetail.MentorComments;
                roadmapstepdetail.MentorComments = roadmapstepdetailModel.MentorComments;

                // UpdatedUser and UpdatedAt are set on every call, even when no field changed.
                roadmapstepdetail.UpdatedUser = SessionHelper.UserID;
                roadmapstepdetail.UpdatedAt = DateTime.Now;

                #region Save Changes In SynergyPortal interaction

                // One model object is reused for every entry in this method. Each block sets
                // RoadmapID, Remarks, Status and CreatedUser again before its
                // AddNewSynergyPortalInteraction call, so no remark carries over from an earlier
                // block.
                ISynergyPortalInteractionRepository synergyportalinteractionrepo = new SynergyPortalInteractionRepository();
                SynergyPortalInteractionModel synergyportalinmodel = new SynergyPortalInteractionModel();

                // A changed, non-null ExpertPlanofAction produces an entry that names only the
                // step; clearing it to null is not logged. This check reads the entity's old
                // value.
                if (roadmapstepdetailModel.ExpertPlanofAction !=null && roadmapstepdetail.ExpertPlanofAction != roadmapstepdetailModel.ExpertPlanofAction)
                {
                    if (SessionHelper.CurrentCulture == "nl")
                    {
                        synergyportalinmodel.RoadmapID = dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapID).FirstOrDefault();
                        synergyportalinmodel.Remarks = "Stap '" + dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapstepName).FirstOrDefault() + "' is aangepast";
                        synergyportalinmodel.Status = null;
                        synergyportalinmodel.CreatedUser = SessionHelper.UserID;
                    }
                    else
                    {
                        synergyportalinmodel.RoadmapID = dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapID).FirstOrDefault();
                        synergyportalinmodel.Remarks = "Stap '" + dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapstepName).FirstOrDefault() + "' is aangepast";
                        synergyportalinmodel.Status = null;
                        synergyportalinmodel.CreatedUser = SessionHelper.UserID;
                    }
                    
                    synergyportalinteractionrepo.AddNewSynergyPortalInteraction(synergyportalinmodel);
                }
                // Assigned after the check above; moving this line earlier would make that
                // comparison always false.
                roadmapstepdetail.ExpertPlanofAction = roadmapstepdetailModel.ExpertPlanofAction;


                // Only a non-null comment that differs from the saved one is logged; clearing a
                // comment to null writes nothing.
                if (roadmapstepdetailModel.MentorComments != null && oldMentorComments!= roadmapstepdetailModel.MentorComments) 
                {
                    if (SessionHelper.CurrentCulture == "nl")
                    {
                        synergyportalinmodel.RoadmapID = dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapID).FirstOrDefault();
                        synergyportalinmodel.Remarks = "Opmerking mentor aangepast naar '" + roadmapstepdetailModel.MentorComments + "' bij stap '" + dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapstepName).FirstOrDefault() + "'";
                        synergyportalinmodel.Status = null;
                        synergyportalinmodel.CreatedUser = SessionHelper.UserID;
                    }
                    else
                    {
                        synergyportalinmodel.RoadmapID = dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapID).FirstOrDefault();
                        synergyportalinmodel.Remarks = "Mentor changed comment to '" + roadmapstepdetailModel.MentorComments + "' on RoadmapStep '" + dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapstepName).FirstOrDefault() + "'";
                        synergyportalinmodel.Status = null;
                        synergyportalinmodel.CreatedUser = SessionHelper.UserID;
                    }
                    
                    synergyportalinteractionrepo.AddNewSynergyPortalInteraction(synergyportalinmodel);
                }

                // A single entry covers all five plain text fields, however many of them changed.
                if (IsSPRequired == true)
                {
                    if (SessionHelper.CurrentCulture == "nl")
                    {
                        synergyportalinmodel.RoadmapID = dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapID).FirstOrDefault();
                        synergyportalinmodel.Remarks = "Stap '" + dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapstepName).FirstOrDefault() +"' is aangepast";
                        synergyportalinmodel.Status = null;
                        synergyportalinmodel.CreatedUser = SessionHelper.UserID;
                    }
                    else
                    {
                        synergyportalinmodel.RoadmapID = dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapID).FirstOrDefault();
                        synergyportalinmodel.Remarks = "RoadmapStep '" + dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapstepName).FirstOrDefault() + "' has been modified";
                        synergyportalinmodel.Status = null;
                        synergyportalinmodel.CreatedUser = SessionHelper.UserID;
                    }
                    synergyportalinteractionrepo.AddNewSynergyPortalInteraction(synergyportalinmodel);
                }

                // Plan-date entries are written only when a new date is present. Going from null
                // to a date gives one kind of remark, and a changed date gives a remark with both
                // the old and new values. Clearing the date or keeping it unchanged logs nothing.
                // For example, old null and new 1 March takes the first branch; old 1 March and
                // new 8 March takes the second.
                if (roadmapstepdetailModel.PlanDate != null)
                {
                    if (oldplandate == null && roadmapstepdetailModel.PlanDate != null)
                    {

                        if (SessionHelper.CurrentCulture == "nl")
                        {
                            synergyportalinmodel.RoadmapID = dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapID).FirstOrDefault();
                            synergyportalinmodel.Remarks = "Stap '" + dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapstepName).FirstOrDefault() + "' is aangepast";
                            synergyportalinmodel.Status = null;
                            synergyportalinmodel.CreatedUser = SessionHelper.UserID;
                        }
                        else
                        {
                            synergyportalinmodel.RoadmapID = dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapID).FirstOrDefault();
                            synergyportalinmodel.Remarks = "RoadmapStep '" + dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapstepName).FirstOrDefault() + "' plandate set to " + roadmapstepdetailModel.PlanDate;
                            synergyportalinmodel.Status = null;
                            synergyportalinmodel.CreatedUser = SessionHelper.UserID;
                        }
                        
                        synergyportalinteractionrepo.AddNewSynergyPortalInteraction(synergyportalinmodel);
                    }
                    else if (oldplandate != null && oldplandate != roadmapstepdetailModel.PlanDate)
                    {
                        if (SessionHelper.CurrentCulture == "nl")
                        {
                            synergyportalinmodel.RoadmapID = dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapID).FirstOrDefault();
                            // The dates become text through string concatenation, so their format
                            // follows the current thread culture.
                            synergyportalinmodel.Remarks = "Plandatum '" + oldplandate + "' is gewijzigd naar '" + roadmapstepdetailModel.PlanDate + "' bij stap " + dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapstepName).FirstOrDefault()  ;
                            synergyportalinmodel.Status = null;
                            synergyportalinmodel.CreatedUser = SessionHelper.UserID;
                        }
                        else
                        {
                            synergyportalinmodel.RoadmapID = dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapID).FirstOrDefault();
                            synergyportalinmodel.Remarks = "RoadmapStep '" + dataContext.RoadmapSteps.Where(rs => rs.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).Select(rs => rs.RoadmapstepName).FirstOrDefault() + "' plandate has been changed to '" + roadmapstepdetailModel.PlanDate + "' from " + oldplandate;
                            synergyportalinmodel.Status = null;
                            synergyportalinmodel.CreatedUser = SessionHelper.UserID;
                        }
                        
                        synergyportalinteractionrepo.AddNewSynergyPortalInteraction(synergyportalinmodel);
                    }

                }

                #endregion
                // Update is called only after all interaction entries have been passed to their
                // repository.
                Update(roadmapstepdetail);

                // The new PlanDate, possibly null, is copied to the owning step rows as in the add
                // path; here this happens before the completion check.
                var Comple2 = dataContext.RoadmapSteps.Where(c => c.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).ToList();
                if(Comple2.Count>0)
                {
                Comple2.ForEach(a => a.PlanDate = roadmapstepdetailModel.PlanDate);
                    dataContext.SaveChanges();
                }
                // The check runs on the merged entity, so unchanged fields keep counting. The rule
                // is the same as in AddNewRoadmapStepDetails.
                if (roadmapstepdetail.RoadmapstepID != 0 && roadmapstepdetail.Description != null && roadmapstepdetail.PlanDate != null && roadmapstepdetail.Moment != null && roadmapstepdetail.Location != null && roadmapstepdetail.Procedures != null && roadmapstepdetail.MentorComments != null)
                {
                List<RoadmapStep> comple = dataContext.RoadmapSteps.Where(c => c.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).ToList();
                comple.ForEach(a => a.IsCompleted = true);
                dataContext.SaveChanges();

                }
                else
                {
                List<RoadmapStep> comple1 = dataContext.RoadmapSteps.Where(c => c.RoadmapstepID == roadmapstepdetailModel.RoadmapstepID).ToList();
                comple1.ForEach(a => a.IsCompleted = false);
                dataContext.SaveChanges();
                
                }
                // true means every step above ran. A validation failure returns false below, and
                // any other failure is rethrown.
                return true;
            }
            catch (DbEntityValidationException o)
            {
                // Builds the same validation message as the add path, logs it under the update
                // method's name and returns false instead of throwing.
                string erroremailFrom = string.Empty;
                foreach (var eve in o.EntityValidationErrors)
                {
                    erroremailFrom = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        erroremailFrom = erroremailFrom + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling errorloghandler = new ErrorLogHandling();
                errorloghandler.SaveError("", "System", "RoadmapstepDetailRepository/UpdateRoadmapStepDetails", o.StackTrace.ToString(), o.Message.ToString(), erroremailFrom);
                return false;
            }
            catch (Exception o)
            {
                // This handler catches the null entity from an unknown ID and date parse failures,
                // logs them and rethrows.
                ErrorLogHandling errorloghandler = new ErrorLogHandling();
                errorloghandler.SaveError("", "System", "RoadmapstepDetailRepository/UpdateRoadmapStepDetails", o.StackTrace.ToString(), o.Message.ToString(), "Error generating at Update Roadmap Step Details");
                throw o;
            }
        }
        #endregion

        #region is Roadmap Step Details Exists
        /// <summary>
        /// Reports whether a different detail row already belongs to the step. Passing the ID of
        /// the detail being edited excludes that row. Passing 0 matches every detail of the step
        /// whose ID is not 0. Example: if step 3 has only detail 7, then (7, 3) gives false and (0,
        /// 3) gives true.
        /// </summary>
        public bool IsRoadmapstepDetailsExists(int roadmapstepdetailId, int roadmapstepId)
        {
            try
            {
                return GetifAny(r => r.RoadmapstepDetailID != roadmapstepdetailId && r.RoadmapstepID == roadmapstepId);
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorloghandler = new ErrorLogHandling();
                errorloghandler.SaveError("", "System", "RoadmapstepDetailRepository/IsRoadmapstepDetailsExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Roadmap step Details Exists");
                throw ex;
            }
        }
        #endregion
        /// <summary>
        /// Get RoadmapStepDetail By RoadmapstepId
        /// </summary>
        /// <param name="roadmapstepId"></param>
        /// <returns></returns>
        public RoadmapStepDetailModel GetRoadmapStepDetailByroadmapstepId(int roadmapstepId)
        {
            try
            {
                // Returns the first detail row for the step. No ordering is applied, so when
                // several rows exist, the database decides which one comes back.
                // IsRoadmapStepFinal comes from a subquery that reads the IsCompleted value
                // maintained by the add and update paths.
                RoadmapStepDetailModel roadmapstepdetailmodel = dataContext.RoadmapStepDetails.Where(roadmapstepdetail => roadmapstepdetail.RoadmapstepID == roadmapstepId).Select(roadmapstepdetail =>
                        new RoadmapStepDetailModel
                        {
                            RoadmapstepDetailID = roadmapstepdetail.RoadmapstepDetailID,
                            RoadmapstepID = roadmapstepdetail.RoadmapstepID,
                            Description = roadmapstepdetail.Description,
                            PlanDate = roadmapstepdetail.PlanDate,
                            Moment = roadmapstepdetail.Moment,
                            Location = roadmapstepdetail.Location,
                            Procedures = roadmapstepdetail.Procedures,
                            Necessities = roadmapstepdetail.Necessities,
                            MentorComments = roadmapstepdetail.MentorComments,
                            CreatedUser = roadmapstepdetail.CreatedUser,
                            UpdatedUser = roadmapstepdetail.UpdatedUser,
                            CreatedAt = roadmapstepdetail.CreatedAt,
                           ExpertPlanofAction=roadmapstepdetail.ExpertPlanofAction,
                            UpdatedAt = roadmapstepdetail.UpdatedAt,
                            IsRoadmapStepFinal = dataContext.RoadmapSteps.Where(s => s.RoadmapstepID == roadmapstepId).Select(u => u.IsCompleted).FirstOrDefault()

                        }).FirstOrDefault();
                // When the step has no detail yet, a blank model is returned instead of null, so
                // callers always get an object carrying the step ID. RoadmapstepDetailID,
                // CreatedAt and IsRoadmapStepFinal keep their defaults, and UpdatedAt is set to
                // the current time.
                if (roadmapstepdetailmodel == null)
                {
                    roadmapstepdetailmodel = new RoadmapStepDetailModel
                    {
                        RoadmapstepID = roadmapstepId,
                        Description = null,
                        PlanDate = null,
                        Moment = null,
                        Location = null,
                        Procedures = null,
                        Necessities = null,
                        MentorComments = null,
                        CreatedUser = null,
                        UpdatedUser = null,
                        UpdatedAt = DateTime.Now,
                        ExpertPlanofAction = null,
                    };
                }

                return roadmapstepdetailmodel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorloghandler = new ErrorLogHandling();
                errorloghandler.SaveError("", "System", "RoadmapstepDetailRepository/GetRoadmapStepDetailByroadmapstepId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get RoadmapStepDetail By RoadmapstepId");
                throw ex;
            }
        }

        /// <summary>
        /// Sets one plan date on a step's detail rows, or creates a detail when the step has none.
        /// </summary>
        public bool UpdateRoadmapStepPlanDate(int roadmapstepid, DateTime? plandate)
        {
            try
            {
                // Every detail row of the step is updated, not just the first. This branch changes
                // neither the RoadmapStep's PlanDate and IsCompleted nor the interaction log.
                var PlanDates = dataContext.RoadmapStepDetails.Where(c => c.RoadmapstepID == roadmapstepid).ToList();

                if (PlanDates.Count > 0)
                {
                    PlanDates.ForEach(a => a.PlanDate = plandate);
                    dataContext.SaveChanges();
                    return true;
                }
                else
                {
                    // The new model carries only the step ID and the date. TempPlanDate is empty,
                    // so the date is used as given. The other required fields are null, so the add
                    // path marks the step not completed, copies the date onto it and logs a
                    // step-modified entry.
                    RoadmapStepDetailModel roadmapstep = new RoadmapStepDetailModel();

                    roadmapstep.RoadmapstepID = roadmapstepid;
                    roadmapstep.PlanDate = plandate;

                    var save = AddNewRoadmapStepDetails(roadmapstep);

                    // A zero ID means the add path hit a validation error and has already logged
                    // it. Other errors from the add path are rethrown and reach the catch below,
                    // which logs them again under this method's name.
                    if (save != 0)
                    {
                        return true;
                    }

                    return false;

                }

            }
            catch (Exception ex)
            {
                ErrorLogHandling errorloghandler = new ErrorLogHandling();
                errorloghandler.SaveError("", "System", "RoadmapstepDetailRepository/UpdateRoadmapStepPlanDate", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Roadmap Step Plan Date");
                throw ex;
            }
        }
    }
}
