using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Entity class to handle Event Types
    /// </summary>
    public class EventType
    {
        #region "Properties"

        /// <summary>
        /// Does not derive from BaseModel; it has only a key and a name.
        /// </summary>
        [Key]
        public int EventTypeID { get; set; }
        public string EventTypeName { get; set; }

        #endregion
    }
}
