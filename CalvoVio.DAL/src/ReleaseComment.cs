using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// ReleaseComment
    /// </summary>
    public class ReleaseComment : BaseModel<int?>
    {
        /// <summary>
        /// Release comment ID
        /// </summary>
        [Key]
        public int ReleaseCommentID
        {
            // Key of the comment row; comments link to a Release only by ReleaseID.
            get;
            set;
        }

        /// <summary>
        /// Release ID
        /// </summary>
        public int ReleaseID
        {
            // Not nullable, so a comment saved without a release gets ReleaseID 0.
            get;
            set;
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get;
            set;
        }
    }
}
