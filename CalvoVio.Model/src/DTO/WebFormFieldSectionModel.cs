/*
 * Places a web form field in a section of a form by their IDs, with a type code and a list of
 * fields.
 */
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class WebFormFieldSectionModel
    {
        public int WebFormFieldSectionID { get; set; }
        public int WebFormID { get; set; }
        public int WebFormFieldID { get; set; }
        public int WebFormSectionID { get; set; }
        public int Type { get; set; }
        public List<WebFormFieldModel> WebFormFields { get; set; }
    }

}
