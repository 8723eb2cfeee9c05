/*
 * Records why a lead was cancelled, with a comment, optional LeadID and CancellationReasonID, and
 * a required int QualityLead value.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

public class LeadCancellationReason : BaseModel<Nullable<int>>
    {
        [Key]
        public int LeadCancellationReasonID { get; set; }
        public string CancellationComment { get; set; }
        public Nullable<int> LeadID { get; set; }
        public int QualityLead { get; set; }
        public Nullable<int> CancellationReasonID { get; set; }
    }
}
