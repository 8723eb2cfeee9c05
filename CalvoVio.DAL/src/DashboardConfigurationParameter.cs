/*
 * Assigns a default value to a parameter for one dashboard configuration; IsUseSQLSyntax is
 * nullable, so null is distinct from false.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class DashboardConfigurationParameter
    {
        [Key]
        public int DashboardConfigurationParameterID { get; set; }

        public int ParameterID { get; set; }

        public string DefaultValue { get; set; }

        public int DashboardConfigurationID { get; set; }

        public bool? IsUseSQLSyntax { get; set; }
    }
}
