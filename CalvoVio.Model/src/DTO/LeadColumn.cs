/*
 * A flat lead record in which every value is held as a string, including ids, dates, times and
 * yes/no flags. LeadModel carries the same field names with typed values (int?, DateTime?, bool?),
 * so moving data between the two needs parsing or formatting, which this class does not do. It has
 * no behaviour of its own; properties left unset stay null.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class LeadColumn
    {
        public String LeadID { get; set; }
        public String LeadImportID { get; set; }
        public String ExternalID { get; set; }
        public String MessageID { get; set; }
        public String DataID { get; set; }
        public String AnalyticsID { get; set; }
        public String ObjectID { get; set; }
        public String LeadSourceChannelID { get; set; }
        public String LeadSourceOriginID { get; set; }
        public String LeadSourceActionID { get; set; }
        public String LeadPhase { get; set; }
        public String LeadStatus { get; set; }
        public String Division { get; set; }
        /// <summary>
        /// Startdate, ReminderDate, ReminderTime, CreatedAt and UpdatedAt are plain text here, so
        /// their format is whatever the code that fills them wrote; nothing in this class checks
        /// it.
        /// </summary>
        public String Startdate { get; set; }
        public String Firstname { get; set; }
        public String Middlename { get; set; }
        public String Lastname { get; set; }
        public String Postalcode { get; set; }
        public String HouseNr { get; set; }
        public String HouseNrExt { get; set; }
        public String Street { get; set; }
        public String City { get; set; }
        public String Phone { get; set; }
        public String Mobile { get; set; }
        public String Email { get; set; }
        public String Additions { get; set; }
        public String Comment { get; set; }
        /// <summary>
        /// Relation is a string here, while LeadModel.Relation is a bool?, so a conversion has to
        /// decide how each text value maps to true, false or null.
        /// </summary>
        public String Relation { get; set; }
        public String RelationID { get; set; }
        public String ReminderDate { get; set; }
        public String ReminderTime { get; set; }
        public String CreatedUser { get; set; }
        public String UpdatedUser { get; set; }
        public String CreatedAt { get; set; }
        public String UpdatedAt { get; set; }
        /// <summary>
        /// The two flags are text, not bool, so an empty string, null and any other value are all
        /// possible and must be told apart by the reader.
        /// </summary>
        public String IsAppointment { get; set; }
        public String IsConfirmation { get; set; }
    }

}
