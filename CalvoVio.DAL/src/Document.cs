/*
 * Entity for a stored document: name, path, file name, active flag, and links to a document group,
 * document type and security key.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
   public class Document:BaseModel<int?>
   {
       [Key]
       public int DocumentID { get; set; }
       public string DocumentName { get; set; }
       public bool IsActive { get; set; }
       public int DocumentGroupID { get; set; }
       public string DocumentPath { get; set; }
       //Property to assign Security
       public int SecurityKeyID { get; set; }
       public string FileName { get; set; }
       public int DocumentTypeID { get; set; }

   }
}
