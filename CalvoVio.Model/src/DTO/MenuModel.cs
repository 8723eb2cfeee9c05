/*
 * One node of a menu tree. ChildMenu holds nodes of the same type, so menus nest to any depth, and
 * it stays null unless a caller assigns a list, so code that walks the tree must check it.
 * HasAccess and IsVisible are separate flags.
 */
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class MenuModel
    {
        public int MenuId { get; set; }
        public string MenuKey { get; set; }
        public string MenuTittle { get; set; }       
        public string NavigationURL { get; set; }
        public string MenuIcon { get; set; }
        public bool HasAccess { get; set; }
        public bool IsVisible { get; set; }

        public List<MenuModel> ChildMenu { get; set; }
        public bool IsShowInLeadDetails { get; set; }
        /// <summary>
        /// These flags are bool?, unlike IsShowInLeadDetails, which is a plain bool and reads false
        /// when unset.
        /// </summary>
        public bool? IsShowInQuoteDetails { get; set; }
        public bool? LeadDefaultReport { get; set; }
        public bool? SalesDefaultReport { get; set; }
        public bool? IsShowInPolicyDetails { get; set; }
    }
}
