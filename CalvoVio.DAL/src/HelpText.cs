/*
 * Holds one help text tied to a security key by SecurityKeyID, with Default and Override values
 * for both the En and Nl columns, a lookup key, and system and active flags.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class HelpText : BaseModel<Nullable<int>>
    {
        [Key]
        public int HelpTextID { get; set; }
        public int SecurityKeyID { get; set; }
        public string DefaultEnValue { get; set; }
        public string DefaultNlValue { get; set; }
        public string OverrideEnValue { get; set; }
        public string OverrideNlValue { get; set; }
        public bool IsSystem { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public string HelpTextKey { get; set; }
    }
}
