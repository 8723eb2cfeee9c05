/*
 * Declares the contract for tooltips: lookup by id or by page name, the full list, add, update and
 * delete.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IToolTipsRepository
    {
        ToolTipsModel GetToolTipByToolTipID(int toolTipId);
        IList<ToolTipsModel> GetAllToolTip();
        int AddNewToolTip(ToolTipsModel toolTipModel);
        bool UpdateToolTip(ToolTipsModel toolTipModel);
        bool DeleteToolTip(int toolTipId);
        /// <summary>
        /// Takes the tooltip id together with the page and element names.
        /// </summary>
        bool IsToolTipExists(int toolTipId, string pageName, string elementName);
        IList<ToolTipsModel> GetAllToolTipByPageName(string pageName);
    }
}
