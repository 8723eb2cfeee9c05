/*
 * Defines one button on a web form with its order, label, message, a status ID, and active and
 * deleted flags.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class WebformButton : BaseModel<int?>
    {
        [Key]
        public int WebformButtonID { get; set; }
        public int WebFormID { get; set; }
        /// <summary>
        /// Sequence is a non-nullable int, so an unset button has 0.
        /// </summary>
        public int Sequence { get; set; }
        public string Label { get; set; }
        public string Message { get; set; }
        public int StatusID { get; set; }
        public bool IsActive { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
    }
}
