/*
 * Bundles the inputs for a price calculation: the quote version and policy version models, with
 * equipment, category and price scale type IDs.
 */
namespace CalvoVio.Model.DTO
{
    public class PriceCalculationModel
    {
        public QuoteVersionModel quoteversionModel { get; set; }
        public int EquipmentId { get; set; }
        public int CategoryId { get; set; }
        public int PriceScaleTypeId { get; set; }
        public PolicyVersionModel policyversionModel { get; set; }
    }
}
