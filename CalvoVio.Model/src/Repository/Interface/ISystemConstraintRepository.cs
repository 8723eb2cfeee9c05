/*
 * Declares two lookups that each return one system constraint by name, one paired with a key field
 * and one with a constraint type.
 */
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for system constraint records.
    /// </summary>
    public interface ISystemConstraintRepository
    {
        SystemConstraintModel GetSystemConstraintByKeyFieldAndName(string keyField, string systemConstraintName);
        SystemConstraintModel GetSystemConstraintByTypeAndName(string systemConstraintType, string systemConstraintName);
    }
}
