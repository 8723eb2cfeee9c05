/*
 * Plain data holder for an action record: an ID, name, key field and description, plus nullable
 * creation and update timestamps and user IDs, with no behavior.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ActionModel
    {
        public int ActionID { get; set; }
        public string ActionName { get; set; }
        public string KeyField { get; set; }
        public string Description { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
    }
}
