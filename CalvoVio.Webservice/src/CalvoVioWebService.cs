/*
 * Lets an authenticated web service account create, update and delete quotes, relations, source
 * records and leads, and add quote versions, fixed quote versions, files, items and equipment. In
 * each operation control runs from the WCF operation context, where the caller's credentials sit
 * in a message property, through the user repository's login check, and then into one entity
 * repository whose response object becomes the reply. The login check must come first, because the
 * user id the repositories receive comes from its result. Every call that has a body builds its
 * own repositories and request models, and the service instance holds no fields. Calls meet only
 * at two outside sinks: the SessionHelper.WebServiceLogLogSession member, assigned through
 * getWebserviceLogModel after a successful login, and ErrorLogHandling, written on the null-body
 * and exception paths.
 */
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Webservice.Model.DTO;
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Webservice
{
    /// <summary>
    /// Implements the service contract. Every operation follows the same pattern. It reads the
    /// caller's credentials from the incoming message, checks them against the web service login,
    /// maps the request DTO onto a repository model and returns the repository's response with the
    /// caller's email address added. A rejected login is not an exception: the login response's
    /// messages are copied into the result and returned normally. A null request body is logged at
    /// once and answered with a fixed message. Any exception is logged and then thrown again.
    /// </summary>
    [CustomBehavior]
    public class CalvoVioWebService : ICalvoVioWebService, IDisposable
    {
        
        #region Quote Web Services
        /// <summary>
        /// Creates a quote from the caller's request. The id of the authenticated user is passed on
        /// to the repository along with the mapped fields.
        /// </summary>
        public ResponseQuoteWebserviceModel AddQuote(QuoteDetailsRequest QuoteDetails)
        {
            // The reply object is created before the try so that the catch can fill it in. On the
            // success path this instance is thrown away and replaced by the repository's own
            // response object.
            ResponseQuoteWebserviceModel obj = new ResponseQuoteWebserviceModel();
            try
            {
                // The credentials are taken from the message properties under the key
                // "Credintial", not from the request body. The key must match the name under which
                // they are stored. This read sits inside the try, so a failure here is logged by
                // the catch below.
                ServerContext _ServerContext = (ServerContext)OperationContext.Current.IncomingMessageProperties["Credintial"];
                // A null body means the request could not be read into the DTO. In that case no
                // login check is made and the call is logged below with an empty email address.
                if (QuoteDetails != null)
                {
                    // Both repositories are created fresh on every call with a body and are not
                    // kept on the service instance. Nothing from one request is carried into the
                    // next through them.
                    UserRepository UserRepository = new UserRepository();
                    IQuoteRepository QuoteRepository = new QuoteRepository();
                    // check username and password if it belongs to webservice login
                    RequestLoginModel modelLogin = new RequestLoginModel();
                    // The UserName part of the message credentials serves as the login email
                    // address. The same value is later reported as EmailAddress on the reply and
                    // in the session log entry.
                    modelLogin.EmailAddress = _ServerContext.UserName;
                    // The password is passed on as received. Any comparison or hashing happens
                    // inside GetWebServiceUserLogin, not in this layer.
                    modelLogin.Password = _ServerContext.Password;

                    // If GetWebServiceUserLogin returned null, reading UserID below would throw a
                    // NullReferenceException. The call would then end in the catch with the
                    // generic AddQuote message rather than a login message.
                    ResponseLoginModel responseLaogin = new ResponseLoginModel();
                    // The default instance created above is replaced here, so any null handling
                    // depends entirely on what GetWebServiceUserLogin returns.
                    responseLaogin = ((IUserRepository)UserRepository).GetWebServiceUserLogin(modelLogin);
                    // A null UserID means the credentials were rejected. The login response then
                    // carries the messages that are returned to the caller.
                    if (responseLaogin.UserID != null)
                    {
                        // The request model starts out empty, so every field not listed here keeps
                        // its default value. For a new quote this leaves the cancellation fields
                        // and the employee and relation external references unset, which
                        // UpdateQuote fills in.
                        RequestQuoteModel requestModel = new RequestQuoteModel();
                        // RelationID and ExternalReference are copied as given, with no lookup or
                        // check in this layer. An unknown relation shows up only through the
                        // repository's messages or through an exception caught below.
                        requestModel.RelationID = QuoteDetails.RelationID;
                        requestModel.ExternalReference = QuoteDetails.ExternalReference;
                        requestModel.StatusID = QuoteDetails.StatusID;
                        requestModel.EmployeeID = QuoteDetails.EmployeeID;
                        requestModel.QuoteType = QuoteDetails.QuoteType;
                        requestModel.Comments = QuoteDetails.Comments;
                        requestModel.QuoteCategoryID = QuoteDetails.QuoteCategoryID;
                        // ReminderDate, like Date below, is copied unchanged. Any handling of time
                        // zones or default dates is left to the repository.
                        requestModel.ReminderDate = QuoteDetails.ReminderDate;
                        // The response codes are assigned as the same value the request carries,
                        // so the repository sees exactly what the caller sent.
                        requestModel.SourceRecordResponseCodes = QuoteDetails.SourceRecordResponseCodes;
                        requestModel.Date = QuoteDetails.Date;
                        // The repository takes an int, so the id from the login response is
                        // converted here.
                        int UserID = Convert.ToInt32(responseLaogin.UserID);
                        // The repository's response replaces the empty object created at the top.
                        // Only EmailAddress is set on it afterwards.
                        obj = QuoteRepository.AddNewQuoteForWebservice(requestModel, UserID);
                        // The repository response does not carry the caller, so the login email is
                        // added here for both the reply and the log.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        // On the success path the outcome is not written to the log directly. It
                        // is placed in SessionHelper.WebServiceLogLogSession, and the direct write
                        // via SaveWebServiceLog happens only on the null-body and exception paths.
                        WebserviceLogModel model = getWebserviceLogModel(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, obj.ErrorType);
                        // Only a call that passed the login check reaches this assignment.
                        // Rejected logins and null bodies leave the holder untouched in this call.
                        SessionHelper.WebServiceLogLogSession = model;
                    }
                    else
                    {
                        // Rejected login: the reply echoes the email address that was supplied.
                        // The messages come from the login check, so the caller sees why the login
                        // failed.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        // The message fields are copied verbatim from the login result. The
                        // wording and error type the caller receives for a bad login are decided
                        // entirely by GetWebServiceUserLogin.
                        obj.CustomMessage = responseLaogin.CustomMessage;
                        obj.SystemMessage = responseLaogin.SystemMessage;
                        obj.ActionName = responseLaogin.ActionName;
                        obj.ErrorType = responseLaogin.ErrorType;
                    }
                    // Clearing this local only drops the reference a little earlier, because the
                    // method returns two lines later.
                    responseLaogin = null;
                    // GC.Collect forces an immediate collection of all generations before the
                    // return. obj survives it because it is still referenced for the return value.
                    GC.Collect();
                    // What is returned here is either the repository's response with EmailAddress
                    // added, or the copy of the login-rejection messages built in the else branch.
                    return obj;
                }
                else
                {
                    // Empty email because no login was attempted on this path.
                    obj.EmailAddress = "";
                    // This wording is fixed and is the same in every operation. It does not say
                    // which part of the request was missing. In the log, only ActionName tells the
                    // operations apart.
                    obj.CustomMessage = "Your request is missing Authentication lines.";
                    obj.SystemMessage = "The server encountered an error processing the request. See server logs for more details.";
                    // The same ActionName is set in the catch below, so both failure paths of this
                    // operation are logged under one name.
                    obj.ActionName = "AddQuote";
                    // "System" marks failures produced by this layer itself. On the
                    // login-rejection path ErrorType comes from the login result instead.
                    obj.ErrorType = "System";

                    // A new ErrorLogHandling instance is created for each entry. No logger is kept
                    // on the service between calls.
                    ErrorLogHandling errorLog = new ErrorLogHandling();
                    // The caller's IP address is recorded with the entry so that anonymous
                    // failures can still be traced.
                    errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                    // A null body is answered with a normal reply, not a fault, so the caller has
                    // to inspect CustomMessage and ErrorType to notice it.
                    GC.Collect();
                    return obj;

                }
            }
            catch (Exception ex)
            {
                // The email address is left empty in the catch even when the login succeeded,
                // because the login model is scoped to the try block.
                obj.EmailAddress = "";
                // The operation-specific text marks where the failure happened. The exception
                // detail goes into SystemMessage on the next line.
                obj.CustomMessage = "Error generating at Add Quote Web Services.";
                // The exception text becomes SystemMessage, so it reaches the log entry written
                // below.
                obj.SystemMessage = ex.Message.ToString();
                // This matches the ActionName on the null-body path, so log entries from either
                // failure of AddQuote can be grouped together.
                obj.ActionName = "AddQuote";
                obj.ErrorType = "System";

                // The log entry is written before the rethrow. A failure inside SaveWebServiceLog
                // itself would replace the original exception.
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                GC.Collect();
                // After logging, the exception is thrown again, so the caller gets a fault rather
                // than the obj filled in above.
                throw ex;
            }
        }

        /// <summary>
        /// Updates a quote. Besides the fields used by AddQuote, it also passes the cancellation
        /// data and the employee and relation external references to the repository.
        /// </summary>
        public ResponseQuoteWebserviceModel UpdateQuote(QuoteDetailsRequest QuoteDetails)
        {
            // As in AddQuote, this object is only kept on the null-body, login-rejection and
            // exception paths. A successful update replaces it with the repository's response.
            ResponseQuoteWebserviceModel obj = new ResponseQuoteWebserviceModel();
            try
            {
                // See AddQuote: the credentials come from the message property "Credintial".
                ServerContext _ServerContext = (ServerContext)OperationContext.Current.IncomingMessageProperties["Credintial"];
                // The credentials are read before this test, so a missing or mistyped credential
                // property fails in the catch even when the body is also null.
                if (QuoteDetails != null)
                {
                    // Fresh repositories for this call only. Nothing from them outlives the
                    // method.
                    UserRepository UserRepository = new UserRepository();
                    IQuoteRepository QuoteRepository = new QuoteRepository();
                    // check username and password if it belongs to webservice login
                    RequestLoginModel modelLogin = new RequestLoginModel();
                    // The credentials' user name doubles as the email address checked by the login
                    // repository and echoed in the reply.
                    modelLogin.EmailAddress = _ServerContext.UserName;
                    modelLogin.Password = _ServerContext.Password;

                    ResponseLoginModel responseLaogin = new ResponseLoginModel();
                    // The default instance from the previous line is discarded. A null result here
                    // would make the UserID test throw and land in the catch.
                    responseLaogin = ((IUserRepository)UserRepository).GetWebServiceUserLogin(modelLogin);
                    // A null UserID means the login was rejected. The reply then carries the login
                    // check's messages.
                    if (responseLaogin.UserID != null)
                    {
                        // Fields not assigned below keep the request model's defaults when they
                        // reach UpdateQuoteForWebservice.
                        RequestQuoteModel requestModel = new RequestQuoteModel();
                        // The relation and quote identifiers are copied without any lookup, so
                        // which quote gets updated is decided by the repository from these values.
                        requestModel.RelationID = QuoteDetails.RelationID;
                        requestModel.ExternalReference = QuoteDetails.ExternalReference;
                        requestModel.StatusID = QuoteDetails.StatusID;
                        requestModel.EmployeeID = QuoteDetails.EmployeeID;
                        requestModel.QuoteType = QuoteDetails.QuoteType;
                        requestModel.Comments = QuoteDetails.Comments;
                        requestModel.QuoteCategoryID = QuoteDetails.QuoteCategoryID;
                        requestModel.ReminderDate = QuoteDetails.ReminderDate;
                        requestModel.SourceRecordResponseCodes = QuoteDetails.SourceRecordResponseCodes;
                        // The cancellation comment and reason are mapped only by the update
                        // operation. AddQuote leaves them at their defaults.
                        requestModel.CancellationComment = QuoteDetails.CancellationComment;
                        requestModel.CancellationReasonID = QuoteDetails.CancellationReasonID;
                        // The employee and relation external references are sent alongside
                        // EmployeeID and RelationID. How the repository chooses between an id and
                        // a reference is not decided here.
                        requestModel.EmployeeExternalReference = QuoteDetails.EmployeeExternalReference;
                        requestModel.RelationExternalReference = QuoteDetails.RelationExternalReference;
                        // Date is copied last but is independent of the other fields. The order of
                        // these assignments has no effect.
                        requestModel.Date = QuoteDetails.Date;

                        // Convert.ToInt32 turns a stored id of 42 into 42. A value outside the int
                        // range would throw an OverflowException, which the catch logs and
                        // rethrows.
                        int UserID = Convert.ToInt32(responseLaogin.UserID);
                        // The repository returns a new response object, and only EmailAddress is
                        // added to it here.
                        obj = QuoteRepository.UpdateQuoteForWebservice(requestModel, UserID);


                        // The email address comes from the login model, not from the login result,
                        // so it is the name the caller sent.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        // The outcome goes to the session log holder, as in AddQuote.
                        WebserviceLogModel model = getWebserviceLogModel(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, obj.ErrorType);
                        // Assigned only after a successful login and a repository call that did
                        // not throw.
                        SessionHelper.WebServiceLogLogSession = model;

                        // Dropping the request model reference has no further effect, since the
                        // block ends here.
                        requestModel = null;
                    }
                    else
                    {
                        // The caller's own user name is echoed back, together with the login
                        // check's messages below.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        obj.CustomMessage = responseLaogin.CustomMessage;
                        obj.SystemMessage = responseLaogin.SystemMessage;
                        obj.ActionName = responseLaogin.ActionName;
                        obj.ErrorType = responseLaogin.ErrorType;
                    }
                    responseLaogin = null;
                    // Forces a full collection before the reply is returned. obj stays alive
                    // because it is still referenced.
                    GC.Collect();
                    return obj;
                }
                else
                {
                    // Empty because no login was attempted on this path.
                    obj.EmailAddress = "";
                    obj.CustomMessage = "Your request is missing Authentication lines.";
                    obj.SystemMessage = "The server encountered an error processing the request. See server logs for more details.";
                    // This ActionName is shared with the catch, so the two failure paths of
                    // UpdateQuote are logged under the same name.
                    obj.ActionName = "UpdateQuote";
                    obj.ErrorType = "System";

                    ErrorLogHandling errorLog = new ErrorLogHandling();
                    // The caller's IP address from CommanHelper is logged with the entry, since
                    // there is no email address to identify the caller.
                    errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                    GC.Collect();
                    // Returned as an ordinary reply, not a fault.
                    return obj;

                }
            }
            catch (Exception ex)
            {
                obj.EmailAddress = "";
                // A fixed text for this operation. The actual exception message is stored
                // separately in SystemMessage.
                obj.CustomMessage = "Error generating at Update Quote Web Services.";
                obj.SystemMessage = ex.Message.ToString();
                obj.ActionName = "UpdateQuote";
                // "System" here as well, so exceptions and null bodies are indistinguishable by
                // ErrorType alone and differ only in their messages.
                obj.ErrorType = "System";

                ErrorLogHandling errorLog = new ErrorLogHandling();
                // The log is written before the rethrow, so every exception in this method leaves
                // one log entry.
                errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                GC.Collect();
                // Thrown again after logging, so the caller receives a fault.
                throw ex;
            }
        }

        /// <summary>
        /// Creates a customer relation from the request's name, address, contact and type fields.
        /// </summary>
        public ResponseRelationWebserviceModel AddRelation(RelationDetailsRequest RelationDetail)
        {
            // Unlike the other operations, this read sits outside the try. A failure here reaches
            // the caller without the log entry that the catch would write.
            ServerContext _ServerContext = (ServerContext)OperationContext.Current.IncomingMessageProperties["Credintial"];
            // Created after the credentials are read, so a failure of that read leaves no reply
            // object and no log entry at all.
            ResponseRelationWebserviceModel obj = new ResponseRelationWebserviceModel();

            try
            {
                // Only the body is tested for null. The credential object read above is used
                // without a null check.
                if (RelationDetail != null)
                {
                    // A fresh pair of repositories for this call only.
                    UserRepository UserRepository = new UserRepository();
                    IRelationRepository RelationRepository = new RelationRepository();
                    // check username and password if it belongs to webservice login
                    RequestLoginModel modelLogin = new RequestLoginModel();
                    // The user name is used as the login email address, as in the other
                    // operations.
                    modelLogin.EmailAddress = _ServerContext.UserName;
                    modelLogin.Password = _ServerContext.Password;

                    ResponseLoginModel responseLaogin = new ResponseLoginModel();
                    // The login result decides everything that follows. Its UserID is the only
                    // field that selects between the success and rejection branches.
                    responseLaogin = ((IUserRepository)UserRepository).GetWebServiceUserLogin(modelLogin);
                    // A null UserID means the login was rejected. Nothing is sent to the
                    // repository in that case.
                    if (responseLaogin.UserID != null)
                    {
                        // Unassigned members of the model keep their defaults. The mapping lists
                        // every field the relation request offers apart from the type list, which
                        // is reduced to one value below.
                        RequestRelationModel requestModel = new RequestRelationModel();
                        // Name and address fields are copied verbatim. No trimming, case change or
                        // format check happens in this layer.
                        requestModel.RelationName = RelationDetail.RelationName;
                        requestModel.ExternalReference = RelationDetail.ExternalReference;
                        requestModel.RelationEmailAddress = RelationDetail.RelationEmailAddress;
                        requestModel.City = RelationDetail.City;
                        requestModel.Phone = RelationDetail.Phone;

                        // Zipcode, street and house number parts are separate members and are
                        // passed on without being combined.
                        requestModel.Zipcode = RelationDetail.Zipcode;
                        requestModel.Street = RelationDetail.Street;
                        requestModel.HouseNr = RelationDetail.HouseNr;
                        requestModel.HouseNrExt = RelationDetail.HouseNrExt;
                        // ChangeSource is passed through as the caller sent it.
                        requestModel.ChangeSource = RelationDetail.ChangeSource;
                        // Only the first relation type is used. A null or empty RelationTypes list
                        // yields a null id, and a list with ids 5 and 7 yields 5, so the 7 is
                        // silently ignored.
                        requestModel.RelationTypeID = RelationDetail.RelationTypes?.FirstOrDefault()?.RelationTypeID;
                        requestModel.FirstName = RelationDetail.FirstName;
                        requestModel.MiddleName = RelationDetail.MiddleName;
                        requestModel.LastName = RelationDetail.LastName;
                        requestModel.Address = RelationDetail.Address;
                        // IBAN is copied as given. Any format or checksum check belongs to the
                        // repository.
                        requestModel.IBAN = RelationDetail.IBAN;
                        requestModel.PostalCity = RelationDetail.PostalCity;
                        // IsActive and Gender are copied without conversion.
                        requestModel.IsActive = RelationDetail.IsActive;
                        requestModel.Gender = RelationDetail.Gender;

                        // The login result's UserID becomes the acting user. For example, a stored
                        // 17 is passed as 17.
                        int UserID = Convert.ToInt32(responseLaogin.UserID);
                        // The authenticated user's id is passed to the repository with the mapped
                        // fields.
                        obj = RelationRepository.AddNewRelationForWebservice(requestModel, UserID);

                        // The reply takes the caller's user name as its EmailAddress, since the
                        // repository response has none of its own.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        // The success outcome is handed to the session log holder.
                        WebserviceLogModel model = getWebserviceLogModel(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, obj.ErrorType);
                        // The session holder receives this outcome only when the login succeeded
                        // and the repository did not throw.
                        SessionHelper.WebServiceLogLogSession = model;
                        // Clears a local that goes out of scope at the end of the block anyway.
                        requestModel = null;
                    }
                    else
                    {
                        // The rejection reply copies the login result's four message fields after
                        // this email address.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        obj.CustomMessage = responseLaogin.CustomMessage;
                        obj.SystemMessage = responseLaogin.SystemMessage;
                        obj.ActionName = responseLaogin.ActionName;
                        obj.ErrorType = responseLaogin.ErrorType;
                    }
                    // Clearing the login result before the forced collection on the next line.
                    responseLaogin = null;
                    GC.Collect();
                    return obj;
                }
                else
                {
                    // No login took place, so there is no email address to report.
                    obj.EmailAddress = "";
                    obj.CustomMessage = "Your request is missing Authentication lines.";
                    obj.SystemMessage = "The server encountered an error processing the request. See server logs for more details.";
                    // The same ActionName is used in the catch, so both failure paths are filed
                    // under AddRelation.
                    obj.ActionName = "AddRelation";
                    obj.ErrorType = "System";

                    ErrorLogHandling errorLog = new ErrorLogHandling();
                    // The IP address is the only caller identification in this entry.
                    errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                    GC.Collect();
                    // A null body is returned as a normal reply, not a fault.
                    return obj;

                }
            }
            catch (Exception ex)
            {
                // The email address is empty here because the login model is scoped to the try
                // block.
                obj.EmailAddress = "";
                // The exception's own message is kept in SystemMessage. This line gives the fixed
                // operation text.
                obj.CustomMessage = "Error generating at Add Relation Web Services.";
                obj.SystemMessage = ex.Message.ToString();
                obj.ActionName = "AddRelation";
                obj.ErrorType = "System";

                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Written before the rethrow. An exception from SaveWebServiceLog itself would
                // replace the original one.
                errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                GC.Collect();
                // Thrown again after logging.
                throw ex;
            }
        }

        /// <summary>
        /// Updates a customer relation. The field mapping is the same as AddRelation, and the
        /// repository's update method receives the model.
        /// </summary>
        public ResponseRelationWebserviceModel UpdateRelation(RelationDetailsRequest RelationDetail)
        {
            // This reply object survives only on the null-body, rejection and exception paths.
            ResponseRelationWebserviceModel obj = new ResponseRelationWebserviceModel();
            try
            {
                // Read inside the try, so a failure here is logged.
                ServerContext _ServerContext = (ServerContext)OperationContext.Current.IncomingMessageProperties["Credintial"];
                // The credentials have already been read at this point, so a missing credential
                // property fails before a null body is noticed.
                if (RelationDetail != null)
                {
                    // Repositories are local to this call.
                    UserRepository UserRepository = new UserRepository();
                    IRelationRepository RelationRepository = new RelationRepository();
                    // check username and password if it belongs to webservice login
                    RequestLoginModel modelLogin = new RequestLoginModel();
                    // The credentials' user name becomes the login email address and, later, the
                    // reply's EmailAddress.
                    modelLogin.EmailAddress = _ServerContext.UserName;
                    modelLogin.Password = _ServerContext.Password;

                    ResponseLoginModel responseLaogin = new ResponseLoginModel();
                    // A null login result would make the UserID test throw and end in the catch.
                    responseLaogin = ((IUserRepository)UserRepository).GetWebServiceUserLogin(modelLogin);
                    // A null UserID means the login was rejected.
                    if (responseLaogin.UserID != null)
                    {
                        // The mapping matches AddRelation field for field. A field added to one
                        // method must be added to the other to keep the two in step.
                        RequestRelationModel requestModel = new RequestRelationModel();
                        // Copied verbatim without lookup. Which relation gets updated is decided
                        // by the repository, presumably from ExternalReference, but nothing here
                        // matches on it.
                        requestModel.RelationName = RelationDetail.RelationName;
                        requestModel.ExternalReference = RelationDetail.ExternalReference;
                        requestModel.RelationEmailAddress = RelationDetail.RelationEmailAddress;
                        requestModel.City = RelationDetail.City;
                        requestModel.Phone = RelationDetail.Phone;

                        // Address parts are passed as separate members, unchanged.
                        requestModel.Zipcode = RelationDetail.Zipcode;
                        requestModel.Street = RelationDetail.Street;
                        requestModel.HouseNr = RelationDetail.HouseNr;
                        requestModel.HouseNrExt = RelationDetail.HouseNrExt;
                        requestModel.ChangeSource = RelationDetail.ChangeSource;
                        // As in AddRelation, only the first entry's RelationTypeID is kept. A null
                        // or empty list yields null.
                        requestModel.RelationTypeID = RelationDetail.RelationTypes?.FirstOrDefault()?.RelationTypeID;
                        requestModel.FirstName = RelationDetail.FirstName;
                        requestModel.MiddleName = RelationDetail.MiddleName;
                        requestModel.LastName = RelationDetail.LastName;
                        requestModel.Address = RelationDetail.Address;
                        // Passed as the caller sent it. No check happens in this layer.
                        requestModel.IBAN = RelationDetail.IBAN;
                        requestModel.PostalCity = RelationDetail.PostalCity;
                        requestModel.IsActive = RelationDetail.IsActive;
                        requestModel.Gender = RelationDetail.Gender;

                        // Convert.ToInt32 of a stored 17 gives 17. An out-of-range value throws
                        // OverflowException into the catch.
                        int UserID = Convert.ToInt32(responseLaogin.UserID);
                        // The authenticated user's id is passed along with the model.
                        obj = RelationRepository.UpdateRelationForWebservice(requestModel, UserID);

                        // The caller's user name is added because the repository response does not
                        // carry it.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        // Builds the log entry from the reply's final values, after EmailAddress
                        // has been set, so the entry includes it.
                        WebserviceLogModel model = getWebserviceLogModel(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, obj.ErrorType);
                        // Set only after a successful login and repository call.
                        SessionHelper.WebServiceLogLogSession = model;

                        requestModel = null;
                    }
                    else
                    {
                        // A rejected login echoes the caller's user name with the login check's
                        // messages.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        obj.CustomMessage = responseLaogin.CustomMessage;
                        obj.SystemMessage = responseLaogin.SystemMessage;
                        obj.ActionName = responseLaogin.ActionName;
                        obj.ErrorType = responseLaogin.ErrorType;
                    }
                    // The login result is cleared before the forced collection.
                    responseLaogin = null;
                    GC.Collect();
                    // Either the repository's response or the rejection copy is returned.
                    return obj;
                }
                else
                {
                    // Empty because no login was attempted.
                    obj.EmailAddress = "";
                    obj.CustomMessage = "Your request is missing Authentication lines.";
                    obj.SystemMessage = "The server encountered an error processing the request. See server logs for more details.";
                    // Shared with the catch, so the log groups both failure paths under
                    // UpdateRelation.
                    obj.ActionName = "UpdateRelation";
                    obj.ErrorType = "System";

                    ErrorLogHandling errorLog = new ErrorLogHandling();
                    // The entry carries the caller's IP address in place of an email address.
                    errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                    GC.Collect();
                    return obj;

                }
            }
            catch (Exception ex)
            {
                // The login model is out of scope in the catch, so no caller name can be reported.
                obj.EmailAddress = "";
                obj.CustomMessage = "Error generating at Update Relation Web Services.";
                obj.SystemMessage = ex.Message.ToString();
                // Same ActionName as the null-body path.
                obj.ActionName = "UpdateRelation";
                obj.ErrorType = "System";

                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Logged before the rethrow.
                errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                GC.Collect();
                // Thrown again after logging.
                throw ex;
            }
        }

        /// <summary>
        /// Deletes a quote identified only by its external reference.
        /// </summary>
        public ResponseWebserviceModel DeleteQuote(DeleteQuoteRequest DeleteQuoteDetail)
        {
            // The base response type is enough here because a delete returns no entity data.
            ResponseWebserviceModel obj = new ResponseWebserviceModel();
            try
            {
                ServerContext _ServerContext = (ServerContext)OperationContext.Current.IncomingMessageProperties["Credintial"];
                // As elsewhere, the credentials were read before this check.
                if (DeleteQuoteDetail != null)
                {
                    UserRepository UserRepository = new UserRepository();
                    // The quote repository is created even though only its delete method is used.
                    IQuoteRepository QuoteRepository = new QuoteRepository();
                    // check username and password if it belongs to webservice login
                    RequestLoginModel modelLogin = new RequestLoginModel();
                    modelLogin.EmailAddress = _ServerContext.UserName;
                    modelLogin.Password = _ServerContext.Password;

                    ResponseLoginModel responseLaogin = new ResponseLoginModel();
                    // A null login result would throw at the UserID test and end in the catch.
                    responseLaogin = ((IUserRepository)UserRepository).GetWebServiceUserLogin(modelLogin);
                    // The login check still gates the delete, even though the user id is not used
                    // afterwards.
                    if (responseLaogin.UserID != null)
                    {
                        // The delete model carries a single key field.
                        RequestDeleteQuoteModel requestModel = new RequestDeleteQuoteModel();
                        // No null or empty check is made on ExternalReference, so such a request
                        // still reaches DeleteQuoteForWebservice.
                        requestModel.ExternalReference = DeleteQuoteDetail.ExternalReference;
                        // Unlike add and update, the delete call receives no user id, only the
                        // external reference.
                        obj = QuoteRepository.DeleteQuoteForWebservice(requestModel);
                        // The caller's user name is added to the repository's delete response.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        // The log entry uses the delete response's messages as returned by the
                        // repository.
                        WebserviceLogModel model = getWebserviceLogModel(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, obj.ErrorType);
                        SessionHelper.WebServiceLogLogSession = model;
                    }
                    else
                    {
                        // A rejected login echoes the caller's user name with the login messages.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        obj.CustomMessage = responseLaogin.CustomMessage;
                        obj.SystemMessage = responseLaogin.SystemMessage;
                        obj.ActionName = responseLaogin.ActionName;
                        obj.ErrorType = responseLaogin.ErrorType;
                    }
                    responseLaogin = null;
                    // These locals are cleared before the forced collection. The method returns
                    // right after.
                    QuoteRepository = null;
                    modelLogin = null;
                    GC.Collect();
                    return obj;
                }
                else
                {
                    // Empty because no login was attempted.
                    obj.EmailAddress = "";
                    obj.CustomMessage = "Your request is missing Authentication lines.";
                    obj.SystemMessage = "The server encountered an error processing the request. See server logs for more details.";
                    // Shared with the catch below.
                    obj.ActionName = "DeleteQuote";
                    obj.ErrorType = "System";

                    ErrorLogHandling errorLog = new ErrorLogHandling();
                    // Logs the null-body case with the caller's IP address.
                    errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                    GC.Collect();
                    return obj;

                }
            }
            catch (Exception ex)
            {
                obj.EmailAddress = "";
                // The exception detail follows in SystemMessage.
                obj.CustomMessage = "Error generating at Delete Quote Web Services.";
                obj.SystemMessage = ex.Message.ToString();
                obj.ActionName = "DeleteQuote";
                obj.ErrorType = "System";

                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Written before the rethrow, so each failed delete leaves one log entry.
                errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                GC.Collect();
                // Thrown again after logging.
                throw ex;
            }
        }

        #endregion

        #region SourceRecord Web Services

        /// <summary>
        /// Creates a source record from the request's response code, form id, XML payloads and key
        /// field/value pairs.
        /// </summary>
        public ResponseSourceRecordWebserviceModel AddSourceRecord(SourceRecordDetailRequest SourceRecordDetail)
        {
            // Replaced by the repository's response on success.
            ResponseSourceRecordWebserviceModel obj = new ResponseSourceRecordWebserviceModel();
            try
            {
                ServerContext _ServerContext = (ServerContext)OperationContext.Current.IncomingMessageProperties["Credintial"];
                // The credentials were already read. A missing property fails in the catch before
                // this test.
                if (SourceRecordDetail != null)
                {
                    UserRepository UserRepository = new UserRepository();
                    // The source records repository is local to this call.
                    ISourceRecordsRepository SourceRecordRepository = new SourceRecordsRepository();
                    // check username and password if it belongs to webservice login
                    RequestLoginModel modelLogin = new RequestLoginModel();
                    modelLogin.EmailAddress = _ServerContext.UserName;
                    modelLogin.Password = _ServerContext.Password;

                    ResponseLoginModel responseLaogin = new ResponseLoginModel();
                    // A null result here would throw at the UserID test.
                    responseLaogin = ((IUserRepository)UserRepository).GetWebServiceUserLogin(modelLogin);
                    // A null UserID means the login was rejected.
                    if (responseLaogin.UserID != null)
                    {
                        // Fields the request does not list keep the model's defaults.
                        RequestSourceRecordModel requestModel = new RequestSourceRecordModel();
                        // ResponseCode is copied as is. DeleteSourceRecord uses the same field as
                        // its only key.
                        requestModel.ResponseCode = SourceRecordDetail.ResponseCode;
                        requestModel.ChangeSource = SourceRecordDetail.ChangeSource;
                        // The form id is converted here. A value that Convert cannot read throws,
                        // and the exception is caught below, logged and thrown again.
                        requestModel.WebFormID = Convert.ToInt32(SourceRecordDetail.WebFormID);
                        // The XML payloads are passed as text. Nothing here parses them, so
                        // malformed XML is not detected in this layer.
                        requestModel.InputXML = SourceRecordDetail.InputXML;
                        requestModel.OutputXML = SourceRecordDetail.OutputXML;
                        // Status is converted the same way, so an unreadable status also ends in
                        // the catch.
                        requestModel.Status = Convert.ToInt32(SourceRecordDetail.Status);
                        // KeyFields and KeyValues are assigned separately. Nothing here checks
                        // that they match in number or order.
                        requestModel.KeyFields = SourceRecordDetail.KeyFields;
                        requestModel.KeyValues = SourceRecordDetail.KeyValues;

                        // The acting user's id, converted from the login result.
                        int UserID = Convert.ToInt32(responseLaogin.UserID);
                        // The authenticated user's id is passed along with the model.
                        obj = SourceRecordRepository.AddNewSourceRecordForWebservice(requestModel, UserID);

                        // The caller's user name is added to the repository response.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        // The log entry is built after EmailAddress is set, so it includes the
                        // caller's name.
                        WebserviceLogModel model = getWebserviceLogModel(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, obj.ErrorType);
                        SessionHelper.WebServiceLogLogSession = model;
                        requestModel = null;
                    }
                    else
                    {
                        // A rejected login echoes the supplied user name with the login messages.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        obj.CustomMessage = responseLaogin.CustomMessage;
                        obj.SystemMessage = responseLaogin.SystemMessage;
                        obj.ActionName = responseLaogin.ActionName;
                        obj.ErrorType = responseLaogin.ErrorType;
                    }
                    // These locals are cleared just before the forced collection and the return.
                    modelLogin = null;
                    responseLaogin = null;
                    GC.Collect();
                    return obj;
                }
                else
                {
                    // Empty because no login was attempted.
                    obj.EmailAddress = "";
                    obj.CustomMessage = "Your request is missing Authentication lines.";
                    obj.SystemMessage = "The server encountered an error processing the request. See server logs for more details.";
                    // The ActionName here is the spaced text "Add Source Records", which differs
                    // from the method name. Log searches for this operation need that text.
                    obj.ActionName = "Add Source Records";
                    obj.ErrorType = "System";

                    ErrorLogHandling errorLog = new ErrorLogHandling();
                    // Logs the null-body case with the caller's IP address.
                    errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                    GC.Collect();
                    return obj;
                }
            }
            catch (Exception ex)
            {
                obj.EmailAddress = "";
                // The fixed operation text. The exception detail goes into SystemMessage.
                obj.CustomMessage = "Error generating at Add Source Records Web Services.";
                obj.SystemMessage = ex.Message.ToString();
                obj.ActionName = "Add Source Records";
                obj.ErrorType = "System";

                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Logged before the rethrow.
                errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                GC.Collect();
                // Thrown again after logging.
                throw ex;
            }
        }

        /// <summary>
        /// Updates a source record. The field mapping and conversions are the same as in
        /// AddSourceRecord.
        /// </summary>
        public ResponseSourceRecordWebserviceModel UpdateSourceRecord(SourceRecordDetailRequest SourceRecordDetail)
        {
            // Kept only on the failure and rejection paths.
            ResponseSourceRecordWebserviceModel obj = new ResponseSourceRecordWebserviceModel();
            try
            {
                ServerContext _ServerContext = (ServerContext)OperationContext.Current.IncomingMessageProperties["Credintial"];
                // Credentials were already read. A missing credential property fails before a null
                // body is noticed.
                if (SourceRecordDetail != null)
                {
                    UserRepository UserRepository = new UserRepository();
                    // The repository is local to this call and is cleared before returning.
                    ISourceRecordsRepository SourceRecordRepository = new SourceRecordsRepository();
                    // check username and password if it belongs to webservice login
                    RequestLoginModel modelLogin = new RequestLoginModel();
                    modelLogin.EmailAddress = _ServerContext.UserName;
                    modelLogin.Password = _ServerContext.Password;

                    ResponseLoginModel responseLaogin = new ResponseLoginModel();
                    // A null login result would throw at the UserID test.
                    responseLaogin = ((IUserRepository)UserRepository).GetWebServiceUserLogin(modelLogin);
                    // A null UserID means the login was rejected.
                    if (responseLaogin.UserID != null)
                    {
                        // Same mapping as AddSourceRecord. The two must be changed together to
                        // stay in step.
                        RequestSourceRecordModel requestModel = new RequestSourceRecordModel();
                        requestModel.ResponseCode = SourceRecordDetail.ResponseCode;
                        requestModel.ChangeSource = SourceRecordDetail.ChangeSource;
                        // An unreadable form id throws into the catch below.
                        requestModel.WebFormID = Convert.ToInt32(SourceRecordDetail.WebFormID);
                        // XML payloads are passed on as unparsed text.
                        requestModel.InputXML = SourceRecordDetail.InputXML;
                        requestModel.OutputXML = SourceRecordDetail.OutputXML;
                        // Status is converted the same way: null gives 0, and unreadable text
                        // throws into the catch.
                        requestModel.Status = Convert.ToInt32(SourceRecordDetail.Status);
                        // Key fields and values are passed separately, with no check that they
                        // line up.
                        requestModel.KeyFields = SourceRecordDetail.KeyFields;
                        requestModel.KeyValues = SourceRecordDetail.KeyValues;

                        // The acting user's id, taken from the login result.
                        int UserID = Convert.ToInt32(responseLaogin.UserID);
                        // The repository's update method receives the model and the user id.
                        obj = SourceRecordRepository.UpdateSourceRecordForWebservice(requestModel, UserID);
                        // The caller's user name is added to the repository response.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        // Built from the reply's final values, including the email address just
                        // set.
                        WebserviceLogModel model = getWebserviceLogModel(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, obj.ErrorType);
                        SessionHelper.WebServiceLogLogSession = model;

                        requestModel = null;
                    }
                    else
                    {
                        // Rejected login: the caller's user name together with the login messages.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        obj.CustomMessage = responseLaogin.CustomMessage;
                        obj.SystemMessage = responseLaogin.SystemMessage;
                        obj.ActionName = responseLaogin.ActionName;
                        obj.ErrorType = responseLaogin.ErrorType;
                    }
                    // Locals are cleared before the forced collection and the return.
                    modelLogin = null;
                    responseLaogin = null;
                    SourceRecordRepository = null;
                    GC.Collect();
                    return obj;
                }
                else
                {
                    // Empty because no login was attempted.
                    obj.EmailAddress = "";
                    obj.CustomMessage = "Your request is missing Authentication lines.";
                    obj.SystemMessage = "The server encountered an error processing the request. See server logs for more details.";
                    // This ActionName is also used in the catch.
                    obj.ActionName = "UpdateSourceRecord";
                    obj.ErrorType = "System";

                    ErrorLogHandling errorLog = new ErrorLogHandling();
                    // Logs the null-body case with the caller's IP address.
                    errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                    GC.Collect();
                    return obj;

                }
            }
            catch (Exception ex)
            {
                obj.EmailAddress = "";
                obj.CustomMessage = "Error generating at Update Quote Web Services.";
                // The exception's message is recorded for the log and the reply.
                obj.SystemMessage = ex.Message.ToString();
                obj.ActionName = "UpdateSourceRecord";
                obj.ErrorType = "System";

                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Logged before the rethrow.
                errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                GC.Collect();
                // Thrown again after logging.
                throw ex;
            }
        }

        /// <summary>
        /// Deletes a source record identified by its response code.
        /// </summary>
        public ResponseWebserviceModel DeleteSourceRecord(DeleteSourceRecordRequest DeleteSourceRecordDetail)
        {
            // The base response type is used because a delete returns only messages.
            ResponseWebserviceModel obj = new ResponseWebserviceModel();
            try
            {
                ServerContext _ServerContext = (ServerContext)OperationContext.Current.IncomingMessageProperties["Credintial"];
                // The credentials were read first, so this test is reached only once they have
                // been cast.
                if (DeleteSourceRecordDetail != null)
                {
                    UserRepository UserRepository = new UserRepository();
                    // A new repository for this single call.
                    ISourceRecordsRepository SourceRecordRepository = new SourceRecordsRepository();
                    // check username and password if it belongs to webservice login
                    RequestLoginModel modelLogin = new RequestLoginModel();
                    modelLogin.EmailAddress = _ServerContext.UserName;
                    modelLogin.Password = _ServerContext.Password;

                    ResponseLoginModel responseLaogin = new ResponseLoginModel();
                    // A null result would throw at the UserID test below.
                    responseLaogin = ((IUserRepository)UserRepository).GetWebServiceUserLogin(modelLogin);
                    // The login check gates the delete. No user id is passed on afterwards.
                    if (responseLaogin.UserID != null)
                    {
                        // The delete model carries only one key.
                        RequestDeleteSourceRecordModel requestModel = new RequestDeleteSourceRecordModel();
                        // The response code is the only key. It is not checked for null or empty
                        // here.
                        requestModel.ResponseCode = DeleteSourceRecordDetail.ResponseCode;
                        // Only the response code reaches the repository.
                        obj = SourceRecordRepository.DeleteSourceRecordForWebservice(requestModel);
                        // The caller's user name is added to the delete response.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        // The log entry reflects the repository's outcome messages.
                        WebserviceLogModel model = getWebserviceLogModel(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, obj.ErrorType);
                        SessionHelper.WebServiceLogLogSession = model;

                    }
                    else
                    {
                        // Rejected login: the caller's user name with the login messages.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        obj.CustomMessage = responseLaogin.CustomMessage;
                        obj.SystemMessage = responseLaogin.SystemMessage;
                        obj.ActionName = responseLaogin.ActionName;
                        obj.ErrorType = responseLaogin.ErrorType;
                    }
                    // Locals are cleared before the forced collection.
                    modelLogin = null;
                    SourceRecordRepository = null;
                    responseLaogin = null;
                    GC.Collect();
                    return obj;
                }
                else
                {
                    // Empty because no login was attempted.
                    obj.EmailAddress = "";
                    obj.CustomMessage = "Your request is missing Authentication lines.";
                    obj.SystemMessage = "The server encountered an error processing the request. See server logs for more details.";
                    // This ActionName is shared with the catch.
                    obj.ActionName = "DeleteSourceRecord";
                    obj.ErrorType = "System";

                    ErrorLogHandling errorLog = new ErrorLogHandling();
                    // Logs the null-body case with the caller's IP address.
                    errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                    GC.Collect();
                    return obj;

                }
            }
            catch (Exception ex)
            {
                obj.EmailAddress = "";
                obj.CustomMessage = "Error generating at Delete Lead Web Services.";
                // The exception detail that reaches the log.
                obj.SystemMessage = ex.Message.ToString();
                obj.ActionName = "DeleteSourceRecord";
                obj.ErrorType = "System";

                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Logged before the rethrow.
                errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                GC.Collect();
                // Thrown again after logging.
                throw ex;
            }
        }
        #endregion

        #region Lead Web Services

        /// <summary>
        /// Creates a lead. Every field of the request, including the mail preference flags, is
        /// copied onto the repository model.
        /// </summary>
        public ResponseLeadWebserviceModel AddLead(LeadDetailsRequest LeadDetail)
        {
            // Replaced by the repository's response on success.
            ResponseLeadWebserviceModel obj = new ResponseLeadWebserviceModel();

            try
            {

                ServerContext _ServerContext = (ServerContext)OperationContext.Current.IncomingMessageProperties["Credintial"];
                // The credentials were read above, so a missing property fails before this null
                // test.
                if (LeadDetail != null)
                {
                    UserRepository UserRepository = new UserRepository();
                    // A lead repository local to this call.
                    ILeadRepository LeadRepository = new LeadRepository();
                    // check username and password if it belongs to webservice login
                    RequestLoginModel modelLogin = new RequestLoginModel();
                    modelLogin.EmailAddress = _ServerContext.UserName;
                    modelLogin.Password = _ServerContext.Password;

                    ResponseLoginModel responseLaogin = new ResponseLoginModel();
                    // A null login result would throw at the UserID test.
                    responseLaogin = ((IUserRepository)UserRepository).GetWebServiceUserLogin(modelLogin);
                    // A null UserID means the login was rejected.
                    if (responseLaogin.UserID != null)
                    {
                        // The mapping below is the widest in the service. Any field left out would
                        // reach the repository at its default value.
                        RequestLeadModel requestModel = new RequestLeadModel();
                        // The import and data ids are copied as given, with no lookup here.
                        requestModel.LeadImportID = LeadDetail.LeadImportID;
                        requestModel.DataID = LeadDetail.DataID;
                        requestModel.LeadSourceChannelID = LeadDetail.LeadSourceChannelID;
                        requestModel.LeadSourceOriginID = LeadDetail.LeadSourceOriginID;
                        requestModel.LeadSourceActionID = LeadDetail.LeadSourceActionID;
                        // LeadStatus and LeadPhase are passed unchanged. Their valid values are
                        // decided by the repository.
                        requestModel.LeadStatus = LeadDetail.LeadStatus;
                        requestModel.Postalcode = LeadDetail.Postalcode;
                        requestModel.RelationID = LeadDetail.RelationID;
                        requestModel.ExternalReference = LeadDetail.ExternalReference;
                        requestModel.LeadPhase = LeadDetail.LeadPhase;

                        // Startdate is copied without conversion.
                        requestModel.Startdate = LeadDetail.Startdate;
                        requestModel.Firstname = LeadDetail.Firstname;
                        requestModel.Middlename = LeadDetail.Middlename;
                        requestModel.Lastname = LeadDetail.Lastname;
                        requestModel.HouseNr = LeadDetail.HouseNr;
                        requestModel.HouseNrExt = LeadDetail.HouseNrExt;
                        requestModel.Street = LeadDetail.Street;
                        requestModel.City = LeadDetail.City;
                        requestModel.Phone = LeadDetail.Phone;
                        requestModel.Mobile = LeadDetail.Mobile;

                        // This Email is the lead's own address and is unrelated to the
                        // EmailAddress on the reply, which is the caller's user name.
                        requestModel.Email = LeadDetail.Email;
                        requestModel.Comment = LeadDetail.Comment;
                        requestModel.ExternalID = LeadDetail.ExternalID;
                        requestModel.MessageID = LeadDetail.MessageID;
                        requestModel.AnalyticsID = LeadDetail.AnalyticsID;
                        requestModel.ObjectID = LeadDetail.ObjectID;
                        requestModel.Division = LeadDetail.Division;
                        requestModel.Additions = LeadDetail.Additions;
                        requestModel.ReminderTime = LeadDetail.ReminderTime;
                        // IsAppointment and IsConfirmation are copied as is. No consistency check
                        // between them is made here.
                        requestModel.IsAppointment = LeadDetail.IsAppointment;
                        requestModel.IsConfirmation = LeadDetail.IsConfirmation;

                        requestModel.CampaignID = LeadDetail.CampaignID;
                        requestModel.IsAppointmentSpecification = LeadDetail.IsAppointmentSpecification;
                        requestModel.CountryID = LeadDetail.CountryID;
                        requestModel.LanguageID = LeadDetail.LanguageID;
                        requestModel.RelationOrigin = LeadDetail.RelationOrigin;
                        // Relation is assigned as the request's value, alongside RelationID and
                        // RelationOrigin. Nothing here decides which of them the repository uses.
                        requestModel.Relation = LeadDetail.Relation;
                        requestModel.ReminderDate = LeadDetail.ReminderDate;
                        // Response codes are passed through exactly as received.
                        requestModel.SourceRecordResponseCodes = LeadDetail.SourceRecordResponseCodes;
                        requestModel.SourceURL = LeadDetail.SourceURL;
                        requestModel.LeadFlowID = LeadDetail.LeadFlowID;
                        // InfoMail and the three mail flags that follow are mapped only on create.
                        // UpdateLead leaves them at their defaults.
                        requestModel.InfoMail = LeadDetail.InfoMail;

                        requestModel.ProductMail = LeadDetail.ProductMail;
                        requestModel.ActionMail = LeadDetail.ActionMail;
                        requestModel.NewsLetter = LeadDetail.NewsLetter;
                        // LeadSourceProductID and the priority reference are copied unchanged.
                        requestModel.LeadSourceProductID = LeadDetail.LeadSourceProductID;
                        requestModel.LeadPriorityExternalReference = LeadDetail.LeadPriorityExternalReference;
                        // Gender is the last field mapped before the repository call.
                        requestModel.Gender = LeadDetail.Gender;

                        // The acting user's id. For example, a stored 8 becomes 8, and an
                        // out-of-range value throws into the catch.
                        int UserID = Convert.ToInt32(responseLaogin.UserID);
                        // The authenticated user's id is passed along with the model.
                        obj = LeadRepository.AddNewLeadForWebservice(requestModel, UserID);
                        // The caller's user name is added to the repository response.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        // Built after EmailAddress is set, so the entry includes it.
                        WebserviceLogModel model = getWebserviceLogModel(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, obj.ErrorType);
                        SessionHelper.WebServiceLogLogSession = model;

                        requestModel = null;
                    }
                    else
                    {
                        // Rejected login: the caller's user name with the login messages.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        obj.CustomMessage = responseLaogin.CustomMessage;
                        obj.SystemMessage = responseLaogin.SystemMessage;
                        obj.ActionName = responseLaogin.ActionName;
                        obj.ErrorType = responseLaogin.ErrorType;
                    }
                    // Locals are cleared before the forced collection and the return.
                    LeadRepository = null;
                    responseLaogin = null;
                    GC.Collect();
                    return obj;

                }
                else
                {
                    // Empty because no login was attempted.
                    obj.EmailAddress = "";
                    obj.CustomMessage = "Your request is missing Authentication lines.";
                    obj.SystemMessage = "The server encountered an error processing the request. See server logs for more details.";
                    // The spaced ActionName "Add Leads" is what the log records for this
                    // operation.
                    obj.ActionName = "Add Leads";
                    obj.ErrorType = "System";

                    ErrorLogHandling errorLog = new ErrorLogHandling();
                    // Logs the null-body case with the caller's IP address.
                    errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                    GC.Collect();
                    return obj;
                }
            }
            catch (Exception ex)
            {
                obj.EmailAddress = "";
                // The fixed text. The exception detail follows in SystemMessage.
                obj.CustomMessage = "Error generating at Add Leads Web Services.";
                obj.SystemMessage = ex.Message.ToString();
                obj.ActionName = "Add Leads";
                obj.ErrorType = "System";

                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Logged before the rethrow.
                errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                GC.Collect();
                // Thrown again after logging.
                throw ex;
            }
        }

        /// <summary>
        /// Updates a lead. Unlike AddLead, this mapping does not copy InfoMail, ProductMail,
        /// ActionMail or NewsLetter.
        /// </summary>
        public ResponseLeadWebserviceModel UpdateLead(LeadDetailsRequest LeadDetail)
        {
            // Kept only on the failure and rejection paths.
            ResponseLeadWebserviceModel obj = new ResponseLeadWebserviceModel();

            try
            {

                ServerContext _ServerContext = (ServerContext)OperationContext.Current.IncomingMessageProperties["Credintial"];
                // Credentials were already read. A missing property fails before this test.
                if (LeadDetail != null)
                {
                    UserRepository UserRepository = new UserRepository();
                    // A fresh lead repository for this call.
                    ILeadRepository LeadRepository = new LeadRepository();
                    // check username and password if it belongs to webservice login
                    RequestLoginModel modelLogin = new RequestLoginModel();
                    modelLogin.EmailAddress = _ServerContext.UserName;
                    modelLogin.Password = _ServerContext.Password;

                    ResponseLoginModel responseLaogin = new ResponseLoginModel();
                    // A null result would throw at the UserID test.
                    responseLaogin = ((IUserRepository)UserRepository).GetWebServiceUserLogin(modelLogin);
                    // A null UserID means the login was rejected.
                    if (responseLaogin.UserID != null)
                    {
                        // Same field list as AddLead except for the four mail flags. Those reach
                        // the repository at their default values, whatever the request held.
                        RequestLeadModel requestModel = new RequestLeadModel();
                        // Identifiers are copied as given. Which lead gets updated is decided by
                        // the repository.
                        requestModel.LeadImportID = LeadDetail.LeadImportID;
                        requestModel.DataID = LeadDetail.DataID;
                        requestModel.LeadSourceChannelID = LeadDetail.LeadSourceChannelID;
                        requestModel.LeadSourceOriginID = LeadDetail.LeadSourceOriginID;
                        requestModel.LeadSourceActionID = LeadDetail.LeadSourceActionID;
                        requestModel.LeadStatus = LeadDetail.LeadStatus;
                        requestModel.Postalcode = LeadDetail.Postalcode;
                        requestModel.RelationID = LeadDetail.RelationID;
                        requestModel.ExternalReference = LeadDetail.ExternalReference;
                        requestModel.LeadPhase = LeadDetail.LeadPhase;

                        // Name, address and contact fields are copied without trimming or checks.
                        requestModel.Startdate = LeadDetail.Startdate;
                        requestModel.Firstname = LeadDetail.Firstname;
                        requestModel.Middlename = LeadDetail.Middlename;
                        requestModel.Lastname = LeadDetail.Lastname;
                        requestModel.HouseNr = LeadDetail.HouseNr;
                        requestModel.HouseNrExt = LeadDetail.HouseNrExt;
                        requestModel.Street = LeadDetail.Street;
                        requestModel.City = LeadDetail.City;
                        requestModel.Phone = LeadDetail.Phone;
                        requestModel.Mobile = LeadDetail.Mobile;

                        // The lead's own email address, distinct from the caller's user name
                        // reported on the reply.
                        requestModel.Email = LeadDetail.Email;
                        requestModel.Comment = LeadDetail.Comment;
                        requestModel.ExternalID = LeadDetail.ExternalID;
                        requestModel.MessageID = LeadDetail.MessageID;
                        requestModel.AnalyticsID = LeadDetail.AnalyticsID;
                        requestModel.ObjectID = LeadDetail.ObjectID;
                        requestModel.Division = LeadDetail.Division;
                        requestModel.Additions = LeadDetail.Additions;
                        requestModel.ReminderTime = LeadDetail.ReminderTime;
                        requestModel.IsAppointment = LeadDetail.IsAppointment;
                        requestModel.IsConfirmation = LeadDetail.IsConfirmation;

                        requestModel.CampaignID = LeadDetail.CampaignID;
                        requestModel.IsAppointmentSpecification = LeadDetail.IsAppointmentSpecification;
                        requestModel.CountryID = LeadDetail.CountryID;
                        requestModel.LanguageID = LeadDetail.LanguageID;
                        requestModel.RelationOrigin = LeadDetail.RelationOrigin;
                        requestModel.Relation = LeadDetail.Relation;
                        requestModel.ReminderDate = LeadDetail.ReminderDate;
                        // Response codes are passed through unchanged.
                        requestModel.SourceRecordResponseCodes = LeadDetail.SourceRecordResponseCodes;
                        requestModel.SourceURL = LeadDetail.SourceURL;
                        requestModel.LeadFlowID = LeadDetail.LeadFlowID;
                        // The product and priority references are copied, but the mail flags that
                        // AddLead sets just before them are not.
                        requestModel.LeadSourceProductID = LeadDetail.LeadSourceProductID;
                        requestModel.LeadPriorityExternalReference = LeadDetail.LeadPriorityExternalReference;

                        // Gender is copied unchanged.
                        requestModel.Gender = LeadDetail.Gender;

                        // The acting user's id, converted from the login result.
                        int UserID = Convert.ToInt32(responseLaogin.UserID);
                        // The repository's update method receives the model and the user id.
                        obj = LeadRepository.UpdateLeadForWebservice(requestModel, UserID);
                        // The caller's user name is added to the repository response.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        // The log entry reflects the repository's outcome and the caller's name.
                        WebserviceLogModel model = getWebserviceLogModel(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, obj.ErrorType);
                        SessionHelper.WebServiceLogLogSession = model;

                        requestModel = null;
                    }
                    else
                    {
                        // Rejected login: the caller's user name with the login messages.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        obj.CustomMessage = responseLaogin.CustomMessage;
                        obj.SystemMessage = responseLaogin.SystemMessage;
                        obj.ActionName = responseLaogin.ActionName;
                        obj.ErrorType = responseLaogin.ErrorType;
                    }
                    // Locals are cleared before the forced collection.
                    LeadRepository = null;
                    responseLaogin = null;
                    GC.Collect();
                    return obj;
                }
                else
                {
                    // Empty because no login was attempted.
                    obj.EmailAddress = "";
                    obj.CustomMessage = "Your request is missing Authentication lines.";
                    obj.SystemMessage = "The server encountered an error processing the request. See server logs for more details.";
                    // "Update Leads" is shared with the catch below.
                    obj.ActionName = "Update Leads";
                    obj.ErrorType = "System";

                    ErrorLogHandling errorLog = new ErrorLogHandling();
                    // Logs the null-body case with the caller's IP address.
                    errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                    GC.Collect();
                    return obj;

                }
            }
            catch (Exception ex)
            {
                obj.EmailAddress = "";
                // The exception detail follows in SystemMessage.
                obj.CustomMessage = "Error generating at Update Leads Web Services.";
                obj.SystemMessage = ex.Message.ToString();
                obj.ActionName = "Update Leads";
                obj.ErrorType = "System";

                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Logged before the rethrow.
                errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                GC.Collect();
                // Thrown again after logging.
                throw ex;
            }
        }

        /// <summary>
        /// Deletes a lead identified by its external reference.
        /// </summary>
        public ResponseWebserviceModel DeleteLead(DeleteLeadRequest DeleteLeadDetail)
        {
            // The base response type, since a delete returns only messages.
            ResponseWebserviceModel obj = new ResponseWebserviceModel();
            try
            {
                ServerContext _ServerContext = (ServerContext)OperationContext.Current.IncomingMessageProperties["Credintial"];
                // The credentials were read before this test.
                if (DeleteLeadDetail != null)
                {
                    UserRepository UserRepository = new UserRepository();
                    // A fresh lead repository for this call.
                    ILeadRepository LeadRepository = new LeadRepository();
                    // check username and password if it belongs to webservice login
                    RequestLoginModel modelLogin = new RequestLoginModel();
                    modelLogin.EmailAddress = _ServerContext.UserName;
                    modelLogin.Password = _ServerContext.Password;

                    ResponseLoginModel responseLaogin = new ResponseLoginModel();
                    // A null login result would throw at the UserID test.
                    responseLaogin = ((IUserRepository)UserRepository).GetWebServiceUserLogin(modelLogin);
                    // The login check gates the delete. No user id is passed on afterwards.
                    if (responseLaogin.UserID != null)
                    {
                        // The delete model carries a single key.
                        RequestDeleteLeadModel requestModel = new RequestDeleteLeadModel();
                        // No null or empty check is made on ExternalReference, so the repository
                        // decides how to treat a blank key.
                        requestModel.ExternalReference = DeleteLeadDetail.ExternalReference;
                        // Only the external reference reaches the repository.
                        obj = LeadRepository.DeleteLeadForWebservice(requestModel);
                        // The caller's user name is added to the delete response.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        // The log entry carries the repository's outcome messages.
                        WebserviceLogModel model = getWebserviceLogModel(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, obj.ErrorType);
                        SessionHelper.WebServiceLogLogSession = model;

                    }
                    else
                    {
                        // Rejected login: the caller's user name with the login messages.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        obj.CustomMessage = responseLaogin.CustomMessage;
                        obj.SystemMessage = responseLaogin.SystemMessage;
                        obj.ActionName = responseLaogin.ActionName;
                        obj.ErrorType = responseLaogin.ErrorType;
                    }
                    // Locals are cleared before the forced collection.
                    modelLogin = null;
                    LeadRepository = null;
                    responseLaogin = null;
                    GC.Collect();
                    return obj;
                }
                else
                {
                    // Empty because no login was attempted.
                    obj.EmailAddress = "";
                    obj.CustomMessage = "Your request is missing Authentication lines.";
                    obj.SystemMessage = "The server encountered an error processing the request. See server logs for more details.";
                    // This ActionName is shared with the catch.
                    obj.ActionName = "DeleteLead";
                    obj.ErrorType = "System";

                    ErrorLogHandling errorLog = new ErrorLogHandling();
                    // Logs the null-body case with the caller's IP address.
                    errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                    GC.Collect();
                    return obj;

                }
            }
            catch (Exception ex)
            {
                obj.EmailAddress = "";
                // The fixed delete text. The exception detail follows.
                obj.CustomMessage = "Error generating at Delete Lead Web Services.";
                obj.SystemMessage = ex.Message.ToString();
                obj.ActionName = "DeleteLead";
                obj.ErrorType = "System";

                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Logged before the rethrow.
                errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                GC.Collect();
                // Thrown again after logging.
                throw ex;
            }
        }
        #endregion

        #region QuoteVersion Web Services
        /// <summary>
        /// Adds a version to an existing quote. The quote is identified by QuoteExternalReference,
        /// and the item, package and plan lists are passed through unchanged.
        /// </summary>
        public ResponseAddQuoteVersionWebserviceModel AddQuoteVersion(CalvoVio.Webservice.Model.DTO.AddQuoteVersionRequest addQuoteVersion)
        {
            // The response type is shared with AddFixedQuoteVersion.
            ResponseAddQuoteVersionWebserviceModel obj = new ResponseAddQuoteVersionWebserviceModel();

            try
            {
                ServerContext _ServerContext = (ServerContext)OperationContext.Current.IncomingMessageProperties["Credintial"];
                // The credentials were already read. A missing property fails before a null body
                // is noticed.
                if (addQuoteVersion != null)
                {
                    UserRepository UserRepository = new UserRepository();
                    // A quote version repository local to this call.
                    IQuoteVersionRepository QuoteVersionRepository = new QuoteVersionRepository();
                    // check username and password if it belongs to webservice login
                    RequestLoginModel modelLogin = new RequestLoginModel();
                    modelLogin.EmailAddress = _ServerContext.UserName;
                    modelLogin.Password = _ServerContext.Password;

                    ResponseLoginModel responseLaogin = new ResponseLoginModel();
                    // A null login result would throw at the UserID test.
                    responseLaogin = ((IUserRepository)UserRepository).GetWebServiceUserLogin(modelLogin);
                    // A null UserID means the login was rejected.
                    if (responseLaogin.UserID != null)
                    {
                        // The request DTO and the repository DTO have the same name in two
                        // namespaces, so both are fully qualified.
                        CalvoVio.Model.DTO.AddQuoteVersionRequest requestModel = new CalvoVio.Model.DTO.AddQuoteVersionRequest();
                        // AssignedToPolicy and CashPayOff are copied as given.
                        requestModel.AssignedToPolicy = addQuoteVersion.AssignedToPolicy;
                        requestModel.CashPayOff = addQuoteVersion.CashPayOff;
                        // ExternalReferenceVersion names the new version. The parent quote is
                        // named separately by QuoteExternalReference below.
                        requestModel.ExternalReferenceVersion = addQuoteVersion.ExternalReferenceVersion;
                        // The approval and signature flags are copied without any check that they
                        // agree with SignatureData.
                        requestModel.IsApproved = addQuoteVersion.IsApproved;
                        requestModel.IsSigned = addQuoteVersion.IsSigned;
                        // The item list is handed over as the same reference, not copied element
                        // by element.
                        requestModel.QuoteVersionItems = addQuoteVersion.QuoteVersionItems;
                        requestModel.ItemsComments = addQuoteVersion.ItemsComments;
                        // ManualDiscount is passed as sent. No discount is applied or checked
                        // here.
                        requestModel.ManualDiscount = addQuoteVersion.ManualDiscount;

                        // The new primary equipment's price, reference and situation id are copied
                        // together without lookup.
                        requestModel.NewPrimaryEquipmentPrice = addQuoteVersion.NewPrimaryEquipmentPrice;
                        requestModel.NewPrimaryEquipmentReference = addQuoteVersion.NewPrimaryEquipmentReference;
                        requestModel.NewPrimaryEquipmentSituationID = addQuoteVersion.NewPrimaryEquipmentSituationID;
                        // The package and plan lists are handed over as the same references, as
                        // with the item list.
                        requestModel.QuoteVersionPackages = addQuoteVersion.QuoteVersionPackages;
                        requestModel.QuoteVersionPlans = addQuoteVersion.QuoteVersionPlans;
                        // PriceScaleTypeID and Priority are passed unchanged.
                        requestModel.PriceScaleTypeID = addQuoteVersion.PriceScaleTypeID;
                        requestModel.Priority = addQuoteVersion.Priority;
                        // PublicComments is passed through as text.
                        requestModel.PublicComments = addQuoteVersion.PublicComments;
                        requestModel.QuoteExternalReference = addQuoteVersion.QuoteExternalReference;

                        // QuoteKindID and QuoteVersionDate are copied without conversion.
                        requestModel.QuoteKindID = addQuoteVersion.QuoteKindID;
                        requestModel.QuoteVersionDate = addQuoteVersion.QuoteVersionDate;
                        // SignatureData is copied as given. Nothing here decodes or checks it.
                        requestModel.SignatureData = addQuoteVersion.SignatureData;
                        // The sums are taken from the request. Nothing here recomputes them from
                        // the item, package or plan lists, so totals that disagree with the lists
                        // are passed on as they are.
                        requestModel.SumItemsAdditions = addQuoteVersion.SumItemsAdditions;
                        requestModel.SumItemsDeductions = addQuoteVersion.SumItemsDeductions;
                        requestModel.SumPackages = addQuoteVersion.SumPackages;
                        requestModel.SumPlans = addQuoteVersion.SumPlans;
                        requestModel.SumPrice = addQuoteVersion.SumPrice;
                        // The vendor relation reference is mapped only here. AddFixedQuoteVersion
                        // leaves it at its default.
                        requestModel.VendorRelationExternalReference = addQuoteVersion.VendorRelationExternalReference;

                        // The acting user's id, converted from the login result.
                        int UserID = Convert.ToInt32(responseLaogin.UserID);
                        // The last argument is false here and true in AddFixedQuoteVersion, which
                        // sends the fixed item, package and plan lists instead.
                        obj = QuoteVersionRepository.AddQuoteVersionForWebServices(requestModel, UserID, false);
                        // The caller's user name is added to the repository response.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        // The log entry uses the repository's outcome messages.
                        WebserviceLogModel model = getWebserviceLogModel(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, obj.ErrorType);
                        SessionHelper.WebServiceLogLogSession = model;

                        requestModel = null;
                    }
                    else
                    {
                        // Rejected login: the caller's user name with the login messages.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        obj.CustomMessage = responseLaogin.CustomMessage;
                        obj.SystemMessage = responseLaogin.SystemMessage;
                        obj.ActionName = responseLaogin.ActionName;
                        obj.ErrorType = responseLaogin.ErrorType;
                    }
                    // The repository and login model are cleared before the forced collection. The
                    // login result is not cleared here.
                    QuoteVersionRepository = null;
                    modelLogin = null;
                    GC.Collect();
                    return obj;
                }
                else
                {
                    // Empty because no login was attempted.
                    obj.EmailAddress = "";
                    obj.CustomMessage = "Your request is missing Authentication lines.";
                    obj.SystemMessage = "The server encountered an error processing the request. See server logs for more details.";
                    // Shared with the catch below.
                    obj.ActionName = "AddQuoteVersion";
                    obj.ErrorType = "System";

                    ErrorLogHandling errorLog = new ErrorLogHandling();
                    // Logs the null-body case with the caller's IP address.
                    errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                    GC.Collect();
                    return obj;
                }
            }
            catch (Exception ex)
            {
                obj.EmailAddress = "";
                // The fixed text, which AddFixedQuoteVersion also uses. ActionName is what
                // separates the two in the log.
                obj.CustomMessage = "Error generating at Add Quote Version Web Services.";
                obj.SystemMessage = ex.Message.ToString();
                obj.ActionName = "AddQuoteVersion";
                obj.ErrorType = "System";

                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Logged before the rethrow.
                errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                GC.Collect();
                // Thrown again after logging.
                throw ex;
            }
        }
        #endregion

        #region AddFile
        /// <summary>
        /// Stores a file against the record named by KeyField and KeyValue, with the content
        /// supplied in FileData.
        /// </summary>
        public ResponseFileWebserviceModel AddFile(FileRequest File)
        {

            // Replaced by the repository's response on success. The finally block clears this
            // local afterwards.
            ResponseFileWebserviceModel obj = new ResponseFileWebserviceModel();

            try
            {

                ServerContext _ServerContext = (ServerContext)OperationContext.Current.IncomingMessageProperties["Credintial"];
                // The credentials were read before this test.
                if (File != null)
                {
                    UserRepository UserRepository = new UserRepository();
                    // CommonRepository handles the file. It is created only when a body is
                    // present.
                    ICommonRepository CommonRepository = new CommonRepository();
                    // check username and password if it belongs to webservice login
                    RequestLoginModel modelLogin = new RequestLoginModel();
                    modelLogin.EmailAddress = _ServerContext.UserName;
                    modelLogin.Password = _ServerContext.Password;

                    ResponseLoginModel responseLaogin = new ResponseLoginModel();
                    // A null login result would throw at the UserID test.
                    responseLaogin = ((IUserRepository)UserRepository).GetWebServiceUserLogin(modelLogin);
                    // A null UserID means the login was rejected.
                    if (responseLaogin.UserID != null)
                    {
                        RequestFileModel requestModel = new RequestFileModel();
                        // AttachmentTypeID is copied as given.
                        requestModel.AttachmentTypeID = File.AttachmentTypeID;
                        // KeyField and KeyValue together name the record the file belongs to.
                        // Nothing here checks that such a record exists.
                        requestModel.KeyField = File.KeyField;
                        requestModel.KeyValue = File.KeyValue;
                        // ExportFilePath is copied as sent. No path is checked or created in this
                        // layer.
                        requestModel.ExportFilePath = File.ExportFilePath;
                        // FileData is passed as received, with no size, type or content check
                        // here.
                        requestModel.FileData = File.FileData;
                        requestModel.FileType = File.FileType;
                        requestModel.DocumentName = File.DocumentName;
                        // CreatedUser and CreatedAt come from the request. They are separate from
                        // the authenticated user id passed to the repository.
                        requestModel.CreatedUser = File.CreatedUser;
                        requestModel.CreatedAt = File.CreatedAt;
                        // The user id is converted inline here and passed with the model.
                        obj = CommonRepository.AddNewFileForWebservice(requestModel, Convert.ToInt32(responseLaogin.UserID));
                        // The caller's user name is added to the repository response.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        // Built after EmailAddress is set, so the log entry includes it.
                        WebserviceLogModel model = getWebserviceLogModel(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, obj.ErrorType);
                        SessionHelper.WebServiceLogLogSession = model;
                        requestModel = null;
                        // Clearing the repository here affects only the success branch. The
                        // finally block runs the collection on every path.
                        CommonRepository = null;
                    }
                    else
                    {
                        // Rejected login: the caller's user name with the login messages.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        obj.CustomMessage = responseLaogin.CustomMessage;
                        obj.SystemMessage = responseLaogin.SystemMessage;
                        obj.ActionName = responseLaogin.ActionName;
                        obj.ErrorType = responseLaogin.ErrorType;
                    }
                    // Locals are cleared before the collection. On the success path GC.Collect
                    // then runs twice, here and in the finally.
                    responseLaogin = null;
                    modelLogin = null;
                    GC.Collect();
                    return obj;
                }
                else
                {
                    // Empty because no login was attempted.
                    obj.EmailAddress = "";
                    obj.CustomMessage = "Your request is missing Authentication lines.";
                    obj.SystemMessage = "The server encountered an error processing the request. See server logs for more details.";
                    // Shared with the catch below.
                    obj.ActionName = "AddFile";
                    obj.ErrorType = "System";

                    ErrorLogHandling errorLog = new ErrorLogHandling();
                    // Logs the null-body case with the caller's IP address.
                    errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                    GC.Collect();
                    return obj;

                }
            }
            catch (Exception ex)
            {
                obj.EmailAddress = "";
                // The fixed text. The exception detail follows in SystemMessage.
                obj.CustomMessage = "Error generating at Add File Web Services.";
                obj.SystemMessage = ex.Message.ToString();
                obj.ActionName = "AddFile";
                obj.ErrorType = "System";

                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Logged before the rethrow, which the finally block follows.
                errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                GC.Collect();
                // Thrown again after logging. The finally block below still runs first.
                throw ex;
            }
            finally
            {
                // Runs on every exit from the method, including after the return statements and
                // the rethrow.
                GC.Collect();
                // Assigning null in the finally does not change what was returned, because the
                // return value was already taken before the finally ran.
                obj = null;
            }
        }

        #endregion

        #region AddItem

        /// <summary>
        /// Creates a catalogue item, with its group, VAT rate, unit and type given by external
        /// reference.
        /// </summary>
        public ResponseItemWebserviceModel AddItem(ItemDetailsRequest ItemDetail)
        {
            // Replaced by the repository's response on success.
            ResponseItemWebserviceModel obj = new ResponseItemWebserviceModel();
            try
            {
                ServerContext _ServerContext = (ServerContext)OperationContext.Current.IncomingMessageProperties["Credintial"];
                // The credentials were already read before this test.
                if (ItemDetail != null)
                {
                    UserRepository UserRepository = new UserRepository();
                    // An item repository local to this call.
                    IItemRepository ItemRepository = new ItemRepository();
                    // check username and password if it belongs to webservice login
                    RequestLoginModel modelLogin = new RequestLoginModel();
                    modelLogin.EmailAddress = _ServerContext.UserName;
                    modelLogin.Password = _ServerContext.Password;

                    ResponseLoginModel responseLaogin = new ResponseLoginModel();
                    // A null login result would throw at the UserID test.
                    responseLaogin = ((IUserRepository)UserRepository).GetWebServiceUserLogin(modelLogin);
                    // A null UserID means the login was rejected.
                    if (responseLaogin.UserID != null)
                    {
                        RequestItemModel requestModel = new RequestItemModel();
                        // Name, reference and description are copied verbatim.
                        requestModel.ItemName = ItemDetail.ItemName;
                        requestModel.ExternalReference = ItemDetail.ExternalReference;
                        requestModel.ItemDescription = ItemDetail.ItemDescription;
                        // The group is given by external reference. Resolving it to an id is left
                        // to the repository.
                        requestModel.ItemGroupExternalReference = ItemDetail.ItemGroupExternalReference;
                        // ItemPrice is copied without conversion or rounding.
                        requestModel.ItemPrice = ItemDetail.ItemPrice;
                        requestModel.VATRateExternalReference = ItemDetail.VATRateExternalReference;

                        // ItemPriceExternal is copied directly here, unlike equipment, where the
                        // external price goes through Convert.ToDecimal.
                        requestModel.ItemPriceExternal = ItemDetail.ItemPriceExternal;
                        // The unit of measure is named by external reference, like the group and
                        // VAT rate.
                        requestModel.UnitOfMeasureExternalReference = ItemDetail.UnitOfMeasureExternalReference;
                        requestModel.IsActive = ItemDetail.IsActive;
                        requestModel.ItemCode = ItemDetail.ItemCode;
                        requestModel.ItemTypeExternalReference = ItemDetail.ItemTypeExternalReference;
                        // IsShortList and IsActive are copied as given.
                        requestModel.IsShortList = ItemDetail.IsShortList;
                        requestModel.Comments = ItemDetail.Comments;

                        // The acting user's id, converted from the login result.
                        int UserID = Convert.ToInt32(responseLaogin.UserID);
                        // The authenticated user's id is passed along with the model.
                        obj = ItemRepository.AddNewItemForWebservice(requestModel, UserID);

                        // On success the caller's user name is used, as in the other operations.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        // The log entry uses the repository's outcome messages.
                        WebserviceLogModel model = getWebserviceLogModel(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, obj.ErrorType);
                        SessionHelper.WebServiceLogLogSession = model;

                        requestModel = null;
                    }
                    else
                    {
                        // On a rejected login this method takes the email address from the login
                        // response, where the other operations use the supplied one.
                        obj.EmailAddress = responseLaogin.EmailAddress;
                        obj.CustomMessage = responseLaogin.CustomMessage;
                        obj.SystemMessage = responseLaogin.SystemMessage;
                        obj.ActionName = responseLaogin.ActionName;
                        obj.ErrorType = responseLaogin.ErrorType;
                    }
                    // The repository and login model are cleared before the forced collection.
                    ItemRepository = null;
                    modelLogin = null;
                    GC.Collect();
                    return obj;

                }
                else
                {
                    // Empty because no login was attempted.
                    obj.EmailAddress = "";
                    obj.CustomMessage = "Your request is missing Authentication lines.";
                    obj.SystemMessage = "The server encountered an error processing the request. See server logs for more details.";
                    // Shared with the catch below.
                    obj.ActionName = "AddItem";
                    obj.ErrorType = "System";

                    ErrorLogHandling errorLog = new ErrorLogHandling();
                    // Logs the null-body case with the caller's IP address.
                    errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                    GC.Collect();
                    return obj;
                }
            }
            catch (Exception ex)
            {
                obj.EmailAddress = "";
                // The exception detail follows in SystemMessage.
                obj.CustomMessage = "Error generating at Add Item Web Services.";
                obj.SystemMessage = ex.Message.ToString();
                obj.ActionName = "AddItem";
                obj.ErrorType = "System";

                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Logged before the rethrow.
                errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                GC.Collect();
                // Thrown again after logging.
                throw ex;
            }
        }

        #endregion

        #region AddEquipment

        /// <summary>
        /// Creates an equipment entry, with its type, brand and VAT rate given by external
        /// reference.
        /// </summary>
        public ResponseEquipmentWebserviceModel AddEquipment(EquipmentDetailsRequest EquipmentDetail)
        {
            // Replaced by the repository's response on success.
            ResponseEquipmentWebserviceModel obj = new ResponseEquipmentWebserviceModel();
            try
            {
                ServerContext _ServerContext = (ServerContext)OperationContext.Current.IncomingMessageProperties["Credintial"];
                // The credentials were read before this test.
                if (EquipmentDetail != null)
                {
                    UserRepository UserRepository = new UserRepository();
                    // An equipment repository local to this call.
                    IEquipmentRepository EquipmentRepository = new EquipmentRepository();
                    // check username and password if it belongs to webservice login
                    RequestLoginModel modelLogin = new RequestLoginModel();
                    modelLogin.EmailAddress = _ServerContext.UserName;
                    modelLogin.Password = _ServerContext.Password;

                    ResponseLoginModel responseLaogin = new ResponseLoginModel();
                    // A null login result would throw at the UserID test.
                    responseLaogin = ((IUserRepository)UserRepository).GetWebServiceUserLogin(modelLogin);
                    // A null UserID means the login was rejected.
                    if (responseLaogin.UserID != null)
                    {
                        RequestEquipmentModel requestModel = new RequestEquipmentModel();
                        // The type and brand are given by external reference. Resolving them is
                        // left to the repository.
                        requestModel.EquipmentTypeExternalReference = EquipmentDetail.EquipmentTypeExternalReference;
                        requestModel.EquipmentBrandExternalReference = EquipmentDetail.EquipmentBrandExternalReference;
                        requestModel.EquipmentDescription = EquipmentDetail.EquipmentDescription;
                        requestModel.EquipmentModelName = EquipmentDetail.EquipmentModelName;
                        // The equipment code and template code are copied verbatim.
                        requestModel.EquipmentCode = EquipmentDetail.EquipmentCode;
                        requestModel.VATRateExternalReference = EquipmentDetail.VATRateExternalReference;
                        requestModel.EquipmentTemplateCode = EquipmentDetail.EquipmentTemplateCode;

                        requestModel.Comments = EquipmentDetail.Comments;
                        requestModel.IsActive = EquipmentDetail.IsActive;
                        // EquipmentPrice is copied as is. The external price below goes through
                        // Convert.ToDecimal, where null becomes 0, and a string is parsed with the
                        // current thread culture, so "12.50" and "12,50" can give different
                        // results.
                        requestModel.EquipmentPrice = EquipmentDetail.EquipmentPrice;
                        // Only the external price is converted to decimal. A value that Convert
                        // cannot read throws, and the exception is logged in the catch below.
                        requestModel.EquipmentPriceExternal = Convert.ToDecimal(EquipmentDetail.EquipmentPriceExternal);
                        // The investment price is copied unconverted, like EquipmentPrice.
                        requestModel.EquipmentInvestmentPrice = EquipmentDetail.EquipmentInvestmentPrice;
                        // ExternalReference identifies the new equipment entry. Nothing here
                        // checks it for uniqueness.
                        requestModel.ExternalReference = EquipmentDetail.ExternalReference;

                        // The acting user's id, converted from the login result.
                        int UserID = Convert.ToInt32(responseLaogin.UserID);
                        // The authenticated user's id is passed along with the model.
                        obj = EquipmentRepository.AddNewEquipmentForWebservice(requestModel, UserID);
                        // The caller's user name is added to the repository response.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        // The log entry is built from the reply's final values.
                        WebserviceLogModel model = getWebserviceLogModel(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, obj.ErrorType);
                        SessionHelper.WebServiceLogLogSession = model;

                        requestModel = null;
                    }
                    else
                    {
                        // Rejected login: the caller's user name with the login messages.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        obj.CustomMessage = responseLaogin.CustomMessage;
                        obj.SystemMessage = responseLaogin.SystemMessage;
                        obj.ActionName = responseLaogin.ActionName;
                        obj.ErrorType = responseLaogin.ErrorType;
                    }
                    // The repository and login model are cleared before the forced collection.
                    EquipmentRepository = null;
                    modelLogin = null;
                    GC.Collect();
                    return obj;

                }
                else
                {
                    // Empty because no login was attempted.
                    obj.EmailAddress = "";
                    obj.CustomMessage = "Your request is missing Authentication lines.";
                    obj.SystemMessage = "The server encountered an error processing the request. See server logs for more details.";
                    // Shared with the catch below.
                    obj.ActionName = "AddEquipment";
                    obj.ErrorType = "System";

                    ErrorLogHandling errorLog = new ErrorLogHandling();
                    // Logs the null-body case with the caller's IP address.
                    errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                    GC.Collect();
                    return obj;
                }
            }
            catch (Exception ex)
            {
                obj.EmailAddress = "";
                // The exception detail follows in SystemMessage.
                obj.CustomMessage = "Error generating at Add Equipment Web Services.";
                obj.SystemMessage = ex.Message.ToString();
                obj.ActionName = "AddEquipment";
                obj.ErrorType = "System";

                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Logged before the rethrow.
                errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                GC.Collect();
                // Thrown again after logging.
                throw ex;
            }
        }
        #endregion


        #region Common Methods

        /// <summary>
        /// Builds the log entry that the operations place in the session log holder after a
        /// successful login. It copies the five outcome fields one to one.
        /// </summary>
        public WebserviceLogModel getWebserviceLogModel(string emailAddress, string customMessage, string systemMessage, string actionName, string errorType)
        {
            // A new entry is built on each call, so later changes to the reply do not alter an
            // entry already placed in the holder.
            WebserviceLogModel obj = new WebserviceLogModel();
            // Only these five fields are filled. Unlike SaveWebServiceLog, no IP address is
            // recorded on this entry.
            obj.ActionName = actionName;
            obj.EmailAddress = emailAddress;
            obj.CustomMessage = customMessage;
            obj.SystemMessage = systemMessage;
            obj.ErrorType = errorType;
            // Forces a collection while the new entry is still referenced, so the entry survives
            // it.
            GC.Collect();
            // The caller places the returned entry into SessionHelper.WebServiceLogLogSession.
            return obj; 
           
        }

        #endregion

        #region Fixed Quote Version Webservice

        /// <summary>
        /// Adds a fixed quote version. It reuses the repository DTO and method from
        /// AddQuoteVersion, but fills the Fixed* item, package and plan lists and passes true as
        /// the last argument.
        /// </summary>
        public ResponseAddQuoteVersionWebserviceModel AddFixedQuoteVersion(AddFixedQuoteVersionRequest FixedQuoteVersionDetail)
        {
            // Shares its response type with AddQuoteVersion.
            ResponseAddQuoteVersionWebserviceModel obj = new ResponseAddQuoteVersionWebserviceModel();

            try
            {
                ServerContext _ServerContext = (ServerContext)OperationContext.Current.IncomingMessageProperties["Credintial"];
                // The credentials were already read before this null test.
                if (FixedQuoteVersionDetail != null)
                {
                    UserRepository UserRepository = new UserRepository();
                    // The same repository type as AddQuoteVersion, local to this call.
                    IQuoteVersionRepository QuoteVersionRepository = new QuoteVersionRepository();
                    // check username and password if it belongs to webservice login
                    RequestLoginModel modelLogin = new RequestLoginModel();
                    modelLogin.EmailAddress = _ServerContext.UserName;
                    modelLogin.Password = _ServerContext.Password;

                    ResponseLoginModel responseLaogin = new ResponseLoginModel();
                    // A null login result would throw at the UserID test.
                    responseLaogin = ((IUserRepository)UserRepository).GetWebServiceUserLogin(modelLogin);
                    // A null UserID means the login was rejected.
                    if (responseLaogin.UserID != null)
                    {
                        // The same repository DTO as AddQuoteVersion. Only the Fixed* list members
                        // differ in what gets filled.
                        CalvoVio.Model.DTO.AddQuoteVersionRequest requestModel = new CalvoVio.Model.DTO.AddQuoteVersionRequest();
                        requestModel.AssignedToPolicy = FixedQuoteVersionDetail.AssignedToPolicy;
                        requestModel.CashPayOff = FixedQuoteVersionDetail.CashPayOff;
                        requestModel.ExternalReferenceVersion = FixedQuoteVersionDetail.ExternalReferenceVersion;
                        requestModel.IsApproved = FixedQuoteVersionDetail.IsApproved;
                        requestModel.IsSigned = FixedQuoteVersionDetail.IsSigned;
                        // The fixed item list is assigned, while QuoteVersionItems keeps its
                        // default. Packages and plans below follow the same split.
                        requestModel.FixedQuoteVersionItems = FixedQuoteVersionDetail.FixedQuoteVersionItems;
                        requestModel.ItemsComments = FixedQuoteVersionDetail.ItemsComments;
                        requestModel.ManualDiscount = FixedQuoteVersionDetail.ManualDiscount;
                        // The new primary equipment fields are copied as in AddQuoteVersion.
                        requestModel.NewPrimaryEquipmentPrice = FixedQuoteVersionDetail.NewPrimaryEquipmentPrice;
                        requestModel.NewPrimaryEquipmentReference = FixedQuoteVersionDetail.NewPrimaryEquipmentReference;
                        requestModel.NewPrimaryEquipmentSituationID = FixedQuoteVersionDetail.NewPrimaryEquipmentSituationID;
                        // Fixed package and plan lists are handed over as the same references.
                        requestModel.FixedQuoteVersionPackages = FixedQuoteVersionDetail.FixedQuoteVersionPackages;
                        requestModel.FixedQuoteVersionPlans = FixedQuoteVersionDetail.FixedQuoteVersionPlans;
                        requestModel.PriceScaleTypeID = FixedQuoteVersionDetail.PriceScaleTypeID;
                        requestModel.Priority = FixedQuoteVersionDetail.Priority;
                        requestModel.PublicComments = FixedQuoteVersionDetail.PublicComments;
                        // The parent quote is named by its external reference, as in
                        // AddQuoteVersion.
                        requestModel.QuoteExternalReference = FixedQuoteVersionDetail.QuoteExternalReference;

                        requestModel.QuoteKindID = FixedQuoteVersionDetail.QuoteKindID;
                        requestModel.QuoteVersionDate = FixedQuoteVersionDetail.QuoteVersionDate;
                        // SignatureData is copied without any check.
                        requestModel.SignatureData = FixedQuoteVersionDetail.SignatureData;
                        requestModel.SumItemsAdditions = FixedQuoteVersionDetail.SumItemsAdditions;
                        requestModel.SumItemsDeductions = FixedQuoteVersionDetail.SumItemsDeductions;
                        requestModel.SumPackages = FixedQuoteVersionDetail.SumPackages;
                        requestModel.SumPlans = FixedQuoteVersionDetail.SumPlans;
                        // The sums are copied as sent. VendorRelationExternalReference is not set
                        // in this method, so it keeps its default.
                        requestModel.SumPrice = FixedQuoteVersionDetail.SumPrice;

                        // true selects the fixed-version handling in the repository, as opposed to
                        // false in AddQuoteVersion.
                        obj = QuoteVersionRepository.AddQuoteVersionForWebServices(requestModel, Convert.ToInt32(responseLaogin.UserID),true);
                        // The caller's user name is added to the repository response.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        // The log entry uses the repository's outcome messages.
                        WebserviceLogModel model = getWebserviceLogModel(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, obj.ErrorType);
                        SessionHelper.WebServiceLogLogSession = model;

                        requestModel = null;
                    }
                    else
                    {
                        // Rejected login: the caller's user name with the login messages.
                        obj.EmailAddress = modelLogin.EmailAddress;
                        obj.CustomMessage = responseLaogin.CustomMessage;
                        obj.SystemMessage = responseLaogin.SystemMessage;
                        obj.ActionName = responseLaogin.ActionName;
                        obj.ErrorType = responseLaogin.ErrorType;
                    }
                    // The repository and login model are cleared before the forced collection.
                    QuoteVersionRepository = null;
                    modelLogin = null;
                    GC.Collect();
                    return obj;
                }
                else
                {
                    // Empty because no login was attempted.
                    obj.EmailAddress = "";
                    obj.CustomMessage = "Your request is missing Authentication lines.";
                    obj.SystemMessage = "The server encountered an error processing the request. See server logs for more details.";
                    // This ActionName is what separates this operation from AddQuoteVersion in the
                    // log.
                    obj.ActionName = "AddFixedQuoteVersion";
                    obj.ErrorType = "System";

                    ErrorLogHandling errorLog = new ErrorLogHandling();
                    // Logs the null-body case with the caller's IP address.
                    errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                    GC.Collect();
                    return obj;
                }
            }
            catch (Exception ex)
            {
                obj.EmailAddress = "";
                // The same CustomMessage text as AddQuoteVersion. Only ActionName below tells the
                // two apart.
                obj.CustomMessage = "Error generating at Add Quote Version Web Services.";
                obj.SystemMessage = ex.Message.ToString();
                obj.ActionName = "AddFixedQuoteVersion";
                obj.ErrorType = "System";

                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Logged before the rethrow and before the finally block runs.
                errorLog.SaveWebServiceLog(obj.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                GC.Collect();
                // Thrown again after logging. The finally block below still runs.
                throw ex;
            }
            finally
            {
                // This does not affect the returned value, which was already taken before the
                // finally ran.
                obj = null;
            }
        }
        #endregion

        /// <summary>
        /// Nothing is held across calls; each operation creates and drops its own repositories.
        /// </summary>
        public void Dispose()
        {
        }

    }
}
