/*
 * Updates an existing lead from a webservice request and reports every outcome through a
 * ResponseLeadWebserviceModel rather than throwing to the caller. UpdateLeadForWebservice finds
 * the lead by ExternalReference and checks each supplied lookup ID against the database with the
 * Is…Exists helpers. It then copies the request onto the tracked Lead entity, validates postal
 * code, language and relation origin, records response-code mappings and saves. All of this runs
 * inside one TransactionScope that is completed only on the success path, so each early
 * Custom-error return, and each exception turned into a System error, leaves the scope
 * uncompleted. The existence helpers log their own failures through ErrorLogHandling and rethrow,
 * so the update method's catch builds the System response.
 */
namespace CalvoVio.Model.Repository
{
    using CalvoVio.DAL;
    using CalvoVio.DAL.Entity;
    using CalvoVio.ErrorHanddling;
    using CalvoVio.Helper;
    using CalvoVio.Model.DTO;
    using CalvoVio.Model.Repository.Interface;
    using System;
    using System.Data.Entity;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Transactions;
    public partial class LeadRepository : BaseRepository<Lead, CalvoVioDBContext>, ILeadRepository
    {
        #region //UpdateLeadForWebservice
        /// <summary>
        /// Returns a response model in every case: ErrorType "" with LeadID on success, "Custom"
        /// with a CustomMessage when validation fails, or "System" with the exception message when
        /// anything throws. The checks run in a fixed order, and the first failure returns at once,
        /// so later fields are not examined.
        /// </summary>
        public ResponseLeadWebserviceModel UpdateLeadForWebservice(RequestLeadModel requestleadModel, int UserId)
        {
            // This single response object is filled in and returned by whichever branch ends the
            // call, so each branch sets EmailAddress, CustomMessage, SystemMessage, ActionName and
            // ErrorType itself.
            ResponseLeadWebserviceModel objResponseLeadWebserviceModel = new ResponseLeadWebserviceModel();
            // Used only at the end of a successful update to store one mapping row per known
            // response code.
            ISourceRecordMappingRepository objSourceRecordMappingRepository = new SourceRecordMappingRepository();
            ErrorLogHandling errorLogHandling = new ErrorLogHandling();
            try
            {
                // TransactionScope makes the work below ambient-transactional: if the scope is
                // disposed without Complete, enlisted work is rolled back. Complete is called only
                // after SaveChanges on the success path, so any return from inside this block
                // leaves the transaction uncompleted.
                using (var scope = new TransactionScope())
                {
                    // A null, empty or whitespace ExternalReference cannot identify a lead, so the
                    // request falls through to the final else, which returns the "can no longer be
                    // updated" message.
                    if (!string.IsNullOrWhiteSpace(requestleadModel.ExternalReference))
                    {
                        // First gate: at least one lead must already carry this reference. When
                        // none does, the request is rejected further down with the "doesn't exist"
                        // message.
                        bool isexternalreferenceexists = IsExternalReferenceExists(requestleadModel.ExternalReference);
                        if (isexternalreferenceexists)
                        {
                            // Second gate on the same reference. Only a true result lets the
                            // update proceed; false returns the same "doesn't exist" message as a
                            // missing reference.
                            bool isChecklead = IsCheckLead(requestleadModel.ExternalReference);
                            if (isChecklead == true)
                            {
                                // Each optional lookup ID from here to LeadStatus is checked only
                                // when supplied. A null ID skips its check and is later copied
                                // onto the lead as null. The first failing check returns a Custom
                                // error naming that field, so later checks do not run.
                                if (requestleadModel.RelationID != null)
                                {
                                    bool isrelationexists = IsRelationExists(requestleadModel.RelationID);
                                    if (!isrelationexists)
                                    {
                                        objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                        objResponseLeadWebserviceModel.CustomMessage = "This RelationID is not available in the database.";
                                        objResponseLeadWebserviceModel.SystemMessage = "";
                                        objResponseLeadWebserviceModel.ActionName = "LeadRepository/UpdateLeadForWebservice"; ;
                                        objResponseLeadWebserviceModel.ErrorType = "Custom";
                                        return objResponseLeadWebserviceModel;
                                    }

                                }

                                // Same pattern as RelationID: a non-null channel ID must match a
                                // LeadSourceChannels row, or the request ends here.
                                if (requestleadModel.LeadSourceChannelID != null)
                                {
                                    bool isLeadSourceChannelExists = IsLeadSourceChannelExists(requestleadModel.LeadSourceChannelID);
                                    if (!isLeadSourceChannelExists)
                                    {
                                        objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                        objResponseLeadWebserviceModel.CustomMessage = "This LeadSourceChannelID is not available in the database.";
                                        objResponseLeadWebserviceModel.SystemMessage = "";
                                        objResponseLeadWebserviceModel.ActionName = "LeadRepository/UpdateLeadForWebservice"; ;
                                        objResponseLeadWebserviceModel.ErrorType = "Custom";
                                        return objResponseLeadWebserviceModel;
                                    }

                                }

                                // Non-null origin IDs must match a LeadSourceOrigines row, checked
                                // by IsLeadSourceOriginExists at the end of this file.
                                if (requestleadModel.LeadSourceOriginID != null)
                                {
                                    bool isLeadSourceOriginExists = IsLeadSourceOriginExists(requestleadModel.LeadSourceOriginID);
                                    if (!isLeadSourceOriginExists)
                                    {
                                        objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                        objResponseLeadWebserviceModel.CustomMessage = "This LeadSourceOriginID is not available in the database.";
                                        objResponseLeadWebserviceModel.SystemMessage = "";
                                        objResponseLeadWebserviceModel.ActionName = "LeadRepository/UpdateLeadForWebservice"; ;
                                        objResponseLeadWebserviceModel.ErrorType = "Custom";
                                        return objResponseLeadWebserviceModel;
                                    }

                                }
                                // Non-null action IDs must exist; otherwise the request returns
                                // before any lead field is touched.
                                if (requestleadModel.LeadSourceActionID != null)
                                {
                                    bool isLeadSourceActionExists = IsLeadSourceActionExists(requestleadModel.LeadSourceActionID);
                                    if (!isLeadSourceActionExists)
                                    {
                                        objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                        objResponseLeadWebserviceModel.CustomMessage = "This LeadSourceActionID is not available in the database.";
                                        objResponseLeadWebserviceModel.SystemMessage = "";
                                        objResponseLeadWebserviceModel.ActionName = "LeadRepository/UpdateLeadForWebservice"; ;
                                        objResponseLeadWebserviceModel.ErrorType = "Custom";
                                        return objResponseLeadWebserviceModel;
                                    }

                                }

                                // LeadStatus follows the same existence rule as the lookup IDs
                                // above.
                                if (requestleadModel.LeadStatus != null)
                                {
                                    bool isLeadStatusExists = IsLeadStatusExists(requestleadModel.LeadStatus);
                                    if (!isLeadStatusExists)
                                    {
                                        objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                        objResponseLeadWebserviceModel.CustomMessage = "This LeadStatus is not available in the database.";
                                        objResponseLeadWebserviceModel.SystemMessage = "";
                                        objResponseLeadWebserviceModel.ActionName = "LeadRepository/UpdateLeadForWebservice"; ;
                                        objResponseLeadWebserviceModel.ErrorType = "Custom";
                                        return objResponseLeadWebserviceModel;
                                    }

                                }

                                // LeadFlowID is treated as absent when it is null or 0. An
                                // explicit non-zero value must exist, or the request is rejected.
                                // An absent value is derived in the else branch from the SourceURL
                                // instead.
                                if (requestleadModel.LeadFlowID != null && requestleadModel.LeadFlowID != 0)
                                {
                                    bool islookupsLeadFlowIdexists = IsLeadFlowExists(requestleadModel.LeadFlowID);
                                    if (!islookupsLeadFlowIdexists)
                                    {
                                        objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                        objResponseLeadWebserviceModel.CustomMessage = "This LeadFlow is not available in the database.";
                                        objResponseLeadWebserviceModel.SystemMessage = "";
                                        objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice"; ;
                                        objResponseLeadWebserviceModel.ErrorType = "Custom";
                                        return objResponseLeadWebserviceModel;
                                    }
                                }
                                else
                                {
                                    // Derivation of an absent flow. Example: LeadFlowID 0 and a
                                    // SourceURL whose lead source has LeadFlowID 7 sets the
                                    // request's flow to 7. A missing or empty URL, no matching
                                    // lead source, or a source flow of null or 0 all give null.
                                    // The derived value is stored as is and is not passed through
                                    // IsLeadFlowExists.
                                    if (requestleadModel.SourceURL != null && requestleadModel.SourceURL != "")
                                    {
                                        var leadsources = getLeadSourcesBySourceURL(requestleadModel.SourceURL);
                                        if (leadsources != null)
                                        {
                                            if (leadsources.LeadFlowID != null && leadsources.LeadFlowID != 0)
                                            {
                                                requestleadModel.LeadFlowID = leadsources.LeadFlowID;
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

                                // Loads the tracked entity whose fields are overwritten below.
                                // When several leads share the reference, the first one returned
                                // is the one updated.
                                var lead = dataContext.Leads.Where(leadobj => leadobj.ExternalReference == requestleadModel.ExternalReference).FirstOrDefault();
                                // Only leads that have never been updated, with both UpdatedAt and
                                // UpdatedUser still null, may be changed here. If either is set,
                                // the request ends with the "updatedate and updateduser is not
                                // null" message and nothing is written.
                                if (lead.UpdatedAt == null && lead.UpdatedUser == null)
                                {
                                    // From here on, most Lead fields are overwritten from the
                                    // request, including with nulls. A field the caller omits is
                                    // therefore cleared rather than kept.
                                    lead.LeadImportID = requestleadModel.LeadImportID;
                                    lead.DataID = requestleadModel.DataID;
                                    lead.LeadSourceChannelID = requestleadModel.LeadSourceChannelID;
                                    lead.LeadSourceOriginID = requestleadModel.LeadSourceOriginID;
                                    lead.LeadSourceActionID = requestleadModel.LeadSourceActionID;
                                    lead.LeadStatus = requestleadModel.LeadStatus;
                                    // The postal code is copied before it is validated. If the
                                    // country or mask checks below fail, the method returns
                                    // without saving, and the later assignments in those checks
                                    // repeat this value.
                                    lead.Postalcode = requestleadModel.Postalcode;
                                    lead.RelationID = requestleadModel.RelationID;
                                    // References longer than 50 characters are rejected; for
                                    // example, a 51-character reference returns the length error.
                                    // Because the lead was found by an equality match on this
                                    // reference, the assignment writes back the value it already
                                    // holds.
                                    String str = requestleadModel.ExternalReference;
                                    if (str.Length <= 50)
                                    {
                                        lead.ExternalReference = requestleadModel.ExternalReference;
                                    }
                                    else
                                    {
                                        objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                        objResponseLeadWebserviceModel.CustomMessage = "External Reference length is must be in 50 digit.";
                                        objResponseLeadWebserviceModel.SystemMessage = "";
                                        objResponseLeadWebserviceModel.ActionName = "LeadRepository/UpdateLeadForWebservice";
                                        objResponseLeadWebserviceModel.ErrorType = "Custom";
                                        return objResponseLeadWebserviceModel;
                                    }
                                    lead.LeadPhase = requestleadModel.LeadPhase;
                                    lead.Startdate = requestleadModel.Startdate;
                                    lead.Firstname = requestleadModel.Firstname;
                                    lead.Middlename = requestleadModel.Middlename;
                                    lead.Lastname = requestleadModel.Lastname;
                                    lead.HouseNr = requestleadModel.HouseNr;
                                    lead.HouseNrExt = requestleadModel.HouseNrExt;
                                    lead.Street = requestleadModel.Street;
                                    lead.City = requestleadModel.City;
                                    lead.Phone = requestleadModel.Phone;
                                    lead.Mobile = requestleadModel.Mobile;
                                    lead.Email = requestleadModel.Email;
                                    lead.Comment = requestleadModel.Comment;
                                    lead.Relation = requestleadModel.Relation;
                                    // Null or empty reminder strings clear the stored date. Any
                                    // other text goes through Convert.ToDateTime, which parses
                                    // with the current culture and throws on unparseable text;
                                    // that exception reaches the outer catch and becomes a System
                                    // error.
                                    if (requestleadModel.ReminderDate != null && requestleadModel.ReminderDate != "")
                                    {
                                        lead.ReminderDate = Convert.ToDateTime(requestleadModel.ReminderDate);
                                    }
                                    else
                                    {
                                        lead.ReminderDate = null;
                                    }
                                    // These identifiers are stored as strings, so each request
                                    // value goes through Convert.ToString before assignment.
                                    lead.ExternalID = Convert.ToString(requestleadModel.ExternalID);
                                    lead.MessageID = Convert.ToString(requestleadModel.MessageID);
                                    lead.AnalyticsID = Convert.ToString(requestleadModel.AnalyticsID);
                                    lead.ObjectID = Convert.ToString(requestleadModel.ObjectID);
                                    lead.Division = Convert.ToString(requestleadModel.Division);
                                    lead.Additions = Convert.ToString(requestleadModel.Additions);

                                    // Same rule as ReminderDate: null or empty clears the time,
                                    // and other text is parsed with Convert.ToDateTime and can
                                    // throw into the outer catch.
                                    if (requestleadModel.ReminderTime != null && requestleadModel.ReminderTime != "")
                                    {
                                        lead.ReminderTime = Convert.ToDateTime(requestleadModel.ReminderTime);
                                    }
                                    else
                                    {
                                        lead.ReminderTime = null;
                                    }
                                    lead.IsAppointment = requestleadModel.IsAppointment;
                                    lead.IsConfirmation = requestleadModel.IsConfirmation;
                                    lead.CampaignID = Convert.ToString(requestleadModel.CampaignID);
                                    lead.IsAppointmentSpecification = requestleadModel.IsAppointmentSpecification;

                                    lead.CountryID = requestleadModel.CountryID;
                                    // Stores the flow chosen by the earlier check or derivation,
                                    // which may be null.
                                    lead.LeadFlowID = requestleadModel.LeadFlowID;
                                    lead.Gender = requestleadModel.Gender;
                                    lead.LeadSourceProductID = requestleadModel.LeadSourceProductID;
                                    // The priority is not taken directly from the request: it is
                                    // looked up from LeadPriorityExternalReference by the helper.
                                    lead.LeadPriorityID = GetLeadPriorityIDByExternalReference(requestleadModel.LeadPriorityExternalReference);
                                    // The postal code is checked only when a country is set. With
                                    // no country, the code is stored unchecked in the else branch.
                                    if (lead.CountryID != null)
                                    {
                                        // A country that is missing or inactive rejects the whole
                                        // update with a Custom error, before any mask check.
                                        bool iscountryexistsandactive = IsCountryExistsAndActive(lead.CountryID);
                                        if (iscountryexistsandactive)
                                        {
                                            // Holds the country's postal-code mask as a string, or
                                            // null when the country has none. A null mask accepts
                                            // any postal code, including null, through the else
                                            // branch further down.
                                            var postalcodeinputmask = IsInputMaskExists(lead.CountryID);

                                            if (postalcodeinputmask != null)
                                            {
                                                // Once a mask exists, a postal code is required; a
                                                // null code falls to the else branch and returns the
                                                // mask-mismatch error quoting the mask.
                                                if (requestleadModel.Postalcode != null)
                                                {
                                                    // Length must match exactly, with no trimming. For
                                                    // example, a 6-character mask rejects "1234 AB" (7
                                                    // characters) before any character is compared.
                                                    if (postalcodeinputmask.Length == requestleadModel.Postalcode.Length)
                                                    {
                                                        bool isCheckAphabet = true;

                                                        // Compares mask and postal code position by
                                                        // position, checking only whether each character is
                                                        // a letter. Example: mask "9999AA" accepts "1234AB"
                                                        // but rejects "12345B", because position 4 is a
                                                        // non-letter in the mask but a letter in the code.
                                                        for (int j = 0; j <= postalcodeinputmask.Length - 1; j++)
                                                        {
                                                            char charInputMask = postalcodeinputmask[j];
                                                            // The single-character pattern [a-z] with IgnoreCase
                                                            // matches ASCII letters only. Digits, spaces,
                                                            // hyphens and other symbols all count as
                                                            // non-letters, so a space in the mask is satisfied
                                                            // by a digit in the code.
                                                            var isInputmaskAlpha = Regex.IsMatch(charInputMask.ToString(), @"[a-z]", RegexOptions.IgnoreCase);


                                                            char charPostelcode = requestleadModel.Postalcode[j];
                                                            var isPostelcode = Regex.IsMatch(charPostelcode.ToString(), @"[a-z]", RegexOptions.IgnoreCase);

                                                            // Both characters in the same class means the
                                                            // position passes; any other combination is a
                                                            // mismatch and returns the error below.
                                                            if (isInputmaskAlpha == true && isPostelcode == true)
                                                            {
                                                                isCheckAphabet = true;
                                                            }
                                                            else if (isInputmaskAlpha == false && isPostelcode == false)
                                                            {
                                                                isCheckAphabet = true;
                                                            }
                                                            else
                                                            {
                                                                // The two mismatch cases, letter expected but not
                                                                // given and letter given where none is expected,
                                                                // produce the same message, which includes the mask
                                                                // so the caller can see the expected shape.
                                                                if (isInputmaskAlpha == true && isPostelcode == false)
                                                                {
                                                                    objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                                                    objResponseLeadWebserviceModel.CustomMessage = "The PostalCode does not confirm to the InputMask for this country: " + postalcodeinputmask;
                                                                    objResponseLeadWebserviceModel.SystemMessage = "";
                                                                    objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                                                                    objResponseLeadWebserviceModel.ErrorType = "Custom";
                                                                    return objResponseLeadWebserviceModel;
                                                                }
                                                                else if (isInputmaskAlpha == false && isPostelcode == true)
                                                                {
                                                                    objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                                                    objResponseLeadWebserviceModel.CustomMessage = "The PostalCode does not confirm to the InputMask for this country: " + postalcodeinputmask;
                                                                    objResponseLeadWebserviceModel.SystemMessage = "";
                                                                    objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                                                                    objResponseLeadWebserviceModel.ErrorType = "Custom";
                                                                    return objResponseLeadWebserviceModel;
                                                                }
                                                            }
                                                        }
                                                        // Every mismatch has already returned, so reaching
                                                        // this point means all positions matched and the
                                                        // code is kept.
                                                        if (isCheckAphabet)
                                                        {
                                                            lead.Postalcode = requestleadModel.Postalcode;
                                                        }
                                                    }
                                                    else
                                                    {                                                          
                                                        // Length mismatch between mask and postal code.
                                                        objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                                        objResponseLeadWebserviceModel.CustomMessage = "The PostalCode does not confirm to the InputMask for this country: " + postalcodeinputmask;
                                                        objResponseLeadWebserviceModel.SystemMessage = "";
                                                        objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                                                        objResponseLeadWebserviceModel.ErrorType = "Custom";
                                                        return objResponseLeadWebserviceModel;
                                                    }
                                                }
                                                else
                                                {
                                                    // A mask exists but no postal code was supplied.
                                                    objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                                    objResponseLeadWebserviceModel.CustomMessage = "The PostalCode does not confirm to the InputMask for this country: " + postalcodeinputmask;
                                                    objResponseLeadWebserviceModel.SystemMessage = "";
                                                    objResponseLeadWebserviceModel.ActionName = "LeadRepository/AddNewLeadForWebservice";
                                                    objResponseLeadWebserviceModel.ErrorType = "Custom";
                                                    return objResponseLeadWebserviceModel;
                                                }
                                            }
                                            else
                                            {
                                                // No mask is defined for the country, so any postal
                                                // code is accepted.
                                                lead.Postalcode = requestleadModel.Postalcode;
                                            }
                                        }
                                        else
                                        {
                                            // Rejects the update when the country ID is unknown or
                                            // marked inactive.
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

                                        // No country set, so the postal code is stored without
                                        // mask validation.
                                        lead.Postalcode = requestleadModel.Postalcode;
                                    }

                                    // A LanguageID of null or 0 is stored as given without
                                    // checking. A non-zero ID must exist and be active, or the
                                    // update is rejected.
                                    if (requestleadModel.LanguageID != null && requestleadModel.LanguageID != 0)
                                    {
                                        if (requestleadModel.LanguageID != null)
                                        {
                                            bool islanguageexistsandactive = IsLanguageIdExistsAndActive(requestleadModel.LanguageID);
                                            if (islanguageexistsandactive)
                                            {
                                                lead.LanguageID = requestleadModel.LanguageID;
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
                                        else
                                        {
                                            lead.LanguageID = requestleadModel.LanguageID;
                                        }
                                    }
                                    else
                                    {
                                        lead.LanguageID = requestleadModel.LanguageID;
                                    }

                                    // Reads the first LeadSettings row; its RelationOrigin flag
                                    // decides whether the request must supply a relation origin.
                                    var LeadSetting = dataContext.LeadSettings.FirstOrDefault();
                                    // When the flag is true, RelationOrigin is required, and a
                                    // null or empty value returns "Please pass RelationOrigin".
                                    // When it is false, the value is optional and clears the field
                                    // when absent. In both cases a supplied value must resolve to
                                    // a non-zero result from IsRelationTypeExistInOriginRelation,
                                    // and that result, not the request text, is stored.
                                    if (LeadSetting.RelationOrigin == true)
                                    {
                                        if (requestleadModel.RelationOrigin != "" && requestleadModel.RelationOrigin != null)
                                        {
                                            var RelationOrigin = IsRelationTypeExistInOriginRelation(requestleadModel.RelationOrigin);
                                            if (RelationOrigin != 0)
                                            {
                                                lead.RelationOrigin = RelationOrigin;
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
                                        // Optional branch: a supplied origin is still validated
                                        // and resolved the same way as when it is required.
                                        if (requestleadModel.RelationOrigin != "" && requestleadModel.RelationOrigin != null)
                                        {
                                            var RelationOrigin = IsRelationTypeExistInOriginRelation(requestleadModel.RelationOrigin);
                                           

                                            if (RelationOrigin != 0)
                                            {
                                                lead.RelationOrigin = RelationOrigin;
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
                                            // Without a supplied origin, any relation origin the
                                            // lead previously held is cleared.
                                            lead.RelationOrigin = null;
                                        }
                                    }

                                    // The flag is true whenever the request carries a
                                    // response-code collection, even an empty one, and false only
                                    // when the collection is null.
                                    if (requestleadModel.SourceRecordResponseCodes != null && requestleadModel.SourceRecordResponseCodes != null)
                                    {
                                        lead.IsSourceRecordResponseCode = true;
                                    }
                                    else
                                    {
                                        lead.IsSourceRecordResponseCode = false;
                                    }

                                    // Update comes before the mapping loop so that the lead's
                                    // changes are registered first; nothing is persisted to the
                                    // database until SaveChanges further down.
                                    Update(lead);
                                    // Mappings are created only when response codes were sent. An
                                    // empty collection runs the loop zero times and goes straight
                                    // to SaveChanges.
                                    if (requestleadModel.SourceRecordResponseCodes != null)
                                    {
                                        // The lead was loaded from the database, so its LeadID
                                        // identifies the row the mappings point to. A zero ID
                                        // returns an error instead of creating mappings.
                                        if (lead.LeadID != 0)
                                        {
                                            foreach (var SourceRecordResponseCode in requestleadModel.SourceRecordResponseCodes)
                                            {
                                                // ResponseCode is turned into a string because
                                                // SourceRecords.ResponseCode is compared as a string
                                                // in the query below.
                                                string RCode = SourceRecordResponseCode.ResponseCode.ToString();
                                                // Projecting to the int key and calling
                                                // FirstOrDefault yields 0 when no source record has
                                                // this code, which is why 0 means "not found" in the
                                                // next check. With several matches, the first row
                                                // returned is used.
                                                int SourceRecordID = dataContext.SourceRecords.Where(sr => sr.ResponseCode == RCode).Select(sr => sr.SourceRecordID).FirstOrDefault();
                                                if (SourceRecordID != 0)
                                                {
                                                    // Each mapping links a source record to this lead:
                                                    // KeyField holds the LeadID, and SecurityKeyID is
                                                    // set to the same fixed value for every mapping
                                                    // created here.
                                                    var SourceRecordMappingModel = new SourceRecordMappingModel();
                                                    SourceRecordMappingModel.KeyField = lead.LeadID;
                                                    SourceRecordMappingModel.SecurityKeyID = 35;
                                                    SourceRecordMappingModel.SourceRecordID = SourceRecordID;
                                                    // Called once per known code, inside the ambient
                                                    // transaction, before SaveChanges runs for the lead.
                                                    objSourceRecordMappingRepository.AddNewPrefilledFormMapping(SourceRecordMappingModel);
                                                }
                                                else
                                                {
                                                    // An unknown code ends the update at that point and
                                                    // returns the LeadID. Because the scope is never
                                                    // completed, mappings already added for earlier
                                                    // codes in the list belong to the uncompleted
                                                    // transaction along with the lead changes.
                                                    objResponseLeadWebserviceModel.LeadID = lead.LeadID;
                                                    objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                                    objResponseLeadWebserviceModel.CustomMessage = "The ResponseCode " + RCode + " is not available in the database.";
                                                    objResponseLeadWebserviceModel.SystemMessage = "";
                                                    objResponseLeadWebserviceModel.ActionName = "LeadRepository/UpdateLeadForWebservice";
                                                    objResponseLeadWebserviceModel.ErrorType = "Custom";
                                                    return objResponseLeadWebserviceModel;
                                                }
                                            }
                                           
                                        }
                                        else
                                        {
                                            objResponseLeadWebserviceModel.LeadID = lead.LeadID;
                                            objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                            objResponseLeadWebserviceModel.CustomMessage = "The LeadId is Zero.";
                                            objResponseLeadWebserviceModel.SystemMessage = "";
                                            objResponseLeadWebserviceModel.ActionName = "LeadRepository/UpdateLeadForWebservice";
                                            objResponseLeadWebserviceModel.ErrorType = "Custom";
                                            return objResponseLeadWebserviceModel;
                                            
                                        }
                                    }
                                    // Persists the lead's changes; any exception here skips
                                    // Complete and becomes a System error in the outer catch.
                                    dataContext.SaveChanges();

                                    // The success response carries the existing LeadID and an
                                    // empty ErrorType, which distinguishes it from the Custom and
                                    // System results.
                                    objResponseLeadWebserviceModel.LeadID = lead.LeadID;
                                    objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                    objResponseLeadWebserviceModel.CustomMessage = "The Lead was updated successfully.";
                                    objResponseLeadWebserviceModel.SystemMessage = "";
                                    objResponseLeadWebserviceModel.ActionName = "LeadRepository/UpdateLeadForWebservice"; ;
                                    objResponseLeadWebserviceModel.ErrorType = "";
                                    // Complete is the last step before the return, after
                                    // SaveChanges, so only a fully successful update commits the
                                    // transaction when the scope is disposed.
                                    scope.Complete();
                                    return objResponseLeadWebserviceModel;
                                }
                                else
                                {
                                    // The lead has already been updated once (UpdatedAt or
                                    // UpdatedUser is set), so this path refuses to change it.
                                    objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                    objResponseLeadWebserviceModel.CustomMessage = "The Lead was updatedate and updateduser is not null.";
                                    objResponseLeadWebserviceModel.SystemMessage = "";
                                    objResponseLeadWebserviceModel.ActionName = "LeadRepository/UpdateLeadForWebservice";
                                    objResponseLeadWebserviceModel.ErrorType = "Custom";
                                    return objResponseLeadWebserviceModel;
                                }
                            }
                            else
                            {
                                // IsCheckLead returned false; the caller gets the same message as
                                // for a reference that is not found.
                                objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                                objResponseLeadWebserviceModel.CustomMessage = "This ExternalReference doesn't exist in the database.";
                                objResponseLeadWebserviceModel.SystemMessage = "";
                                objResponseLeadWebserviceModel.ActionName = "LeadRepository/UpdateLeadForWebservice";
                                objResponseLeadWebserviceModel.ErrorType = "Custom";
                                return objResponseLeadWebserviceModel;
                            }
                        }
                        else
                        {
                            // No lead carries this ExternalReference.
                            objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                            objResponseLeadWebserviceModel.CustomMessage = "This ExternalReference doesn't exist in the database.";
                            objResponseLeadWebserviceModel.SystemMessage = "";
                            objResponseLeadWebserviceModel.ActionName = "LeadRepository/UpdateLeadForWebservice";
                            objResponseLeadWebserviceModel.ErrorType = "Custom";
                            return objResponseLeadWebserviceModel;
                        }
                    }
                    else
                    {
                        // Reached when ExternalReference is null, empty or whitespace.
                        objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                        objResponseLeadWebserviceModel.CustomMessage = "This Lead can no longer be updated.";
                        objResponseLeadWebserviceModel.SystemMessage = "";
                        objResponseLeadWebserviceModel.ActionName = "LeadRepository/UpdateLeadForWebservice";
                        objResponseLeadWebserviceModel.ErrorType = "Custom";
                        return objResponseLeadWebserviceModel;
                    }
                }
            }
            catch (Exception ex)
            {
                // The catch is outside the using block, so the TransactionScope has already been
                // disposed without Complete when this runs. Exceptions rethrown by the helper
                // methods, parse failures and save failures all end here.
                objResponseLeadWebserviceModel.EmailAddress = requestleadModel.EmailAddress;
                objResponseLeadWebserviceModel.CustomMessage = "Error generating at Update Lead For Web service.";
                // Only the exception message is returned to the caller; the stack trace is not
                // included in the response.
                objResponseLeadWebserviceModel.SystemMessage = ex.Message.ToString();
                objResponseLeadWebserviceModel.ActionName = "LeadRepository/UpdateLeadForWebservice";
                objResponseLeadWebserviceModel.ErrorType = "System";
                return objResponseLeadWebserviceModel;
            }
        }
        #endregion

        #region //IsExternalReferenceExists
        /// <summary>
        /// Returns true when at least one lead has exactly this ExternalReference. On a database
        /// error, it logs the stack trace and message through ErrorLogHandling and rethrows, so
        /// callers still see the exception.
        /// </summary>
        public bool IsExternalReferenceExists(string ExternalReference)
        {
            try
            {
                // ToList loads every matching lead just to count them, so the result is the same
                // whether one lead or several share the reference.
                var leads = dataContext.Leads.Where(u => u.ExternalReference == ExternalReference).ToList();
                if (leads.Count() > 0) { return true; } else { return false; }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // The first argument, the email slot in the other error paths, is left empty
                // because this helper has no request to take it from.
                errorLogHandling.SaveError("", "System", "LeadRepository/IsExternalReferenceExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is External Reference Exists Or Not");
                throw ex;
            }
        }
        #endregion

        #region //IsLeadSourceChannelExists
        /// <summary>
        /// Reports whether a LeadSourceChannels row has this ID. The update method calls it only
        /// with a non-null ID.
        /// </summary>
        public bool IsLeadSourceChannelExists(int? leadSourceChannelID)
        {
            try
            {
                // Loads the matching channels and returns true for one or more, false for none.
                var leadsourcechanneles = dataContext.LeadSourceChannels.Where(u => u.LeadSourceChannelID == leadSourceChannelID).ToList();
                if (leadsourcechanneles.Count() > 0) { return true; } else { return false; }
            }
            catch (Exception ex)
            {
                // Logs the failure with its stack trace before rethrowing, so the caller's catch
                // can still turn it into a System response.
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "LeadRepository/IsLeadSourceChannelExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Lead Source Channel Exists Or Not");
                throw ex;
            }
        }
        #endregion

        #region //IsLeadSourceOriginExists
        /// <summary>
        /// Reports whether a LeadSourceOrigines row has this ID, and follows the same load, count,
        /// log and rethrow pattern as the channel check.
        /// </summary>
        public bool IsLeadSourceOriginExists(int? leadSourceOriginID)
        {
            try
            {
                // True for one or more matching origin rows, false when none match.
                var leadSourceOrigines = dataContext.LeadSourceOrigines.Where(u => u.LeadSourceOriginID == leadSourceOriginID).ToList();
                if (leadSourceOrigines.Count() > 0) { return true; } else { return false; }
            }
            catch (Exception ex)
            {
                // Logged under the IsLeadSourceOriginExists action name so that entries from this
                // check can be told apart from the other existence checks.
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "LeadRepository/IsLeadSourceOriginExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Lead Source Origin Exists Or Not");
                throw ex;
            }
        }
        #endregion
    }
}
