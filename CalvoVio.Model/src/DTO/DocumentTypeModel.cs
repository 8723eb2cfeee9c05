/*
 * A document type with its name, audit fields and a nullable active flag, which can be null as
 * well as false.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class DocumentTypeModel
    {
        public int DocumentTypeID { get; set; }
        public string DocumentTypeName { get; set; }
        public bool? IsActive { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
