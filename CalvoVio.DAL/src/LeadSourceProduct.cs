/*
 * Lookup row for a lead source product; unlike the action and channel rows, IsDeleted here is a
 * plain bool that defaults to false.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class LeadSourceProduct : BaseModel<int?>
    {
        [Key]
        public int LeadSourceProductID	{get; set;}
        public string ProductDescription {get; set;}
        public bool IsActive	{get; set;}	
        public bool IsDeleted {get; set;}	
        public string ExternalReference {get; set;}
    }
}
