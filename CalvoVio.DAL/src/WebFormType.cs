/*
 * A named form type. Its flags are plain bools, so IsActive and IsDeleted default to false, not
 * null.
 */
using System.ComponentModel.DataAnnotations;
namespace CalvoVio.DAL.Entity
{
    public class WebFormType : BaseModel<int?>
    {
        [Key]
        public int WebFormTypeID { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
    }
}
