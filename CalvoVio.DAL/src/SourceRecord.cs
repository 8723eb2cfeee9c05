using System;
using System.ComponentModel.DataAnnotations;

using System.Xml.Serialization;



namespace CalvoVio.DAL.Entity
{
    ///<summary>
    ///SourceRecord
    ///</summary>	
    public class SourceRecord
    {
        /// <summary>
        /// SourceRecordID
        /// </summary>
        [Key]
        public int SourceRecordID { get; set; }

        /// <summary>
        /// ResponseCode 
        /// </summary>
        public string ResponseCode { get; set; }

        /// <summary>
        /// Environment 
        /// </summary>
        public string Environment { get; set; }

        /// <summary>
        /// WebFormID
        /// </summary>
        public int WebFormID { get; set; }

        /// <summary>
        /// InputXML
        /// </summary>
        public string InputXML { get; set; }

        /// <summary>
        /// OutputXML 
        /// </summary>
        public string OutputXML { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// KeyFields 
        /// </summary>
        public string KeyFields { get; set; }

        /// <summary>
        /// KeyValues
        /// </summary>
        public string KeyValues { get; set; }

        /// <summary>
        /// InputXML2
        /// </summary>
        public string InputXML2 { get; set; }

        /// <summary>
        /// CreatedAt
        /// </summary>
        public DateTime? CreatedAt { get; set; }

        /// <summary>
        /// UpdatedAt
        /// </summary>
        public DateTime? UpdatedAt { get; set; }

        /// <summary>
        /// UpdatedUser
        /// </summary>
        public int? UpdatedUser { get; set; }

        /// <summary>
        /// CreatedUser
        /// </summary>
        public int? CreatedUser { get; set; }

        /// <summary>
        /// ChangeSource
        /// </summary>
        public string ChangeSource { get; set; }
    }
}
