/*
 * Entity for a titled dashboard with required active and deleted flags and header, header text and
 * legend colour strings.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class DashboardConfiguration : BaseModel<int?>
    {
        [Key]
        public int DashboardConfigurationID { get; set; }

        public string Title { get; set; }

        public bool IsActive { get; set; }

        public bool IsDeleted { get; set; }
        public string HeaderBackGroundColor { get; set; }
        public string HeaderTextColor { get; set; }
        public string LegendTextColor { get; set; }
    }
}
