/*
 * Id and name of one processing item type, nested in ProcessingItemModel.
 */
namespace CalvoVio.Model.DTO
{
    public class ProcessingItemTypeModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
