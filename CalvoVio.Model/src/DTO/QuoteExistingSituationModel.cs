namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This details Provide the Quote Existing Situation fields
    /// </summary>
    public class QuoteExistingSituationModel
    {
        /// <summary>
        /// Get and Set the QuoteExistingSituationID
        /// </summary>
        public int QuoteExistingSituationID { get; set; }
        /// <summary>
        /// Get and Set the QuoteID
        /// </summary>
        public int QuoteID { get; set; }
        /// <summary>
        /// Get and Set the EquipmentBrandID
        /// </summary>
        public int EquipmentBrandID { get; set; }
        /// <summary>
        /// Get and Set the BrandName
        /// </summary>
        public string BrandName { get; set; }
        /// <summary>
        /// Get and Set the EquipmentModel
        /// </summary>
        public string EquipmentModel { get; set; }
        /// <summary>
        /// Get and Set the EquipmentSituationID
        /// </summary>
        public int EquipmentSituationID { get; set; }
        /// <summary>
        /// Get and Set the SituationName
        /// </summary>
        public string SituationName { get; set; }
        /// <summary>
        /// Get and Set the EquipmentReplace
        /// </summary>
        public bool EquipmentReplace { get; set; }
        /// <summary>
        /// Get and Set the EquipmentRented
        /// </summary>
        public bool EquipmentRented { get; set; }
        /// <summary>
        /// Get and Set the DisplayOrder
        /// </summary>
        public int DisplayOrder { get; set; }


    }
}
