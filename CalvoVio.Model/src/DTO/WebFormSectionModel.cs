/*
 * Describes a named section of a web form, with an optional form ID, an Xpath string, a
 * description, a nullable active flag, audit fields and the list of fields it holds.
 */
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class WebFormSectionModel
    {
        public int WebFormSectionID { get; set; }
        public string WebFormSectionName { get; set; }
        public int? WebFormID { get; set; }
        public bool? IsActive { get; set; }
        public string Xpath { get; set; }
        public string Description { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }

        public List<WebFormFieldModel> WebFormFields { get; set; }

    }
}
