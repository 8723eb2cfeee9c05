/*
 * Entity holding a name, a key field and a description under an int primary key, plus BaseModel
 * audit fields.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class Action : BaseModel<int?>
    {
        [Key]
        public int ActionID { get; set; }

        public string ActionName { get; set; }

        public string KeyField { get; set; }

        public string Description { get; set; }
    }
}
