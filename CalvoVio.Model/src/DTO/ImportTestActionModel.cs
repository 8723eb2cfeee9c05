/*
 * One test action read for import, with its name, description, references, expected result, dates,
 * status text, comment, sequence, notification and five flex fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ImportTestActionModel
    {
        public string TestActionName { get; set; }
        public string Description { get; set; }
        public string ExternalReference { get; set; }
        public string ResponsibleReference { get; set; }
        public string ExpectedResult { get; set; }
        public DateTime? DeadLine { get; set; }
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// Status is held as text here, not as an ID.
        /// </summary>
        public string Status { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Sequence and Notification are plain ints, so each defaults to 0.
        /// </summary>
        public int Sequence { get; set; }
        public int Notification { get; set; }
        public string FlexField1 { get; set; }
        public string FlexField2 { get; set; }
        public string FlexField3 { get; set; }
        public string FlexField4 { get; set; }
        public string FlexField5 { get; set; }
    }
}
