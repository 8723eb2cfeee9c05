/*
 * Describes one field of a web form as it moves to and from the form pages: its definition, the
 * filled-in value, paging, sorting and filtering settings, rule actions and attachments. A
 * computed TypeName converts the integer Type into a display label. Nested lists hold the
 * custom-field definitions, rows, rule actions and attachments that belong to the field.
 */
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class WebFormFieldModel
    {
        public int WebFormFieldID { get; set; }
        public int WebFormID { get; set; }
        public int SourceRecordID { get; set; }
        public string Label { get; set; }
        public string Description { get; set; }
        public bool Required { get; set; }
        /// <summary>
        /// Non-nullable, unlike WebFormCustomFieldModel.Type, so an unset value is 0, and TypeName
        /// then depends on whether 0 matches a WebFromFieldType case.
        /// </summary>
        public int Type { get; set; }
        public string Necessary { get; set; }
        public string Xpath { get; set; }
        public bool Multiple { get; set; }
        public int Delta { get; set; }
        public string Options { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdateUser { get; set; }
        public int? CreateUser { get; set; }
        public string FormFilledValue { get; set; }

        public string FileFormats { get; set; }
        public int? NoOfDocument { get; set; }
        /// <summary>
        /// Recomputed from Type on each read. It covers more values than
        /// WebFormCustomFieldModel.TypeName, adding CustomField, HtmlContent and Hidden, and it
        /// labels Attachment as "attachment".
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
                    case (int)WebFromFieldType.Attachment:
                        return "attachment";
                    case (int)WebFromFieldType.CustomField:
                        return "custom filed";
                    case (int)WebFromFieldType.HtmlContent:
                        return "html content";
                    case (int)WebFromFieldType.Hidden:
                        return "hidden field";
                    // Any number outside the listed cases gives an empty string.
                    default:
                        return "";
                }
            }
            // The setter ignores its value; TypeName changes only through Type.
            set {

            }
        }


        public string RootNodeRow { get; set; }
        public int? MaximumRow { get; set; }
        public bool? IsCanGrow { get; set; }
        public int? WebFormCustomFieldTemplateID { get; set; }

        /// <summary>
        /// None of the lists is initialised here, so each is null until assigned and must be
        /// checked before iterating.
        /// </summary>
        public List<WebFormCustomFieldModel> WebFromCustomFields { get; set; }
        public List<RowListModel> RowLists { get; set; }
        public int? CustomFieldRowCount { get; set; }
        public int PageNo { get; set; }
        public string XpathMouseOver { get; set; }
        public string FormFilledValueMouseOver { get; set; }
        public int? PageSize { get; set; }
        public bool? EnableFiltering { get; set; }
        public bool? EnableSorting { get; set; }
        public int? MinSelectableValue { get; set; }
        public int? MaxSelectableValue { get; set; }
        public bool? IsHidden { get; set; }
        public List<WebFormFieldRuleActionModel> WebFormFieldRuleActionList { get; set; }
        public string WebFormSectionName { get; set; }
        public bool? IsShowImagePreview { get; set; }

        public List<WebFormAttachmentModel> WebFormAttachmentList { get; set; }
        /// <summary>
        /// Stored separately from WebFormAttachmentList, so this class does not keep the count in
        /// step with the list.
        /// </summary>
        public int? WebFormFieldAttachmentCount { get; set; }



    }
}
