/*
 * Reads item types through the inherited dataContext and answers three queries: all item types as
 * ItemTypeModel DTOs sorted by name, the ID for a name matched ignoring case and outer spaces, and
 * whether an external reference is already used. Each method runs its query in a try block; on any
 * exception it logs the stack trace and message through ErrorLogHandling under an
 * "ItemTypeRepository/<method>" key, then rethrows.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Every query here uses the dataContext inherited from BaseRepository, typed to
    /// CalvoVioDBContext.
    /// </summary>
    public class ItemTypeRepository : BaseRepository<ItemType, CalvoVioDBContext>, IItemTypeRepository
    {
        #region Get All Item Type
        /// <summary>
        /// Item Type Repository
        /// Get All ItemType 
        /// </summary>
        /// <returns>returns all item type details ordered by name</returns>
        public IList<ItemTypeModel> GetAllItemType()
        {
            List<ItemTypeModel> objItemTypeListResult;
            var objErrorLogHandling = new ErrorLogHandling();
            try
            {
                // Only the listed columns are copied into each DTO; sorting is on the projected
                // name before ToList runs the query, and an empty table gives an empty list.
                objItemTypeListResult = dataContext.ItemTypes.Select(itemtype => new ItemTypeModel()
                        {
                            ItemTypeID = itemtype.ItemTypeID,
                            ItemTypeName = itemtype.ItemTypeName,
                            IsActive = itemtype.IsActive,
                            ItemTypeDescription=itemtype.ItemTypeDescription,
                            CreatedAt=itemtype.CreatedAt,
                            CreatedUser=itemtype.CreatedUser,                           
                            UpdatedAt = itemtype.UpdatedAt,
                            UpdatedUser = itemtype.UpdatedUser,

                            ExternalReference = itemtype.ExternalReference


                        }).OrderBy(ty=>ty.ItemTypeName).ToList();
                return objItemTypeListResult;
            }
            catch (Exception ex)
            {
                // Logs with an empty first argument and "System", then rethrows so the caller
                // still gets the failure.
                objErrorLogHandling.SaveError("", "System", "ItemTypeRepository/GetAllItemType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Item Type");
                throw ex;
            }
        }
        #endregion
        #region get item type id
        /// <summary>
        /// Item Type Repository
        /// Get Item Type Id
        /// </summary>
        public int GetItemTypeId(string ItemTypeName)
        {
            int productType;
            var objErrorLogHandling = new ErrorLogHandling();
            try
            {
                // Both sides are lower-cased and trimmed, so " Widgets" matches "widgets "; with
                // no match FirstOrDefault on an int gives 0, so callers must read 0 as not found.
                productType = dataContext.ItemTypes.Where(c => c.ItemTypeName.ToLower().Trim() == ItemTypeName.ToLower().Trim()).Select(c => c.ItemTypeID).FirstOrDefault();
                return productType;
            }
            catch (Exception ex)
            {
                objErrorLogHandling.SaveError("", "System", "ItemTypeRepository/GetItemTypeId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Item Type Id");
                throw ex;
            }
        }
        #endregion
        #region is external reference exist
        /// <summary>
        /// Item Type Repository
        /// Is External Reference Exists Or Not
        /// </summary>
        public bool IsExternalReferenceExists(string externalReference)
        {
            List<ItemType> compArgListResult;
           var objErrorLogHandling = new ErrorLogHandling();
            try
            {
                // Loads every row carrying this reference; a count above zero means the value is
                // taken.
                compArgListResult = dataContext.ItemTypes.Where(u => u.ExternalReference == externalReference).ToList();
                if (compArgListResult.Count() > 0)
                {
                    // external reference is already exist and should not upate for current record
                    return true;
                }

            }
            catch (Exception ex)
            {
                objErrorLogHandling.SaveError("", "System", "ItemTypeRepository/IsExternalReferenceExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is External Reference Exists Or Not");
                throw ex;
            }
            // Reached only when the query ran and found no matching row.
            return false;
        }
        #endregion

    }
}
