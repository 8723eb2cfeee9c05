/*
 * Reads and writes custom page header templates through the inherited data context and base
 * repository helpers. It maps entities to CustomPageHeaderTemplateModel and back, and reports
 * which row templates are or are not linked to a header through the RowTemplateToHeaderTemplates
 * table. Most methods log failures through ErrorLogHandling.SaveError with a method label and then
 * rethrow, so callers still see the exception. The add and update methods instead catch entity
 * validation errors, log the collected messages and report failure through their return value.
 * GetRowParameterListByCustomPageRowId reshapes a row template so that its query field carries
 * only the parameter names found in its SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using System.Linq.Expressions;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Inherits dataContext and the AddNew, Update, Delete, GetBy and GetifAny helpers used below
    /// from BaseRepository, typed to the CustomPageHeaderTemplate entity and CalvoVioDBContext.
    /// </summary>
    public class CustomPageHeaderTemplateRepository : BaseRepository<CustomPageHeaderTemplate, CalvoVioDBContext>, ICustomPageHeaderTemplateRepository
    {
        public CustomPageHeaderTemplateModel GetCustomPageHeaderTemplateByCustomPageHeaderID(int customPageHeaderID)
        {
            CustomPageHeaderTemplateModel customPageHeaderTemplateModel;
            try
            {
                // Projects inside the query, so only the mapped columns are read; FirstOrDefault
                // gives null when no header has the given ID, and callers must check for that.
                customPageHeaderTemplateModel = dataContext.CustomPageHeaderTemplates
                    .Where(custompageheadertemplate => custompageheadertemplate.CustomPageHeaderID == customPageHeaderID)
                    .Select(custompageheadertemplate => new CustomPageHeaderTemplateModel()
                    {
                        CustomPageHeaderID = custompageheadertemplate.CustomPageHeaderID,
                        HeaderTemplateName = custompageheadertemplate.HeaderTemplateName,
                        HeaderTemplateQuery = custompageheadertemplate.HeaderTemplateQuery,
                        SecurityKeyID = custompageheadertemplate.SecurityKeyID,
                        IsActive=custompageheadertemplate.IsActive,
                        HeaderTemplateAliase = custompageheadertemplate.HeaderTemplateAliase,
                        //---------------------------------other fields------------------------
                        CreatedAt = custompageheadertemplate.CreatedAt,
                        CreatedUser = custompageheadertemplate.CreatedUser,
                        UpdatedAt = custompageheadertemplate.UpdatedAt,
                        UpdatedUser = custompageheadertemplate.UpdatedUser
                    }).FirstOrDefault();
                return customPageHeaderTemplateModel;
            }
            catch (Exception ex)
            {
                var objErrLog = new ErrorLogHandling();
                // Logs the exception's stack trace and message under a method label, then rethrows
                // so the caller still sees the failure.
                objErrLog.SaveError("", "System", "CustomPageHeaderTemplateRepository/GetCustomPageHeaderTemplateByCustomPageHeaderID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get CustomPageHeaderTemplates By CustomPageHeader ID");
                throw ex;
            }
        }

        public IList<CustomPageHeaderTemplateModel> GetALLCustomPageHeaderTemplate()
        {

            List<CustomPageHeaderTemplateModel> customPageHeaderTemplatesModel;
            try
            {
                // Runs the text "GetAllCustomPageHeaderTemplates" as raw SQL against the set that
                // carries SecurityKeyName. The Select and OrderBy after SqlQuery run in memory on
                // the returned rows, so sorting by HeaderTemplateName happens here and not in the
                // database. Audit fields are not copied, so they stay at their defaults in this
                // list.
                customPageHeaderTemplatesModel = dataContext.CustomPageHeaderTemplatesDataWithOtherDatas.SqlQuery("GetAllCustomPageHeaderTemplates").Select(custompageheadertemplate => new CustomPageHeaderTemplateModel()
                {
                    CustomPageHeaderID = custompageheadertemplate.CustomPageHeaderID,
                    HeaderTemplateName = custompageheadertemplate.HeaderTemplateName,
                    HeaderTemplateQuery = custompageheadertemplate.HeaderTemplateQuery,
                    SecurityKeyID = custompageheadertemplate.SecurityKeyID,
                    IsActive = custompageheadertemplate.IsActive,
                    HeaderTemplateAliase = custompageheadertemplate.HeaderTemplateAliase,
                    SecurityKeyName = custompageheadertemplate.SecurityKeyName
                }).OrderBy(f => f.HeaderTemplateName).ToList();

                return customPageHeaderTemplatesModel;
            }
            catch (Exception ex)
            {
                var objErrLog = new ErrorLogHandling();
                objErrLog.SaveError("", "System", "CustomPageHeaderTemplateRepository/GetALLCustomPageHeaderTemplate", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All GetALLCustomPageHeaderTemplate");
                throw ex;
            }


        }
        public int AddNewCustomPageHeaderTemplate(CustomPageHeaderTemplateModel customPageHeaderTemplateModel)
        {
            try
            {
                // Builds a fresh entity instead of attaching the model; CustomPageHeaderID is not
                // copied from the model.
                CustomPageHeaderTemplate customPageHeaderTemplate = new CustomPageHeaderTemplate();
                customPageHeaderTemplate.HeaderTemplateName = customPageHeaderTemplateModel.HeaderTemplateName;
                customPageHeaderTemplate.HeaderTemplateQuery = customPageHeaderTemplateModel.HeaderTemplateQuery;
                customPageHeaderTemplate.SecurityKeyID = customPageHeaderTemplateModel.SecurityKeyID;
                customPageHeaderTemplate.IsActive = customPageHeaderTemplateModel.IsActive;
                customPageHeaderTemplate.HeaderTemplateAliase = customPageHeaderTemplateModel.HeaderTemplateAliase;
                //---------------------------------other fields------------------------
                customPageHeaderTemplate.CreatedUser = customPageHeaderTemplateModel.CreatedUser;
                customPageHeaderTemplate.UpdatedUser = customPageHeaderTemplateModel.UpdatedUser;
                // CreatedAt is stamped with local server time here, not taken from the model, and
                // UpdatedAt is left unset on insert.
                customPageHeaderTemplate.CreatedAt = DateTime.Now;
                AddNew(customPageHeaderTemplate);
                // The new key is read from the entity after AddNew returns, so the caller gets
                // whatever value AddNew left on it.
                return customPageHeaderTemplate.CustomPageHeaderID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Builds a text with a header line naming the entity type and its state, followed
                // by one line per failed property and its message.
                string validationErrors = string.Empty;
                foreach (var validationResult in dbEx.EntityValidationErrors)
                {
                    validationErrors = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);
                    foreach (var error in validationResult.ValidationErrors)
                    {
                        validationErrors += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                var objErrLog = new ErrorLogHandling();
                objErrLog.SaveError("", "System", "CustomPageHeaderTemplateRepository/AddNewCustomPageHeaderTemplate", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), validationErrors);
                // Zero tells the caller that validation failed; the error text has already been
                // logged.
                return 0;
            }
            catch (Exception ex)
            {
                // Any other exception is rethrown here without being logged.
                throw ex;
            }

        }

        public bool UpdateCustomPageHeaderTemplate(CustomPageHeaderTemplateModel customPageHeaderTemplateModel)
        {
            try
            {
                // Loads the entity by key; if no row matches, the next line throws a
                // NullReferenceException, which the general catch rethrows instead of returning
                // false.
                var customPageHeaderTemplate = dataContext.CustomPageHeaderTemplates.FirstOrDefault(custompageheaderobj => custompageheaderobj.CustomPageHeaderID == customPageHeaderTemplateModel.CustomPageHeaderID);
                customPageHeaderTemplate.CustomPageHeaderID = customPageHeaderTemplateModel.CustomPageHeaderID;
                customPageHeaderTemplate.HeaderTemplateName = customPageHeaderTemplateModel.HeaderTemplateName;
                customPageHeaderTemplate.HeaderTemplateQuery = customPageHeaderTemplateModel.HeaderTemplateQuery;
                customPageHeaderTemplate.SecurityKeyID = customPageHeaderTemplateModel.SecurityKeyID;
                customPageHeaderTemplate.IsActive = customPageHeaderTemplateModel.IsActive;
                customPageHeaderTemplate.HeaderTemplateAliase = customPageHeaderTemplateModel.HeaderTemplateAliase;
                //---------------------------------other fields------------------------
                customPageHeaderTemplate.CreatedUser = customPageHeaderTemplateModel.CreatedUser;
                customPageHeaderTemplate.UpdatedUser = customPageHeaderTemplateModel.UpdatedUser;
                // Only UpdatedAt is stamped on edit, with local server time.
                customPageHeaderTemplate.UpdatedAt = DateTime.Now;
                Update(customPageHeaderTemplate);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string validationErrors = string.Empty;
                foreach (var validationResult in dbEx.EntityValidationErrors)
                {
                    validationErrors = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);
                    foreach (var error in validationResult.ValidationErrors)
                    {
                        validationErrors += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                var objErrLog = new ErrorLogHandling();
                objErrLog.SaveError("", "System", "CustomPageHeaderTemplateRepository/UpdateCustomPageHeaderTemplate", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), validationErrors);
                // false means the entity failed validation; every other failure is thrown.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public bool DeleteCustomPageHeaderTemplate(int customPageHeaderID)
        {
            try
            {
                // A missing ID is not an error: nothing is deleted and the method still returns
                // true, so true only means no exception occurred.
                var customPageHeaderTemplate = GetBy(f => f.CustomPageHeaderID == customPageHeaderID);
                if (customPageHeaderTemplate != null)
                {
                    Delete(customPageHeaderTemplate);
                }
                return true;
            }
            catch (Exception ex)
            {
                var objErrLog = new ErrorLogHandling();
                objErrLog.SaveError("", "System", "CustomPageHeaderTemplateRepository/DeleteCustomPageHeaderTemplate", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete CustomPageHeaderTemplates");
                throw ex;
            }
        }
        public bool IsCustomPageHeaderTemplateExists(int customPageHeaderID, string headerTemplateAliase)
        {
            try
            {
                // Looks for a different header already using the alias, so a record being edited
                // does not clash with itself. Example: if only header 5 has alias "sales",
                // checking (5, "sales") gives false while (7, "sales") gives true.
                return GetifAny(f => (f.CustomPageHeaderID != customPageHeaderID) && (f.HeaderTemplateAliase == headerTemplateAliase));
            }
            catch (Exception ex)
            {
                var objErrLog = new ErrorLogHandling();
                objErrLog.SaveError("", "System", "CustomPageHeaderTemplateRepository/IsCustomPageHeaderTemplateExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is CustomPageHeaderTemplates Exists Or Not");
                throw ex;
            }
        }
        /// <summary>
        /// Returns the row templates linked to the header, limited to the given security key and
        /// sorted by name.
        /// </summary>
        public IList<CustomPageRowTemplateModel> GetAssignRowTemplateToHeaderTemplate(int customPageHeaderID, int securityKeyId)
        {
            List<CustomPageRowTemplateModel> customPageRowTemplateModelAL;
            try
            {
                // Reads the linked row IDs into a list first, and the next query turns Contains on
                // that list into an IN condition. With no links the list is empty, and so is the
                // result.
                var rowTemplateToHeaderTemplates = dataContext.RowTemplateToHeaderTemplates.Where(rowTemplateToHeaderTemplate => rowTemplateToHeaderTemplate.CustomPageHeaderID == customPageHeaderID).Select(rowTemplateToHeaderTemplate => rowTemplateToHeaderTemplate.CustomPageRowID).ToList();
                var customPageRowTemplateModel = dataContext.CustomPageRowTemplates.Where(rowtemplate => rowTemplateToHeaderTemplates.Contains(rowtemplate.CustomPageRowID) && rowtemplate.SecurityKeyID == securityKeyId)
                .Select(rowtemplate => new CustomPageRowTemplateModel()
                {
                    CustomPageRowID = rowtemplate.CustomPageRowID,
                    RowTemplateName = rowtemplate.RowTemplateName,
                    RowTemplateQuery = rowtemplate.RowTemplateQuery,
                    RowTemplateBody = rowtemplate.RowTemplateBody,
                    SecurityKeyID = rowtemplate.SecurityKeyID,
                    //---------------------------------other fields------------------------
                    CreatedUser = rowtemplate.CreatedUser,
                    UpdatedUser = rowtemplate.UpdatedUser,
                    CreatedAt = rowtemplate.CreatedAt,
                    UpdatedAt = rowtemplate.UpdatedAt
                });
                // Sorting runs in the database before ToList builds the models; IsActive is not
                // mapped in this list.
                customPageRowTemplateModelAL = customPageRowTemplateModel.OrderBy(r => r.RowTemplateName).ToList();
                return customPageRowTemplateModelAL;
            }
            catch (Exception ex)
            {
                var objErrLog = new ErrorLogHandling();
                objErrLog.SaveError("", "System", "CustomPageHeaderTemplateRepository/GetHeaderTemplateAssignToCustomPage", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Assign Row Template To Header Template");
                throw ex;
            }
        }
        /// <summary>
        /// Complement of GetAssignRowTemplateToHeaderTemplate for the same header and security key.
        /// </summary>
        public IList<CustomPageRowTemplateModel> GetNotAssignRowTemplateToHeaderTemplate(int customPageHeaderID, int securityKeyId)
        {
            List<CustomPageRowTemplateModel> customPageRowTemplateModelAL;
            try
            {
                var rowTemplateToHeaderTemplates = dataContext.RowTemplateToHeaderTemplates.Where(rowTemplateToHeaderTemplate => rowTemplateToHeaderTemplate.CustomPageHeaderID == customPageHeaderID).Select(rowTemplateToHeaderTemplate => rowTemplateToHeaderTemplate.CustomPageRowID).ToList();
                // Uses the same ID list but negated, so it returns every row template with the
                // given security key that is not linked to this header, including ones linked to
                // other headers. With no links, every row template with that key is returned.
                var customPageRowTemplateModel = dataContext.CustomPageRowTemplates.Where(rowtemplate => !rowTemplateToHeaderTemplates.Contains(rowtemplate.CustomPageRowID) && rowtemplate.SecurityKeyID == securityKeyId)
                .Select(rowtemplate => new CustomPageRowTemplateModel()
                {
                    CustomPageRowID = rowtemplate.CustomPageRowID,
                    RowTemplateName = rowtemplate.RowTemplateName,
                    RowTemplateBody = rowtemplate.RowTemplateBody,
                    RowTemplateQuery = rowtemplate.RowTemplateQuery,
                    SecurityKeyID = rowtemplate.SecurityKeyID,
                    //---------------------------------other fields------------------------
                    CreatedUser = rowtemplate.CreatedUser,
                    UpdatedUser = rowtemplate.UpdatedUser,
                    CreatedAt = rowtemplate.CreatedAt,
                    UpdatedAt = rowtemplate.UpdatedAt
                });
                customPageRowTemplateModelAL = customPageRowTemplateModel.OrderBy(r => r.RowTemplateName).ToList();
                return customPageRowTemplateModelAL;
            }
            catch (Exception ex)
            {
                var objErrLog = new ErrorLogHandling();
                objErrLog.SaveError("", "System", "CustomPageHeaderTemplateRepository/GetNotAssignRowTemplateToHeaderTemplate", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Not Assign Row Template To Header Template");
                throw ex;
            }
        }
        /// <summary>
        /// Callers get a row template whose RowTemplateQuery holds parameter names, not runnable
        /// SQL.
        /// </summary>
        public CustomPageRowTemplateModel GetRowParameterListByCustomPageRowId(int customPageRowID)
        {
            CustomPageRowTemplateModel customRowTemplateModel;
            try
            {
                // FirstOrDefault gives null when the row ID is unknown; the regex step below then
                // throws, and the catch logs and rethrows.
                customRowTemplateModel = dataContext.CustomPageRowTemplates
                    .Where(custompageheadertemplate => custompageheadertemplate.CustomPageRowID == customPageRowID)
                    .Select(custompageheadertemplate => new CustomPageRowTemplateModel()
                    {
                        CustomPageRowID = custompageheadertemplate.CustomPageRowID,
                        RowTemplateBody = custompageheadertemplate.RowTemplateBody,
                        RowTemplateName = custompageheadertemplate.RowTemplateName,
                        RowTemplateQuery = custompageheadertemplate.RowTemplateQuery,
                        SecurityKeyID = custompageheadertemplate.SecurityKeyID,
                        IsActive = custompageheadertemplate.IsActive,
                        //---------------------------------other fields------------------------
                        CreatedAt = custompageheadertemplate.CreatedAt,
                        CreatedUser = custompageheadertemplate.CreatedUser,
                        UpdatedAt = custompageheadertemplate.UpdatedAt,
                        UpdatedUser = custompageheadertemplate.UpdatedUser
                    }).FirstOrDefault();

                // Matches each "@" followed by any run of word characters, so a bare "@" also
                // matches and a parameter used twice appears twice.
                var dataBindRegex = new Regex(@"(?<param>@\w*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
               // A null RowTemplateQuery throws here.
               string query = customRowTemplateModel.RowTemplateQuery.ToString();
               MatchCollection dataBindMatches =dataBindRegex.Matches(query);
                string custId = "";
                foreach (var m in dataBindMatches)
                {
                    custId += m.ToString() + ',';
                }
                // Replaces the SQL text on the returned model with the comma-separated parameter
                // list. Example: "select * from Orders where CustId=@CustId and Day>@From" becomes
                // "@CustId,@From", and a query without parameters becomes an empty string.
                customRowTemplateModel.RowTemplateQuery = custId.TrimEnd(',');
                 return customRowTemplateModel;
            }
            catch (Exception ex)
            {
                var objErrLog = new ErrorLogHandling();
                objErrLog.SaveError("", "System", "CustomPageHeaderTemplateRepository/GetCustomPageHeaderTemplateByCustomPageHeaderID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get CustomPageHeaderTemplates By CustomPageHeader ID");
                throw ex;
            }
        }
        /// <summary>
        /// Looks up a custom page linked to the header through HeaderTemplateToCustomPages.
        /// </summary>
        public int GetCusotmPageByCustomPageHeaderID(int customPageHeaderID)
        {
            int customPageId;
            try
            {
                customPageId = 0;
                // FirstOrDefault on an int projection yields 0 when no link exists; no ordering is
                // applied, so with several linked pages the database decides which one comes back.
                customPageId = dataContext.HeaderTemplateToCustomPages.Where(c => c.CustomPageHeaderID == customPageHeaderID).Select(c => c.CustomPageID).FirstOrDefault();
                return customPageId;
            }
            catch (Exception ex)
            {
                var objErrLog = new ErrorLogHandling();
                objErrLog.SaveError("", "System", "CustomPageHeaderTemplateRepository/GetCusotmPageByCustomPageHeaderID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetCusotmPageByCustomPageHeaderID");
                // Errors are logged and not rethrown here, so 0 means either that no page is
                // linked or that the query failed.
                return 0;
            }
        }

    }
}
