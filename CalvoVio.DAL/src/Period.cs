/*
 * Lookup row for a period, with a description, a name, and nullable active and deleted flags.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class Period : BaseModel<int?>
    {
        [Key]
        public int PeriodID {get; set;}	
        public string PeriodDescription {get; set;}	
        public string PeriodName {get; set;}	
        public bool? IsActive {get; set;}	
        public bool? IsDeleted {get; set;}
    }
}
