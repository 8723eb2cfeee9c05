/*
 * Generic base giving entities nullable created and updated times plus creator and updater fields
 * typed by TUserDataType.
 */
namespace CalvoVio.DAL.Entity
{
    using System;

    public class BaseModel<TUserDataType>
    {
        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }
      
        public TUserDataType UpdatedUser { get; set; }
       
        public TUserDataType CreatedUser { get; set; }
    }
}
