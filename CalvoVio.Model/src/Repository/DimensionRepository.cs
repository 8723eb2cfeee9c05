/*
 * Reads and writes Dimension rows through the Entity Framework context that comes from
 * BaseRepository, mapping them to and from DimensionModel objects, and uses the DimensionUsers
 * link table to list which users are tied to a dimension and which dimensions are tied to a user.
 * Read methods project into models inside the LINQ query and run it with FirstOrDefault or ToList
 * inside their try block, so database errors reach the catch. Write methods load or build a
 * Dimension entity, set its fields and pass it to the base class's AddNew or Update. Deletion only
 * sets IsDeleted, and GetAllDimensions is the only reader that filters on that flag. Most methods
 * log failures through ErrorLogHandling and rethrow, while the add and update methods turn entity
 * validation errors into a logged message and a 0 or false result.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.DAL;
using CalvoVio.Model.Helper;
#endregion

namespace CalvoVio.Model.Repository
{
    #region DimensionRepository

    /// <summary>
    /// This is All DB Repository operation of Dimension
    /// </summary>
    public class DimensionRepository : BaseRepository<Dimension, CalvoVioDBContext>, IDimensionRepository
    {

        /// <summary>
        /// This is Get Dimension By ID Repository operation
        /// </summary>
        /// <param name="dimensionID"></param>
        /// <returns></returns>
        public DimensionModel GetDimensionByDimensionID(int dimensionID)
        {
            // Any error raised while the query runs is logged with this method's path and then
            // thrown again, so callers still see it. An ID that matches no row is not an error.
            try
            {
                // The projection runs inside the query, so the database returns only the mapped
                // columns. FirstOrDefault yields null when no row has this ID, and soft-deleted
                // rows are returned like any other.
                var resultData = (from dimension in dataContext.Dimensions
                                  where dimension.DimensionID == dimensionID
                                  select new DimensionModel
                                       {
                                           // Every Dimension column is copied one to one. The same
                                           // eleven-field mapping is repeated in each
                                           // DimensionModel query in this class, so a new column
                                           // has to be added to all six of them.
                                           DimensionID = dimension.DimensionID,
                                           DimensionTitle = dimension.DimensionTitle,
                                           DimensionDescription = dimension.DimensionDescription,
                                           IsActive = dimension.IsActive,
                                           IsDeleted = dimension.IsDeleted,
                                           CreatedAt = dimension.CreatedAt,
                                           CreatedUser = dimension.CreatedUser,
                                           UpdatedAt = dimension.UpdatedAt,
                                           UpdatedUser = dimension.UpdatedUser,
                                           CopyDimensionValues = dimension.CopyDimensionValues,
                                           AllowUserWizard = dimension.AllowUserWizard
                                       }).FirstOrDefault();
                // Callers must be ready for a null result when the ID is unknown.
                return resultData;
            }
            catch (Exception excep)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // The first two arguments are always an empty string and "System". They are
                // followed by the method path, the stack trace, the exception message and a fixed
                // description of the operation.
                errorLogHandling.SaveError("", "System", "DimensionRepository/GetDimensionByDimensionID", excep.StackTrace.ToString(), (excep.Message).ToString(), "Error generating at Get Dimension By Dimension ID");
                // The exception is raised again after logging, so the caller's own error handling
                // still runs.
                throw excep;
            }
        }

        /// <summary>
        /// This is Get All Dimension Repository operation
        /// </summary>
        /// <returns></returns>
        public IList<DimensionModel> GetAllDimensions()
        {
            // Failures are logged under GetAllDimensions and rethrown, as in the lookup by ID
            // above.
            try
            {
                // Only rows with IsDeleted false are listed, so soft-deleted dimensions drop out
                // while inactive ones (IsActive false) stay in.
                var resultData = (from dimension in dataContext.Dimensions
                                  where dimension.IsDeleted == false
                                  select new DimensionModel
                                       {
                                           // The OrderBy on DimensionTitle follows the projection.
                                           // LINQ to Entities folds it into the same SQL
                                           // statement, so the sorting happens in the database.
                                           DimensionID = dimension.DimensionID,
                                           DimensionTitle = dimension.DimensionTitle,
                                           DimensionDescription = dimension.DimensionDescription,
                                           IsActive = dimension.IsActive,
                                           IsDeleted = dimension.IsDeleted,
                                           CreatedAt = dimension.CreatedAt,
                                           CreatedUser = dimension.CreatedUser,
                                           UpdatedAt = dimension.UpdatedAt,
                                           UpdatedUser = dimension.UpdatedUser,
                                           CopyDimensionValues = dimension.CopyDimensionValues,
                                           AllowUserWizard = dimension.AllowUserWizard
                                       }).OrderBy(f => f.DimensionTitle).ToList();
                // ToList has already run the query inside the try, so any database error was
                // caught above. An empty table gives an empty list, not null.
                return resultData;
            }
            catch (Exception excep)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "DimensionRepository/GetAllDimensions", excep.StackTrace.ToString(), (excep.Message).ToString(), "Error generating at Get All Dimensions");
                // The logged exception goes back to the caller unchanged in type.
                throw excep;
            }
        }

        /// <summary>
        /// This is Add New Dimension Repository operation
        /// </summary>
        /// <param name="dimensionModel"></param>
        /// <returns></returns>
        public int AddNewDimension(DimensionModel dimensionModel)
        {
            // Entity validation failures are logged and reported as 0. Any other exception is
            // rethrown by the second catch without being logged here.
            try
            {
                # region Dimention Assignment
                // A new entity is filled field by field rather than taken from the model, so only
                // the fields set below reach the database. The model's DimensionID, CreatedAt and
                // UpdatedAt are ignored.
                Dimension dimensionEntity = new Dimension();
                dimensionEntity.DimensionTitle = dimensionModel.DimensionTitle;
                dimensionEntity.DimensionDescription = dimensionModel.DimensionDescription;
                dimensionEntity.IsActive = dimensionModel.IsActive;
                // A new dimension always starts undeleted, whatever the model says.
                dimensionEntity.IsDeleted = false;
                dimensionEntity.CreatedUser = dimensionModel.CreatedUser;
                dimensionEntity.UpdatedUser = dimensionModel.UpdatedUser;
                // Both flags start off for every new dimension. UpdateAllowDimensionIsTrue and
                // UpdateSetAllowDimension are the methods here that switch them on later.
                dimensionEntity.CopyDimensionValues = false;
                dimensionEntity.AllowUserWizard = false;
                // CreatedAt takes the server's local clock through DateTime.Now. UpdatedAt is left
                // unset on insert, although UpdatedUser is copied from the model.
                dimensionEntity.CreatedAt = DateTime.Now;
                #endregion

                #region Operation Add New
                // The entity goes to the base repository's AddNew. A DbEntityValidationException
                // raised from there lands in the first catch below.
                this.AddNew(dimensionEntity);
                #endregion

                // The ID is read from the entity after AddNew returns, so the caller gets whatever
                // key the entity holds at that point.
                return dimensionEntity.DimensionID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // The log text is built from the validation results: a header line naming the
                // entity type and its state, then one line per invalid property.
                string fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // For a Dimension in state Added, this header reads: Entity of type
                    // "Dimension" in state "Added" has the following validation errors:
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        // Each property error goes on a new line after the header, in the form -
                        // Property: "DimensionTitle", Error: "message text".
                        fullErrorMessage = fullErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // The assembled validation text takes the description slot instead of a fixed
                // phrase, so the log names the properties that failed.
                errorLogHandling.SaveError("", "System", "DimensionRepository/AddNewDimension", dbEx.StackTrace.ToString(), (dbEx.Message).ToString(), fullErrorMessage);

                // Returning 0 tells the caller that the insert failed validation. Callers must
                // test for 0 rather than expect an exception.
                return 0;
            }
            catch (Exception excep)
            {
                // Errors other than validation go straight back to the caller and are not written
                // to the error log here.
                throw excep;
            }
        }

        /// <summary>
        /// This is Update Dimension Repository operation
        /// </summary>
        /// <param name="dimensionModel"></param>
        /// <returns></returns>
        public bool UpdateDimension(DimensionModel dimensionModel)
        {
            // The error policy is the same as in AddNewDimension: validation errors are logged and
            // give false, and anything else is rethrown unlogged.
            try
            {
                # region Dimension Assignment
                // The tracked entity is loaded by ID and changed in place. The ID must belong to
                // an existing row, because the assignments below dereference the result directly.
                Dimension dimensionEntity = dataContext.Dimensions.FirstOrDefault(dimensionobj => dimensionobj.DimensionID == dimensionModel.DimensionID);

                // The entity was found by this same ID, so assigning it leaves the key unchanged.
                dimensionEntity.DimensionID = dimensionModel.DimensionID;
                dimensionEntity.DimensionTitle = dimensionModel.DimensionTitle;
                dimensionEntity.DimensionDescription = dimensionModel.DimensionDescription;
                dimensionEntity.IsActive = dimensionModel.IsActive;
                // Saving through this method also clears IsDeleted, so a soft-deleted dimension
                // becomes visible again in GetAllDimensions.
                dimensionEntity.IsDeleted = false;
                // CreatedUser is overwritten from the model, so callers must send the original
                // creator back. CreatedAt is left as stored.
                dimensionEntity.CreatedUser = dimensionModel.CreatedUser;
                dimensionEntity.UpdatedUser = dimensionModel.UpdatedUser;
                // Both flags are switched off on every update. This undoes anything set earlier by
                // UpdateAllowDimensionIsTrue or UpdateSetAllowDimension.
                dimensionEntity.CopyDimensionValues = false;
                dimensionEntity.AllowUserWizard = false;
                // Only UpdatedAt is stamped here, using the local clock.
                dimensionEntity.UpdatedAt = DateTime.Now;
                #endregion

                #region Operation Update
                // Update comes from the base repository. A validation failure raised from it goes
                // to the first catch.
                this.Update(dimensionEntity);
                #endregion

                // true means the entity was handed to Update without a validation exception.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // The validation message is built in the same format as in AddNewDimension.
                string fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // The log entry is written under the UpdateDimension path, with the assembled text
                // as its description.
                errorLogHandling.SaveError("", "System", "DimensionRepository/UpdateDimension", dbEx.StackTrace.ToString(), (dbEx.Message).ToString(), fullErrorMessage);

                // false marks a validation failure that has already been logged.
                return false;
            }
            catch (Exception excep)
            {
                // Any other exception, including the one from a missing row, reaches the caller
                // unlogged.
                throw excep;
            }
        }

        /// <summary>
        /// This is Delete Dimension Repository operation
        /// </summary>
        /// <param name="dimensionID"></param>
        /// <returns></returns>
        public bool DeleteDimension(int dimensionID)
        {
            // Returns true when the dimension was marked deleted or no such dimension exists.
            // Returns false only when it was already deleted.
            try
            {
                // GetBy from the base repository looks the row up by ID. When it gives null, the
                // whole block is skipped and the method still returns true, so deleting an unknown
                // ID counts as success.
                Dimension dimensiondata = GetBy(d => d.DimensionID == dimensionID);
                if (dimensiondata != null)
                {
                    // A second query checks whether the same row is already marked deleted. For
                    // example, ID 7 with IsDeleted true makes this return false and changes
                    // nothing, while ID 7 with IsDeleted false is soft-deleted below.
                    var dimensiondetailsdata = (from ds in dataContext.Dimensions
                                                where ds.DimensionID == dimensiondata.DimensionID && ds.IsDeleted == true
                                                select ds).FirstOrDefault();
                    if (dimensiondetailsdata == null)
                    {
                        // The row itself stays in the table. Setting IsDeleted drops it from
                        // GetAllDimensions, while GetDimensionByDimensionID and the user
                        // assignment lists still return it.
                        dimensiondata.IsDeleted = true;
                        // Clearing IsActive as well keeps a deleted dimension from also being
                        // flagged active.
                        dimensiondata.IsActive = false;
                        // The same tracked entity returned by GetBy is passed to Update.
                        this.Update(dimensiondata);
                    }
                    else
                    {
                        // false here only means the dimension was already deleted before this
                        // call.
                        return false;
                    }
                }
                // Reached both after a successful soft delete and when the ID matched nothing.
                return true;
            }
            catch (Exception excep)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // Failures are logged under the DeleteDimension path and then rethrown.
                errorLogHandling.SaveError("", "System", "DimensionRepository/DeleteDimension", excep.StackTrace.ToString(), (excep.Message).ToString(), "Error generating at Delete Dimension");
                throw excep;
            }
        }

        /// <summary>
        /// This is Is Dimension Exists Repository operation
        /// </summary>
        /// <param name="dimensionID"></param>
        /// <param name="dimensionTitle"></param>
        /// <returns></returns>
        public bool IsDimensionExists(int dimensionID, string dimensionTitle)
        {
            // The filter given to GetifAny matches rows with a different ID and exactly this
            // title, so keeping a dimension's own title is not a clash. With dimensionID 3 and
            // title Region, a row 5 titled Region matches, while row 3 itself never does.
            // Soft-deleted rows are not excluded, so their titles still count.
            try
            {
                //Check if Dimension have the same title
                return this.GetifAny(f =>
                    f.DimensionID != dimensionID && f.DimensionTitle == dimensionTitle
                    );

            }
            catch (Exception excep)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // Query failures are logged under the IsDimensionExists path and rethrown.
                errorLogHandling.SaveError("", "System", "DimensionRepository/IsDimensionExists", excep.StackTrace.ToString(), (excep.Message).ToString(), "Error generating at Is Dimension Exists");
                throw excep;
            }
        }

        /// <summary>
        /// This is Update Is Deleted Dimension Repository operation
        /// </summary>
        /// <param name="dimensionID"></param>
        /// <returns></returns>
        public bool UpdateIsDeletedDimension(int dimensionID)
        {
            // Unlike DeleteDimension, this sets only IsDeleted, leaving IsActive as it was, and it
            // doesn't check whether the row was already deleted.
            try
            {
                //Mark the Dimension as deleted
                Dimension dpentity = dataContext.Dimensions.FirstOrDefault(l => l.DimensionID == dimensionID);
                // The ID must exist. FirstOrDefault gives null for an unknown ID, and this
                // assignment then throws, which the catch logs and rethrows.
                dpentity.IsDeleted = true;
                this.Update(dpentity);
                // true is returned whenever Update returns without throwing, even if the row was
                // already marked deleted.
                return true;
            }
            catch (Exception excep)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "DimensionRepository/UpdateIsDeletedDimension", excep.StackTrace.ToString(), (excep.Message).ToString(), "Error generating at Update Is Deleted Dimension");
                throw excep;
            }
        }

        /// <summary>
        /// This is Get User Assign To Dimension Repository operation
        /// </summary>
        /// <param name="dimensionID"></param>
        /// <returns></returns>
        public IList<UserModel> GetUserAssignToDimension(int dimensionID)
        {
            // Both user queries below are deferred IQueryable expressions. They run only at
            // ToList, as one SQL statement with the link-table lookup as a subquery.
            try
            {
                #region Get Dimension User
                //Getting Dimension User
                var dimensionusers = (from dimensionuser in dataContext.DimensionUsers
                                      where dimensionuser.DimensionID == dimensionID
                                      select dimensionuser.UserID);
                #endregion

                #region Get All User
                //Getting User
                var assignedUsers = (from users in dataContext.Users
                             where dimensionusers.Contains(users.UserID)
                             select new UserModel
                             {
                                 // This fourteen-field user mapping is repeated in all four user
                                 // queries in this class, so a new UserModel field has to be added
                                 // to each of them.
                                 UserID = users.UserID,
                                 UserName = users.UserName,
                                 HashedPassword = users.HashedPassword,
                                 PasswordSaltKey = users.PasswordSaltKey,
                                 CreatedAt = users.CreatedAt,
                                 UpdatedAt = users.UpdatedAt,
                                 EmailAddress = users.EmailAddress,
                                 DisplayName = users.DisplayName,
                                 PasswordResetRequired = users.PasswordResetRequired,
                                 isActive = users.isActive,
                                 PreferLanguage = users.PreferLanguage,
                                 ActivationDate = users.ActivationDate,
                                 ActivationCode = users.ActivationCode,
                                 IsDimensionUser = users.IsDimensionUser
                             });
                #endregion

                #region Join
                // Besides the users linked to this dimension, the list takes in every user who has
                // a link row with SecuritySettingID 2 for this dimension.
                var resultData = from users in dataContext.Users
                                 join fp in dataContext.DimensionUsers on users.UserID equals fp.UserID
                                 where fp.SecuritySettingID == 2 && fp.DimensionID == dimensionID
                                 select new UserModel
                                 {
                                     // The projection here must list the same fields in the same
                                     // order as the first query, because Union needs both sides to
                                     // have one shape.
                                     UserID = users.UserID,
                                     UserName = users.UserName,
                                     HashedPassword = users.HashedPassword,
                                     PasswordSaltKey = users.PasswordSaltKey,
                                     CreatedAt = users.CreatedAt,
                                     UpdatedAt = users.UpdatedAt,
                                     EmailAddress = users.EmailAddress,
                                     DisplayName = users.DisplayName,
                                     PasswordResetRequired = users.PasswordResetRequired,
                                     isActive = users.isActive,
                                     PreferLanguage = users.PreferLanguage,
                                     ActivationDate = users.ActivationDate,
                                     ActivationCode = users.ActivationCode,
                                     IsDimensionUser = users.IsDimensionUser
                                 };
                #endregion

                #region Union
                // Union compares whole projected rows and drops duplicates. A user linked to this
                // dimension with SecuritySettingID 2 is found by both queries but appears once.
                // The result is sorted by DisplayName in the database.
                var userdata = assignedUsers.Union(resultData).OrderBy(u => u.DisplayName);
                #endregion

                #region Assign UserModel
                //Assign UserModel Data
                var finalresultdata = userdata.ToList();
                #endregion

                // An empty list, not null, comes back when no user is linked to the dimension.
                return finalresultdata;
            }
            catch (Exception excep)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // Failures are logged under the GetUserAssignToDimension path and rethrown.
                errorLogHandling.SaveError("", "System", "DimensionRepository/GetUserAssignToDimension", excep.StackTrace.ToString(), (excep.Message).ToString(), "Error generating at Get User Assign To Dimension");
                throw excep;
            }

        }

        /// <summary>
        /// This is Get User Not Assign To Dimension Repository operation
        /// </summary>
        /// <param name="dimensionID"></param>
        /// <returns></returns>
        public IList<UserModel> GetUserNotAssignToDimension(int dimensionID)
        {
            // This method has the same shape as GetUserAssignToDimension, with the link test
            // negated so that it lists users outside the dimension.
            try
            {
                #region Get Dimension User
                //Getting Dimension User
                var dimensionusers = (from dimensionuser in dataContext.DimensionUsers
                                      where dimensionuser.DimensionID == dimensionID
                                      select dimensionuser.UserID);
                #endregion

                #region Get All User
                //Getting User
                var notAssignedUsers = (from users in dataContext.Users
                             where !dimensionusers.Contains(users.UserID)
                             select new UserModel
                             {
                                 // Contains on the deferred link query becomes a NOT IN style
                                 // subquery, so every user with no DimensionUsers row for this ID
                                 // is kept, including inactive users.
                                 UserID = users.UserID,
                                 UserName = users.UserName,
                                 HashedPassword = users.HashedPassword,
                                 PasswordSaltKey = users.PasswordSaltKey,
                                 CreatedAt = users.CreatedAt,
                                 UpdatedAt = users.UpdatedAt,
                                 EmailAddress = users.EmailAddress,
                                 DisplayName = users.DisplayName,
                                 PasswordResetRequired = users.PasswordResetRequired,
                                 isActive = users.isActive,
                                 PreferLanguage = users.PreferLanguage,
                                 ActivationDate = users.ActivationDate,
                                 ActivationCode = users.ActivationCode,
                                 IsDimensionUser = users.IsDimensionUser
                             });
                #endregion

                #region Join
                // Besides the users with no link to this dimension, the list takes in users who
                // have a link row with SecuritySettingID 2, but only those with no link to this
                // dimension.
                var resultData = from users in dataContext.Users
                                 join cp in dataContext.DimensionUsers on users.UserID equals cp.UserID
                                 where cp.SecuritySettingID == 2 && !dimensionusers.Contains(users.UserID)
                                 select new UserModel
                                 {
                                     // This mapping must stay identical to the one above for the
                                     // Union that follows.
                                     UserID = users.UserID,
                                     UserName = users.UserName,
                                     HashedPassword = users.HashedPassword,
                                     PasswordSaltKey = users.PasswordSaltKey,
                                     CreatedAt = users.CreatedAt,
                                     UpdatedAt = users.UpdatedAt,
                                     EmailAddress = users.EmailAddress,
                                     DisplayName = users.DisplayName,
                                     PasswordResetRequired = users.PasswordResetRequired,
                                     isActive = users.isActive,
                                     PreferLanguage = users.PreferLanguage,
                                     ActivationDate = users.ActivationDate,
                                     ActivationCode = users.ActivationCode,
                                     IsDimensionUser = users.IsDimensionUser
                                 };
                #endregion

                #region Union
                // Union drops duplicate rows. A user with a SecuritySettingID 2 link to some other
                // dimension and no link to this one is matched by both queries and listed once,
                // sorted by DisplayName.
                var userdata = notAssignedUsers.Union(resultData).OrderBy(u => u.DisplayName);
                #endregion

                #region Assign UserModel
                //Assign UserModel Data
                var finalresultdata = userdata.ToList();
                #endregion

                // An empty list comes back when every user is already linked to the dimension.
                return finalresultdata;
            }
            catch (Exception excep)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // Failures are logged under the GetUserNotAssignToDimension path and rethrown.
                errorLogHandling.SaveError("", "System", "DimensionRepository/GetUserNotAssignToDimension", excep.StackTrace.ToString(), (excep.Message).ToString(), "Error generating at Get User Not Assign To Dimension");
                throw excep;
            }

        }

        /// <summary>
        /// This is Get Dimension Assign To User Repository operation
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public IList<DimensionModel> GetDimensionAssignToUser(int userID)
        {
            // This mirrors GetUserAssignToDimension with the roles swapped: the link rows are
            // filtered by UserID, and their DimensionIDs select the dimensions.
            try
            {
                #region Get Dimension User
                //Getting Dimension User
                var dimensionusers = (from dimensionuser in dataContext.DimensionUsers
                                      where dimensionuser.UserID == userID
                                      select dimensionuser.DimensionID);
                #endregion

                #region Get All Dimension
                //Getting Dimension
                var dimensions = (from dimension in dataContext.Dimensions
                             where dimensionusers.Contains(dimension.DimensionID)
                             select new DimensionModel
                             {
                                 // No IsDeleted or IsActive filter is applied, so soft-deleted and
                                 // inactive dimensions linked to the user are listed too.
                                 DimensionID = dimension.DimensionID,
                                 DimensionTitle = dimension.DimensionTitle,
                                 DimensionDescription = dimension.DimensionDescription,
                                 IsActive = dimension.IsActive,
                                 IsDeleted = dimension.IsDeleted,
                                 CreatedAt = dimension.CreatedAt,
                                 CreatedUser = dimension.CreatedUser,
                                 UpdatedAt = dimension.UpdatedAt,
                                 UpdatedUser = dimension.UpdatedUser,
                                 CopyDimensionValues = dimension.CopyDimensionValues,
                                 AllowUserWizard = dimension.AllowUserWizard
                             });
                #endregion

                #region Join
                // Besides the dimensions linked to this user, the list takes in every dimension
                // that has a link row with SecuritySettingID 2 for this user.
                var resultData = from dimension in dataContext.Dimensions
                                 join fp in dataContext.DimensionUsers on dimension.DimensionID equals fp.DimensionID
                                 where fp.SecuritySettingID == 2 && fp.UserID == userID
                                 select new DimensionModel
                                 {
                                     // The second projection must match the first field for field,
                                     // or the Union below cannot combine them.
                                     DimensionID = dimension.DimensionID,
                                     DimensionTitle = dimension.DimensionTitle,
                                     DimensionDescription = dimension.DimensionDescription,
                                     IsActive = dimension.IsActive,
                                     IsDeleted = dimension.IsDeleted,
                                     CreatedAt = dimension.CreatedAt,
                                     CreatedUser = dimension.CreatedUser,
                                     UpdatedAt = dimension.UpdatedAt,
                                     UpdatedUser = dimension.UpdatedUser,
                                     CopyDimensionValues = dimension.CopyDimensionValues,
                                     AllowUserWizard = dimension.AllowUserWizard
                                 };
                #endregion

                #region Union
                // Union removes rows found by both queries before the sort by DimensionTitle,
                // which runs in the database.
                var dimensiondata = dimensions.Union(resultData).OrderBy(d=>d.DimensionTitle);
                #endregion

                #region Assign DimensionModel
                //Assign DimensionModel Data
                var finalresultdata = dimensiondata.ToList();
                #endregion

                // An empty list comes back when the user has no DimensionUsers rows.
                return finalresultdata;
            }
            catch (Exception excep)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // Failures are logged under the GetDimensionAssignToUser path and rethrown.
                errorLogHandling.SaveError("", "System", "DimensionRepository/GetDimensionAssignToUser", excep.StackTrace.ToString(), (excep.Message).ToString(), "Error generating at Get Dimension Assign To User");
                throw excep;
            }

        }

        /// <summary>
        /// This is Get Dimension Not Assign To User Repository operation
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public IList<DimensionModel> GetDimensionNotAssignToUser(int userID)
        {
            // This is the complement of GetDimensionAssignToUser: dimensions with no link row for
            // this user.
            try
            {
                #region Get Dimension User
                //Getting Dimension User
                var dimensionusers = (from dimensionuser in dataContext.DimensionUsers
                                      where dimensionuser.UserID == userID
                                      select dimensionuser.DimensionID);
                #endregion

                #region Get All Dimension
                //Getting Dimension
                var dimensions = (from dimension in dataContext.Dimensions
                                  where !dimensionusers.Contains(dimension.DimensionID)
                                  select new DimensionModel
                                  {
                                      // Soft-deleted dimensions are not filtered out here either,
                                      // so they can appear among the unassigned ones.
                                      DimensionID = dimension.DimensionID,
                                      DimensionTitle = dimension.DimensionTitle,
                                      DimensionDescription = dimension.DimensionDescription,
                                      IsActive = dimension.IsActive,
                                      IsDeleted = dimension.IsDeleted,
                                      CreatedAt = dimension.CreatedAt,
                                      CreatedUser = dimension.CreatedUser,
                                      UpdatedAt = dimension.UpdatedAt,
                                      UpdatedUser = dimension.UpdatedUser,
                                      CopyDimensionValues = dimension.CopyDimensionValues,
                                      AllowUserWizard = dimension.AllowUserWizard
                                  });
                #endregion

                #region Join
                // Besides the dimensions with no link to this user, the list takes in dimensions
                // that have a link row with SecuritySettingID 2, but only those with no link to
                // this user.
                var resultData = from dimension in dataContext.Dimensions
                                 join cp in dataContext.DimensionUsers on dimension.DimensionID equals cp.DimensionID
                                 where cp.SecuritySettingID == 2 && !dimensionusers.Contains(dimension.DimensionID)
                                 select new DimensionModel
                                 {
                                     // The mapping matches the first query so that Union can
                                     // combine the two.
                                     DimensionID = dimension.DimensionID,
                                     DimensionTitle = dimension.DimensionTitle,
                                     DimensionDescription = dimension.DimensionDescription,
                                     IsActive = dimension.IsActive,
                                     IsDeleted = dimension.IsDeleted,
                                     CreatedAt = dimension.CreatedAt,
                                     CreatedUser = dimension.CreatedUser,
                                     UpdatedAt = dimension.UpdatedAt,
                                     UpdatedUser = dimension.UpdatedUser,
                                     CopyDimensionValues = dimension.CopyDimensionValues,
                                     AllowUserWizard = dimension.AllowUserWizard
                                 };
                #endregion

                #region Union
                // A dimension that has a SecuritySettingID 2 link to another user but none to this
                // user is matched by both queries and listed once after Union, ordered by title.
                var dimensiondata = dimensions.Union(resultData).OrderBy(u => u.DimensionTitle);
                #endregion

                #region Assign DimensionModel
                //Assign DimensionModel Data
                var finalresultdata = dimensiondata.ToList();
                #endregion

                // An empty list comes back when the user is linked to every dimension.
                return finalresultdata;
            }
            catch (Exception excep)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // Failures are logged under the GetDimensionNotAssignToUser path and rethrown.
                errorLogHandling.SaveError("", "System", "DimensionRepository/GetDimensionNotAssignToUser", excep.StackTrace.ToString(), (excep.Message).ToString(), "Error generating at Get Dimension Not Assign To User");
                throw excep;
            }

        }

        /// <summary>
        /// This is Update Allow Dimension Repository operation
        /// </summary>
        /// <param name="dimensionModel"></param>
        /// <returns></returns>
        public bool UpdateAllowDimension(IList<DimensionModel> dimensionModel)
        {
            // This method has no try block, so any exception reaches the caller without being
            // logged. An empty list does nothing and returns true.
            foreach (var item in dimensionModel)
            {
                #region Dimension Assignment
                // Each item triggers its own lookup and its own Update call. The ID must exist,
                // because the result is used without a null check.
                Dimension dimensionEntity = dataContext.Dimensions.FirstOrDefault(dimensionobj => dimensionobj.DimensionID == item.DimensionID);

                // Only DimensionID is read from each model. Assigning it back leaves the key as
                // found.
                dimensionEntity.DimensionID = item.DimensionID;
                // Both flags are switched off for every listed dimension, which undoes
                // UpdateAllowDimensionIsTrue and UpdateSetAllowDimension.
                dimensionEntity.CopyDimensionValues = false;
                dimensionEntity.AllowUserWizard = false;
                // The updating user is taken from SessionHelper.UserID, not from the model.
                dimensionEntity.UpdatedUser = SessionHelper.UserID;
                dimensionEntity.UpdatedAt = DateTime.Now;
                #endregion

                #region Operation Update
                this.Update(dimensionEntity);
                #endregion
            }
            // true is returned after the loop however many items were processed.
            return true;
        }

        /// <summary>
        /// This is Update Allow Dimension Is True Repository operation
        /// </summary>
        /// <param name="dimensionModel"></param>
        /// <returns></returns>
        public bool UpdateAllowDimensionIsTrue(DimensionModel dimensionModel)
        {
            // Validation errors are logged and give false. Other exceptions are rethrown unlogged.
            try
            {
                # region Dimension Assignment
                // An unknown ID is not an error here: the null check below turns it into a false
                // result.
                Dimension dimensionEntity = dataContext.Dimensions.FirstOrDefault(dimensionobj => dimensionobj.DimensionID == dimensionModel.DimensionID);

                if (dimensionEntity != null)
                {
                    // This reassigns the ID the row was found by, so the key does not change.
                    dimensionEntity.DimensionID = dimensionModel.DimensionID;
                    // The updating user comes from SessionHelper.UserID rather than from the
                    // model.
                    dimensionEntity.UpdatedUser = SessionHelper.UserID;
                    // Only CopyDimensionValues is turned on, and AllowUserWizard keeps its stored
                    // value. UpdateDimension and UpdateAllowDimension switch this flag off again.
                    dimensionEntity.CopyDimensionValues = true;
                    dimensionEntity.UpdatedAt = DateTime.Now;
                    #endregion

                    #region Operation Update
                    // The changed entity goes to the base repository's Update, and validation
                    // errors from it land in the first catch.
                    this.Update(dimensionEntity);
                    #endregion

                    // true means the flag was set and Update returned without throwing.
                    return true;
                }
                else
                {
                    // false here means no dimension has the given ID.
                    return false;
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // The validation text is built in the same header-then-property format as in
                    // AddNewDimension.
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "DimensionRepository/UpdateAllowDimensionIsTrue", dbEx.StackTrace.ToString(), (dbEx.Message).ToString(), fullErrorMessage);

                // false after a logged validation failure looks the same to the caller as false
                // for a missing ID.
                return false;
            }
            catch (Exception excep)
            {
                // Non-validation errors go back to the caller unlogged.
                throw excep;
            }
        }

        /// <summary>
        /// This is Update Set Allow Dimension Repository operation
        /// </summary>
        /// <param name="dimensionModel"></param>
        /// <returns></returns>
        public bool UpdateSetAllowDimension(DimensionModel dimensionModel)
        {
            // This works like UpdateAllowDimensionIsTrue, but turns on AllowUserWizard instead of
            // CopyDimensionValues.
            try
            {
                # region Dimension Assignment
                // A missing ID gives false through the null check rather than an exception.
                Dimension dimensionEntity = dataContext.Dimensions.FirstOrDefault(dimensionobj => dimensionobj.DimensionID == dimensionModel.DimensionID);

                if (dimensionEntity != null)
                {
                    dimensionEntity.DimensionID = dimensionModel.DimensionID;
                    // UpdatedUser comes from the session helper, and UpdatedAt takes the local
                    // clock.
                    dimensionEntity.UpdatedUser = SessionHelper.UserID;
                    // Only AllowUserWizard is set, so CopyDimensionValues keeps whatever value it
                    // had.
                    dimensionEntity.AllowUserWizard = true;
                    dimensionEntity.UpdatedAt = DateTime.Now;
                    #endregion

                    #region Operation Update
                    this.Update(dimensionEntity);
                    #endregion

                    // true means the flag was set and Update returned without throwing.
                    return true;
                }
                else
                {
                    // false here means no dimension has the given ID.
                    return false;
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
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

                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // The log entry names UpdateSetAllowDimension and carries the assembled validation
                // text.
                errorLogHandling.SaveError("", "System", "DimensionRepository/UpdateSetAllowDimension", dbEx.StackTrace.ToString(), (dbEx.Message).ToString(), fullErrorMessage);

                // A validation failure returns false, the same result as a missing ID.
                return false;
            }
            catch (Exception excep)
            {
                throw excep;
            }
        }
        #endregion

    }
}
