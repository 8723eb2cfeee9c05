/*
 * Describes one action attached to a flex button, with a display order, a URL link, query data and
 * audit fields; FlexButtonModel keeps a list of these.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class FlexButtonActionModel
    {
        public int FlexButtonActionID { get; set; }
        public int FlexButtonID { get; set; }
        public int ActionID { get; set; }
        public string ActionName { get; set; }
        public string KeyValue { get; set; }
        public string KeyField { get; set; }
        /// <summary>
        /// DisplayOrder is nullable, and under the default comparer for int? a null sorts before
        /// any number.
        /// </summary>
        public int? DisplayOrder { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public int? FlexURLID { get; set; }
        public string FlexURLLink { get; set; }
        public string QueryData { get; set; }
        public int? TargetURL { get; set; }
        public string BackofficeUserName { get; set; }
    }
}
