/*
 * Mail choices for one email address, made of four yes/no kinds, with when and from what source
 * they last changed.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class EmailPreferenceModel
    {
        public int EmailPreferenceID { get; set; }
        public string Email { get; set; }
        public bool InfoMail { get; set; }
        public bool ProductMail { get; set; }
        public bool ActionMail { get; set; }
        public bool NewsLetter { get; set; }
        public DateTime? UpdateDate { get; set; }
        /// <summary>
        /// UpdateTime is text, kept beside the nullable UpdateDate.
        /// </summary>
        public string UpdateTime { get; set; }
        public string UpdateSource { get; set; }
    }
}
