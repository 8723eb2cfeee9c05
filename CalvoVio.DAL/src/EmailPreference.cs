/*
 * Entity with no base class holding four bool mail flags for one email address, plus the update
 * date, time and source.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class EmailPreference
    {
        [Key]
        public int EmailPreferenceID { get; set; }
        public string Email { get; set; }
        public bool InfoMail{ get; set; }
        public bool ProductMail { get; set; }
        public bool ActionMail { get; set; }
        public bool NewsLetter { get; set; }
        /// <summary>
        /// The date is a nullable DateTime while the time is kept as a separate string.
        /// </summary>
        public DateTime? UpdateDate { get; set; }
        public string UpdateTime { get; set; }
        public string UpdateSource { get; set; }
    }
}
