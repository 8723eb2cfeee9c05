/*
 * Reads, creates, renames, deletes and repoints attachment records for plans, mapping between the
 * PlanAttachment entity and PlanAttachmentModel. Queries go straight through the inherited
 * dataContext, while inserts, deletes and updates go through the BaseRepository helpers AddNew,
 * GetBy, Delete and Update. Adding is a two-step write: the row is added first, then found again
 * and given a generated file name built from its ID, plan name and attachment type name. Failures
 * are recorded through ErrorLogHandling with a method-specific location tag and rethrown; the path
 * update instead returns false on a validation failure and rethrows other errors without logging
 * them.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;


namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository bound to PlanAttachment and CalvoVioDBContext; the base type supplies dataContext
    /// and the write helpers used below.
    /// </summary>
    public class PlanAttachmentRepository : BaseRepository<PlanAttachment, CalvoVioDBContext>, IPlanAttachmentRepository
    {
        /// <summary>
        /// get Plan Attachment by plan id
        /// </summary>
        public IList<PlanAttachmentModel> GetPlanAttachmentByPlanID(int planId)
        {
            try
            {
                // The attachment type name comes from a correlated subquery inside the projection,
                // and the sort on the projected AttachmentName is applied before ToList runs the
                // query. A missing type gives a null AttachmentTypeName, and a plan with no
                // attachments gives an empty list rather than null.
                var planAttachmentData = (from p in dataContext.PlanAttachments.Where(ia => ia.PlanID == planId)
                                          select new PlanAttachmentModel()
                                          {
                                              PlanAttachmentID = p.PlanAttachmentID,
                                              PlanID = p.PlanID,
                                              PlanAttachmentPath = p.PlanAttachmentPath,
                                              AttachmentName = p.AttachmentName,
                                              AttachmentTypeID = p.AttachmentTypeID,
                                              AttachmentTypeName = dataContext.AttachmentTypes.Where(at => at.AttachmentTypeID == p.AttachmentTypeID)
                                                                                              .Select(at => at.AttachmentTypeName)
                                                                                              .FirstOrDefault(),
                                              CreatedAt = p.CreatedAt,
                                              CreatedUser = p.CreatedUser,
                                              UpdatedAt = p.UpdatedAt,
                                              UpdatedUser = p.UpdatedUser,
                                          }).OrderBy(p => p.AttachmentName).ToList();



                return planAttachmentData;
            }
            catch (Exception exception)
            {
                // The failure is logged with this method's location tag, stack trace and message
                // before it is rethrown to the caller.
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "PlanAttachmentRepository/GetPlanAttachmentByPlanID", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get Plan Attachment By PlanID");
                throw exception;
            }
        }


        /// <summary>
        /// get Plan Attachment By Attachment ID
        /// </summary>
        public PlanAttachmentModel GetPlanAttachmentByPlanAttachmentID(int planAttachmentId)
        {
            try
            {
                // FirstOrDefault returns null when no row has this ID; unlike the by-plan query,
                // AttachmentTypeName and PlanName are left unset here.
                var plandata = (from p in dataContext.PlanAttachments.Where(ia => ia.PlanAttachmentID == planAttachmentId)
                                select new PlanAttachmentModel()
                                {
                                    PlanAttachmentID = p.PlanAttachmentID,
                                    PlanID = p.PlanID,
                                    PlanAttachmentPath = p.PlanAttachmentPath,
                                    AttachmentName = p.AttachmentName,
                                    AttachmentTypeID = p.AttachmentTypeID,
                                    CreatedAt = p.CreatedAt,
                                    CreatedUser = p.CreatedUser,
                                    UpdatedAt = p.UpdatedAt,
                                    UpdatedUser = p.UpdatedUser,

                                }).FirstOrDefault();

                return plandata;
            }
            catch (Exception exception)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "PlanAttachmentRepository/GetPlanAttachmentByPlanAttachmentID", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get Plan Attachment By Plan Attachment ID");
                throw exception;
            }
        }


        /// <summary>
        /// Add New PlanAttachment
        /// </summary>
        public int AddNewPlanAttachment(PlanAttachmentModel planAttachmentModel)
        {
            try
            {
                // The entity is built field by field from the model: PlanAttachmentID is copied as
                // given, CreatedAt comes from the local server clock and UpdatedAt is not set.
                var planAttachmentData = new PlanAttachment();

                planAttachmentData.PlanID = planAttachmentModel.PlanID;
                planAttachmentData.PlanAttachmentID = planAttachmentModel.PlanAttachmentID;
                planAttachmentData.AttachmentTypeID = planAttachmentModel.AttachmentTypeID;
                planAttachmentData.PlanAttachmentPath = planAttachmentModel.PlanAttachmentPath;
                planAttachmentData.AttachmentName = planAttachmentModel.AttachmentName;
                planAttachmentData.CreatedUser = planAttachmentModel.CreatedUser;
                planAttachmentData.CreatedAt = DateTime.Now;
                planAttachmentData.UpdatedUser = planAttachmentModel.UpdatedUser;

                // The later steps use planAttachmentData.PlanAttachmentID to find this row again,
                // so they depend on the ID it holds once AddNew returns.
                AddNew(planAttachmentData);


                // PlanName and AttachmentTypeName are written back onto the caller's model as well
                // as used for the file name. Each needs a matching Plan or AttachmentType row;
                // otherwise dereferencing the null from FirstOrDefault throws and the general
                // catch logs and rethrows.
                planAttachmentModel.PlanName = dataContext.Plans.Where(i => i.PlanID == planAttachmentData.PlanID).FirstOrDefault().PlanName;
                planAttachmentModel.AttachmentTypeName = dataContext.AttachmentTypes.Where(at => at.AttachmentTypeID == planAttachmentData.AttachmentTypeID)
                                                                                    .FirstOrDefault().AttachmentTypeName;


                // If the row cannot be found again, the stored AttachmentName stays as supplied
                // and the method still returns the ID.
                var planAttachment = dataContext.PlanAttachments.Where(ia => ia.PlanAttachmentID == planAttachmentData.PlanAttachmentID).FirstOrDefault();
                var fileVerison = "";
                var extensions = "";
                if (planAttachment != null)
                {
                    // The extension is whatever follows the last dot. For ID 42, plan Alpha, type
                    // PDF and name report.v2.pdf, the extension is pdf and the new name is
                    // 42_Alpha_PDF.pdf. A name with no dot, such as readme, gives
                    // 42_Alpha_PDF.readme.
                    extensions = planAttachment.AttachmentName.Split('.').Last();
                    fileVerison = planAttachmentData.PlanAttachmentID.ToString() + '_' + planAttachmentModel.PlanName + '_' + planAttachmentModel.AttachmentTypeName + '.' + extensions;
                    planAttachment.AttachmentName = fileVerison;
                    // Marking the entry Modified makes SaveChanges write the rename as a second
                    // save after the insert.
                    dataContext.Entry(planAttachment).State = EntityState.Modified;
                    dataContext.SaveChanges();
                }
                return planAttachmentData.PlanAttachmentID;
            }
            catch (DbEntityValidationException exception)
            {
                // The entity type, state and property messages from the validation errors are
                // composed into one text for the log.
                var errorMessages = string.Empty;
                foreach (var validationErrors in exception.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "PlanAttachmentRepository/AddNewPlanAttachment", exception.StackTrace.ToString(), exception.Message.ToString(), errorMessages);
                throw exception;
            }
            catch (Exception exception)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "PlanAttachmentRepository/AddNewPlanAttachment", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Add New Plan Attachment");
                throw exception;
            }
        }

        /// <summary>
        /// Delete PlanAttachment
        /// </summary>
        public bool DeletePlanAttachment(int planAttachmentId)
        {
            try
            {
                // GetBy locates the entity through the base repository. An ID with no row is
                // skipped and still reports true, so true does not mean a row was removed.
                var planAttachment = GetBy(ia => ia.PlanAttachmentID == planAttachmentId);
                if (planAttachment != null)
                {
                    Delete(planAttachment);
                }
                return true;
            }
            catch (Exception exception)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "PlanAttachmentRepository/DeletePlanAttachment", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Delete Plan Attachment");
                throw exception;
            }
        }

        /// <summary>
        /// Update PlanAttachmentFile
        /// </summary>
        public bool UpdatePlanAttachementFile(int FileId, string exportFilePath)
        {
            try
            {
                // The row is loaded by ID, and its path is replaced by a fixed video player
                // address prefix followed by exportFilePath, so exportFilePath is expected to be
                // only the trailing part of that address. When no row matches, ddi is null, the
                // next assignment throws, and the general catch handles it.
                var ddi = dataContext.PlanAttachments.FirstOrDefault(q => q.PlanAttachmentID == FileId);
                ddi.PlanAttachmentID = FileId;
                ddi.PlanAttachmentPath = "https://player.vimeo.com/video/" + exportFilePath;
                Update(ddi);
                return true;
            }
            catch (DbEntityValidationException e)
            {
                string errorMessages = string.Empty;
                foreach (var validationErrors in e.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                // A validation failure is logged and turned into a false result instead of an
                // exception.
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "PlanAttachmentRepository/UpdatePlanAttachementFile", e.StackTrace.ToString(), e.Message.ToString(), errorMessages);
                return false;

            }
            catch (Exception exception)
            {
                // Other failures, including a missing row, are rethrown without being logged here.
                throw exception;
            }
        }



    }
}
