/*
 * Single lookup returning the blocked-IP record matching a given IP model.
 */
using CalvoVio.Model.DTO;
namespace CalvoVio.Model.Repository.Interface
{
   public interface IBlockIPAddressRepository
    {
        BlockIPAddressModel GetBlockIPAddressByIP(BlockIPAddressModel ip);
    }
}
