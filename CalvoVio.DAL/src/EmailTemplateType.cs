using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Entity class to handle Email Template Types
    /// </summary>
    public class EmailTemplateType
    {
        #region "Properties"

        [Key]
        public int EmailTemplateTypeID { get; set; }
        public string EmailTemplateTypeName { get; set; }
        /// <summary>
        /// Non-nullable here, whereas EmailTemplate holds its SecurityKeyID as nullable.
        /// </summary>
        public int SecurityKeyID { get; set; }
        #endregion

    }
}
