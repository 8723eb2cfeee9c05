/*
 * A period lookup row with description, name, nullable IsActive and IsDeleted flags, and audit
 * fields.
 */
namespace CalvoVio.Model.DTO
{
    using System;

    public class PeriodModel
    {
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
