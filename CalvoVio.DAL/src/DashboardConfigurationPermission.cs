/*
 * Read shape holding every DashboardConfiguration property plus a nullable
 * DashboardChartPermissionId, keyed by DashboardConfigurationID.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class DashboardConfigurationPermission : BaseModel<int?>
    {
        [Key]
        public int DashboardConfigurationID { get; set; }

        public string Title { get; set; }

        public bool IsActive { get; set; }

        public bool IsDeleted { get; set; }

        /// <summary>
        /// Null when the row carries no permission id.
        /// </summary>
        public int? DashboardChartPermissionId { get; set; }
        public string HeaderBackGroundColor { get; set; }
        public string HeaderTextColor { get; set; }
        public string LegendTextColor { get; set; }
    }
}
