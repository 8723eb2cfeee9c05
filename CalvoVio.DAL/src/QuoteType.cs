/*
 * Lookup entity for quote types with a name and a description; IsActive is a plain bool that
 * defaults to false, while IsDeleted is nullable and may be neither true nor false.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
    using System.ComponentModel.DataAnnotations;

    public class QuoteType : BaseModel<Nullable<int>>
    {
        [Key]
        public int QuoteTypeID { get; set; }
        public string QuoteTypeName { get; set; }
        public string QuoteTypeDescription { get; set; }
        public bool IsActive { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
    }
}
