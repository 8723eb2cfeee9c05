/*
 * Places a tab in a quote category at a DisplayOrder; every field is a plain int, so any unset one
 * reads 0.
 */
namespace CalvoVio.DAL.Entity
{
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
    using System.ComponentModel.DataAnnotations;

    public class QuoteVersionTab
    {
        [Key]
        public int QuoteVersionTabID { get; set; }
        public int QuoteCategoryID { get; set; }
        public int DisplayOrder { get; set; }
        public int TabID { get; set; }
    }
}
