/*
 * Part of the lead repository: one method marks an existing lead as having an appointment
 * specification, and the other turns a web-service lead request into a new Lead row. The add
 * method checks the request in a fixed order: external reference, lookup IDs, lead flow,
 * postal-code mask, language, then relation origin. It stops at the first failure with a response
 * whose ErrorType is "Custom". Only after every check passes does it open a TransactionScope,
 * insert the lead, link its response codes to source records and save its mail preferences. Any
 * exception there becomes a "System" response instead of propagating, while the update method logs
 * and rethrows.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;



namespace CalvoVio.Model.Repository
{
    public partial class LeadRepository : BaseRepository<Lead, CalvoVioDBContext>, ILeadRepository

    {
        #region --[ Methods ] --
        // This method is used to update specification lead.
        public bool UpdateAppointmentSpecificationLead(int id)
        {
            try
            {
                // Looks the lead up by id; when no lead has this id, leadobj is null, the first
                // assignment below throws, and the general catch logs and rethrows that exception.
                Lead leadobj = dataContext.Leads.FirstOrDefault(lead => lead.LeadID == id);
                leadobj.LeadID = id;
                leadobj.IsAppointmentSpecification = true;
                // Stamps the change with the local server clock and the user id held by
                // SessionHelper, not with a caller-supplied user.
                leadobj.UpdatedAt = DateTime.Now;
                leadobj.UpdatedUser = SessionHelper.UserID;
                // Update comes from the base repository; the method returns true whenever this
                // returns without throwing, so callers get either true or an exception, never
                // false.
                Update(leadobj);
                return true;
            }
            catch (DbEntityValidationException exception)
            {
                // Builds readable text of the validation failures for the error log: a header
                // naming the entity type and its tracking state, followed by one line per failed
                // property with its error message.
                string validation_message = string.Empty;
                foreach (var result in exception.EntityValidationErrors)
                {
                    validation_message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", result.Entry.Entity.GetType().Name, result.Entry.State);
                    foreach (var error in result.ValidationErrors)
                    {
                        validation_message = validation_message + System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }

                // Logs under this action name with the assembled validation text as detail, then
                // rethrows so the caller still sees the failure.
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "LeadRepository/UpdateAppointmentSpecificationLead;", exception.StackTrace.ToString(), exception.Message.ToString(), validation_message);
                throw exception;
            }
            catch (Exception e)
            {
                // Every other failure, a missing lead included, is logged with a fixed description
                // and rethrown.
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "LeadRepository/UpdateAppointmentSpecificationLead", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Update Appointment Specification Lead");
                throw e;
            }
        }

        //This method is used to add New Lead for Web service.
        public ResponseLeadWebserviceModel AddNewLeadForWebservice(RequestLeadModel requestleadModel, int UserId)
        {
            // One response object serves every exit; each return fills EmailAddress,
            // CustomMessage, SystemMessage, ActionName and ErrorType, and an empty ErrorType marks
            // success.
            ResponseLeadWebserviceModel objResponseLeadWebserviceModel = new ResponseLeadWebserviceModel();
            // Used only inside the transaction, to store the response-code mappings of the new
            // lead.
            ISourceRecordMappingRepository objISourceRecordMappingRepository = new SourceRecordMappingRepository();
            
            ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
            try
            {
                // ExternalReference is the one required field; null, empty or whitespace skips
                // everything and returns "An ExternalReference is required." from the final else.
                if (!string.IsNullOrWhiteSpace(requestleadModel.ExternalReference))
                {
                    // Despite the variable name, true here means a lead with this reference
                    // already exists, which leads to the duplicate response near the end of the
                    // method.
                    bool IsValidLeadExternalReference = IsExternalReferenceExists(requestleadModel.ExternalReference);
                    if (!IsValidLeadExternalReference)
                    {
                        // Each optional lookup ID is checked only when supplied; null skips its
                        // check. The checks run in this order, and the first ID not found in the
                        // database ends the call before anything is written.
                        if (requestleadModel.RelationID != null)
                        {
                            bool IsValidRelationIDID = IsRelationExists(requestleadModel.RelationID);
                            if (!IsValidRelationIDID)
                            {
                                // Failure responses share one shape: the request's EmailAddress, a
                                // CustomMessage naming the problem, an empty SystemMessage, this
                                // ActionName and ErrorType "Custom".
                                objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                objResponseLeadWebserviceModel.CustomMessage = "This RelationID is not available in the database.";
                                objResponseLeadWebserviceModel.SystemMessage = "";
                                objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                                objResponseLeadWebserviceModel.ErrorType = "Custom";
                                return objResponseLeadWebserviceModel;
                            }
                        }
                        if (requestleadModel.LeadSourceChannelID != null)
                        {
                            bool IsValidLeadSourceChannelID = IsLeadSourceChannelExists(requestleadModel.LeadSourceChannelID);
                            if (!IsValidLeadSourceChannelID)
                            {
                                objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                objResponseLeadWebserviceModel.CustomMessage = "This LeadSourceChannelID is not available in the database.";
                                objResponseLeadWebserviceModel.SystemMessage = "";
                                objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                                objResponseLeadWebserviceModel.ErrorType = "Custom";
                                return objResponseLeadWebserviceModel;
                            }
                        }
                        if (requestleadModel.LeadSourceOriginID != null)
                        {
                            bool IsValidLeadSourceOriginID = IsLeadSourceOriginExists(requestleadModel.LeadSourceOriginID);
                            if (!IsValidLeadSourceOriginID)
                            {
                                objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                objResponseLeadWebserviceModel.CustomMessage = "This LeadSourceOriginID is not available in the database.";
                                objResponseLeadWebserviceModel.SystemMessage = "";
                                objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                                objResponseLeadWebserviceModel.ErrorType = "Custom";
                                return objResponseLeadWebserviceModel;
                            }
                        }
                        if (requestleadModel.LeadSourceActionID != null)
                        {
                            bool IsValidLeadSourceActionID = IsLeadSourceActionExists(requestleadModel.LeadSourceActionID);
                            if (!IsValidLeadSourceActionID)
                            {
                                objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                objResponseLeadWebserviceModel.CustomMessage = "This LeadSourceActionID is not available in the database.";
                                objResponseLeadWebserviceModel.SystemMessage = "";
                                objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                                objResponseLeadWebserviceModel.ErrorType = "Custom";
                                return objResponseLeadWebserviceModel;
                            }
                        }
                        if (requestleadModel.LeadStatus != null)
                        {
                            bool IsValidLeadStatus = IsLeadStatusExists(requestleadModel.LeadStatus);
                            if (!IsValidLeadStatus)
                            {
                                objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                objResponseLeadWebserviceModel.CustomMessage = "This LeadStatus is not available in the database.";
                                objResponseLeadWebserviceModel.SystemMessage = "";
                                objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                                objResponseLeadWebserviceModel.ErrorType = "Custom";
                                return objResponseLeadWebserviceModel;
                            }
                        }
                        // When SourceURL is given, the matching lead source, or null when none
                        // matches, later supplies the lead flow and the source channel, origin and
                        // action.
                        LeadSourceModel objLeadSourceModel = null;
                        if (requestleadModel.SourceURL != null && requestleadModel.SourceURL != "")
                        {
                            objLeadSourceModel = getLeadSourcesBySourceURL(requestleadModel.SourceURL);
                        }

                        // A supplied nonzero LeadFlowID must exist and is kept as sent; 0 or null
                        // means the flow is taken from the lead source instead.
                        if (requestleadModel.LeadFlowID != null && requestleadModel.LeadFlowID != 0)
                        {
                            bool IsValidLeadFlowID = IsLeadFlowExists(requestleadModel.LeadFlowID);
                            if (!IsValidLeadFlowID)
                            {
                                objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                objResponseLeadWebserviceModel.CustomMessage = "This LeadFlow is not available in the database.";
                                objResponseLeadWebserviceModel.SystemMessage = "";
                                objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                                objResponseLeadWebserviceModel.ErrorType = "Custom";
                                return objResponseLeadWebserviceModel;
                            }
                        }
                        else
                        {
                            // Derives the flow: a matched lead source whose LeadFlowID is, say, 7
                            // gives the lead 7; a source flow of 0 or null, no matching source, or
                            // no SourceURL all leave LeadFlowID null, so a request value of 0 is
                            // never stored.
                            if (requestleadModel.SourceURL != null && requestleadModel.SourceURL != "")
                            {
                                if (objLeadSourceModel != null)
                                {
                                    if (objLeadSourceModel.LeadFlowID != null)
                                    {
                                        if (objLeadSourceModel.LeadFlowID != 0)
                                        {
                                            requestleadModel.LeadFlowID = objLeadSourceModel.LeadFlowID;
                                        }
                                        else
                                        {
                                            requestleadModel.LeadFlowID = null;
                                        }
                                    }
                                    else
                                    {
                                        requestleadModel.LeadFlowID = null;
                                    }
                                }
                                else
                                {
                                    requestleadModel.LeadFlowID = null;
                                }
                            }
                            else
                            {
                                requestleadModel.LeadFlowID = null;
                            }
                        }


                        LeadRepository objLeadRepository = new LeadRepository();

                        Lead objLead = new Lead();

                        // Converts the import id to the decimal? the entity uses, keeping null as
                        // null.
                        objLead.LeadImportID = (requestleadModel.LeadImportID == null) ? (decimal?)null : (decimal)requestleadModel.LeadImportID;
                        objLead.DataID = requestleadModel.DataID;
                        // A matched lead source overrides the channel, origin and action sent in
                        // the request, even though those request values were checked above;
                        // without a match the request values are used.
                        if (requestleadModel.SourceURL != null && requestleadModel.SourceURL != "")
                        {
                            if (objLeadSourceModel != null)
                            {
                                objLead.LeadSourceChannelID = objLeadSourceModel.LeadSourceChannelID;
                                objLead.LeadSourceOriginID = objLeadSourceModel.LeadSourceOriginID;
                                objLead.LeadSourceActionID = objLeadSourceModel.LeadSourceActionID;
                            }
                            else
                            {
                                objLead.LeadSourceChannelID = requestleadModel.LeadSourceChannelID;
                                objLead.LeadSourceOriginID = requestleadModel.LeadSourceOriginID;
                                objLead.LeadSourceActionID = requestleadModel.LeadSourceActionID;
                            }
                        }
                        else
                        {
                            objLead.LeadSourceChannelID = requestleadModel.LeadSourceChannelID;
                            objLead.LeadSourceOriginID = requestleadModel.LeadSourceOriginID;
                            objLead.LeadSourceActionID = requestleadModel.LeadSourceActionID;
                        }
                        
                        // LeadStatus and RelationID are copied as sent; both were checked above
                        // whenever they were non-null.
                        objLead.LeadStatus = requestleadModel.LeadStatus;
                        objLead.RelationID = requestleadModel.RelationID;

                        string ExternalReference = requestleadModel.ExternalReference;
                        // The length limit is checked only here, after the duplicate lookup
                        // already ran with the full string; a reference of 51 characters gets a
                        // Custom error, and nothing has been written yet.
                        if (ExternalReference.Length <= 50)
                        {
                            objLead.ExternalReference = requestleadModel.ExternalReference;
                        }
                        else
                        {
                            objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                            objResponseLeadWebserviceModel.CustomMessage = "External Reference length is must be in 50 digit.";
                            objResponseLeadWebserviceModel.SystemMessage = "";
                            objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                            objResponseLeadWebserviceModel.ErrorType = "Custom";
                            return objResponseLeadWebserviceModel;
                        }
                        // Personal and address fields are copied unchanged; no length or format
                        // checks are made on them in this method.
                        objLead.LeadPhase = requestleadModel.LeadPhase;
                        objLead.Startdate = requestleadModel.Startdate;
                        objLead.Firstname = requestleadModel.Firstname;
                        objLead.Middlename = requestleadModel.Middlename;
                        objLead.Lastname = requestleadModel.Lastname;
                        objLead.HouseNr = requestleadModel.HouseNr;
                        objLead.HouseNrExt = requestleadModel.HouseNrExt;
                        objLead.Street = requestleadModel.Street;
                        objLead.City = requestleadModel.City;

                        objLead.Phone = requestleadModel.Phone;
                        objLead.Mobile = requestleadModel.Mobile;
                        objLead.Email = requestleadModel.Email;
                        objLead.Comment = requestleadModel.Comment;
                        objLead.Relation = requestleadModel.Relation;
                        // Reminder date and time arrive as strings and are parsed by
                        // Convert.ToDateTime under the current culture; text it cannot parse
                        // throws, and the outer catch turns that into a System response.
                        if (requestleadModel.ReminderDate != null && requestleadModel.ReminderDate != "")
                        {
                            objLead.ReminderDate = Convert.ToDateTime(requestleadModel.ReminderDate);
                        }
                        else
                        {
                            objLead.ReminderDate = null;
                        }
                        // CreatedUser comes from the UserId argument rather than from the session,
                        // unlike the update method above.
                        objLead.CreatedUser = UserId;
                        objLead.CreatedAt = DateTime.Now;
                        objLead.ExternalID = Convert.ToString(requestleadModel.ExternalID);
                        objLead.MessageID = Convert.ToString(requestleadModel.MessageID);
                        objLead.AnalyticsID = Convert.ToString(requestleadModel.AnalyticsID);
                        objLead.ObjectID = Convert.ToString(requestleadModel.ObjectID);
                        objLead.Division = Convert.ToString(requestleadModel.Division);
                        objLead.Additions = Convert.ToString(requestleadModel.Additions);
                        if (requestleadModel.ReminderTime != "" && requestleadModel.ReminderTime != null)
                        {
                            objLead.ReminderTime = Convert.ToDateTime(requestleadModel.ReminderTime);
                        }
                        else
                        {
                            objLead.ReminderTime = null;
                        }
                       
                        objLead.IsAppointment = requestleadModel.IsAppointment;
                        objLead.IsConfirmation = requestleadModel.IsConfirmation;
                        objLead.CampaignID = Convert.ToString(requestleadModel.CampaignID);
                        objLead.IsAppointmentSpecification = requestleadModel.IsAppointmentSpecification;
                        objLead.CountryID = requestleadModel.CountryID;
                        // LeadFlowID is by now either the validated request value or the value
                        // derived from the lead source, never 0.
                        objLead.LeadFlowID = requestleadModel.LeadFlowID;
                        objLead.Gender = requestleadModel.Gender;
                        objLead.LeadSourceProductID = requestleadModel.LeadSourceProductID;
                        // The request names the priority by its external reference, which is
                        // translated to the priority id here.
                        objLead.LeadPriorityID = GetLeadPriorityIDByExternalReference(requestleadModel.LeadPriorityExternalReference);
                        // Postal code rules: without a CountryID the code is stored unchecked; a
                        // missing or inactive country fails; an active country with no input mask
                        // stores the code unchecked; otherwise the code must fit the mask.
                        if (objLead.CountryID != null)
                        {
                            bool isvalidCountry = IsCountryExistsAndActive(objLead.CountryID);
                            if (isvalidCountry)
                            {
                                string strInputmask = IsInputMaskExists(objLead.CountryID);
                                if (strInputmask != null)
                                {
                                    // With a mask present, a missing postal code is rejected with
                                    // the same mask message as a mismatched one.
                                    if (requestleadModel.Postalcode != null)
                                    {
                                        // Equal lengths are required first, so indexing both
                                        // strings by the same i below stays in range; a code one
                                        // character longer or shorter than the mask is rejected
                                        // here.
                                        if (strInputmask.Length == requestleadModel.Postalcode.Length)
                                        {
                                            bool mm = true;
                                            // Compares position by position whether each character
                                            // is an ASCII letter; digits, spaces and other symbols
                                            // all count alike as non-letters. For example, a mask
                                            // "9999 AA" accepts "1234 AB" but rejects "1234 5B",
                                            // since position 5 is a letter in the mask and a digit
                                            // in the input.
                                            for (int i = 0; i <= strInputmask.Length - 1; i++)
                                            {
                                                char c = strInputmask[i];
                                                bool strInputmaskIsAlpha = System.Text.RegularExpressions.Regex.IsMatch(c.ToString(), "[a-z]", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                                                char c1 = requestleadModel.Postalcode[i];
                                                bool IsAlphapostalcodeInput = System.Text.RegularExpressions.Regex.IsMatch(c1.ToString(), "[a-z]", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                                                // Letter against letter, or non-letter against
                                                // non-letter, is a match; either kind of mismatch
                                                // returns at once, so the first bad position ends
                                                // the call.
                                                if (strInputmaskIsAlpha == true && IsAlphapostalcodeInput == true)
                                                {
                                                    mm = true;
                                                }
                                                else if (strInputmaskIsAlpha == false && IsAlphapostalcodeInput == false)
                                                {
                                                    mm = true;
                                                }
                                                else
                                                {
                                                    if (strInputmaskIsAlpha == true && IsAlphapostalcodeInput == false)
                                                    {

                                                        objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                                        objResponseLeadWebserviceModel.CustomMessage = "The PostalCode does not confirm to the InputMask for this country: " + strInputmask + "";
                                                        objResponseLeadWebserviceModel.SystemMessage = "";
                                                        objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                                                        objResponseLeadWebserviceModel.ErrorType = "Custom";
                                                        return objResponseLeadWebserviceModel;
                                                    }
                                                    else if (strInputmaskIsAlpha == false)
                                                    {
                                                        if (IsAlphapostalcodeInput == true)
                                                        {
                                                            objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                                            objResponseLeadWebserviceModel.CustomMessage = "The PostalCode does not confirm to the InputMask for this country: " + strInputmask + "";
                                                            objResponseLeadWebserviceModel.SystemMessage = "";
                                                            objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                                                            objResponseLeadWebserviceModel.ErrorType = "Custom";
                                                            return objResponseLeadWebserviceModel;
                                                        }
                                                    }
                                                }

                                            }

                                            // The loop finishes only when every position agreed,
                                            // so reaching this point stores the code.
                                            if (mm == true)
                                            {
                                                objLead.Postalcode = requestleadModel.Postalcode;
                                            }
                                        }
                                        else
                                        {
                                            objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                            objResponseLeadWebserviceModel.CustomMessage = "The PostalCode does not confirm to the InputMask for this country: " + strInputmask + "";
                                            objResponseLeadWebserviceModel.SystemMessage = "";
                                            objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                                            objResponseLeadWebserviceModel.ErrorType = "Custom";
                                            return objResponseLeadWebserviceModel;
                                        }
                                    }
                                    else
                                    {
                                        objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                        objResponseLeadWebserviceModel.CustomMessage = "The PostalCode does not confirm to the InputMask for this country: " + strInputmask + "";
                                        objResponseLeadWebserviceModel.SystemMessage = "";
                                        objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                                        objResponseLeadWebserviceModel.ErrorType = "Custom";
                                        return objResponseLeadWebserviceModel;
                                    }
                                }
                                else
                                {
                                    // No mask is defined for this country, so any postal code,
                                    // null included, is stored.
                                    objLead.Postalcode = requestleadModel.Postalcode;
                                }
                            }
                            else
                            {
                                // A CountryID was sent but IsCountryExistsAndActive did not
                                // confirm it.
                                objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                objResponseLeadWebserviceModel.CustomMessage = "CountryID does not exists or InActive in database ";
                                objResponseLeadWebserviceModel.SystemMessage = "";
                                objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                                objResponseLeadWebserviceModel.ErrorType = "Custom";
                                return objResponseLeadWebserviceModel;
                            }
                        }
                        else
                        {
                            objLead.Postalcode = requestleadModel.Postalcode;
                        }
                        // LanguageID 0 is stored as 0 without validation; null leaves the entity's
                        // LanguageID unset; any other value must name an active language.
                        if (requestleadModel.LanguageID != 0)
                        {
                            if (requestleadModel.LanguageID != null)
                            {
                                bool valid = IsLanguageIdExistsAndActive(requestleadModel.LanguageID);
                                if (valid)
                                {
                                    objLead.LanguageID = requestleadModel.LanguageID;
                                }
                                else
                                {
                                    objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                    objResponseLeadWebserviceModel.CustomMessage = "LanguageId does not exists in database or InActive";
                                    objResponseLeadWebserviceModel.SystemMessage = "";
                                    objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                                    objResponseLeadWebserviceModel.ErrorType = "Custom";
                                    return objResponseLeadWebserviceModel;
                                }
                            }
                        }
                        else
                        {
                            objLead.LanguageID = requestleadModel.LanguageID;
                        }

                        // Reads the first LeadSetting row only; with no row objLeadSetting is
                        // null, the next line throws, and the outer catch returns a System
                        // response.
                        LeadSetting objLeadSetting = dataContext.LeadSettings.FirstOrDefault();
                        // With the setting's RelationOrigin flag on, a RelationOrigin value is
                        // required; with it off the value is optional but still validated when
                        // given. In both branches a lookup result of 0 means no usable relation
                        // was found.
                        if (objLeadSetting.RelationOrigin == true)
                        {
                            if (requestleadModel.RelationOrigin != "" && requestleadModel.RelationOrigin != null)
                            {
                                // RelationOrigin arrives as text and is mapped to an id; 0 is
                                // treated as failure and answered with the message below.
                                int RelationTypeID = IsRelationTypeExistInOriginRelation(requestleadModel.RelationOrigin);
                                if (RelationTypeID != 0)
                                {
                                    objLead.RelationOrigin = RelationTypeID;
                                }
                                else
                                {
                                    objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                    objResponseLeadWebserviceModel.CustomMessage = "RelationID does not exists Or RelationType is not equal to RelationOriginRelationType";
                                    objResponseLeadWebserviceModel.SystemMessage = "";
                                    objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                                    objResponseLeadWebserviceModel.ErrorType = "Custom";
                                    return objResponseLeadWebserviceModel;
                                }
                            }
                            else
                            {
                                objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                objResponseLeadWebserviceModel.CustomMessage = "Please pass RelationOrigin";
                                objResponseLeadWebserviceModel.SystemMessage = "";
                                objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                                objResponseLeadWebserviceModel.ErrorType = "Custom";
                                return objResponseLeadWebserviceModel;
                            }

                        }
                        else
                        {
                            if (requestleadModel.RelationOrigin != "" && requestleadModel.RelationOrigin != null)
                            {
                                int RelationTypeID = IsRelationTypeExistInOriginRelation(requestleadModel.RelationOrigin);
                                if (RelationTypeID != 0)
                                {
                                    objLead.RelationOrigin = RelationTypeID;
                                }
                                else
                                {
                                    objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                    objResponseLeadWebserviceModel.CustomMessage = "RelationID does not exists Or RelationType is not equal to RelationOriginRelationType";
                                    objResponseLeadWebserviceModel.SystemMessage = "";
                                    objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                                    objResponseLeadWebserviceModel.ErrorType = "Custom";
                                    return objResponseLeadWebserviceModel;
                                }

                            }
                            else
                            {
                                // Flag off and no value sent: the lead gets no relation origin.
                                objLead.RelationOrigin = null;
                            }
                        }

                        // Any non-null collection sets the flag, even an empty one, which then
                        // adds no mappings.
                        if (requestleadModel.SourceRecordResponseCodes != null)
                        {
                            objLead.IsSourceRecordResponseCode = true;
                        }
                        else
                        {
                            objLead.IsSourceRecordResponseCode = false;
                        }



                        // The insert, the mappings and the mail preference run under one ambient
                        // transaction; the returns inside this block leave it without calling
                        // Complete, so disposing the scope does not commit the transaction.
                        using (TransactionScope scope = new TransactionScope())
                        {
                            // AddNew is expected to fill in the generated LeadID, which the
                            // mappings and the response both use.
                            AddNew(objLead);
                            if (requestleadModel.SourceRecordResponseCodes != null)
                            {
                                // A LeadID still 0 after the insert ends the call with a Custom
                                // error before any mapping is written.
                                if (objLead.LeadID != 0)
                                {
                                    foreach (SourceRecordResponseCode ob in requestleadModel.SourceRecordResponseCodes)
                                    {

                                        // Each code is matched as text against SourceRecords;
                                        // FirstOrDefault on the int id yields 0 when no record has
                                        // that code.
                                        var rcode = ob.ResponseCode.ToString();
                                        int SourceRecordID = dataContext.SourceRecords.Where(sr => sr.ResponseCode == rcode).Select(sr => sr.SourceRecordID).FirstOrDefault();
                                        if (SourceRecordID != 0)
                                        {
                                            SourceRecordMappingModel objSourceRecordMappingModel = new SourceRecordMappingModel();
                                            objSourceRecordMappingModel.KeyField = objLead.LeadID;
                                            // Each mapping links the new lead, as KeyField, to the
                                            // found source record under the fixed SecurityKeyID
                                            // 35.
                                            objSourceRecordMappingModel.SecurityKeyID = 35;
                                            objSourceRecordMappingModel.SourceRecordID = SourceRecordID;
                                            objISourceRecordMappingRepository.AddNewPrefilledFormMapping(objSourceRecordMappingModel);
                                        }
                                        else
                                        {
                                            // One unknown code ends the whole call, after earlier
                                            // codes in this loop may already have been mapped; the
                                            // scope is left without Complete.
                                            objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                            objResponseLeadWebserviceModel.CustomMessage = "The ResponseCode " + rcode + " is not available in the database.";
                                            objResponseLeadWebserviceModel.SystemMessage = "";
                                            objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                                            objResponseLeadWebserviceModel.ErrorType = "Custom";
                                            return objResponseLeadWebserviceModel;
                                        }
                                    }
                                }
                                else
                                {

                                    objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                    objResponseLeadWebserviceModel.CustomMessage = "The LeadId is Zero.";
                                    objResponseLeadWebserviceModel.SystemMessage = "";
                                    objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                                    objResponseLeadWebserviceModel.ErrorType = "Custom";
                                    return objResponseLeadWebserviceModel;
                                }
                            }
                            // The mail flags sent are stored as the preference of the lead's e-mail
                            // address, in the same transaction: flags not sent keep the stored value
                            // (false for a new preference).
                            if ((requestleadModel.InfoMail != null || requestleadModel.ProductMail != null || requestleadModel.ActionMail != null || requestleadModel.NewsLetter != null) && !string.IsNullOrWhiteSpace(objLead.Email))
                            {
                                EmailPreferenceRepository objEmailPreferenceRepository = new EmailPreferenceRepository();
                                // GetEmailPreferenceByEmailAddress returning null yields a fresh
                                // model holding only the e-mail address.
                                EmailPreferenceModel objEmailPreferenceModel = objEmailPreferenceRepository.GetEmailPreferenceByEmailAddress(objLead.Email) ?? new EmailPreferenceModel { Email = objLead.Email };
                                objEmailPreferenceModel.InfoMail = requestleadModel.InfoMail ?? objEmailPreferenceModel.InfoMail;
                                objEmailPreferenceModel.ProductMail = requestleadModel.ProductMail ?? objEmailPreferenceModel.ProductMail;
                                objEmailPreferenceModel.ActionMail = requestleadModel.ActionMail ?? objEmailPreferenceModel.ActionMail;
                                objEmailPreferenceModel.NewsLetter = requestleadModel.NewsLetter ?? objEmailPreferenceModel.NewsLetter;
                                // An EmailPreferenceID of 0 marks the freshly built model, so it
                                // is inserted; a found preference is updated in place.
                                if (objEmailPreferenceModel.EmailPreferenceID == 0)
                                {
                                    objEmailPreferenceRepository.AddNewEmailPreference(objEmailPreferenceModel);
                                }
                                else
                                {
                                    objEmailPreferenceRepository.UpdateEmailPreference(objEmailPreferenceModel);
                                }
                            }
                            // LeadID is set only on this success path; the error responses leave
                            // it at its default.
                            objResponseLeadWebserviceModel.LeadID = objLead.LeadID;
                            objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                            objResponseLeadWebserviceModel.CustomMessage = "The Lead was added successfully.";
                            objResponseLeadWebserviceModel.SystemMessage = "";
                            objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                            objResponseLeadWebserviceModel.ErrorType = "";
                            // Complete is the last step, after the success response is filled in.
                            // Only this path commits the lead, its mappings and its mail preference.
                            scope.Complete();
                        }




                    }
                    else
                    {
                        // Duplicate external reference: nothing further is checked and nothing is
                        // written.
                        objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                        objResponseLeadWebserviceModel.CustomMessage = "There already exists a Lead for this\u00A0ExternalReference.";
                        objResponseLeadWebserviceModel.SystemMessage = "";
                        objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                        objResponseLeadWebserviceModel.ErrorType = "Custom";
                        return objResponseLeadWebserviceModel;
                    }
                }
                else
                {
                    objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                    objResponseLeadWebserviceModel.CustomMessage = "An ExternalReference is required.";
                    objResponseLeadWebserviceModel.SystemMessage = "";
                    objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                    objResponseLeadWebserviceModel.ErrorType = "Custom";
                    return objResponseLeadWebserviceModel;
                }
                // Reached only after the transaction block has run to its end, carrying the
                // success response.
                return objResponseLeadWebserviceModel;
            }
            catch (Exception ex)
            {
                // Exceptions are neither rethrown nor logged here: the caller gets ErrorType
                // "System" with the exception message in SystemMessage. Leaving the using block
                // through an exception disposes the scope without Complete.
                objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                objResponseLeadWebserviceModel.CustomMessage = "Error generating at Add New Lead For Web service.";
                objResponseLeadWebserviceModel.SystemMessage = ex.Message.ToString();
                objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                objResponseLeadWebserviceModel.ErrorType = "System";
                return objResponseLeadWebserviceModel;

            }

        }





        #endregion
    }
}
