/*
 * Carries the state of a file import of test scenario data: file type and delimiter options,
 * header and duplicate handling, the raw data in several string and list forms, and the mapping
 * between module fields and file columns. TestScenarioColumn lists the importable columns, and
 * ModuleFieldsRecorddataTest holds one field mapping row. The mappings appear both as an array and
 * as a list, which this class does not keep in sync.
 */
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class TestScenarioImportDataModel
    {

        public string filetype { get; set; }
        public string csvdelimiter { get; set; }
        /// <summary>
        /// Plain bools, so the header and duplicate flags default to false when not sent.
        /// </summary>
        public bool HasHeader { get; set; }
        public bool Isduprecords { get; set; }
        public TestScenarioColumn leasdcolumn { get; set; }

        public string[] leadstringarray { get; set; }

        public string leaddatastringarray { get; set; }

        public List<LeadModel> leadmodel { get; set; }

        public string csvleaddata { get; set; }

        public string duplicateoption { get; set; }

        public string Defaultselectedleadcolumn { get; set; }
        public string selectedleadcolumn { get; set; }
        public string stringModuleFieldsRecord { get; set; }

        public string[] Defaultleadcolumn { get; set; }

        public ModuleFieldsRecorddataTest[] ModuleFieldsRecord { get; set; }
        public List<ModuleFieldsRecorddataTest> ModuleFieldsRecordlistTest { get; set; }

        public List<string> csvListdata { get; set; }
        public string leadtablecolumnstring { get; set; }



    }
    /// <summary>
    /// Every property is a string, including IDs, dates and status, so values are not parsed or
    /// typed here; numbered suffixes keep repeated names such as Description and ExternalReference
    /// apart as separate properties.
    /// </summary>
    public class TestScenarioColumn
    {
        public string TestScenarioID { get; set; }

        public string TestScenarioName { get; set; }

        public string Description { get; set; }

        public string ExternalReference { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public string IsActive { get; set; }

        public string TestProjectID { get; set; }

        public string TestCaseID { get; set; }

        public string TestCaseName { get; set; }

        public string Description2 { get; set; }

        public string ExternalReference3 { get; set; }

        public string TestActionID { get; set; }

        public string TestActionName { get; set; }

        public string Description4 { get; set; }

        public string ExternalReference5 { get; set; }

        public string ResponsibleReference { get; set; }


        public string ExpectedResult { get; set; }


        public string DeadLine { get; set; }

        public string Status { get; set; }

        public string Comment { get; set; }

        public string Sequence { get; set; }

        public string FlexField1 { get; set; }

        public string FlexField2 { get; set; }

        public string FlexField3 { get; set; }

        public string FlexField4 { get; set; }

        public string FlexField5 { get; set; }

        public string StartDate6 { get; set; }
    }

    /// <summary>
    /// Links one CRM field to a CSV column with a default value, plus a FirstRow string.
    /// </summary>
    public class ModuleFieldsRecorddataTest
    {
        public string CrmFields { get; set; }
        public string CsvColumnFields { get; set; }
        public string DefaultValue { get; set; }

        public string FirstRow { get; set; }
    }
}
