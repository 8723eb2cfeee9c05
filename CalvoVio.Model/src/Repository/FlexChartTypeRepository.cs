/*
 * Lists every flex chart type from the shared dataContext as ID and name pairs sorted by name,
 * logging any failure through ErrorLogHandling and rethrowing it.
 */
#region using

using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

#endregion using

namespace CalvoVio.Model.Repository
{
    public class FlexChartTypeRepository : BaseRepository<CalvoVio.DAL.Entity.FlexChartType, CalvoVioDBContext>, CalvoVio.Model.Repository.Interface.IFlexChartTypeRepository
    {
        public IList<FlexChartTypeModel> GetAllFlexChartType()
        {
            try
            {
                // Unlike the stored-procedure reads elsewhere, this query is composed directly on
                // the DbSet. Its projection and ordering are therefore translated into SQL and run
                // in the database. An empty table gives an empty list.
                var flexchart = dataContext.FlexChartTypes.Select(flexcharttype => new FlexChartTypeModel
                                        {
                                            FlexChartTypeID = flexcharttype.FlexChartTypeID,
                                            FlexChartTypeName = flexcharttype.FlexChartTypeName
                                        }).OrderBy(fct => fct.FlexChartTypeName).ToList();
                return flexchart;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // The caller still receives the exception after it is logged.
                objErrorLogHandling.SaveError("", "System", "FlexChartTypeRepository/GetAllFlexChartType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Flex Chart Type");
                throw ex;
            }
        }
    }
}
