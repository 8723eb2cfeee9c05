/*
 * Declares the data-access contract for GenderModel records: id lookup, full and active lists, add
 * with an int result, update, delete and a name check.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface IGenderRepository
    {
        GenderModel GetGenderByGenderID(int genderId);
        IList<GenderModel> GetAllGender();
        /// <summary>
        /// Neither list call takes a filter argument; any difference between them lies in the
        /// implementation.
        /// </summary>
        IList<GenderModel> GetAllActiveGender();
        int AddNewGender(GenderModel genderModel);
        bool UpdateGender(GenderModel genderModel);
        bool DeleteGender(int genderId);
        bool IsGenderNameExists(int genderId, string genderName);
    }
}
