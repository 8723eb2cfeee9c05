/*
 * Records a module set up for a user, with IsDefault as a flag on that choice; the audit fields
 * are nullable, so they may be left unset.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class UserSettingModel
    {
        public int UserSettingID { get; set; }
        public int ModuleID { get; set; }
        public int UserID { get; set; }
        public bool IsDefault { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

    }

}
