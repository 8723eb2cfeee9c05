/*
 * Settings entity derived from BaseModel<Int32?>. IsFlowmailer is a bool flag.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class FlowmailerSetting : BaseModel<Int32?>
    {
        [Key]
        public int FlowmailerSettingID { get; set; }
        public bool IsFlowmailer { get; set; }
        public string AccountID { get; set; }
        /// <summary>
        /// The interval, item limit and client credentials are all strings, so callers must parse
        /// any numbers.
        /// </summary>
        public string EventRequestInterval { get; set; }
        public string MaximumAmountItems { get; set; }
        public string ClientID { get; set; }
        public string ClientSecret { get; set; }
    }
}
