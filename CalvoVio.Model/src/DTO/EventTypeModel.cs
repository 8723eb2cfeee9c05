/*
 * Carries an event type's numeric id and display name as a simple pair.
 */
namespace CalvoVio.Model.DTO
{
    public class EventTypeModel
    {

        public int EventTypeID { get; set; }
        public string EventTypeName { get; set; }
    }
}
