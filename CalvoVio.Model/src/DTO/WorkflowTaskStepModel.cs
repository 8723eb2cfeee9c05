/*
 * Carries workflow task step data, plus a helper that fills a placeholder in a specification
 * string from XML input. WorkflowTaskStepModel can nest child steps of its own type through
 * WorkFlowTaskSteps.
 */
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class WorkflowTaskStepXmlElement
    {
        public string ElementName { get; set; }
        public string SpecificationValue { get; set; }
        public string XMLInputValue { get; set; }
        public string XPath { get; set; }
        /// <summary>
        /// Replaces every "#ElementName#" token with XMLInputValue; for example, "Hi #Name#" with
        /// ElementName "Name" and input "Ann" gives "Hi Ann". A null SpecificationValue throws, a
        /// null ElementName targets "##", and a null input removes the tokens.
        /// </summary>
        public string Value {
            get {
                return SpecificationValue.Replace("#" + ElementName + "#",XMLInputValue);
            }
        }

    }

    public class WorkflowTaskStepModel
    {
        public int WorkflowTaskStepID { get; set; }
        public int WorkflowTaskStepTypeID { get; set; }

        public string Label { get; set; }
        public string DynamicFields { get; set; }

        public int SourceType { get; set; }
        public string XmlColumnName { get; set; }
        public string SpecificationData { get; set; }

        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }


        public string WorkFlowTaskTypeName { get; set; }
        public string WorkFlowName { get; set; }
        public string WorkFlowTaskStepTypeName { get; set; }
        public string WorkFlowTaskName { get; set; }

        public int? WorkflowTaskStepTypesDestinationID { get; set; }

        public List<WorkflowTaskStepModel> WorkFlowTaskSteps { get; set; }
       
    }

}
