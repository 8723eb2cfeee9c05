/*
 * Defines one custom field of a web form, optionally tied to a template, with validation settings
 * and a computed TypeName that turns the numeric Type into a display label. TypeName maps
 * WebFromFieldType values to text and falls back to an empty string; assigning to it has no
 * effect.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class WebFormCustomFieldModel
    {
        public int WebFormCustomFieldID { get; set; }
        public int? WebFormCustomFieldTemplateID { get; set; }

        public int WebFormID { get; set; }
        public string Label { get; set; }
        public string Description { get; set; }
        public bool Required { get; set; }
        /// <summary>
        /// Nullable int holding a WebFromFieldType value; null or a number with no matching case
        /// yields an empty TypeName.
        /// </summary>
        public int? Type { get; set; }
        public string Regexp { get; set; }
        public string ValidationCallback { get; set; }
        public string Xpath { get; set; }
        public bool Multiple { get; set; }
        public int? Delta { get; set; }
        public string Options { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdateUser { get; set; }
        public int? CreateUser { get; set; }

        /// <summary>
        /// Computed on each read from Type; for example, Type equal to (int)WebFromFieldType.Email
        /// reads back as "e-mail address". CustomField, HtmlContent and Hidden have no case here,
        /// so they give an empty string.
        /// </summary>
        public string TypeName {
            get {
                switch (Type)
                {
                    case (int)WebFromFieldType.ReadOnly:
                        return "read only";
                    case (int)WebFromFieldType.Textbox:
                        return "text";
                    case (int)WebFromFieldType.Email:
                        return "e-mail address";
                    case (int)WebFromFieldType.Date:
                        return "date";
                    case (int)WebFromFieldType.Number:
                        return "number";
                    case (int)WebFromFieldType.Phone:
                        return "telephone number";
                    case (int)WebFromFieldType.Textarea:
                        return "text field";
                    case (int)WebFromFieldType.Dropdown:
                        return "selection box";
                    case (int)WebFromFieldType.Checkbox:
                        return "checkbox";
                    case (int)WebFromFieldType.MultilineSelectList:
                        return "radio button";
                    case (int)WebFromFieldType.Time:
                        return "time";
                    // Attachment reads as "hidden field" here, while WebFormFieldModel.TypeName
                    // labels it "attachment".
                    case (int)WebFromFieldType.Attachment:
                        return "hidden field";
                    // A null Type lands here too, since a null int? matches no case.
                    default:
                        return "";
                }
            }
            // Assignments are dropped, so a value written before the next read is replaced by the
            // computed label.
            set {

            }
        }
        public string FormFilledValue { get; set; }
    }
}
