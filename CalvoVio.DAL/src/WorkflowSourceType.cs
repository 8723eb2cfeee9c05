/*
 * Names a workflow source type. Unlike most entities here, no property carries [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class WorkflowSourceType:BaseModel<int?>
    {
        public int WorkflowSourceTypeID { get; set; }
        public string SourceTypeName { get; set; }
    }
}
