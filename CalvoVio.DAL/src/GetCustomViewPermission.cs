/*
 * Custom view with its permission id and security key, keyed by CustomViewID. IsDefaultView and
 * IsRememberMultiSelect are nullable flags.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetCustomViewPermission
    {
        [Key]
        public int CustomViewID { get; set; }

        public string CustomViewName { get; set; }

        public int SecurityKeyID { get; set; }

        public bool? IsDefaultView { get; set; }

        public int CustomViewPermissionId { get; set; }

        public bool? IsRememberMultiSelect { get; set; }
    }
}
