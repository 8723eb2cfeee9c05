/*
 * Writes and reads the rows of a test-flow custom mapping, each pairing a CRM field with a CSV
 * column and a default value under one mapping key ID. Insert adds one entity per input row
 * through the inherited AddNew. Update deletes every stored row for the key with raw SQL inside a
 * transaction and then adds the new rows, so it replaces them rather than merging. Every method
 * catches all exceptions and reports failure through its return value.
 */
using CalvoVio.Model.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using System.Data.Entity;
using System.Data.SqlClient;


namespace CalvoVio.Model.Repository
{
    public class TestFlowCustomMappingDataRepository : BaseRepository<TestFlowCustomMappingData, CalvoVioDBContext>, ITestFlowCustomMappingDataRepository
    {

        public bool IsInsertTestFlowCustomMappingData(int CustomDataKeyId, List<ModuleFieldsRecorddataTest> CustommappingData)
        {
            try
            {
                // An empty list returns true with nothing added, and a null list throws inside the
                // try and yields false.
                foreach(var row in CustommappingData)
                {
                    TestFlowCustomMappingData test = new TestFlowCustomMappingData();
                    test.TestFlowCustomMappingKeyID = CustomDataKeyId;
                    test.CrmField = row.CrmFields;
                    test.CsvField = row.CsvColumnFields;
                    test.DefaultValueField = row.DefaultValue;
                    AddNew(test);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Rows already handed to AddNew before the failure are not removed here.
                return false;
            }
        }

        public bool IsUpdateTestFlowCustomMappingData(int CustomDataKeyId, List<ModuleFieldsRecorddataTest> CustommappingData)
        {
            try
            {
                // ExecuteSqlCommand sends {0} as a SQL parameter rather than splicing the ID into
                // the text.
                string DeleteCommand = "delete from TestFlowCustomMappingDatas where TestFlowCustomMappingKeyID = {0}";
                using (var transaction = dataContext.Database.BeginTransaction())
                {
                    dataContext.Database.ExecuteSqlCommand(DeleteCommand, CustomDataKeyId);
                    foreach (var row in CustommappingData)
                    {
                        TestFlowCustomMappingData test = new TestFlowCustomMappingData();
                        test.TestFlowCustomMappingKeyID = CustomDataKeyId;
                        test.CrmField = row.CrmFields;
                        test.CsvField = row.CsvColumnFields;
                        test.DefaultValueField = row.DefaultValue;
                        AddNew(test);
                    }
                    // If an exception occurs before Commit, disposing the transaction rolls back
                    // the delete.
                    transaction.Commit();
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public IList<ModuleFieldsRecorddataTest> listModuleFieldsRecorddata(int Id)
        {
            IList<ModuleFieldsRecorddataTest> CustommappingData = new List<ModuleFieldsRecorddataTest>();
            try
            {
                // The projection runs inside the query, so only the three mapped columns are read,
                // and a key with no rows gives an empty list.
                return dataContext.TestFlowCustomMappingDatas.Where(modulerecords => modulerecords.TestFlowCustomMappingKeyID == Id).
                    Select(modulerecords => new
                ModuleFieldsRecorddataTest()
                    {

                        CrmFields = modulerecords.CrmField,
                        CsvColumnFields = modulerecords.CsvField,
                        DefaultValue = modulerecords.DefaultValueField,

                    }).ToList();
            }
            catch (Exception ex)
            {
                // On failure the caller gets an empty list, which looks the same as a key with no
                // rows.
                return CustommappingData;
            }
        }

    }
}
