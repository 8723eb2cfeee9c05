/*
 * Carries the same columns as HelpText plus SecurityKeyName, so a single row shows a help text
 * together with the name of its security key.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class HelpTextWithSecurityName : BaseModel<Nullable<int>>
    {
        [Key]
        public int HelpTextID { get; set; }
        public int SecurityKeyID { get; set; }
        public string SecurityKeyName { get; set; }
        public string DefaultEnValue { get; set; }
        public string DefaultNlValue { get; set; }
        public string OverrideEnValue { get; set; }
        public string OverrideNlValue { get; set; }
        public bool IsSystem { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public string HelpTextKey { get; set; }
    }
}
