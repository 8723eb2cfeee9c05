/*
 * Contract for appointment records: fetch one by lead id rather than appointment id, list all, add
 * (returning an int) and update (returning a bool).
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IAppointmentRepository
    {
        AppointmentModel GetAppointmentByLeadID(int leadId);
        IList<AppointmentModel> GetAllAppintment();
        int AddNewAppointment(AppointmentModel appointmentModel);
        bool UpdateAppointment(AppointmentModel appointmentModel);
    }
}
