/*
 * Groups a list of SortValueModel entries under a module key name.
 */
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class ModuleSortValue
    {
        public string ModuleKeyName { get; set; }
        public IList<SortValueModel> SortValues { get; set; }
    }
}
