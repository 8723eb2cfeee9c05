/*
 * Holds one situation's ID, name and description, plus the members inherited from BaseModel<int?>.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class Situation : BaseModel<int?>
    {
        
        public int SituationID { get; set; }
        public string SituationName { get; set; }
        public string SituationDescription { get; set; }


    }
}
