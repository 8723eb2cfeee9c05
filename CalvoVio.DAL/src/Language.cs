/*
 * Holds one language with a name, description, code and active flag; Lead rows refer to it through
 * LanguageID.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

public class Language : BaseModel<Nullable<int>>
    {
        [Key]
        public int LanguageID { get; set; }
        public string LanguageName { get; set; }
        public string LanguageDescription { get; set; }
        public string LanguageCode { get; set; }
        public bool IsActive { get; set; }
    }
}
