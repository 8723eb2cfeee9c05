/*
 * Links a flex button to a lead flow and carries the button's name and its action list.
 */
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class LeadFlowFlexButtonModel
    {
        public int LeadFlowFlexButtonID { get; set; }
        public int FlexButtonID { get; set; }
        public int LeadFlowID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Null until assigned, because no empty list is created here.
        /// </summary>
        public IList<FlexButtonActionModel> FlexButtonActionList { get; set; }
    }
}
