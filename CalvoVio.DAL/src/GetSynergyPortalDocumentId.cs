/*
 * Holds one SynergyPortalDocumentID, which is also its [Key].
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class GetSynergyPortalDocumentId
    {
        [Key]
        public int SynergyPortalDocumentID { get; set; }
    }
}
