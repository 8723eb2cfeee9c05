/*
 * Describes a custom field on a processing item type: its label and description, required and
 * multiple flags, a regex with its validation message, option text, and filled values in text,
 * date and time form.
 */
using CalvoVio.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Model.DTO
{
    public class ProcessingItemCustomFieldModel
    {
        public int ProcessingItemCustomFieldId { get; set; }
        public int ProcessingItemTypeID { get; set; }
        public string Label { get; set; }
        public string Description { get; set; }
        public bool Required { get; set; }
        public int CustomFieldTypeId { get; set; }
        /// <summary>
        /// The regex is stored only; the class never applies it to CustomFieldFilledValue.
        /// </summary>
        public string Regexp { get; set; }
        public string ValidationMessage { get; set; }
        public bool Multiple { get; set; }
        public string Options { get; set; }
        /// <summary>
        /// This property is read-only and is rebuilt from Options through OptionItems.CreatOptions
        /// on every read, so changes to the returned list are lost. A null Options yields an empty
        /// list.
        /// </summary>
        public List<Options> OptionsList {
            get {
                if (Options != null)
                    return OptionItems.CreatOptions(Options).ToList();
                return new List<Options>();
            }
        }
        public int? CreatedUser { get; set; }

        public int? UpdatedUser { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }
        public string CustomFieldTypeName { get; set; }
        public string ProcessingItemTypeName { get; set; }
        public string CustomFieldFilledValue { get; set; }
        public string OutputXML { get; set; }
        public string Xpath { get; set; }
        public DateTime? dtValue { get; set; }
        public DateTime? tmValue { get; set; }
    }
}
