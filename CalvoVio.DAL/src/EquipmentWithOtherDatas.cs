/*
 * Empty class with no base type and no members.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class EquipmentWithOtherDatas
    {
    }
}
