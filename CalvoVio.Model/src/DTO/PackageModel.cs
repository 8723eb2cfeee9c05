/*
 * A package with a code, a description and two decimal prices, PackagePrice and
 * PackagePriceExternal, which are set independently. It carries a VAT rate as id plus name.
 * IsActive is a plain bool while IsDeleted is nullable, so a package can be inactive without being
 * marked deleted.
 */
namespace CalvoVio.Model.DTO
{
    using System;

    public class PackageModel
    {
        public int PackageID { get; set; }

        public string PackageName { get; set; }

        public string PackageDescription { get; set; }

        public decimal PackagePrice { get; set; }

        public int VATRateID { get; set; }

        public string VATRateName { get; set; }

        public decimal PackagePriceExternal { get; set; }

        public string PackageCode { get; set; }

        public bool IsActive { get; set; }

        public int? CreatedUser { get; set; }

        public int? UpdatedUser { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public string Comments { get; set; }

        public bool? IsDeleted { get; set; }
    }
}
