/*
 * Carries one absence record as plain settable properties. Its date range is held twice, as
 * nullable DateTime values and as separate strings, beside the usual creation and update audit
 * fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class AbsenceModel
    {
        public int AbsenceID { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        /// <summary>
        /// The string dates are not derived from FromDate or ToDate, so whoever fills the object
        /// must set each form itself.
        /// </summary>
        public string stringFromDate { get; set; }
        public string stringToDate { get; set; }
        public string Description { get; set; }
        public string DisplayName { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
    }
}
