/*
 * Holds the texts a web form shows for save, error, validation, save-and-close, unused-code and
 * wrong-status outcomes, with nullable audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class WebFormMessageModel
    {
        public int WebFormMessageID { get; set; }
        public int WebFormID { get; set; }
        public string SaveMessage { get; set; }
        public string ErrorMessage { get; set; }
        public string ValidationMessage { get; set; }
        public string SaveAndCloseMessage { get; set; }
        public string CodeNotUseMessage { get; set; }
        public string SavedStatusWrong { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
