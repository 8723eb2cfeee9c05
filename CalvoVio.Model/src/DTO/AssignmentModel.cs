/*
 * Carries an assignment with its flags, description and audit fields, together with nested lists
 * of terms, indicator categories and tags. Several members hold ID sets as plain strings, for
 * assignments, terms, email templates and custom pages, and a user ID and display name sit beside
 * them.
 */
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class AssignmentModel
    {
        public int AssignmentID { get; set; }
        public string AssignmentName { get; set; }
        public bool IsActive { get; set; }
        public bool? IsDeleted { get; set; }
        public string Description { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        /// <summary>
        /// AssignmentIDs and TermIDs are single strings rather than lists; their format is set by
        /// whichever code fills them.
        /// </summary>
        public string AssignmentIDs { get; set; }
        public string TermIDs { get; set; }
        /// <summary>
        /// None of the nested lists is initialized here, so each stays null until a caller assigns
        /// it.
        /// </summary>
        public List<AssignmentTermModel> AssignmentTermsList { get; set; }
        public List<IndicatorCategoryModel> AssignmentIndicatorCategoryList { get; set; }
        public List<AssignmentTagModel> AssignmentTagList { get; set; }
        /// <summary>
        /// Declared as Int64, so a count above int.MaxValue (2,147,483,647) still fits.
        /// </summary>
        public Int64 count { get; set; }

        //Used for Mail Template
        public string EmailTemplateIds { get; set; }

        //Used for Custom Page
        public string CustomPageIds { get; set; }
        public int? UserID { get; set; }
        public string DisplayName { get; set; }

    }
}
