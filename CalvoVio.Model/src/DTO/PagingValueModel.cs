/*
 * Carries a single page number, which reads 0 when unset.
 */
namespace CalvoVio.Model.DTO
{
    public class PagingValueModel
    {
        public int PageNumber { get; set; }
    }
}
