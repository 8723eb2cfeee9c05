/*
 * Links a tag to a document by two ints; this class does not derive from BaseModel.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class DocumentTag
    {
      [Key]
      public int DocumentTagID { get; set; }
      public int TagID { get; set; }
      public int SynergyPortalDocumentID { get; set; }
     
    }
}
