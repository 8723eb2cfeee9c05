/*
 * One source record for a pre-filled web form, holding SourceRecordID, ResponseCode, WebFormID and
 * Title, with a numeric Status and its StatusName. Audit dates are nullable, while the ids and
 * Status read 0 when unset.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class PreFilledFormByLeadQuoteModel
    {
        public Int32 SourceRecordID { get; set; }
        public String ResponseCode { get; set; }
        public Int32 WebFormID { get; set; }
        public Nullable<DateTime> CreatedAt { get; set; }
        public Nullable<DateTime> UpdatedAt { get; set; }
        public string Title { get; set; }
        public int Status { get; set; }
        public string StatusName { get; set; }
    }
}
