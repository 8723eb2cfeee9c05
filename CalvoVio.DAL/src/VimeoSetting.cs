/*
 * Holds an IsVimeo switch and the client ID, secret and token strings for Vimeo access.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class VimeoSetting : BaseModel<int?>
    {
        [Key]
        public int VimeoSettingID { get; set; }
        public bool IsVimeo { get; set; }
        public string ClientID { get; set; }
        public string ClientSecret { get; set; }
        public string ClientToken { get; set; }
    }
}
