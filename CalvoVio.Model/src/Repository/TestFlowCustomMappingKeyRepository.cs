/*
 * Lists and creates the named keys that group custom mapping rows. The list is projected to ID and
 * name pairs sorted by name, and creation adds one key through the inherited AddNew and returns
 * its ID.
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
    public class TestFlowCustomMappingKeyRepository : BaseRepository<TestFlowCustomMappingKey, CalvoVioDBContext>, ITestFlowCustomMappingKeyRepository
    {
        public List<TestFlowCustomMappingKeyModel> TestFlowCustomMappingKeyModellList()
        {
            DbSet<TestFlowCustomMappingKey> testCustomKeyDB = dataContext.TestFlowCustomMappingKeys;
            // The sort comes after the projection, so it orders by the model's name property,
            // which becomes the query's ORDER BY.
            var result = testCustomKeyDB.Select(lcmk => new TestFlowCustomMappingKeyModel { TestFlowCustomMappingKeyID = lcmk.TestFlowCustomMappingKeyID, TestFlowCustomMappingName = lcmk.TestFlowCustomMappingName }).OrderBy(t => t.TestFlowCustomMappingName).ToList();

            return result;
        }

        public int IsInsertTestFlowCustomMappingKey(string CustomMappingName)
        {
            try
            {
                TestFlowCustomMappingKey test = new TestFlowCustomMappingKey();
                test.TestFlowCustomMappingName = CustomMappingName;
                AddNew(test);
                return test.TestFlowCustomMappingKeyID;
            }
            catch (Exception ex)
            {
                // Any exception yields 0 instead of an ID.
                return 0;
            }
        }
    }
}
