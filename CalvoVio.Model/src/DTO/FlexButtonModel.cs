/*
 * Represents a flex button tied to a tab and a security key by id, carrying their names for
 * display and the button's actions in FlexButtonActionList.
 */
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class FlexButtonModel
    {
        public int FlexButtonID { get; set; }
        public string Name { get; set; }
        public int TabID { get; set; }
        public int SecurityKeyID { get; set; }
        public string TabName { get; set; }
        public string SecurityKeyName { get; set; }
        /// <summary>
        /// IsActive and IsDeleted are nullable bools, so each can be true, false or unset.
        /// </summary>
        public bool? IsActive { get; set; }
        public string Description { get; set; }
        public bool? IsDeleted { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        /// <summary>
        /// FlexButtonActionList is null until it is assigned; because it is typed as IList, any
        /// list implementation can be stored.
        /// </summary>
        public IList<FlexButtonActionModel> FlexButtonActionList { get; set; }
    }
}
