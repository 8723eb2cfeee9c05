/*
 * Describes one custom field of a web form: label, description, validation settings, an XPath,
 * multiplicity and options, and a numeric Type. TypeName is computed from Type on each read and
 * cannot be set independently.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ColumnListModel
    {
        public int WebFormCustomFieldID { get; set; }
        public int? WebFormCustomFieldTemplateID { get; set; }
        public int WebFormID { get; set; }
        public string Label { get; set; }
        public string Description { get; set; }
        public bool Required { get; set; }
        public int Type { get; set; }       
        public string Regexp { get; set; }
        public string ValidationCallback { get; set; }
        public string Xpath { get; set; }
        public bool Multiple { get; set; }
        public int Delta { get; set; }
        public string Options { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        /// <summary>
        /// UpdateUser and CreateUser are non-nullable and read 0 when unset, unlike the nullable
        /// audit user fields in the other models.
        /// </summary>
        public int UpdateUser { get; set; }
        public int CreateUser { get; set; }
        /// <summary>
        /// Read-only label for Type: values 0 through 10 map to fixed English names, for example
        /// Type 7 gives "selection box", and any other value, including negatives, gives an empty
        /// string.
        /// </summary>
        public string TypeName 
        {
            get
            {
                switch (Type)
                {
                    case 0:
                        return "read only";
                    case 1:
                        return "text";
                    case 2:
                        return "e-mail address";
                    case 3:
                        return "date";
                    case 4:
                        return "number";
                    case 5:
                        return "telephone number";
                    case 6:
                        return "text field";
                    case 7:
                        return "selection box";
                    case 8:
                        return "checkbox";
                    case 9:
                        return "radio button";
                    case 10:
                        return "time";
                    default:
                        return "";
                }
            }
            // The setter discards whatever is assigned, for example by a serializer, so TypeName
            // always reflects Type.
            set { }
        }
    }
}
