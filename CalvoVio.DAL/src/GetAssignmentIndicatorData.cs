/*
 * Links an indicator to an assignment, keyed by AssignmentIndicatorID, with a DisplayOrder and the
 * indicator and category names.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetAssignmentIndicatorData
    {
        [Key]
        public int AssignmentIndicatorID { get; set; }
         public int AssignmentID { get; set; }
         public int IndicatorID { get; set; }
         /// <summary>
         /// DisplayOrder is a required int, so it is 0 when unset.
         /// </summary>
         public int DisplayOrder { get; set; }
         public int IndicatorCategoryID { get; set; }
         public string IndicatorName { get; set; }
         public string CategoryName { get; set; }
    }
}
