using System;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This details Provice the Quote Version Fields
    /// </summary>
    public class QuoteVersionModel
    {
        /// <summary>
        /// Gets and Sets QuoteVersionID
        /// </summary>
        public int QuoteVersionID { get; set; }
        /// <summary>
        /// Gets and Sets QuoteID
        /// </summary>
        public int QuoteID { get; set; }
        /// <summary>
        /// Gets and Sets QuoteVersionDate
        /// </summary>
        public DateTime? QuoteVersionDate { get; set; }
        /// <summary>
        /// Gets and Sets ExternalReferenceVersion
        /// </summary>
        public string ExternalReferenceVersion { get; set; }
        /// <summary>
        /// Gets and Sets PublicComments
        /// </summary>
        public string PublicComments { get; set; }
        /// <summary>
        /// Gets and Sets ItemsComments
        /// </summary>
        public string ItemsComments { get; set; }
        /// <summary>
        /// Gets and Sets QuoteKindID
        /// </summary>
        public int? QuoteKindID { get; set; }
        /// <summary>
        /// Gets and Sets NewPrimaryEquipmentID
        /// </summary>
        public int? NewPrimaryEquipmentID { get; set; }
        /// <summary>
        /// Gets and Sets NewPrimaryEquipmentSituationID
        /// </summary>
        public int? NewPrimaryEquipmentSituationID { get; set; }
        /// <summary>
        /// Gets and Sets PriceScaleTypeID
        /// </summary>
        public int? PriceScaleTypeID { get; set; }
        /// <summary>
        /// Gets and Sets Priority
        /// </summary>
        public bool Priority { get; set; }
        /// <summary>
        /// Gets and Sets ManualDiscount
        /// </summary>
        public decimal? ManualDiscount { get; set; }
        /// <summary>
        /// Gets and Sets SumItems
        /// </summary>
        public decimal? SumItems { get; set; }
        /// <summary>
        /// Gets and Sets SumPlans
        /// </summary>
        public decimal? SumPlans { get; set; }
        /// <summary>
        /// Gets and Sets SumPackage
        /// </summary>
        public decimal? SumPackage { get; set; }
        /// <summary>
        /// Gets and Sets SumPrice
        /// </summary>
        public decimal? SumPrice { get; set; }
        /// <summary>
        /// Gets and Sets UpdatedUser
        /// </summary>
        public int? UpdatedUser { get; set; }
        /// <summary>
        /// Gets and Sets CreatedUser
        /// </summary>
        public int? CreatedUser { get; set; }
        /// <summary>
        /// Gets and Sets CreatedAt
        /// </summary>
        public DateTime? CreatedAt { get; set; }
        /// <summary>
        /// Gets and Sets UpdatedAt
        /// </summary>
        public DateTime? UpdatedAt { get; set; }
        /// <summary>
        /// Gets and Sets QuoteVersionName
        /// </summary>
        public string QuoteVersionName { get; set; }
        /// <summary>
        /// Gets and Sets QuoteKindName
        /// </summary>
        public string QuoteKindName { get; set; }
        /// <summary>
        /// Gets and Sets CashPayOff
        /// </summary>
        public decimal? CashPayOff { get; set; }
        /// <summary>
        /// Gets and Sets SumItemsAdditions
        /// </summary>
        public decimal? SumItemsAdditions { get; set; }
        /// <summary>
        /// Gets and Sets SumItemsDeductions
        /// </summary>
        public decimal? SumItemsDeductions { get; set; }
        /// <summary>
        /// Gets and Sets EquipmentPrice
        /// </summary>
        public decimal? EquipmentPrice { get; set; }
        /// <summary>
        /// Gets and Sets NewPrimaryEquipmentPrice
        /// </summary>
        public decimal? NewPrimaryEquipmentPrice { get; set; }
        /// <summary>
        /// Gets and Sets IsApproved
        /// </summary>
        public bool? IsApproved { get; set; }
        /// <summary>
        /// Gets and Sets IsSigned
        /// </summary>
        public bool? IsSigned { get; set; }
        /// <summary>
        /// Gets and Sets SignaturePath
        /// </summary>
        public string SignaturePath { get; set; }
        /// <summary>
        /// Gets and Sets EquipmentDescription
        /// </summary>
        public string EquipmentDescription { get; set; }
        /// <summary>
        /// Gets and Sets AssignedToPolicy
        /// </summary>
        public bool? AssignedToPolicy { get; set; }
        /// <summary>
        /// Gets and Sets ExternalReference
        /// </summary>
        public string ExternalReference { get; set; }
        /// <summary>
        /// Get and Set the QuoteType
        /// </summary>
        public int? QuoteType { get; set; }
        /// <summary>
        /// Get and Set the QuoteCategoryID
        /// </summary>
        public int? QuoteCategoryID { get; set; }
        /// <summary>
        /// Get and Set the QuoteTypeName
        /// </summary>
        public string QuoteTypeName { get; set; }
        /// <summary>
        /// Get and Set the CategoryName
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// Get and Set the Equipment Investment Price
        /// </summary>
        public decimal? EquipmentInvestmentPrice { get; set; }
        /// <summary>
        /// Get and Set the New Primary Equipment Investment Price
        /// </summary>
        public decimal? NewPrimaryEquipmentInvestmentPrice { get; set; }
        /// <summary>
        /// Get and Set the Sum of Items which is Recurring and based on Recurrent checkbox checked
        /// </summary>
        public decimal? SumItemsAdditionsRecurring { get; set; }
        /// <summary>
        /// Get and Set the Sum of Items which is Non-Recurring and based on Recurrent checkbox checked
        /// </summary>
        public decimal? SumItemsAdditionsNotRecurring { get; set; }

    }
}
