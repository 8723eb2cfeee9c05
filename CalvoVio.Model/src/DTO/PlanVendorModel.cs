/*
 * Links one plan to one vendor with a vendor reference and an IsActive flag; it has the same shape
 * as PackageVendorModel, with PlanID in place of PackageID.
 */
namespace CalvoVio.Model.DTO
{
    using System;

    public class PlanVendorModel
    {
        public int PlanVendorID { get; set; }

        public int VendorID { get; set; }

        public string RelationName { get; set; }

        public int PlanID { get; set; }

        public string PlanVendorReference { get; set; }

        public bool IsActive { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public int? UpdatedUser { get; set; }

        public int? CreatedUser { get; set; }
    }
}
