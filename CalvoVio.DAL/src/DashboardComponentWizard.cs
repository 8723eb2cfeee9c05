/*
 * Entity for one component of a dashboard configuration: type ids, title, query text, size and
 * offset strings, colour scheme, flags and an optional custom page id.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class DashboardComponentWizard : BaseModel<int?>
    {
        /// <summary>
        /// No [Key] attribute marks this property, so key choice rests on the mapper's naming
        /// conventions.
        /// </summary>
        public int DashboardComponentWizardID { get; set; }

        public int DashboardConfigurationID { get; set; }

        public int? WizardTypeID { get; set; }
        
        public string WizardTitle { get; set; }
        
        public string WizardQuery { get; set; }
        
        public string WizardSize { get; set; }
        
        public int? ColorScheme { get; set; }
      
        public bool IsActive { get; set; }
    
        public bool IsDeleted { get; set; }

        public int? CustomPageID { get; set; }

        public int? DashBoardComponentTypeID { get; set; }
        public string WizardOffset { get; set; }
    }
}
