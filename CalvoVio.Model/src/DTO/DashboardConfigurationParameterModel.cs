/*
 * One input parameter of a dashboard configuration, with its name, label, default value, type and
 * multi-select flag.
 */
namespace CalvoVio.Model.DTO
{
    public class DashboardConfigurationParameterModel
    {
        public int ParameterID { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public int DashboardConfigurationID { get; set; }
        public string DefaultValue { get; set; }
        public int? Type { get; set; }
        public bool? IsMultiSelect { get; set; }
        /// <summary>
        /// This is a second int key beside ParameterID, and the two are kept as separate values.
        /// </summary>
        public int DashboardConfigurationParameterID { get; set; }
        public string ParameterData { get; set; }
    }
}
