/*
 * Pairs a group column ID with its name.
 */
namespace CalvoVio.Model.DTO
{
    public class GroupColumnModel
    {
        public int GroupColumnID { get; set; }
        public string GroupColumnName { get; set; }
    }
}
