/*
 * Stores and reads the CSV-to-CRM field mappings kept under a mapping key: each
 * ModuleFieldsRecorddata item becomes one LeadCustomMappingData entity tagged with the given key
 * id, holding a CRM field, a CSV column and a default value. Insert adds rows for a key, update
 * replaces every row of a key, and the list method reads them back as DTOs. All three catch every
 * exception and report failure only through their return value instead of throwing.
 */
using CalvoVio.Model.Repository.Interface;
using System;
namespace CalvoVio.Model.Repository
{
    using System.Collections.Generic;
    using System.Linq;
    using CalvoVio.DAL;
    using CalvoVio.DAL.Entity;
    using CalvoVio.Model.Repository.Interface;
    using CalvoVio.Model.DTO;

    public class LeadCustomMappingDataRepository : BaseRepository<LeadCustomMappingData, CalvoVioDBContext>, ILeadCustomMappingDataRepository
    {
        /// <summary>
        /// Adds one entity per input item via AddNew; an empty list adds nothing and still returns
        /// true. Any exception gives false, so the caller cannot tell which item failed.
        /// </summary>
        public bool IsInsertLeadCustomMappingData(int CustomDataKeyId, List<ModuleFieldsRecorddata> CustommappingData)
        {
            try
            {
                foreach (var item in CustommappingData)
                {
                    LeadCustomMappingData _LeadCSVMapping = new LeadCustomMappingData();
                    _LeadCSVMapping.CustomMappingIKeyID = CustomDataKeyId;
                    _LeadCSVMapping.CrmField = item.CrmFields;
                    _LeadCSVMapping.CsvField = item.CsvColumnFields;
                    _LeadCSVMapping.DefaultValueField = item.DefaultValue;
                    AddNew(_LeadCSVMapping);
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public bool IsUpdateLeadCustomMappingData(int CustomDataKeyId, List<ModuleFieldsRecorddata> CustommappingData)
        {
            try
            {
                // The {0} placeholder goes to ExecuteSqlCommand as a parameter, not spliced into
                // the text. The delete and the adds run in one transaction, so a failed add leaves
                // the old rows in place.
                string deletesql = "delete from LeadCustomMappingDatas where CustomMappingIKeyID = {0}";
                using (var transaction = dataContext.Database.BeginTransaction())
                {
                    // Deleting by key id first means the key ends up holding exactly the passed
                    // list, with no merge against old rows; an empty list leaves the key with no
                    // mappings once committed.
                    dataContext.Database.ExecuteSqlCommand(deletesql, CustomDataKeyId);
                    foreach (var item in CustommappingData)
                    {
                        LeadCustomMappingData _LeadCSVMapping = new LeadCustomMappingData();
                        _LeadCSVMapping.CustomMappingIKeyID = CustomDataKeyId;
                        _LeadCSVMapping.CrmField = item.CrmFields;
                        _LeadCSVMapping.CsvField = item.CsvColumnFields;
                        _LeadCSVMapping.DefaultValueField = item.DefaultValue;
                        AddNew(_LeadCSVMapping);
                    }
                    transaction.Commit();
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public IList<ModuleFieldsRecorddata> listModuleFieldsRecorddata(int Id, bool isSetWithoutHeaderFlag)
        {
            // Created before the try so that if the query throws, the catch returns this empty
            // list rather than null.
            IList<ModuleFieldsRecorddata> records = new List<ModuleFieldsRecorddata>();
            try
            {
                records = dataContext.LeadCustomMappingDatas.Where(modulerecords => modulerecords.CustomMappingIKeyID == Id).Select(modulerecords => new ModuleFieldsRecorddata
                {
                    CrmFields = modulerecords.CrmField,
                    CustomMappingID = modulerecords.CustomMappingID,
                    CsvColumnFields = modulerecords.CsvField,
                    DefaultValue = modulerecords.DefaultValueField,
                }).ToList();

                // Sorting happens in memory after ToList. With the flag set, rows come back by
                // CustomMappingID, e.g. ids 7, 3, 5 give 3, 5, 7; otherwise they are ordered by
                // CrmFields text.
                if (isSetWithoutHeaderFlag)
                {
                    records = records.OrderBy(m => m.CustomMappingID).ToList();
                }
                else
                {
                    records = records.OrderBy(m => m.CrmFields).ToList();
                }
                return records;
            }
            catch (Exception ex)
            {
                return records;
            }

        }
    }
}
