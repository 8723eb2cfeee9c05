/*
 * Lists every toolbar configuration row from the base repository's dataContext as
 * ToolbarConfigurationModel objects holding the ID, file name, file path and toolbar name, sorted
 * by ToolbarName. Failures are recorded through ErrorLogHandling with this repository's location
 * tag and then rethrown to the caller.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class ToolbarConfigurationRepository : BaseRepository<ToolbarConfiguration, CalvoVioDBContext>,IToolbarConfigurationRepository
    {
        /// <summary>
        /// Gets all toolbar configurations.
        /// </summary>
        /// <returns>The all toolbar configurations.</returns>
        public IList<ToolbarConfigurationModel> GetAllToolbarConfigurations()
        {
            List<ToolbarConfigurationModel> dataObject;
            IList<ToolbarConfigurationModel> dataObjectList;
            try
            {
                // The query executes at ToList. Ordering is applied to the projected ToolbarName,
                // and an empty table produces an empty list rather than null.
                dataObject = (from toolbarconfingdata in dataContext.ToolbarConfigurations
                              select new ToolbarConfigurationModel()
                              {
                                  ToolbarConfigurationID = toolbarconfingdata.ToolbarConfigurationID,
                                  FileName = toolbarconfingdata.FileName,
                                  FilePath = toolbarconfingdata.FilePath,
                                  ToolbarName = toolbarconfingdata.ToolbarName
                              }).OrderBy(f=>f.ToolbarName).ToList();
                dataObjectList = dataObject;
            }
            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                // Logs the caught exception's stack trace and message before the rethrow, so a
                // caller that swallows the exception still leaves a record.
                err.SaveError("", "System", "ToolbarConfigurationRepository/GetAllToolbarConfigurations",
                           ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Toolbar Configurations ");
                throw ex;
            }
            return dataObjectList;
        }
    }
}
