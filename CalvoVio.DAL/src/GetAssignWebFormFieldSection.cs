/*
 * Places a web form field in a section of a form, keyed by WebFormFieldSectionID.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetAssignWebFormFieldSection
    {
        [Key]
        public int WebFormFieldSectionID { get; set; }
        public int WebFormID { get; set; }
        public int WebFormFieldID { get; set; }
        public string Label { get; set; }
        public int WebFormSectionID { get; set; }
        /// <summary>
        /// Type is a bare int code, with no enum attached.
        /// </summary>
        public int Type { get; set; }
    }
}
