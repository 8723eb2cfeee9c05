/*
 * Contract for absence records keyed by an int id: fetch one or list all, add, update, delete, and
 * an existence check that takes an id and nullable from and to dates.
 */
using System;
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IAbsenceRepository
    {
        AbsenceModel GetAbsenceByAbsenceID(int absenceId);
        IList<AbsenceModel> GetAllAbsence();
        int AddNewAbsence(AbsenceModel absenceModel);
        bool UpdateAbsence(AbsenceModel absenceModel);
        bool DeleteAbsence(int absenceId);
        bool IsAbsenceExists(int absenceId, DateTime? fromDate, DateTime? toDate);
    }
}
