/*
 * Names one activity that TimeRecord rows can point at through their nullable
 * TimeRecordActivityID.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class TimeRecordActivity : BaseModel<int?>
    {
        [Key]
        public int TimeRecordActivityID { get; set; }
        public string ActivityName { get; set; }
        public string ExternalReference { get; set; }
    }
}
