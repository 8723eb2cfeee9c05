/*
 * Manages the named mapping keys that the data repository's rows point to through
 * CustomMappingIKeyID: one method lists all keys sorted by name, the other creates a key and hands
 * back its id.
 */
using CalvoVio.Model.Repository.Interface;
using System;
namespace CalvoVio.Model.Repository
{
    using System.Collections.Generic;
    using System.Linq;
    using CalvoVio.DAL;
    using CalvoVio.DAL.Entity;
    using CalvoVio.Model.Repository.Interface;
    using CalvoVio.Model.DTO;

    public class LeadCustomMappingKeyRepository : BaseRepository<LeadCustomMappingKey, CalvoVioDBContext>, ILeadCustomMappingKeyRepository
    {
        public List<LeadCustomMappingKeyModel> LeadCustomMappingKeyModellList()
        {
            var lstCustomKey = dataContext.LeadCustomMappingKeys.Select(lcmk => new LeadCustomMappingKeyModel()
            {
                CustomMappingIKeyID = lcmk.CustomMappingIKeyID,
                CustomMappingName = lcmk.CustomMappingName,
            }).OrderBy(c => c.CustomMappingName).ToList();

            return lstCustomKey;
        }

        public int IsInsertLeadCustomMappingKey(string CustomMappingName)
        {
            try
            {
                LeadCustomMappingKey _LCMK = new LeadCustomMappingKey();
                _LCMK.CustomMappingName = CustomMappingName;
                AddNew(_LCMK);
                // The id is read from the entity after AddNew and is what callers pass on as
                // CustomDataKeyId; any exception yields 0 instead.
                return _LCMK.CustomMappingIKeyID;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }
    }
}
