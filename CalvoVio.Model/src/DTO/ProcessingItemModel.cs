/*
 * Processing item that carries each related record twice, as an id and as a nested model (status,
 * item type, source and attachment), plus title, reminder, relation string, audit fields and
 * output XML.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ProcessingItemModel
    {
        public int Id { get; set; }
        
        public string Title { get; set; }       

        public int StatusId { get; set; }
        public StatusModel Status { get; set; }


        public DateTime? Reminder { get; set; }


        public int ProcessingItemTypeId { get; set; }
        public ProcessingItemTypeModel ProcessingItemType { get; set; }

        public int ProcessingSourceId { get; set; }
        public ProcessingSourceModel ProcessingSource { get; set; }

        /// <summary>
        /// Not nullable, so an item whose attachment id is never set reads as 0.
        /// </summary>
        public int AttachmentId { get; set; }
        public AttachmentModel Attachment { get; set; }


        public string RelationId { get; set; }       

        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }

        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }



        public string OutputXML { get; set; }

    }
}
