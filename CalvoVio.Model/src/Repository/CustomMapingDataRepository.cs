/*
 * Holds the data for one custom mapping choice: the selected mapping's ID, a name for a new
 * mapping, and a list of ModuleFieldsRecorddata rows, with no behaviour of its own.
 */
#region Using Directives

using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System.Collections.Generic;
using System.Web;
using System.Web.Script.Serialization;
#endregion

namespace CalvoVio.Model.Repository
{
    public class CustomMapingDataRepository
    {
        public int SelectedCustomMappingId { get; set; }
        public string NewCustomMappingName { get; set; }
        public List<ModuleFieldsRecorddata> CustommappingData { get; set; }
    }
}
