/*
 * Defines a custom field for a workflow task step type, with validation settings and slots for
 * mail, file, query, outcome and template values. OptionsList builds a parsed option list from the
 * raw Options string through OptionItems.CreatOptions.
 */
using System;
using System.Collections.Generic;
using CalvoVio.Helper;
using System.Linq;

namespace CalvoVio.Model.DTO
{
    public class WorkflowTaskStepCustomFieldModel
    {
        public int WorkflowTaskStepCustomFieldID { get; set; }
        public int WorkflowTaskStepTypesID { get; set; }

        public string Label { get; set; }
        public string Description { get; set; }

        public string WorkFlowTaskStepTypeName { get; set; }
        public string CustomFieldTypeName { get; set; }

        public bool Required { get; set; }
        public int CustomFieldTypeID { get; set; }
        public string Regexp { get; set; }
        public string ValidationMessage { get; set; }
        public bool Multiple { get; set; }
        public string Options { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdateUser { get; set; }
        public int? CreateUser { get; set; }

        public string To { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }

        public string UNC { get; set; }
        public string FileName { get; set; }

        public string QueryData { get; set; }

        public string Successful { get; set; }
        public string NotSuccessful { get; set; }

        public string TemplateID { get; set; }
        /// <summary>
        /// Rebuilt on every read, so edits to the returned list are lost. A null Options gives a
        /// new empty list, while an empty string is still passed to CreatOptions.
        /// </summary>
        public List<Options> OptionsList {
            get {
                if (Options != null)
                {
                    return OptionItems.CreatOptions(Options).ToList();
                }

                return new List<Options>();
            }
        }
    }
}
