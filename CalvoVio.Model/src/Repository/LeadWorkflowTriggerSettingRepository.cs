/*
 * Declares LeadWorkflowTriggerSettingRepository as an empty class without members or base type.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using System.Data.Entity.Validation;

namespace CalvoVio.Model.Repository
{
    public class LeadWorkflowTriggerSettingRepository
    {
    }
}
