/*
 * Holds resource entries for one culture as name/value string pairs; the list is null until
 * assigned, and nothing here prevents duplicate names.
 */
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class Resources
    {
        #region Properties - Public - 
        public string Culture { get; set; }
        public List<ResourceEntry> ResourcesList { get; set; }
        #endregion
    }

    public class ResourceEntry
    {
        public String Name { get; set; }
        public String Value { get; set; }
    }
}
