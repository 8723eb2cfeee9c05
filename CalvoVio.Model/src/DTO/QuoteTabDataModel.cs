/*
 * Holds eight independent true-or-false flags, one per quote section, in a plain settable object
 * with no logic of its own.
 */
namespace CalvoVio.Model.DTO
{
   public class QuoteTabDataModel
    {
        /// <summary>
        /// Each flag is false until set, so a new instance has every section off.
        /// </summary>
        public bool Introduction { get; set; }
        public bool CurrentSituation { get; set; }
        public bool DesiredSituation { get; set; }
        public bool Additions { get; set; }
        public bool Deductions { get; set; }
        public bool Plan { get; set; }
        public bool Packages { get; set; }
        public bool Comments { get; set; }
    }
}
