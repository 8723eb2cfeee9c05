/*
 * Holds one test action within a test case: name, description, references, expected result, start
 * and deadline dates, a numeric status, comment, order, five free-form flex fields, audit fields
 * and responsibility data.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class TestActionModel
    {
        public int TestActionID { get; set; }
        public string TestActionName { get; set; }
        public int TestCaseID { get; set; }
        public string Description { get; set; }
        public string ExternalReference { get; set; }

        public string ResponsibleReference { get; set; }
        public string ExpectedResult { get; set; }
        public Nullable<System.DateTime> DeadLine { get; set; }
        public Nullable<System.DateTime> StartDate { get; set; }
        /// <summary>
        /// Status is a non-nullable int, so an action whose status was never set reads as 0.
        /// </summary>
        public int Status { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Sequence and Notification are nullable, so absence is distinct from 0.
        /// </summary>
        public Nullable<int> Sequence { get; set; }
        public Nullable<int> Notification { get; set; }
        public string FlexField1 { get; set; }
        public string FlexField2 { get; set; }
        public string FlexField3 { get; set; }
        public string FlexField4 { get; set; }
        public string FlexField5 { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<bool> IsResponsible { get; set; }
        public string ResponsibleName { get; set; }
        /// <summary>
        /// Defaults to false when not set.
        /// </summary>
        public bool IsFinal { get; set; }

    }
}
