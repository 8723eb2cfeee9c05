/*
 * Named setting whose RegEx holds a pattern as plain text.
 */
namespace CalvoVio.Model.DTO
{
    public class ProcessingItemsSettingModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string RegEx { get; set; }

    }
}
