/*
 * Entity holding an optional FromDate and ToDate span and a description, plus BaseModel audit
 * fields whose user ids are int?.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class Absence: BaseModel<int?>
    {

        [Key]
        public int AbsenceID { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public string Description { get; set; }
    }
}
