/*
 * Stores and reads the messages kept for each web form, where one WebFormMessage row holds six
 * separate message columns. Callers that work with a single message pass a WebFormMessageTypeModel
 * whose MessageTypeID picks the column. AddNewWebFormMessages and UpdateWebFormMessages write the
 * text into that one column, and GetAllWebFormMessagetypeByFormID turns a stored row back into one
 * typed model per filled column. UpdateWebFormMessages finds the row by form ID and falls back to
 * AddNewWebFormMessages when the form has none, so repeated updates for one form keep filling the
 * same row. Most failures are logged through ErrorLogHandling and then thrown again to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Helper;
using static CalvoVio.Model.DTO.Enumeration;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Works through dataContext and the AddNew, Update, Delete and GetBy members inherited from
    /// BaseRepository, typed to the WebFormMessage entity and CalvoVioDBContext.
    /// </summary>
    public class WebFormMessageRepository : BaseRepository<WebFormMessage, CalvoVioDBContext>, IWebFormMessageRepository
    {
        /// <summary>
        /// Gets the web form message model.
        /// </summary>
        /// <param name="formID">The form identifier.</param>
        /// <returns></returns>
        public IList<WebFormMessageModel> GetAllWebFormMessageByFormID(int formID)
        {
            List<WebFormMessageModel> _webFormMessageList;
            try
            {
                // The filter, the projection into WebFormMessageModel and the sort by
                // WebFormMessageID all stay in one query that runs at ToList. A form with no rows
                // yields an empty list, not null.
                _webFormMessageList = dataContext.WebFormMessages.Where(webformMessage => webformMessage.WebFormID == formID)
                              .Select(webformMessage => new WebFormMessageModel
                              {
                                  WebFormMessageID = webformMessage.WebFormMessageID,
                                  WebFormID = webformMessage.WebFormID,
                                  SaveAndCloseMessage = webformMessage.SaveAndCloseMessage,
                                  SaveMessage = webformMessage.SaveMessage,
                                  ErrorMessage = webformMessage.ErrorMessage,
                                  CodeNotUseMessage = webformMessage.CodeNotUseMessage,
                                  ValidationMessage = webformMessage.ValidationMessage,
                                  SavedStatusWrong = webformMessage.SavedStatusWrong
                              }).OrderBy(w => w.WebFormMessageID).ToList();
                return _webFormMessageList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling _objErrorLogHandling = new ErrorLogHandling();
                // Records the failure with this method's path, the exception's stack trace and
                // message, and a fixed description, then rethrows so the caller still sees the
                // error.
                _objErrorLogHandling.SaveError("", "System", "WebFormMessageRepository/GetAllWebFormMessageByFormID", ex.StackTrace.ToString(),
                                                                                       ex.Message.ToString(), "Error generating at Get All Web Form Message By FormID");
                throw ex;
            }
        }

        /// <summary>
        ///Get the web from message by message id
        /// </summary>
        /// <param name="webFormMessageID">The form identifier.</param>
        /// <returns></returns>
        public WebFormMessageModel GetWebFormMessageByMessageID(int webFormMessageID)
        {
            WebFormMessageModel _webFormMessage;
            try
            {
                // FirstOrDefault gives null when no row has this WebFormMessageID, and that null
                // is returned to the caller rather than an exception.
                _webFormMessage = dataContext.WebFormMessages.Where(webformMessage => webformMessage.WebFormMessageID == webFormMessageID)
                              .Select(webformMessage => new WebFormMessageModel
                              {
                                  WebFormMessageID = webformMessage.WebFormMessageID,
                                  WebFormID = webformMessage.WebFormID,
                                  SaveAndCloseMessage = webformMessage.SaveAndCloseMessage,
                                  SaveMessage = webformMessage.SaveMessage,
                                  ErrorMessage = webformMessage.ErrorMessage,
                                  CodeNotUseMessage = webformMessage.CodeNotUseMessage,
                                  ValidationMessage = webformMessage.ValidationMessage,
                                  SavedStatusWrong = webformMessage.SavedStatusWrong
                              }).FirstOrDefault();

                return _webFormMessage;
            }
            catch (Exception ex)
            {
                ErrorLogHandling _objErrorLogHandling = new ErrorLogHandling();
                // Same logging as the list query, under this method's path and description.
                _objErrorLogHandling.SaveError("", "System", "WebFormMessageRepository/GetWebFormMessageByMessageID", ex.StackTrace.ToString(),
                                                                                       ex.Message.ToString(), "Error generating at Get Web Form Message By Message ID");
                throw ex;
            }
        }

        /// <summary>
        /// Adds the new web form messages.
        /// </summary>
        /// <param name="webFormMessageModel">The web form message model.</param>
        /// <returns></returns>
        public int AddNewWebFormMessages(WebFormMessageTypeModel webFormMessageModel)
        {
            try
            {
                // A fresh entity starts with its message columns unset, and only the column
                // matched below receives the text.
                WebFormMessage webFormMessageObj = new WebFormMessage();

                // Each check compares an enum member cast to int with MessageTypeID. For example,
                // a model whose MessageTypeID equals (int)WebFormMessageType.ErrorMessage sets
                // only ErrorMessage. An ID that matches no member sets no message column, and the
                // row is still added with just the form, time and user.
                if ((int)WebFormMessageType.SaveMessage == webFormMessageModel.MessageTypeID)
                {
                    webFormMessageObj.SaveMessage = webFormMessageModel.Message;
                }
                if ((int)WebFormMessageType.ErrorMessage == webFormMessageModel.MessageTypeID)
                {
                    webFormMessageObj.ErrorMessage = webFormMessageModel.Message;
                }
                if ((int)WebFormMessageType.ValidationMessge == webFormMessageModel.MessageTypeID)
                {
                    webFormMessageObj.ValidationMessage = webFormMessageModel.Message;
                }
                if ((int)WebFormMessageType.SaveAndCloseMessage == webFormMessageModel.MessageTypeID)
                {
                    webFormMessageObj.SaveAndCloseMessage = webFormMessageModel.Message;
                }
                if ((int)WebFormMessageType.CodeNotUseMessage == webFormMessageModel.MessageTypeID)
                {
                    webFormMessageObj.CodeNotUseMessage = webFormMessageModel.Message;
                }
                if ((int)WebFormMessageType.SavedStatusWrong == webFormMessageModel.MessageTypeID)
                {
                    webFormMessageObj.SavedStatusWrong = webFormMessageModel.Message;
                }

                webFormMessageObj.WebFormID = webFormMessageModel.WebFormID;
                // CreatedAt takes the local time from DateTime.Now, and CreatedUser takes the
                // value SessionHelper.UserID returns at this moment.
                webFormMessageObj.CreatedAt = System.DateTime.Now;
                webFormMessageObj.CreatedUser = SessionHelper.UserID;

                AddNew(webFormMessageObj);

                // The ID is read from the entity after AddNew, so the caller gets whatever value
                // AddNew leaves on the object.
                return webFormMessageObj.WebFormMessageID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                // Builds readable text from the validation errors for the log. Inside the loop the
                // header is assigned rather than appended, so when several entities fail, the text
                // holds only the header and property errors of the last one. For example, one
                // entity with two bad properties gives a header line followed by two "- Property"
                // lines.
                string errorMessages = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                               eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine
                            + String.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling _objErrorLogHandling = new ErrorLogHandling();
                _objErrorLogHandling.SaveError("", "System", "WebFormMessageRepository/AddNewWebFormMessages", e.StackTrace.ToString(),
                                                                                       e.Message.ToString(), errorMessages);
                // Rethrown after logging. A caller such as UpdateWebFormMessages may catch it and
                // log it again.
                throw e;
            }
            catch (Exception ex)
            {
                // Other exceptions are passed on without being logged here.
                throw ex;
            }
        }


        /// <summary>
        /// Updates the web form messages.
        /// </summary>
        /// <param name="webFormMessageModel">The web form message model.</param>
        /// <returns></returns>
        public bool UpdateWebFormMessages(WebFormMessageTypeModel webFormMessageModel)
        {
            try
            {
                // The row is found by WebFormID and the first match is taken, so each call edits
                // the first row stored for that form.
                WebFormMessage webFormMessageObj = dataContext.WebFormMessages.FirstOrDefault(webformMessageobj => webformMessageobj.WebFormID == webFormMessageModel.WebFormID);
                if (webFormMessageObj != null)
                {
                    webFormMessageObj.WebFormID = webFormMessageModel.WebFormID;
                          // Only the column picked by MessageTypeID is overwritten, and the other
                          // message columns keep their stored text, so a form's messages can be
                          // filled one type at a time. For example, updating SaveMessage leaves an
                          // existing ErrorMessage unchanged.
                          if ((int)WebFormMessageType.SaveMessage == webFormMessageModel.MessageTypeID)
                          {
                              webFormMessageObj.SaveMessage = webFormMessageModel.Message;
                          }
                          if ((int)WebFormMessageType.ErrorMessage == webFormMessageModel.MessageTypeID)
                          {
                              webFormMessageObj.ErrorMessage = webFormMessageModel.Message;
                          }
                          if ((int)WebFormMessageType.ValidationMessge == webFormMessageModel.MessageTypeID)
                          {
                              webFormMessageObj.ValidationMessage = webFormMessageModel.Message;
                          }
                          if ((int)WebFormMessageType.SaveAndCloseMessage == webFormMessageModel.MessageTypeID)
                          {
                              webFormMessageObj.SaveAndCloseMessage = webFormMessageModel.Message;
                          }
                          if ((int)WebFormMessageType.CodeNotUseMessage == webFormMessageModel.MessageTypeID)
                          {
                              webFormMessageObj.CodeNotUseMessage = webFormMessageModel.Message;
                          }
                          if ((int)WebFormMessageType.SavedStatusWrong == webFormMessageModel.MessageTypeID)
                          {
                              webFormMessageObj.SavedStatusWrong = webFormMessageModel.Message;
                          }
                          // UpdatedAt and UpdatedUser are set even when MessageTypeID matches no
                          // column.
                          webFormMessageObj.UpdatedAt = System.DateTime.Now;
                          webFormMessageObj.UpdatedUser = SessionHelper.UserID;
                    Update(webFormMessageObj);
                }
                else
                {
                    // When the form has no row, the message is added as a new row instead. The ID
                    // returned by AddNewWebFormMessages is dropped, and the caller only sees true.
                    // A validation failure inside that call is logged there and, on reaching the
                    // catch below, logged again under this method's path.
                    AddNewWebFormMessages(webFormMessageModel);
                }
                // True is returned on both the update path and the add path. Failures reach the
                // caller as exceptions, never as false.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                // Same message building as in AddNewWebFormMessages, logged under this method's
                // path.
                string errorMessages = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {

                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                               eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine
                            + String.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling _objErrorLogHandling = new ErrorLogHandling();
                _objErrorLogHandling.SaveError("", "System", "WebFormMessageRepository/UpdateWebFormMessages", e.StackTrace.ToString(),
                                                                                       e.Message.ToString(), errorMessages);
                throw e;
            }
            catch (Exception ex)
            {
                // Passed on without being logged here.
                throw ex;
            }
        }

        /// <summary>
        /// Deletes the web form messages.
        /// </summary>
        /// <param name="webFormMessageID">The web form message identifier.</param>
        /// <returns></returns>
        public bool DeleteWebFormMessages(int webFormMessageID)
        {
            try
            {
                // When GetBy yields null for this WebFormMessageID, Delete is skipped and the
                // method still returns true.
                WebFormMessage webFormMessageObj = GetBy(wf => wf.WebFormMessageID == webFormMessageID);
                if (webFormMessageObj != null)
                {
                    Delete(webFormMessageObj);
                }
                return true;
            }

            catch (Exception ex)
            {
                ErrorLogHandling _objErrorLogHandling = new ErrorLogHandling();
                // Logs the failure with this method's path before rethrowing it.
                _objErrorLogHandling.SaveError("", "System", "WebFormMessageRepository/DeleteWebFormMessages", ex.StackTrace.ToString(),
                                                                                       ex.Message.ToString(), "Error generating at Delete Web Form Messages");
                throw ex;
            }
        }

        /// <summary>
        /// Gets all web form messages messagetype by form id.
        /// </summary>
        /// <param name="formID">The form identifier.</param>
        /// <returns></returns>
        public IList<WebFormMessageTypeModel> GetAllWebFormMessagetypeByFormID(int formID)
        {
            try
            {
                // Reads the first row for the form with no ordering, so if a form has several
                // rows, which one is read is left to the database. When no row exists, an empty
                // list is returned.
                WebFormMessage webFormMesssageObj = (from f in dataContext.WebFormMessages
                                                     where f.WebFormID == formID
                                                     select f
                                   ).FirstOrDefault();
                List<WebFormMessageTypeModel> webFormMessageModellist = new List<WebFormMessageTypeModel>();
                if (webFormMesssageObj != null)
                {
                    // A column becomes a model only when it is not null, so an empty string still
                    // counts as filled and is returned. MessageTypeID holds the enum member's int
                    // value, the value the add and update methods compare against to pick a
                    // column, and MessageType holds the member's name from ToString.
                    if (webFormMesssageObj.SaveMessage != null)
                    {
                        webFormMessageModellist.Add(new WebFormMessageTypeModel()
                        {
                            MessageTypeID = (int)WebFormMessageType.SaveMessage,
                            MessageType = WebFormMessageType.SaveMessage.ToString(),
                            WebFormID = formID,
                            Message = webFormMesssageObj.SaveMessage
                        });
                    }
                    if (webFormMesssageObj.ErrorMessage != null)
                    {
                        webFormMessageModellist.Add(new WebFormMessageTypeModel()
                        {
                            MessageTypeID = (int)WebFormMessageType.ErrorMessage,
                            MessageType = WebFormMessageType.ErrorMessage.ToString(),
                            WebFormID = formID,
                            Message = webFormMesssageObj.ErrorMessage
                        });
                    }
                    if (webFormMesssageObj.ValidationMessage != null)
                    {
                        webFormMessageModellist.Add(new WebFormMessageTypeModel()
                        {
                            MessageTypeID = (int)WebFormMessageType.ValidationMessge,
                            MessageType = WebFormMessageType.ValidationMessge.ToString(),
                            WebFormID = formID,
                            Message = webFormMesssageObj.ValidationMessage
                        });
                    }
                    if (webFormMesssageObj.SaveAndCloseMessage != null)
                    {
                        webFormMessageModellist.Add(new WebFormMessageTypeModel()
                        {
                            MessageTypeID = (int)WebFormMessageType.SaveAndCloseMessage,
                            MessageType = WebFormMessageType.SaveAndCloseMessage.ToString(),
                            WebFormID = formID,
                            Message = webFormMesssageObj.SaveAndCloseMessage
                        });
                    }
                    if (webFormMesssageObj.CodeNotUseMessage != null)
                    {
                        webFormMessageModellist.Add(new WebFormMessageTypeModel()
                        {
                            MessageTypeID = (int)WebFormMessageType.CodeNotUseMessage,
                            MessageType = WebFormMessageType.CodeNotUseMessage.ToString(),
                            WebFormID = formID,
                            Message = webFormMesssageObj.CodeNotUseMessage
                        });
                    }
                    if (webFormMesssageObj.SavedStatusWrong != null)
                    {
                        webFormMessageModellist.Add(new WebFormMessageTypeModel()
                        {
                            MessageTypeID = (int)WebFormMessageType.SavedStatusWrong,
                            MessageType = WebFormMessageType.SavedStatusWrong.ToString(),
                            WebFormID = formID,
                            Message = webFormMesssageObj.SavedStatusWrong
                        });
                    }
                }
                // The in-memory list is sorted by message text, not by type, so its order depends
                // on the wording. For example, a SaveMessage "Saved" and an ErrorMessage "Could
                // not save" come back with the ErrorMessage first.
                return webFormMessageModellist.OrderBy(m => m.Message).ToList();

            }
            catch (Exception ex)
            {
                ErrorLogHandling _objErrorLogHandling = new ErrorLogHandling();
                // Logs and rethrows in the same way as the other read methods.
                _objErrorLogHandling.SaveError("", "System", "WebFormMessageRepository/GetAllWebFormMessagetypeByFormID", ex.StackTrace.ToString(),
                                                                                       ex.Message.ToString(), "Error generating at Get All Web Form Message type By FormID");
                throw ex;
            }
        }
    }
    
}
