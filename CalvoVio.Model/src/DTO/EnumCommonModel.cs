/*
 * A plain pair of an integer id and a name.
 */
namespace CalvoVio.Model.DTO
{
    public class EnumCommonModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
