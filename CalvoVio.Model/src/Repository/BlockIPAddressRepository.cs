/*
 * Looks up an IP address in the BlockIPAddresses table and returns the matching row as a
 * BlockIPAddressModel, or null when there is none. Failures are logged through ErrorLogHandling
 * and rethrown.
 */
using System;
using System.Linq;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository
{
    public class BlockIPAddressRepository : BaseRepository<BlockIPAddress, CalvoVioDBContext>, IBlockIPAddressRepository
    {
        #region Public Methods

        /// <summary>
        /// Gets specific blocked IP address using by IP address
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public BlockIPAddressModel GetBlockIPAddressByIP(BlockIPAddressModel ip)
        {
            try
            {
                // An empty address skips the query and returns null, the same result as an address
                // with no matching row; a null model throws here, and that error is logged and
                // rethrown below.
                if (ip.IPAddress != string.Empty)
                {
                    // Only the ID and address are projected; if several rows share the address,
                    // FirstOrDefault returns just one of them.
                    BlockIPAddressModel blockIPAddressModel = dataContext.BlockIPAddresses.Where(bip => bip.IPAddress == ip.IPAddress).Select(bip => new BlockIPAddressModel
                    {
                        BlockIPID = bip.BlockIPID,
                        IPAddress = bip.IPAddress

                    }).FirstOrDefault();
                    return blockIPAddressModel;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errHandling = new ErrorLogHandling();
                errHandling.SaveError(string.Empty, "System", "BlockIPAddressRepository/GetBlockIPAddressByIP",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Block IP Address By IP");
                throw ex;
            }
        }
        #endregion
    }
}
