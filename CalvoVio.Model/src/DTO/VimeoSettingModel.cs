/*
 * Holds one Vimeo setting record: an on/off flag, client ID, client secret and client token
 * strings, and nullable creator, updater and timestamp fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
 public   class VimeoSettingModel
 {
     public int VimeoSettingID { get; set; }
     public bool IsVimeo { get; set; }
     public string ClientID { get; set; }
     public string ClientSecret { get; set; }
     public string ClientToken { get; set; }
     public DateTime? CreatedAt { get; set; }
     public DateTime? UpdatedAt { get; set; }
     public int? UpdatedUser { get; set; }
     public int? CreatedUser { get; set; }
 }
}
