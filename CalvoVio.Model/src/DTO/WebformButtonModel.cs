/*
 * Describes a button on a web form: its position by Sequence, label, the status it links to with
 * that status's name, a message, and flags for active, deleted, final and successful.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class WebformButtonModel
    {
        public int WebformButtonID { get; set; }
        public int WebFormID { get; set; }
        public int Sequence { get; set; }
        public string Label { get; set; }
        public int StatusID { get; set; }
        public string StatusName { get; set; }
        public string Message { get; set; }
        public bool IsActive { get; set; }
        public bool? IsDeleted { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public bool? IsFinal { get; set; }
        public bool? IsSuccesful { get; set; }
    }
}
