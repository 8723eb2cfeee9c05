/*
 * Contract for comment interactions: list all or only active ones, fetch, add, update and delete
 * by id, an existence check on id and name, and an UpdateIsDeleted call kept apart from
 * DeleteCommentInteraction.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface ICommentInteractionRepository
    {
        IList<CommentInteractionModel> GetAllCommentInteractions();
        IList<CommentInteractionModel> GetAllActiveCommentInteractions();
        CommentInteractionModel GetCommentInteractionByCommentIneractionID(int CommentInteractionID);
        int AddNewCommentInteraction(CommentInteractionModel commentInteractionModel);
        bool UpdateCommentInteraction(CommentInteractionModel commentInteractionModel);
        bool DeleteCommentInteraction(int CommentInteractionID);
        /// <summary>
        /// Takes the interaction id, here named CIID, and a name.
        /// </summary>
        bool ICommentInteractionExist(int CIID, string CommentInteractionName);
        bool UpdateIsDeletedCommentInteraction(int commentInteractionID);
    }
}
