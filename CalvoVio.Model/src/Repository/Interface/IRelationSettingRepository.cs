/*
 * Declares add, update and lookup of RelationSettingModel by security key id, plus a list of
 * SecurityKeyModel entries.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IRelationSettingRepository
    {
        int AddNewRelationSetting(RelationSettingModel relationsettingModel);
        bool UpdateRelationSetting(RelationSettingModel relationsettingModel);
        RelationSettingModel GetRelationSettingBySecurityKeyID(int securitykeyId);
        IList<SecurityKeyModel> GetAllMainSecurityKeyForRelationSetting();
    }
}
