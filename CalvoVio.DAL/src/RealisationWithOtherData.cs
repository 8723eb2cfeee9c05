/*
 * Read shape that joins a project phase with its project, its relation, its estimated hours and a
 * booking date.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
    using System.ComponentModel.DataAnnotations;

    public class RealisationWithOtherData
    {
        /// <summary>
        /// count is a long, is not part of the key, and is the only property here with a lowercase
        /// name.
        /// </summary>
        public long count { get; set; }
        [Key]
        public int ProjectPhaseID { get; set; }
        public int ProjectID { get; set; }
        public string ProjectName { get; set; }
        public string ProjectPhaseName { get; set; }
        public Nullable<decimal> EstimateHours { get; set; }
        public int RelationID { get; set; }
        public string RelationName { get; set; }
        public Nullable<System.DateTime> BookingDate { get; set; }
    }
}
