using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// SecurityToken
    /// </summary>
    public class SecurityToken : BaseModel<int?>
    {
        /// <summary>
        /// UniqueID
        /// </summary>
        [Key]
        public int UniqueID { get; set; }

        /// <summary>
        /// Token
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// KeyField
        /// </summary>
        public string KeyField { get; set; }

        /// <summary>
        /// KeyValue
        /// </summary>
        public string KeyValue { get; set; }

        /// <summary>
        /// Type
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Id
        /// </summary>
        public int? Id { get; set; }

        /// <summary>
        /// DateValid
        /// </summary>
        public DateTime? DateValid { get; set; }

        /// <summary>
        /// BaseURL
        /// </summary>
        public string BaseURL { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// IsActive
        /// </summary>
        public bool? IsActive { get; set; }

        /// <summary>
        /// TemplateID on which we will apply against this token
        /// </summary>
        public int? TemplateID { get; set; }

        /// <summary>
        /// Extended Properties for JSON usage
        /// </summary>
        public string ExtendedProperties { get; set; }

        /// <summary>
        /// Number of times it was used
        /// </summary>
        public long RequestCount { get; set; }
    }
}
