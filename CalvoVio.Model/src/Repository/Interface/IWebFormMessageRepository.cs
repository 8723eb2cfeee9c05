/*
 * Declares web form message access. The form reads return WebFormMessageModel or
 * WebFormMessageTypeModel lists, while add and update take WebFormMessageTypeModel, so writes use
 * the type-bearing model.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWebFormMessageRepository
    {
        IList<WebFormMessageModel> GetAllWebFormMessageByFormID(int formID);
        WebFormMessageModel GetWebFormMessageByMessageID(int webFormMessageID);
        int AddNewWebFormMessages(WebFormMessageTypeModel webFormMessageModel);
        bool UpdateWebFormMessages(WebFormMessageTypeModel webFormMessageModel);
        bool DeleteWebFormMessages(int webFormMessageID);

        IList<WebFormMessageTypeModel> GetAllWebFormMessagetypeByFormID(int formID);
    }
}
