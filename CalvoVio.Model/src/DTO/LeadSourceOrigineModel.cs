/*
 * A lookup row for a lead source origin, holding id, description, an IsActive flag, a nullable
 * IsDeleted flag and audit fields. LeadModel.LeadSourceOriginID refers to it by id.
 */
namespace CalvoVio.Model.DTO
{
    using System;

    public class LeadSourceOrigineModel
    {
        public int LeadSourceOriginID { get; set; }

        public string OriginDescription { get; set; }

        public bool IsActive { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public int? UpdatedUser { get; set; }

        public int? CreatedUser { get; set; }

        public bool? IsDeleted { get; set; }
    }
}
