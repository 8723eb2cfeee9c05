/*
 * Holds a chosen mapping ID, a name for a new mapping, and the mapping rows together as one
 * object.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository
{
    public class TestFlowCustomMaapingRepository
    {
        public int SelectedCustomMappingId { get; set; }
        public string NewCustomMappingName { get; set; }
        public List<ModuleFieldsRecorddataTest> CustommappingData { get; set; }
    }
}
