using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for source record mapping records.
    /// </summary>
    public interface ISourceRecordMappingRepository
    {
        int AddNewPrefilledFormMapping(SourceRecordMappingModel sourcerecordmappingModel);
    }
}
