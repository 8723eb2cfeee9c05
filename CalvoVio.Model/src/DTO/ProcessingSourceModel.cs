/*
 * Id and name of one processing source, nested in ProcessingItemModel.
 */
namespace CalvoVio.Model.DTO
{
    public class ProcessingSourceModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
