/*
 * Package entry for a quote version on BaseModel<Int32?>, keyed by QuoteVersionPackageID.
 * QuoteVersionID and PackagePrice are nullable.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetQuoteVersionPackageData : BaseModel<Int32?>
    {
        [Key]
        public int QuoteVersionPackageID { get; set; }

        public int? QuoteVersionID { get; set; }

        public int PackageID { get; set; }

        public decimal? PackagePrice { get; set; }

        public string PackageDescription { get; set; }
    }
}
