using System.ComponentModel.DataAnnotations;

using System.Xml.Serialization;


namespace CalvoVio.DAL.Entity
{
    ///<summary>
    ///SourceRecordMapping
    ///</summary>	
    public class SourceRecordMapping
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
      
    }
}
