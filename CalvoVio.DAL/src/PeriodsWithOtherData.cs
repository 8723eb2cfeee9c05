/*
 * Carries Period's fields plus nullable creator and updater user IDs and creation and update
 * times; unlike Period, it does not derive from BaseModel.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class PeriodsWithOtherData
    {
        [Key]
        public int PeriodID { get; set; }
        public string PeriodDescription { get; set; }
        public string PeriodName { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public bool? IsActive { get; set; }
        public bool? IsDeleted { get; set; }
    }
}
