/*
 * One field mapping row: a CRM field name, the CSV column it is matched to, a DefaultValue and a
 * FirstRow string, tied to a CustomMappingID.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ModuleFieldsRecorddata
    {
        public String CrmFields { get; set; }
        public String CsvColumnFields { get; set; }
        public String DefaultValue { get; set; }
        public String FirstRow { get; set; }
        public int CustomMappingID { get; set; }
    }
}
