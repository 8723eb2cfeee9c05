/*
 * Declares part of a Policy repository over CalvoVioDBContext, holding a static PolicyModel
 * mapping delegate.
 */
using System;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;

namespace CalvoVio.Model.Repository
{
    public partial class PolicyRepository : BaseRepository<Policy, CalvoVioDBContext>, IPolicyRepository
    {
        /// <summary>
        /// Static, so every instance shares one delegate; it is null until assigned.
        /// </summary>
        private static Func<PolicyModel, PolicyModel> policyModelSelector;
    }
}
