/*
 * Holds mail-service settings: an on/off flag, account and client credentials, an event request
 * interval, an item limit and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class FlowmailerSettingModel
    {
        public int FlowmailerSettingID { get; set; }
        public bool IsFlowmailer { get; set; }
        public string AccountID { get; set; }
        public string ClientID { get; set; }
        public string ClientSecret { get; set; }
        /// <summary>
        /// Both settings are stored as strings, so this class checks neither their format nor their
        /// range.
        /// </summary>
        public string EventRequestInterval { get; set; }
        public string MaximumAmountItems { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
    }
}
