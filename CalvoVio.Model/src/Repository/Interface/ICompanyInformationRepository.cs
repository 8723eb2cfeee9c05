/*
 * Contract for company information: list all, fetch one by company id, add, update, delete, and
 * check whether a company name exists, given an id alongside it.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;
namespace CalvoVio.Model.Repository.Interface
{
    public interface ICompanyInformationRepository
    {
        IList<CompanyInformationModel> GetAllCompanyInformation();
        CompanyInformationModel GetAllComapnyInformationByCompanyID(int companyId);
        int AddNewCompanyInformation(CompanyInformationModel companyInformationModel);
        bool UpdateCompanyInformation(CompanyInformationModel companyInformationModel);
        bool DeleteCompanyInformation(int companyId);
        bool IsCompanyNameExists(int companyId, string companyName);
    }
}
