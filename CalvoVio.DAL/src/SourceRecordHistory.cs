using System;
using System.ComponentModel.DataAnnotations;

using System.Xml.Serialization;


namespace CalvoVio.DAL.Entity
{
    ///<summary>
    ///SourceRecordHistory
    ///</summary>	
    public class SourceRecordHistory
    {
        /// <summary>
        /// SourceRecordHistoryID
        /// </summary>
        [Key]
        public int SourceRecordHistoryID { get; set; }

        /// <summary>
        /// ResponseCode
        /// </summary>
        public string ResponseCode { get; set; }

        /// <summary>
        /// IPAddress
        /// </summary>
        public string IPAddress { get; set; }

        /// <summary>
        /// HistoryDateTime
        /// </summary>
        public DateTime HistoryDateTime { get; set; }      

    }
}
