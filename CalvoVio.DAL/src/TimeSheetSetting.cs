/*
 * Holds per-user time sheet options: a nullable required flag and activity IDs kept together in
 * one string, not a collection.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class TimeSheetSetting : BaseModel<int?>
    {
        [Key]
        public int TimeSheetSettingID { get; set; }
        public int UserID { get; set; }
        public Nullable<bool> IsRequired { get; set; }
        public string TimeRecordActivityIDs { get; set; }
    }
}
