/*
 * Reads and writes text editor settings, each of which ties a module name to a security key and a
 * toolbar configuration. Lookups by ID and the existence check query the context directly. The
 * full list, the key-and-module lookup and the menu security keys come from stored procedures
 * whose rows are mapped into models in memory. Inserts and updates build or change a
 * TextEditorSetting entity, pass it to the base repository's AddNew or Update, and stamp times
 * with DateTime.Now. Read failures are logged through ErrorLogHandling and rethrown, while
 * validation failures on write are logged and turned into a 0 or false result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using System.Data.Entity;
using System.Linq.Expressions;
using CalvoVio.Model.DTO;
using System.Data.SqlClient;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Uses dataContext, AddNew, Update and GetifAny from BaseRepository, typed here to the
    /// TextEditorSetting entity and CalvoVioDBContext.
    /// </summary>
    public class TextEditorSettingRepository : BaseRepository<TextEditorSetting, CalvoVioDBContext>, ITextEditorSettingRepository
    {
        /// <summary>
        /// GetTextEditorSettingByTextEditorSettingID
        /// </summary>
        /// <param name="texteditorsettingId"></param>
        /// <returns></returns>
        public TextEditorSettingModel GetTextEditorSettingByTextEditorSettingID(int texteditorsettingId)
        {
            try
            {
                // Filtering and projection stay on the query, so only this row's listed columns
                // are read. FirstOrDefault gives null when no row has this ID, so callers must
                // handle a null model. SecurityKeyName and ToolbarName are not filled here.
                var textEditorSetting = dataContext.TextEditorSettings.Where(texteditorsetting => texteditorsetting.TextEditorSettingsID == texteditorsettingId).Select(texteditorsetting => new TextEditorSettingModel()
                {
                    TextEditorSettingsID = texteditorsetting.TextEditorSettingsID,
                    SecurityKeyID = texteditorsetting.SecurityKeyID,                    
                    ToolbarConfigurationID = texteditorsetting.ToolbarConfigurationID,
                    ModuleName = texteditorsetting.ModuleName,
                    IsActive = texteditorsetting.IsActive,
                    CreatedAt = texteditorsetting.CreatedAt,
                    CreatedUser = texteditorsetting.CreatedUser,
                    UpdatedAt = texteditorsetting.UpdatedAt,
                    UpdatedUser = texteditorsetting.UpdatedUser,
                }).FirstOrDefault();
                return textEditorSetting;
            }
            catch (Exception ex)
            {
                // Logs the method path, stack trace and message, then rethrows so the caller still
                // sees the failure.
                ErrorLogHandling objsaveerror = new ErrorLogHandling();
                objsaveerror.SaveError("", "System", "TextEditorSettingRepository/GetTextEditorSettingByTextEditorSettingID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Text Editor Setting By Text Editor Setting ID");
                throw ex;
            }
        }
        /// <summary>
        /// Returns every setting with its security key and toolbar names, ordered by ModuleName. An
        /// empty result gives an empty list, not null.
        /// </summary>
        public IList<TextEditorSettingModel> GetAllTextEditorSetting()
        {
            try
            {
                // The bare procedure name is sent as the SqlQuery command text, with no
                // parameters.
                string storedProcName = "GetAllTextEditorSettings";
                // SqlQuery yields an enumerable rather than a queryable, so the Select mapping and
                // the OrderBy run in memory after all rows are read. ToList forces the procedure
                // to run here, inside the try, so database errors reach the catch below instead of
                // surfacing later at the caller.
                var textEditorSetting = dataContext.TextEditorSettingWithOtherDatas.SqlQuery(storedProcName).Select(texteditorsetting => new TextEditorSettingModel()
                                                           {
                                                                TextEditorSettingsID = texteditorsetting.TextEditorSettingsID,
                                                                SecurityKeyID = texteditorsetting.SecurityKeyID,
                                                                SecurityKeyName=texteditorsetting.SecurityKeyName,
                                                                ToolbarConfigurationID = texteditorsetting.ToolbarConfigurationID,
                                                                ToolbarName = texteditorsetting.ToolbarName,
                                                                ModuleName = texteditorsetting.ModuleName,
                                                                IsActive = texteditorsetting.IsActive,
                                                                CreatedAt = texteditorsetting.CreatedAt,
                                                                CreatedUser = texteditorsetting.CreatedUser,
                                                                UpdatedAt = texteditorsetting.UpdatedAt,
                                                                UpdatedUser = texteditorsetting.UpdatedUser,
                                                            }).OrderBy(f => f.ModuleName).ToList();
                return textEditorSetting;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objsaveerror = new ErrorLogHandling();
                objsaveerror.SaveError("", "System", "TextEditorSettingRepository/GetAllTextEditorSetting", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Text Editor Setting");
                throw ex;
            }
        }
        /// <summary>
        /// Inserts a new setting built from the model and returns its key, or 0 when entity
        /// validation fails.
        /// </summary>
        public int AddNewTextEditorSetting(TextEditorSettingModel texteditorsettingModel)
        {
            try
            {
                // CreatedAt takes local server time. UpdatedAt is left unset on insert and is only
                // stamped by UpdateTextEditorSetting. The model's own TextEditorSettingsID is not
                // copied into the new entity.
                var texteditorsettingobj = new TextEditorSetting()
                {
                    SecurityKeyID = texteditorsettingModel.SecurityKeyID,
                    IsActive = texteditorsettingModel.IsActive,
                    ToolbarConfigurationID = texteditorsettingModel.ToolbarConfigurationID,
                    ModuleName = texteditorsettingModel.ModuleName,
                    CreatedUser = texteditorsettingModel.CreatedUser,
                    UpdatedUser = texteditorsettingModel.UpdatedUser,
                    CreatedAt = DateTime.Now
                };
                AddNew(texteditorsettingobj);
                // Returns whatever key the entity carries once AddNew has returned.
                return texteditorsettingobj.TextEditorSettingsID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                // Builds readable text from the validation results: a header naming the entity
                // type and its state, then one line per failing property, for example - Property:
                // "ModuleName", Error: "...".
                string message = string.Empty;
                foreach (var entityValidationErrors in ex.EntityValidationErrors)
                {
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        entityValidationErrors.Entry.Entity.GetType().Name, entityValidationErrors.Entry.State);
                    foreach (var validationError in entityValidationErrors.ValidationErrors)
                    {
                        message += Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName,
                            validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objsaveerror = new ErrorLogHandling();
                objsaveerror.SaveError("", "System", "TextEditorSettingRepository/AddNewTextEditorSetting", ex.StackTrace.ToString(), ex.Message.ToString(), message);
                // A validation failure is logged and reported as 0 instead of an exception, so
                // callers get 0 rather than a key.
                return 0;
            }
            catch (Exception ex)
            {
                // Any other exception is rethrown without being logged here.
                throw ex;
            }
        }
        /// <summary>
        /// Overwrites an existing setting's editable fields. Returns true when the row is found and
        /// passed to Update, or false when the ID is not found or validation fails.
        /// </summary>
        public bool UpdateTextEditorSetting(TextEditorSettingModel texteditorsettingModel)
        {
            try
            {
                // Loads the stored entity so that only the fields assigned below change. CreatedAt
                // keeps its stored value, but CreatedUser is taken from the model, so the model
                // must carry the original creator.
                TextEditorSetting objTextEditor = dataContext.TextEditorSettings.FirstOrDefault(texteditorobj => texteditorobj.TextEditorSettingsID == texteditorsettingModel.TextEditorSettingsID);
                if (objTextEditor != null)
                {
                    objTextEditor.SecurityKeyID = texteditorsettingModel.SecurityKeyID;
                    objTextEditor.IsActive = texteditorsettingModel.IsActive;
                    objTextEditor.ToolbarConfigurationID = texteditorsettingModel.ToolbarConfigurationID;
                    objTextEditor.ModuleName = texteditorsettingModel.ModuleName;
                    objTextEditor.CreatedUser = texteditorsettingModel.CreatedUser;
                    objTextEditor.UpdatedUser = texteditorsettingModel.UpdatedUser;
                    objTextEditor.UpdatedAt = DateTime.Now;
                    Update(objTextEditor);
                    return true;
                }
                else
                {
                    // No row has that ID, so the result is false, the same as a validation
                    // failure; callers cannot tell the two cases apart.
                    return false;
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                // Same message building as in AddNewTextEditorSetting: an entity header followed
                // by one line per property error.
                string message = string.Empty;
                foreach (var entityValidationErrors in ex.EntityValidationErrors)
                {
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        entityValidationErrors.Entry.Entity.GetType().Name, entityValidationErrors.Entry.State);
                    foreach (var validationError in entityValidationErrors.ValidationErrors)
                    {
                        message += Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName,
                            validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objsaveerror = new ErrorLogHandling();
                objsaveerror.SaveError("", "System", "TextEditorSettingRepository/UpdateTextEditorSetting", ex.StackTrace.ToString(), ex.Message.ToString(), message);
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reports whether a different setting already uses the given module name.
        /// </summary>
        public bool IsTextEditorSettingExists(int texteditorsettingId, string moduleName)
        {
            try
            {
                // The given ID is excluded so that an existing setting can keep its own module
                // name on update. For example, with ID 5 and "Blog" the result is true only if
                // some other row is named "Blog". Passing an ID that no row has checks every row,
                // as needed for a new setting.
                return GetifAny(f => f.TextEditorSettingsID != texteditorsettingId && f.ModuleName == moduleName);

            }
            catch (Exception ex)
            {
                ErrorLogHandling objsaveerror = new ErrorLogHandling();
                objsaveerror.SaveError("", "System", "TextEditorSettingRepository/IsTextEditorSettingExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Text Editor Setting Exists");
                throw ex;
            }
        }
        /// <summary>
        /// Finds the setting for a security key and module through a stored procedure, including
        /// the toolbar's name and file details.
        /// </summary>
        public TextEditorSettingModel GetTextEditorSettingByKeyIDAndName(int keyID,string moduleName)
        {
            try
            {
                // @p0 and @p1 are bound in order to keyID and moduleName, so the argument order
                // must match the procedure's parameters. This is the only lookup that fills
                // FileName and FilePath. The mapping runs in memory, and FirstOrDefault gives null
                // when the procedure returns no row.
                var textEditorSetting = dataContext.TextEditorSettingDatas.SqlQuery("GetTextEditorSettingByKeyIDAndName @p0,@p1", keyID, moduleName).Select(texteditorsetting => new TextEditorSettingModel()
                {
                    TextEditorSettingsID = texteditorsetting.TextEditorSettingsID,
                    SecurityKeyID = texteditorsetting.SecurityKeyID,                    
                    ToolbarConfigurationID = texteditorsetting.ToolbarConfigurationID,
                    ToolbarName=texteditorsetting.ToolbarName,
                    FileName=texteditorsetting.FileName,
                    FilePath=texteditorsetting.FilePath,
                    ModuleName = texteditorsetting.ModuleName,
                    IsActive = texteditorsetting.IsActive,
                    CreatedAt = texteditorsetting.CreatedAt,
                    CreatedUser = texteditorsetting.CreatedUser,
                    UpdatedAt = texteditorsetting.UpdatedAt,
                    UpdatedUser = texteditorsetting.UpdatedUser,
                }).FirstOrDefault();
                return textEditorSetting;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objsaveerror = new ErrorLogHandling();
                objsaveerror.SaveError("", "System", "TextEditorSettingRepository/GetTextEditorSettingByKeyIDAndName", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Text Editor Setting By Key ID And Name");
                throw ex;
            }
        }
        /// <summary>
        /// GetAllMainSecurityKeyForTextEditorSettings
        /// </summary>
        /// <returns></returns>
        public IList<SecurityKeyModel> GetAllMainSecurityKeyForTextEditorSettings()
        {
            try
            {
                // The first ToList runs the procedure and materializes its whole result. The rows
                // are then filtered to Menu == 1 and sorted by name in memory. A null
                // SecurityKeyParentID becomes 0, so top-level keys read as parent 0.
                var menuTree = dataContext.SecurityKey.SqlQuery("dbo.GetAllMainSecurityKey").ToList().Where(modules => modules.Menu == 1).Select(modules => new SecurityKeyModel()
                {
                    SecurityKeyName = modules.SecurityKeyName,
                    SecurityKeyID = modules.SecurityKeyID,
                    SecurityKeyParentID = modules.SecurityKeyParentID == null ? 0 : modules.SecurityKeyParentID
                }).OrderBy(r => r.SecurityKeyName).ToList();
                 return menuTree;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objsaveerror = new ErrorLogHandling();
                objsaveerror.SaveError("", "System", "TextEditorSettingRepository/GetAllMainSecurityKeyForTextEditorSettings", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllMainSecurityKeyForTextEditorSettings");
            
                // Rethrown after logging, so a failed load reaches the caller rather than yielding
                // an empty list.
                throw ex;
            }
        }
               
    }
}
