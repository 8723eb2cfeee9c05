/*
 * Records one cancellation reason on a policy, with a comment and a required integer quality
 * value.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class PolicyCancellationReason : BaseModel<int?>
    {
        [Key]
        public int PolicyCancellationReasonID { get; set; }
        public string CancellationComment { get; set; }
        public int PolicyID { get; set; }
        public int QualityPolicy { get; set; }
        public int CancellationReasonID { get; set; }
    }
}
