/*
 * Link row placing a tab in a policy configuration, with an optional display order and an optional
 * tab ID.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class PolicyConfigurationTab
    {
        [Key]
        public int PolicyConfigurationTabID { get; set; }
        public int PolicyConfigurationID { get; set; }
        public int? DisplayOrder { get; set; }
        public int? TabID { get; set; }
    }
}
