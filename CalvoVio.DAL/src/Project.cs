/*
 * A project entity with a code, a name, a required start date, an optional end date, active and
 * completed flags, required relation and cover type ids, and optional flags about versions.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace CalvoVio.DAL.Entity
{
    public class Project : BaseModel<int?>
    {
        [Key]
        public int ProjectID { get; set; }
        public string ProjectCode { get; set; }
        public string ProjectName { get; set; }
        /// <summary>
        /// Non-nullable, so a start date that is never set reads as DateTime.MinValue.
        /// </summary>
        public DateTime ProjectStartDate { get; set; }
        public DateTime? ProjectEndDate { get; set; }
        public bool IsActive { get; set; }
        public bool? IsCompleted { get; set; }
        public int RelationID { get; set; }
        public int? ProjectTypeID { get; set; }
        public int CoverTypeID { get; set; }
        public bool? IsVersionMandatory { get; set; }
        public bool? IsShowAddVersion { get; set; }
    }
}
