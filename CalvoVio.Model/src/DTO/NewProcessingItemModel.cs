/*
 * Flat record of one processing item in which status, type and source each appear as an id plus
 * its name, rather than as nested models, together with a reminder time, a relation string, audit
 * fields, an output XML string and a long count field.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class NewProcessingItemModel
    {
        public long count { get; set; }
        public int Id { get; set; }
        
        public string Title { get; set; }       

        public int StatusId { get; set; }
        public string StatusName { get; set; }
        public bool IsFinal { get; set; }

        public DateTime? Reminder { get; set; }


        public int ProcessingItemTypeId { get; set; }
        public string TypeName { get; set; }

        public int ProcessingSourceId { get; set; }
        public string SourceName { get; set; }


        public string RelationId { get; set; }       

        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }

        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }



        public string OutputXML { get; set; }

    }
}
