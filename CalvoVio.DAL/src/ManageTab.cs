/*
 * Maps a named tab to a required security key ID; if that ID is unset it reads 0.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class ManageTab
    {
        [Key]
        public int TabID { get; set; }
        public string TabName { get; set; }
        public int SecurityKeyID { get; set; }
    }
}
