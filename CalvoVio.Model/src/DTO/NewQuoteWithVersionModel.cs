/*
 * Wraps one QuoteTabDataModel in its QuoteTabValues property.
 */
namespace CalvoVio.Model.DTO
{

    public class NewQuoteWithVersionModel
    {
        public QuoteTabDataModel QuoteTabValues { get; set; }
    }
}
