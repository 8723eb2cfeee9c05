/*
 * Reads and writes roadmap rows, which the method names also call jobs, through an Entity
 * Framework context inherited from BaseRepository, and turns them into RoadmapModel and related
 * DTOs. Read methods project entities in LINQ queries whose nested lookups fill display names for
 * assignment, status, mentor and relation, or they call stored procedures for mentor lists and
 * paged job lists. Write methods load or build a Roadmap entity, copy fields onto it, stamp the
 * session user and local time (all but UpdateStatusforsynergyportal), then pass it to AddNew or
 * Update. Every method except GetAllUserForConfigration logs failures through ErrorLogHandling:
 * validation failures on writes are logged and turned into 0 or false, while other exceptions are
 * logged and rethrown.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.DTO;
using CalvoVio.DAL.Entity;
using System.Data.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.Helper;
using System.Data.Entity.Validation;
#endregion

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// dataContext, AddNew, Update and GetifAny are inherited from BaseRepository; the update
    /// methods load an entity through dataContext, change it in place, then pass that same object
    /// to Update.
    /// </summary>
    public class RoadmapRepository : BaseRepository<Roadmap, DAL.CalvoVioDBContext>, IRoadmapRepository
    {
        #region Get Roadmap By RoadmapID
        /// <summary>
        /// Returns one roadmap projected to a RoadmapModel, or null when no row has this ID. The
        /// nested Where/FirstOrDefault lookups are part of the projection, so AssignmentName, Name
        /// (status) and DisplayName (mentor) come back null when the referenced row is missing, and
        /// the roadmap is still returned. RelationName is not filled here.
        /// </summary>
        public RoadmapModel GetRoadmapByRoadmapID(int roadmapId)
        {
            RoadmapModel roadmapmodel;
            try
            {
               
                roadmapmodel =  dataContext.Roadmaps.Where(roadmap => roadmap.RoadmapID == roadmapId)
                    .Select(s => new RoadmapModel()
                    {
                        RoadmapID = s.RoadmapID,
                        AssignmentID = s.AssignmentID,
                        AssignmentName = dataContext.Assignments.Where(aobj => aobj.AssignmentID == s.AssignmentID).Select(aobj => aobj.AssignmentName).FirstOrDefault(),
                        RelationID = s.RelationID,
                        StartDate = s.StartDate,
                        Assessment = s.Assessment,
                        AssessmentDate = s.AssessmentDate,
                        StatusID = s.StatusID,
                        Name = dataContext.Status.Where(sobj => sobj.Id == s.StatusID).Select(sobj => sobj.Name).FirstOrDefault(),
                        MentorUserID = s.MentorUserID,
                        DisplayName = dataContext.Users.Where(uobj => uobj.UserID == s.MentorUserID).Select(uobj => uobj.DisplayName).FirstOrDefault(),
                        CreatedAt = s.CreatedAt,
                        CreatedUser = s.CreatedUser,
                        UpdatedAt = s.UpdatedAt,
                        UpdatedUser = s.UpdatedUser,
                        IsStudentFinished = s.IsStudentFinished,
                        IsAssignmentAccomplished = s.IsAssignmentAccomplished,
                        Comments = s.Comments,
                        RoadmapTypeID=s.RoadmapTypeID,

                    }
                        ).FirstOrDefault();

                return roadmapmodel;                

            }
            catch (Exception ex)
            {
                // Logs with an empty first argument, "System", the method path as a tag, the stack
                // trace, the message and a fixed description, then rethrows so the caller still
                // sees the failure.
                var oErrorLogging = new ErrorLogHandling();
                oErrorLogging.SaveError("", "System", "RoadmapRepository/GetRoadmapByRoadmapID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Roadmap By RoadmapID");
                throw ex;
            }
        }
        #endregion

        #region Get All Roadmap 
        /// <summary>
        /// Returns every roadmap with the same lookup names as GetRoadmapByRoadmapID. The sort is
        /// on the projected AssignmentName, so it is part of the query rather than done on the list
        /// afterwards. An empty table gives an empty list, not null.
        /// </summary>
        public IList<RoadmapModel> GetAllRoadmap()
        {
            IList<RoadmapModel> roadmapmodellist;
            try
            {
                roadmapmodellist = dataContext.Roadmaps
                               .Select(roadmap => new RoadmapModel()
                                {
                                    RoadmapID = roadmap.RoadmapID,
                                    AssignmentID = roadmap.AssignmentID,                                   
                                    AssignmentName = dataContext.Assignments.Where(aobj => aobj.AssignmentID == roadmap.AssignmentID).Select(aobj => aobj.AssignmentName).FirstOrDefault(),
                                    RelationID = roadmap.RelationID,                                    
                                    StartDate = roadmap.StartDate,
                                    Assessment = roadmap.Assessment,
                                    AssessmentDate = roadmap.AssessmentDate,
                                    StatusID = roadmap.StatusID,
                                    Name = dataContext.Status.Where(sobj => sobj.Id == roadmap.StatusID).Select(sobj => sobj.Name).FirstOrDefault(),
                                    MentorUserID = roadmap.MentorUserID,
                                    DisplayName = dataContext.Users.Where(uobj => uobj.UserID == roadmap.MentorUserID).Select(uobj => uobj.DisplayName).FirstOrDefault(),
                                    CreatedAt = roadmap.CreatedAt,
                                    CreatedUser = roadmap.CreatedUser,
                                    UpdatedAt = roadmap.UpdatedAt,
                                    UpdatedUser = roadmap.UpdatedUser,
                                    IsStudentFinished = roadmap.IsStudentFinished,
                                    IsAssignmentAccomplished = roadmap.IsAssignmentAccomplished,
                                    Comments = roadmap.Comments,
                                    RoadmapTypeID = roadmap.RoadmapTypeID,

                                }).OrderBy(q => q.AssignmentName).ToList();
                return roadmapmodellist;
            }
            catch (Exception ex)
            {
                var oErrorLogging = new ErrorLogHandling();
                oErrorLogging.SaveError("", "System", "RoadmapRepository/GetAllRoadmap", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Roadmap");
                throw ex;
            }
        }
        #endregion

        #region Add New Roadmap
        /// <summary>
        /// Builds a new Roadmap from the model and inserts it through AddNew, then returns the
        /// RoadmapID the entity holds once AddNew returns. The model's RoadmapID, CreatedUser,
        /// CreatedAt, UpdatedUser and UpdatedAt are not copied. The validation catch returns 0, so
        /// callers must treat 0 as a failed insert; any other exception is logged and rethrown.
        /// </summary>
        public int AddNewRoadmap(RoadmapModel roadmapModel)
        {
            try
            {
                var Roadmap = new Roadmap();

                Roadmap.AssignmentID = roadmapModel.AssignmentID;
                Roadmap.RelationID = roadmapModel.RelationID;
                Roadmap.StartDate = roadmapModel.StartDate;
                Roadmap.Assessment = roadmapModel.Assessment;
                Roadmap.AssessmentDate = roadmapModel.AssessmentDate;
                Roadmap.StatusID = roadmapModel.StatusID;
                Roadmap.MentorUserID = roadmapModel.MentorUserID;
                // The creator recorded is whatever SessionHelper reports, never a value taken from
                // the model; the time is the server's local clock, not UTC.
                Roadmap.CreatedUser = SessionHelper.UserID;
                Roadmap.CreatedAt = DateTime.Now;
                Roadmap.IsStudentFinished = roadmapModel.IsStudentFinished;
                Roadmap.IsAssignmentAccomplished = roadmapModel.IsAssignmentAccomplished;
                Roadmap.Comments = roadmapModel.Comments;
                Roadmap.RoadmapTypeID = roadmapModel.RoadmapTypeID;

                // UpdatedUser and UpdatedAt stay unset on a new row; only the update methods write
                // them.
                this.AddNew(Roadmap);

                // The key is read from the entity after AddNew; when the insert is saved with a
                // store-generated key, Entity Framework writes that key back onto this object.
                return Roadmap.RoadmapID;
            }
            catch (DbEntityValidationException dbEx)
            {

                // Builds a readable message from the validation results. Each entity's header line
                // starts the text afresh, and each property error appends a line. For example, one
                // Roadmap with two invalid properties yields a header plus two "- Property" lines.
                // With several entities listed, the logged text holds the last one's header and
                // errors.
                string fullErrorMessage = string.Empty;

                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                var oErrorLogging = new ErrorLogHandling();
                // The composed validation text takes the place of the fixed description used by
                // other catches; returning 0 instead of rethrowing keeps the exception from the
                // caller.
                oErrorLogging.SaveError("", "System", "RoadmapRepository/AddNewRoadmap", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);

                return 0;
            }
            catch (Exception ex)
            {
                var oErrorLogging = new ErrorLogHandling();
                oErrorLogging.SaveError("", "System", "RoadmapRepository/AddNewRoadmap", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Roadmap");
                throw ex;
            }
        }
        #endregion

        #region Update Roadmap
        /// <summary>
        /// Overwrites an existing roadmap with the model's editable fields, stamps UpdatedUser and
        /// UpdatedAt, and passes the tracked entity to Update. The roadmap with
        /// roadmapModel.RoadmapID must exist, because the lookup result is used without a null
        /// check. CreatedUser and CreatedAt keep their stored values.
        /// </summary>
        public bool UpdateRoadmap(RoadmapModel roadmapModel)
        {

            try
            {
                var Roadmap = dataContext.Roadmaps.FirstOrDefault(roleobj => roleobj.RoadmapID == roadmapModel.RoadmapID);

                // The row was matched on this ID, so assigning it back leaves the key unchanged.
                Roadmap.RoadmapID = roadmapModel.RoadmapID;
               

                Roadmap.AssignmentID = roadmapModel.AssignmentID;
                Roadmap.RelationID = roadmapModel.RelationID;
                Roadmap.StartDate = roadmapModel.StartDate;
                Roadmap.Assessment = roadmapModel.Assessment;
                Roadmap.AssessmentDate = roadmapModel.AssessmentDate;
                Roadmap.StatusID = roadmapModel.StatusID;
                Roadmap.MentorUserID = roadmapModel.MentorUserID;
                Roadmap.UpdatedUser = SessionHelper.UserID;
                Roadmap.UpdatedAt = DateTime.Now;
                Roadmap.IsStudentFinished = roadmapModel.IsStudentFinished;
                Roadmap.IsAssignmentAccomplished = roadmapModel.IsAssignmentAccomplished;
                Roadmap.Comments = roadmapModel.Comments;
                Roadmap.RoadmapTypeID = roadmapModel.RoadmapTypeID;

                // Update receives the entity loaded through dataContext above, carrying the
                // changed fields.
                this.Update(Roadmap);

                return true;
            }
            catch (DbEntityValidationException dbEx)
            {

                string fullErrorMessage = string.Empty;

                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                var oErrorLogging = new ErrorLogHandling();
                oErrorLogging.SaveError("", "System", "RoadmapRepository/UpdateRoadmap", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);

                // As in AddNewRoadmap, a validation failure becomes a return value, false here,
                // rather than an exception; any other error is rethrown.
                return false;
            }
            catch (Exception ex)
            {
                var oErrorLogging = new ErrorLogHandling();
                oErrorLogging.SaveError("", "System", "RoadmapRepository/UpdateRoadmap", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Roadmap");
                throw ex;
            }
        }
        #endregion

        #region Is Road map Name Exists Or Not
        /// <summary>
        /// Compares IDs only and checks no text: it returns true when some other roadmap, one with
        /// a different RoadmapID, already links the same assignment and relation. Example: with
        /// rows {ID 5, assignment 2, relation 3} and {ID 8, 2, 3}, calling (5, 2, 3) finds row 8
        /// and returns true. With only row 5 present it returns false, so editing a roadmap never
        /// collides with itself.
        /// </summary>
        public bool IsRoadmapNameExists(int roadmapId, int assignmentID, int relationID)
        {
            try
            {
                // The condition is handed to the inherited GetifAny as an expression over Roadmap.
                return GetifAny(r => r.RoadmapID != roadmapId && r.AssignmentID == assignmentID && r.RelationID == relationID);
            }
            catch (Exception ex)
            {
                var oErrorLogging = new ErrorLogHandling();
                oErrorLogging.SaveError("", "System", "RoadmapRepository/IsRoadmapNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Road map Name Exists Or Not");
                throw ex;
            }
        }
        #endregion
        #region Get Joblist By Mentor User ID
        /// <summary>
        /// Same projection as GetAllRoadmap, but limited to roadmaps whose MentorUserID equals the
        /// argument, and it also fills RelationName from Relations. An ID with no roadmaps gives an
        /// empty list.
        /// </summary>
        public IList<RoadmapModel> GetJoblistByMentorUserID(int mentorUserID)
        {
            IList<RoadmapModel> roadmapmodellist;
            try
            {
                roadmapmodellist = dataContext.Roadmaps.Where(roadmap=>roadmap.MentorUserID  == mentorUserID)
                               .Select(roadmap => new RoadmapModel()
                               {
                                   RoadmapID = roadmap.RoadmapID,
                                   AssignmentID = roadmap.AssignmentID,
                                   AssignmentName = dataContext.Assignments.Where(aobj => aobj.AssignmentID == roadmap.AssignmentID).Select(aobj => aobj.AssignmentName).FirstOrDefault(),
                                   RelationID = roadmap.RelationID,
                                   RelationName= dataContext.Relations.Where(sobj => sobj.RelationID == roadmap.RelationID).Select(sobj => sobj.RelationName).FirstOrDefault(),                                   
                                   StartDate = roadmap.StartDate,
                                   Assessment = roadmap.Assessment,
                                   AssessmentDate = roadmap.AssessmentDate,
                                   StatusID = roadmap.StatusID,
                                   Name = dataContext.Status.Where(sobj => sobj.Id == roadmap.StatusID).Select(sobj => sobj.Name).FirstOrDefault(),
                                   MentorUserID = roadmap.MentorUserID,
                                   DisplayName = dataContext.Users.Where(uobj => uobj.UserID == roadmap.MentorUserID).Select(uobj => uobj.DisplayName).FirstOrDefault(),
                                   CreatedAt = roadmap.CreatedAt,
                                   CreatedUser = roadmap.CreatedUser,
                                   UpdatedAt = roadmap.UpdatedAt,
                                   UpdatedUser = roadmap.UpdatedUser,
                                   IsStudentFinished = roadmap.IsStudentFinished,
                                   IsAssignmentAccomplished = roadmap.IsAssignmentAccomplished,
                                   Comments = roadmap.Comments,
                                   RoadmapTypeID = roadmap.RoadmapTypeID,
                               }).OrderBy(r => r.AssignmentName).ToList();
                return roadmapmodellist;
            }
            catch (Exception ex)
            {
                var oErrorLogging = new ErrorLogHandling();
                oErrorLogging.SaveError("", "System", "RoadmapRepository/GetJoblistByMentorUserID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Joblist By Mentor User ID");
                throw ex;
            }
        }
        #endregion
        #region Update Status for synergyportal
        /// <summary>
        /// Description : this method is responsible for update RoadMap/Job status after Synergy agree
        /// </summary>
        ///<parameter:
        ///  int statusID,int roadmapID
        /// </parameter>
        /// <returns>true</returns>
        public bool UpdateStatusforsynergyportal(int statusID,int roadmapID)
        {
            // Sets only StatusID on an existing roadmap. Unlike UpdateRoadmapStatus, it leaves
            // UpdatedUser and UpdatedAt unchanged. The roadmap must exist, since the lookup result
            // is used directly, and the status ID is not checked against the Status table here.
            try
            {

                var Roadmap = dataContext.Roadmaps.FirstOrDefault(roleobj => roleobj.RoadmapID == roadmapID);
                Roadmap.StatusID = statusID;                
                this.Update(Roadmap);
                return true;
            }
            catch (DbEntityValidationException dbEx)
            {

                string fullErrorMessage = string.Empty;

                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                var oErrorLogging = new ErrorLogHandling();
                oErrorLogging.SaveError("", "System", "RoadmapRepository/UpdateStatusforsynergyportal", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);

                return false;
            }
            catch (Exception ex)
            {
                var oErrorLogging = new ErrorLogHandling();
                oErrorLogging.SaveError("", "System", "RoadmapRepository/UpdateStatusforsynergyportal", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Status for synergyportal");
                throw ex;
            }
        }
        #endregion

        #region Getting userrelationdata
        /// <summary>
        /// This Method is responsible for all relation name by userId
        /// </summary>
        /// <param name="userId">
        /// userId
        /// </param>
        /// <returns>
        /// RelationModel
        /// </returns>
        public IList<RelationModel> GetAllRelationNamebyUserId(int userId)
        {
            IList<RelationModel> relationmodellist;
            try
            {
                // The join compares the constant userId with RelationUser.UserID, so it acts as a
                // filter on RelationUsers, and the where clause then pairs each remaining link row
                // with its relation. Nothing removes duplicates, so a relation linked to the user
                // by two rows appears twice. Example: user 7 with link rows for relations 1 and 4
                // yields two models sorted by RelationName.
                relationmodellist =
                                      ((from  relation in dataContext.Relations
                                              join relationuser in dataContext.RelationUsers on userId equals relationuser.UserID
                                              where relation.RelationID == relationuser.RelationID
                                              select new
                                              {
                                                  // The anonymous pair exists only for the projection
                                                  // below; only the relation's ID and name reach
                                                  // RelationModel.
                                                  relation,
                                                  relationuser

                                              })).Select(r => new RelationModel()
                                                  {
                                                      RelationID = r.relation.RelationID,
                                                      RelationName = r.relation.RelationName,
                                              }).OrderBy(r=>r.RelationName).ToList<RelationModel>();

                return relationmodellist;
            }
            catch (Exception ex)
            {
                var oErrorLogging = new ErrorLogHandling();
                oErrorLogging.SaveError("", "System", "RoadmapRepository/GetAllRelationNamebyUserId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All RelationName by UserId");
                throw ex;
            }
        }
        #endregion

        #region Get All User for Configration
        /// <summary>
        /// Returns every user as UserInfo, sorted by display name. It has no try/catch, so failures
        /// reach the caller without being logged.
        /// </summary>
        public IList<UserInfo> GetAllUserForConfigration()
        {
            // The whole Users table is materialised here, before any grouping or sorting.
            var records = dataContext.Users.Select(user => new UserInfo()
            {
                UserID = user.UserID,
                UserName = user.UserName,
               EmailAddress=user.EmailAddress,
                DisplayName = user.DisplayName,
                isActive = user.isActive,
                UserProfilePath = user.UserProfilePath,
                IsChatEnable = user.IsChatEnable
            }).ToList();
             // GroupBy runs in memory over the list built above and keeps the first entry for each
             // UserID, in the order the query returned them, so each ID appears once in the
             // result.
             records=  records.GroupBy(x => x.UserID)
                    .Select(x => x.First())
                    .OrderBy(u => u.DisplayName)
                    .ToList();
           return records;
        }
        #endregion

        #region Get All Mentor List
        /// <summary>
        /// Runs the stored procedure dbo.GetAllMentorUserByUserID through the Users set and maps
        /// each returned user to a UserModel holding only UserID and DisplayName, sorted by
        /// DisplayName.
        /// </summary>
        public IList<UserModel> GetAllMentorList(int userid,string mentordimensionid,int mentorRole)
        {
            IList<UserModel> users;
            try
            {
                // Arguments bind by position: @p0 is userid, @p1 is mentorRole and @p2 is
                // mentordimensionid, which differs from the method's parameter order, so
                // reordering either list changes what the procedure receives. DbSet.SqlQuery
                // materialises User entities, so the procedure's result must supply the User
                // columns.
                var records = dataContext.Users.SqlQuery("dbo.GetAllMentorUserByUserID @p0,@p1,@p2", userid, mentorRole, mentordimensionid);
                // Select and OrderBy here run in memory over the procedure's results.
                users = records.Select(user => new UserModel()
                    {
                        UserID = user.UserID,
                        DisplayName = user.DisplayName,
                    }).OrderBy(u => u.DisplayName).ToList();
                return users;
            }
            catch (Exception ex)
            {
                var oErrorLogging = new ErrorLogHandling();
                oErrorLogging.SaveError("", "System", "RoadmapRepository/GetAllRelationNamebyUserId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All RelationName by UserId");
                throw ex;
            }
        }
        #endregion

        #region GetRoadmapEmailByRelationID
        /// <summary>
        /// Returns a RoadmapModel with only RelationID and EmailAddress filled. It is null when no
        /// roadmap uses the relation or the relation row itself is not found.
        /// </summary>
        public RoadmapModel GetRoadmapEmailByRelationID(int relationId)
        {
            RoadmapModel roadmapmodel;
            try
            {
                // This step only checks that some roadmap uses the relation; which roadmap
                // FirstOrDefault returns does not matter, since only its RelationID is read.
                var roadmap = dataContext.Roadmaps.Where(r => r.RelationID == relationId).FirstOrDefault();
                if (roadmap == null)
                {
                    return null;
                }
                // rId equals relationId, because the roadmap was matched on it; the conversion
                // yields a plain int for the second query.
                int rId = Convert.ToInt32(roadmap.RelationID);
                // A second query reads the e-mail from the Relations row, not from the roadmap.
                roadmapmodel = dataContext.Relations.Where(r => r.RelationID == rId)
                    .Select(r => new RoadmapModel()
                    {
                        RelationID = r.RelationID,
                        EmailAddress = r.EmailAddress
                    }).FirstOrDefault();
                return roadmapmodel;
            }
            catch (Exception ex)
            {
                var oErrorLogging = new ErrorLogHandling();
                oErrorLogging.SaveError("", "System", "RoadmapRepository/GetRoadmapEmailByRelationID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Roadmap Email By Relation ID");
                throw ex;
            }
        }
        #endregion

        #region Get all JobList
        /// <summary>
        /// Returns one page of the job list from dbo.GetAllJoblists. The five filters arrive as
        /// strings and are normalised before the call. The filters, the current session user, the
        /// sort flag, the sort column name, the page number and the page size are all passed to the
        /// procedure.
        /// </summary>
        public IList<RoadmapModel> GetallJobList(string Sporter, string assignmentIds, string statusIds, string dimentionIds, string dimentionvaluesIds,bool sortOrder, string sortName,int pageNo,int pageCount)
        {
            List<RoadmapModel> roadmapmodel = new List<RoadmapModel>();
            try
            {
                // Both "" and the literal text "null" count as no value and are sent as a database
                // null; the same rule is applied to each of the five filter strings.
                if (string.IsNullOrEmpty(Sporter) || Sporter == "null") { Sporter = null; }

                if (string.IsNullOrEmpty(assignmentIds) || assignmentIds == "null") { assignmentIds = null; }

                if (string.IsNullOrEmpty(statusIds) || statusIds == "null") { statusIds = null; }

                if (string.IsNullOrEmpty(dimentionIds) || dimentionIds == "null") { dimentionIds = null; }

                if (string.IsNullOrEmpty(dimentionvaluesIds) || dimentionvaluesIds == "null") { dimentionvaluesIds = null; }
                // The session user is always sent, so the results depend on who is logged in as
                // well as on the filters.
                int userID = SessionHelper.UserID;

                // Ten positional parameters: @p0 to @p4 are the five filter strings, @p5 the user
                // ID, @p6 sortOrder, @p7 sortName, @p8 pageNo and @p9 pageCount. The procedure's
                // columns map to RoadmapModel properties by name.
                var joblist = dataContext.Database.SqlQuery<RoadmapModel>("dbo.GetAllJoblists @p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9", Sporter, assignmentIds, statusIds, dimentionIds, dimentionvaluesIds, userID, sortOrder,sortName,pageNo,pageCount).ToList<RoadmapModel>();

                // Copying into new models keeps only the listed properties. Any other RoadmapModel
                // property filled from the result, such as DisplayName or Comments, is left at its
                // default. count is passed through from each row unchanged.
                roadmapmodel = joblist.Select(joblst => new RoadmapModel()
                       {
                           count=joblst.count,
                           RoadmapID = joblst.RoadmapID,
                           RelationID = joblst.RelationID,
                           AssignmentID = joblst.AssignmentID,
                           RelationName = joblst.RelationName,
                           AssignmentName = joblst.AssignmentName,
                           MentorUserID=joblst.MentorUserID,
                           Name = joblst.Name,
                          StatusID=joblst.StatusID,
                          StartDate=joblst.StartDate,
                          AssessmentDate=joblst.AssessmentDate,
                          Assessment=joblst.Assessment,
                          CreatedUser=joblst.CreatedUser,
                          UpdatedUser=joblst.UpdatedUser,
                          CreatedAt=joblst.CreatedAt,
                          UpdatedAt=joblst.UpdatedAt
                         
                       }).ToList();
                return roadmapmodel;
            }
            catch (Exception ex)
            {
                var oErrorLogging = new ErrorLogHandling();
                oErrorLogging.SaveError("", "System", "RoadmapRepository/GetallJobList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get all JobList");
                throw ex;
            }
        }
        #endregion

        #region Update Roadmap Status
        /// <summary>
        /// Changes only the status of an existing roadmap, stamping UpdatedUser with the session
        /// user and UpdatedAt with local time. The roadmap must exist, because the lookup result is
        /// used directly. It returns false on a validation failure, otherwise true; other
        /// exceptions are rethrown after logging.
        /// </summary>
        public bool UpdateRoadmapStatus(RoadmapModel roadmapModel)
        {
            try
            {
                var Roadmap = dataContext.Roadmaps.FirstOrDefault(roleobj => roleobj.RoadmapID == roadmapModel.RoadmapID);
                Roadmap.RoadmapID = roadmapModel.RoadmapID;
                Roadmap.StatusID = roadmapModel.StatusID;
                Roadmap.UpdatedUser = SessionHelper.UserID;
                Roadmap.UpdatedAt = DateTime.Now;
                this.Update(Roadmap);
                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                string fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var oErrorLogging = new ErrorLogHandling();
                oErrorLogging.SaveError("", "System", "RoadmapRepository/UpdateRoadmapStatus", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                return false;
            }
            catch (Exception ex)
            {
                var oErrorLogging = new ErrorLogHandling();
                oErrorLogging.SaveError("", "System", "RoadmapRepository/UpdateRoadmapStatus", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Roadmap Status");
                throw ex;
            }
        }
        #endregion

        #region GetAllRoadMapDetailForFinalize
        /// <summary>
        /// This Method is responsible for get all roadmap detail for finalize job post by roadmapID.
        /// </summary>
        /// <param name="roadmapId">
        /// roadmapID.
        /// </param>
        /// <returns>
        /// RoadmapModel
        /// </returns>
        public IList<RoadmapModel> GetAllRoadMapDetailForFinalize(int roadmapId)
        {
            var roadmapModel = new RoadmapModel();
            try
            {

                // Loads the roadmap with this ID; then, for each result, its non-deleted steps and
                // each step's attachments with type names. There is one query for roadmaps, one
                // per roadmap for steps and one per step for attachments, so a roadmap with three
                // steps costs 1 + 1 + 3 = 5 queries. An unknown ID returns an empty list.
                var roadmaps = dataContext.Roadmaps.Where(pv => pv.RoadmapID == roadmapId).Select(pv => new RoadmapModel()
                    {
                        RoadmapID = pv.RoadmapID,
                        AssignmentID = pv.AssignmentID,
                        RelationID = pv.RelationID,
                        StartDate = pv.StartDate,
                        Assessment = pv.Assessment,
                        AssessmentDate = pv.AssessmentDate,
                        StatusID = pv.StatusID,
                        MentorUserID = pv.MentorUserID,
                        IsStudentFinished = pv.IsStudentFinished,
                        IsAssignmentAccomplished = pv.IsAssignmentAccomplished,
                        Comments = pv.Comments,
                        RoadmapTypeID = pv.RoadmapTypeID,

                    }).ToList();

                // With no matching roadmap, the loop is skipped and the empty list is returned.
                if (roadmaps.Count > 0)
                {
                    List<RoadmapStepModel> roadmapStepModel = new List<RoadmapStepModel>();
                    var roadmapstepmodel = new RoadmapStepModel();
                    foreach (var roadmapitem in roadmaps)
                    {
                        // roadmapModel refers to the list item itself, not a copy, so setting its
                        // step list below fills the item that is returned.
                        roadmapModel = roadmapitem;
                        // Steps flagged IsDeleted are left out. DisplayOrder is copied but not
                        // sorted on, so steps come back in whatever order the query returns them.
                        var roadmapsteps = dataContext.RoadmapSteps.Where(qvap => qvap.RoadmapID == roadmapitem.RoadmapID && qvap.IsDeleted == false).Select(qvap => new RoadmapStepModel()
                        {
                            RoadmapID = qvap.RoadmapID,
                            RoadmapstepID = qvap.RoadmapstepID,
                            DisplayOrder = qvap.DisplayOrder,
                            PlanDate = qvap.PlanDate,
                            RoadmapstepName = qvap.RoadmapstepName,
                            IsCompleted = qvap.IsCompleted,
                            IsDeleted = qvap.IsDeleted,
                        }).ToList();

                        roadmapStepModel = roadmapsteps;
                        roadmapModel.roadmapstepmodel = roadmapStepModel;
                        // A roadmap with no live steps keeps an empty step list, and no attachment
                        // queries run for it.
                        if (roadmapModel.roadmapstepmodel.Count > 0)
                        {
                            foreach (var assigndata in roadmapModel.roadmapstepmodel)
                            {
                                // The attachment type name is a nested lookup and stays null when
                                // no AttachmentTypes row matches the ID.
                                var roadmapstepatt = dataContext.RoadmapStepAttachments.Where(qv => qv.RoadmapstepID == assigndata.RoadmapstepID).Select(qv => new RoadmapStepAttachmentModel()
                                {
                                    RoadmapStepAttachmentID = qv.RoadmapStepAttachmentID,
                                    RoadmapStepAttachmentPath = qv.RoadmapStepAttachmentPath,
                                    RoadmapstepID = qv.RoadmapstepID,
                                    AttachmentName = qv.AttachmentName,
                                    AttachmentTypeID = qv.AttachmentTypeID,
                                    AttachmentTypeName = dataContext.AttachmentTypes.Where(a => a.AttachmentTypeID == qv.AttachmentTypeID).Select(a => a.AttachmentTypeName).FirstOrDefault(),
                                    CreatedAt = qv.CreatedAt,
                                    UpdatedAt = qv.UpdatedAt,

                                }).ToList();

                                // assigndata is the step object inside the returned item's step
                                // list, so this attaches the files to the returned data directly.
                                assigndata.roadmapstepattachmentModel = roadmapstepatt;
                            }
                        }
                    }
                }
                return roadmaps;
            }
            catch (Exception ex)
            {
                var oErrorLogging = new ErrorLogHandling();
                oErrorLogging.SaveError("", "System", "RoadmapRepository/GetAllRoadMapDetailForFinalize", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllRoadMapDetailForFinalize");
                throw ex;
            }
        }
        #endregion

        #region Update RoadMap Student Finalized
        /// <summary>
        /// Sets IsStudentFinished on an existing roadmap and stamps the update user and time. When
        /// studentfinish is true, it also moves the status to the first Status row flagged
        /// ModuleSynergyPortal and IsFinal but not IsSuccesful; that row must exist, since its
        /// result is used without a null check. When studentfinish is false, the status is left
        /// unchanged.
        /// </summary>
        public bool UpdateRoadmapStudentFinalized(int roadmapId, bool studentfinish, int assignmentID)
        {
            try
            {
                if (studentfinish == true)
                {
                    // No order is given, so if several statuses match, the database decides which
                    // one is first.
                    var studentfinishid = dataContext.Status.FirstOrDefault(sobj => sobj.ModuleSynergyPortal == true && sobj.IsFinal == true && sobj.IsSuccesful == false);

                    var Roadmap = dataContext.Roadmaps.FirstOrDefault(roleobj => roleobj.RoadmapID == roadmapId);
                    Roadmap.RoadmapID = roadmapId;
                    Roadmap.IsStudentFinished = studentfinish;
                    // The status is replaced only when the found row's Id is non-zero. With an Id
                    // of 0, the current status stays while the finished flag still changes.
                    if (studentfinishid.Id != 0)
                    {
                        int StatusID = studentfinishid.Id;
                        Roadmap.StatusID = studentfinishid.Id;
                    }
                    Roadmap.UpdatedUser = SessionHelper.UserID;
                    Roadmap.UpdatedAt = DateTime.Now;
                    this.Update(Roadmap);
                    return true;
                }
                else
                {
                        // This branch repeats the writes above minus the status change, so any
                        // change to the shared fields has to be made in both branches.
                        var Roadmap = dataContext.Roadmaps.FirstOrDefault(roleobj => roleobj.RoadmapID == roadmapId);
                        Roadmap.RoadmapID = roadmapId;
                        Roadmap.IsStudentFinished = studentfinish;
                        Roadmap.UpdatedUser = SessionHelper.UserID;
                        Roadmap.UpdatedAt = DateTime.Now;
                        this.Update(Roadmap);
                        return true;
                    
                }
            }
            catch (DbEntityValidationException dbEx)
            {
                string fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var oErrorLogging = new ErrorLogHandling();
                oErrorLogging.SaveError("", "System", "RoadmapRepository/UpdateRoadmapStatus", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                return false;
            }
            catch (Exception ex)
            {
                var oErrorLogging = new ErrorLogHandling();
                oErrorLogging.SaveError("", "System", "RoadmapRepository/UpdateRoadmapStatus", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Roadmap Status");
                throw ex;
            }
        }
        #endregion

        #region Update Road map Finalized
        /// <summary>
        /// Finalises an existing roadmap: it writes IsStudentFinished, IsAssignmentAccomplished and
        /// Comments, and stamps the update user and time. When assignmentaccomplished is true, the
        /// status becomes the first Status row flagged ModuleSynergyPortal, IsFinal and
        /// IsSuccesful, and that row must exist. Otherwise the status is kept.
        /// </summary>
        public bool UpdateRoadmapFinalized(int roadmapId, bool studentfinish,bool assignmentaccomplished,string comment, int assignmentID)
        {
            try
            {
                if (assignmentaccomplished == true)
                {
                    // Same lookup as in UpdateRoadmapStudentFinalized, except IsSuccesful must be
                    // true. With no ordering, the database picks the first match.
                    var responseFinishId = dataContext.Status.FirstOrDefault(sobj => sobj.ModuleSynergyPortal == true && sobj.IsFinal == true && sobj.IsSuccesful == true);

                    var Roadmap = dataContext.Roadmaps.FirstOrDefault(roleobj => roleobj.RoadmapID == roadmapId);
                    Roadmap.RoadmapID = roadmapId;
                    Roadmap.IsStudentFinished = studentfinish;
                    Roadmap.IsAssignmentAccomplished = assignmentaccomplished;
                    // The stored comment is overwritten in both branches with whatever is passed,
                    // including an empty or null value.
                    Roadmap.Comments = comment;
                    // As in UpdateRoadmapStudentFinalized, a found status with Id 0 leaves the
                    // current status in place while the other fields still change.
                    if (responseFinishId.Id != 0)
                    {
                        int StatusID = responseFinishId.Id;

                        Roadmap.StatusID = responseFinishId.Id;
                    }
                    Roadmap.UpdatedUser = SessionHelper.UserID;
                    Roadmap.UpdatedAt = DateTime.Now;
                    this.Update(Roadmap);

                    return true;
                }
                else
                {
                        // The else branch repeats the same writes minus the status change, so a
                        // change to the shared fields must be made in both branches.
                        var Roadmap = dataContext.Roadmaps.FirstOrDefault(roleobj => roleobj.RoadmapID == roadmapId);
                        Roadmap.RoadmapID = roadmapId;
                        Roadmap.IsStudentFinished = studentfinish;
                        Roadmap.IsAssignmentAccomplished = assignmentaccomplished;
                        Roadmap.Comments = comment;
                        Roadmap.UpdatedUser = SessionHelper.UserID;
                        Roadmap.UpdatedAt = DateTime.Now;
                        this.Update(Roadmap);
                        return true;
                    
                }
            }
            catch (DbEntityValidationException dbEx)
            {
                string fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var oErrorLogging = new ErrorLogHandling();
                oErrorLogging.SaveError("", "System", "RoadmapRepository/UpdateRoadmapFinalized", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                return false;
            }
            catch (Exception ex)
            {
                var oErrorLogging = new ErrorLogHandling();
                oErrorLogging.SaveError("", "System", "RoadmapRepository/UpdateRoadmapFinalized", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateRoadmapFinalized");
                throw ex;
            }
        }
        #endregion


    }
}
