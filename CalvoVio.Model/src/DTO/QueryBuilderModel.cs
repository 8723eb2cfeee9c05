/*
 * Carries a query string and a parameter string together.
 */
namespace CalvoVio.Model.DTO
{
    public class QueryBuilderModel
    {
        public string Query { get; set; }
        public string Parameter { get; set; }
    }
}
