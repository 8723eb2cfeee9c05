/*
 * Links one package to one vendor, identified by VendorID and shown through RelationName, with a
 * vendor reference string and an IsActive flag. Audit fields come with it.
 */
namespace CalvoVio.Model.DTO
{
    using System;

    public class PackageVendorModel
    {
        public int PackageVendorID { get; set; }

        public int VendorID { get; set; }

        public string RelationName { get; set; }

        public int PackageID { get; set; }

        public string PackageVendorReference { get; set; }

        public bool IsActive { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public int? UpdatedUser { get; set; }

        public int? CreatedUser { get; set; }
    }
}
