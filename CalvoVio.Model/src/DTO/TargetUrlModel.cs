/*
 * Pairs a target URL ID with its display name.
 */
namespace CalvoVio.Model.DTO
{
    public class TargetUrlModel
    {
        public int TargetUrlID { get; set; }
        public string TargetUrlName { get; set; }
    }
}
