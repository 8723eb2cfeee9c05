/*
 * Carries every property of Document plus two strings, SecurityKeyName and DocumentTypeName, so
 * one object holds both the SecurityKeyID and DocumentTypeID values and these names.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
  public  class DocumentWithOtherData:BaseModel<int?>
    {
      [Key]
      public int DocumentID { get; set; }
      public string DocumentName { get; set; }
      public bool IsActive { get; set; }
      public int DocumentGroupID { get; set; }
      public string DocumentPath { get; set; }
      public int SecurityKeyID { get; set; }
      public string SecurityKeyName { get; set; }
      public string FileName { get; set; }
      public int DocumentTypeID { get; set; }
      public string DocumentTypeName { get; set; }
    }
}
