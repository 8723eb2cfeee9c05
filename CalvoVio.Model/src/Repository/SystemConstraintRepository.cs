/*
 * Reads system constraint rows through the inherited dataContext and returns them to callers in
 * two shapes. GetAllSystemConstraint copies every column of each row into a SystemConstraintModel
 * and sorts the list by name. GetSystrmConstraintByEmailTypeID finds the template ID for an email
 * template type, then checks whether a constraint's KeyValue holds that ID as text. Both methods
 * log any exception through ErrorLogHandling and then rethrow it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using System.Data.SqlClient;
using CalvoVio.ErrorHanddling;
using System.Data.Entity.Validation;
using System.Data;
using CalvoVio.Helper;

namespace CalvoVio.Model.Repository
{
    public partial class SystemConstraintRepository : BaseRepository<SystemConstraint, CalvoVioDBContext>, ISystemConstraintRepository
    {
        /// <summary>
        /// function to get all system constraint.
        /// </summary>
        public IList<SystemConstraintModel> GetAllSystemConstraint()
        {
            List<SystemConstraintModel> SystemConstraintList = new List<SystemConstraintModel>();
            try
            {
                // The projection and OrderBy run as one database query. ToList runs it inside the
                // try, so connection or mapping failures reach the catch below rather than
                // surfacing later when the list is enumerated.
                SystemConstraintList = (from systemConstraint in this.dataContext.SystemConstraints
                                        select new SystemConstraintModel
                                        {
                                            SystemConstraintID = systemConstraint.SystemConstraintID,
                                            SystemConstraintName = systemConstraint.SystemConstraintName,
                                            SystemConstraintType = systemConstraint.SystemConstraintType,
                                            KeyField = systemConstraint.KeyField,
                                            KeyValue = systemConstraint.KeyValue,
                                            IsActive = systemConstraint.IsActive,
                                            CreatedAt = systemConstraint.CreatedAt,
                                            CreatedUser = systemConstraint.CreatedUser,
                                            UpdatedAt = systemConstraint.UpdatedAt,
                                            UpdatedUser = systemConstraint.UpdatedUser,
                                            Description = systemConstraint.Description,
                                            ReportViewerID = systemConstraint.ReportViewerID,
                                            EnableExportButton = systemConstraint.EnableExportButton,
                                            EnablePrintButton = systemConstraint.EnablePrintButton,
                                            EnableSearchField = systemConstraint.EnableSearchField,
                                            EnablePaging = systemConstraint.EnablePaging,
                                            EnableRefreshButton = systemConstraint.EnableRefreshButton,
                                            EnableToolbar = systemConstraint.EnableToolbar,
                                            EnableCollapseToolbar = systemConstraint.EnableCollapseToolbar,
                                            ViewReportButtonAlignment = systemConstraint.ViewReportButtonAlignment,
                                            IsBackButton = systemConstraint.IsBackButton,
                                            IsChangeModule = systemConstraint.IsChangeModule,
                                            LeftMenuItem = systemConstraint.LeftMenuItem,
                                            IsCloseTabBrowser = systemConstraint.IsCloseTabBrowser,
                                            SecurityKeyID = systemConstraint.SecurityKeyID,
                                            IsPageReload = systemConstraint.IsPageReload,
                                            DocumentTypeID = systemConstraint.DocumentTypeID,
                                            MaximumEmailSize = systemConstraint.MaximumEmailSize,
                                            MaximumFileSize = systemConstraint.MaximumFileSize,
                                            TimeZoneID = systemConstraint.TimeZoneID,
                                            EndpointURL = systemConstraint.EndpointURL,
                                            UserName = systemConstraint.UserName,
                                            Password = systemConstraint.Password,
                                            Domain = systemConstraint.Domain,
                                            DomainGUID = systemConstraint.DomainGUID,
                                            ExternalProgramID = systemConstraint.ExternalProgramID
                                        }).OrderBy(s => s.SystemConstraintName).ToList<SystemConstraintModel>();
            }
            catch (Exception ex)
            {
                ErrorLogHandling _objExp = new ErrorLogHandling();
                // Saves the location, stack trace and message before rethrowing, so the failure is
                // recorded and the caller still receives the exception.
                _objExp.SaveError("", "System", "SystemConstraintRepository/GetAllSystemConstraint", ex.StackTrace.ToString(),
                    ex.Message.ToString(), "Error generating at Get All System Constraint.");
                throw ex;
            }
            // Reached only when the query succeeded, so the list returned is always the query
            // result, empty if the table has no rows.
            return SystemConstraintList;
        }

        /// <summary>
        /// Returns the email template ID for the given template type when a system constraint's
        /// KeyValue stores that ID, and 0 otherwise.
        /// </summary>
        public int GetSystrmConstraintByEmailTypeID(int emailTemplateTypeID)
        {
            string ID = "";
            int outputVal = 0;
            string val = "";

            try
            {
                // Takes the first template of that type. If none matches, FirstOrDefault returns
                // the column type's default, and that default is what gets converted and searched
                // for next.
                var emailID = dataContext.EmailTemplates.Where(c => c.EmailTemplateTypeID == emailTemplateTypeID).Select(c => c.EmailTemplateID).FirstOrDefault();
                ID = Convert.ToString(emailID);
                // KeyValue is compared as text, so the ID is turned into a string first. The value
                // selected is KeyValue itself, so a match can only ever equal ID. For example,
                // template ID 14 gives "14", and a constraint with KeyValue "14" yields "14".
                val = dataContext.SystemConstraints.Where(c => c.KeyValue == ID).Select(c => c.KeyValue).FirstOrDefault();

                // No matching constraint gives null here, so outputVal stays 0. A caller cannot
                // tell this case apart from a match whose value is 0.
                if (!String.IsNullOrEmpty(val))
                {
                    // Parses the matched text back into a number. In the example above, "14"
                    // becomes 14, which the method returns.
                    outputVal = Convert.ToInt32(val);
                }
                int result = Convert.ToInt32(outputVal);
                return result;
            }
            catch (Exception ex)
            {
                // Logs with the same location and description strings as GetAllSystemConstraint,
                // then rethrows to the caller.
                ErrorLogHandling _objExp = new ErrorLogHandling();
                _objExp.SaveError("", "System", "SystemConstraintRepository/GetAllSystemConstraint", ex.StackTrace.ToString(),
                    ex.Message.ToString(), "Error generating at Get All System Constraint.");
                throw ex;
            }
        }
    }
}
