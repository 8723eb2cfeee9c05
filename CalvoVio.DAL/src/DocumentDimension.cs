/*
 * Links a document to a dimension value under a security setting; every link is a required int.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
   public class DocumentDimension:BaseModel<int?>
    {
       [Key]
       public int DocumentDimensionID { get; set; }
       public int SynergyPortalDocumentID { get; set; }
       public int SecuritySettingID { get; set; }
       public int DimensionValueID { get; set; }
    }
}
