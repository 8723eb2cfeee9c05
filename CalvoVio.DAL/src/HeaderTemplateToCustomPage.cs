/*
 * Links a custom page to a custom page header under its own key; both linked IDs are required
 * ints.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class HeaderTemplateToCustomPage : BaseModel<Nullable<int>>
    {
        [Key]
        public int CustomPageTemplateID { get; set; }

        public Int32 CustomPageID { get; set; }

        public int CustomPageHeaderID { get; set; }
    }

}
