using System;
using System.ComponentModel.DataAnnotations;

using System.Xml.Serialization;


namespace CalvoVio.DAL.Entity
{
    ///<summary>
    ///SourceRecordMappingData
    ///</summary>	
    public class SourceRecordMappingData
    {
        /// <summary>
        /// SourceRecordBindingID
        /// </summary>
        [Key]
        public int SourceRecordBindingID { get; set; }

        /// <summary>
        /// KeyField
        /// </summary>
        public int KeyField { get; set; }

        /// <summary>
        /// SecurityKeyID
        /// </summary>
        public int SecurityKeyID { get; set; }



        /// <summary>
        /// SourceRecordID 
        /// </summary>
        public int SourceRecordID { get; set; }

        /// <summary>
        /// ResponseCode
        /// </summary>
        public string ResponseCode { get; set; }

        /// <summary>
        /// WebFormID
        /// </summary>
        public int WebFormID { get; set; }

        /// <summary>
        /// Title 
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Status 
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Name 
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// CreatedAt 
        /// </summary>
        public DateTime? CreatedAt { get; set; }

        /// <summary>
        /// UpdatedAt
        /// </summary>
        public DateTime? UpdatedAt { get; set; }

    }
}
