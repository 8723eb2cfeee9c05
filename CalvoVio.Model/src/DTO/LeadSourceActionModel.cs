/*
 * A lookup row for a lead source action, which LeadModel.LeadSourceActionID and
 * LeadSourceModel.LeadSourceActionID refer to by id. It pairs the id and its description with an
 * ActionActive flag, a nullable IsDeleted flag and audit fields.
 */
namespace CalvoVio.Model.DTO
{
    using System;

    public class LeadSourceActionModel
    {
        public int LeadSourceActionID { get; set; }

        public string ActionDescription { get; set; }

        public bool ActionActive { get; set; }

        public int? CreatedUser { get; set; }

        public int? UpdatedUser { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public bool? IsDeleted { get; set; }
    }
}
