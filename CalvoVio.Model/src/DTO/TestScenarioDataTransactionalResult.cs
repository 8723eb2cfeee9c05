/*
 * Declares two result shapes: a status with a string result, and a status with a message and a
 * list of ImportTestScenarioWithOtherModel items.
 */
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class TestScenarioDataTransactionalResult
    {


        public string status { get; set; }

        public string result { get; set; }



    }
    public class ScenarioDataTransactionalResult
    {


        public string status { get; set; }

        public string Message { get; set; }

        public List<ImportTestScenarioWithOtherModel> testscenariolist { get; set; }

    }


}
