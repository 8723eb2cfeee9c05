/*
 * Holds a company's details: name, portal, country, phone, headquarters address, email, relation
 * start date and audit fields. It also carries the resolved country name and a user ID with
 * display name.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class CompanyInformationModel
    {
        public int CompanyID { get; set; }
        public Nullable<System.DateTime> RelationSince { get; set; }
        public string CompanyName { get; set; }
        public string Portal { get; set; }
        public int CountryID { get; set; }
        public string PhoneNumber { get; set; }
        public string HqAddress { get; set; }
        public string CompanyEmail { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }

        /// <summary>
        /// CountryName sits beside CountryID so the name comes with the record.
        /// </summary>
        public string CountryName { get; set; }

        //Added Fields for Admin Module
        public int UserID { get; set; }
        /// <summary>
        /// UserID is non-nullable and reads 0 when unset, unlike the nullable CreatedUser and
        /// UpdatedUser above.
        /// </summary>
        public string DisplayName { get; set; }
    }
}
