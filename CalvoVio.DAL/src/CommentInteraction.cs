/*
 * Entity for a named comment with a description, a required SecurityKey int and three nullable
 * status flags, plus BaseModel audit fields.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class CommentInteraction:BaseModel<int?>
    {
        [Key]
        public int CommentInteractionID {get;set;}

        public string CommentName { get;set;}

        public string CommentDescription { get;set;}

        public int SecurityKey { get;set;}

        /// <summary>
        /// Nullable&lt;bool&gt; is the same type as bool?.
        /// </summary>
        public Nullable<bool> IsActive { get;set;}

        public Nullable<bool> IsDeleted { get;set;}

        public Nullable<bool> IsUpdated { get; set; }
    }
}
