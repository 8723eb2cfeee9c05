/*
 * Declares release records: full and active lists, then lookup, add, update and delete by release
 * id. It also has a duplicate check by id and name, and a separate UpdateIsDeletedRelease beside
 * DeleteRelease.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IReleaseRepository
    {
        IList<ReleaseModel> GetAllReleases();
        IList<ReleaseModel> GetAllActiveReleases();
        ReleaseModel GetReleaseByReleaseID(int releaseId);
        int AddNewRelease(ReleaseModel versionModel);
        bool UpdateRelease(ReleaseModel versionModel);
        bool DeleteRelease(int releaseId);
        bool IsReleaseExists(int releaseId, string versionName);
        bool UpdateIsDeletedRelease(int releaseId);
    }
}
