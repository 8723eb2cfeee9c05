/*
 * Attaches a package to a quote version with its price and a stored name and description. Unlike
 * most entities here, it does not derive from BaseModel and instead carries its own CreatedUser,
 * UpdatedUser, CreatedAt and UpdatedAt fields, all of them nullable.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
    using System.ComponentModel.DataAnnotations;

    public class QuoteVersionPackage
    {
        [Key]
        public int QuoteVersionPackageID { get; set; }
        public Nullable<int> QuoteVersionID { get; set; }
        public int PackageID { get; set; }
        public Nullable<decimal> PackagePrice { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public string PackageName { get; set; }
        public string PackageDescription { get; set; }
    }
}
