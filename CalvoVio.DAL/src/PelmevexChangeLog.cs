/*
 * Holds one change log entry for a table row: table name, key fields and values, log type and
 * timestamp, plus IP, server, program and version for creation and update.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

/// <summary>
/// Derives from BaseModel&lt;int&gt;, not the nullable form most entities here use, and no property
/// carries a [Key] attribute.
/// </summary>
public class PelmevexChangeLog : CalvoVio.DAL.Entity.BaseModel<int>
    {
        public int PelmevexChangeLogID { get; set; }
        public string CreateIP { get; set; }
        public string UpdateIP { get; set; }
        public int LinkUniqueID { get; set; }
        public string KeyFields { get; set; }
        public string KeyValues { get; set; }
        public string LogType { get; set; }
        public string TableName { get; set; }
        public System.DateTime DateAndTime { get; set; }
        public string CreateServer { get; set; }
        public string CreateProgram { get; set; }

        public string CreateVersion { get; set; }
        public string UpdateServer { get; set; }
        public string UpdateProgram { get; set; }
        public string UpdateVersion { get; set; }
    }
}
