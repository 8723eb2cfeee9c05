/*
 * Handles web-service requests to remove a quote found by its external reference, and offers
 * lookups that check whether quotes, relations, employees, quote types, sales statuses, quote
 * categories and quote versions exist. The delete path rejects a blank reference, asks
 * IsCheckDeleteQuote whether deletion is blocked, loads the quote and hands it to the base
 * repository's Delete. Every outcome of that path, including exceptions, is reported through a
 * ResponseWebserviceModel and nothing is thrown. The lookup methods share the class's dataContext.
 * When a query fails, each one logs through ErrorLogHandling and rethrows, so its caller still
 * sees the exception.
 */
using System;
using System.Linq;
using System.Data.Entity;
using System.Data;
using System.Linq.Expressions;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository
{    
    public partial class QuoteRepository : BaseRepository<Quote, CalvoVioDBContext>, IQuoteRepository
    {
        /// <summary>
        /// The result is told apart by ErrorType: "" on success, "Custom" when a rule stops the
        /// delete, and "System" when an exception was caught. The request's EmailAddress is copied
        /// into every response.
        /// </summary>
        public ResponseWebserviceModel DeleteQuoteForWebservice(RequestDeleteQuoteModel requestdeletequoteModel)
        {
            ResponseWebserviceModel responseModel = new ResponseWebserviceModel();
            ErrorLogHandling ObjError = new ErrorLogHandling();

            try
            {
                // A null, empty or whitespace-only reference such as "  " is rejected before any
                // database query runs.
                if (!String.IsNullOrWhiteSpace(requestdeletequoteModel.ExternalReference))
                {
                    // When IsCheckDeleteQuote returns true, the quote is never loaded and the "can
                    // no longer be deleted" response is returned.
                    bool isCheck = IsCheckDeleteQuote(requestdeletequoteModel.ExternalReference);

                    if (!isCheck)
                    {
                        // FirstOrDefault takes only one quote, so if several quotes share the
                        // reference just one is passed to Delete. The result is null when no quote
                        // matches.
                        var delete = dataContext.Quotes.FirstOrDefault(quoteobj => quoteobj.ExternalReference == requestdeletequoteModel.ExternalReference);

                        if (delete != null)
                        {
                            // The success fields are set only after Delete returns, so an
                            // exception thrown inside it is reported by the catch block with
                            // ErrorType "System".
                            Delete(delete);
                            responseModel.EmailAddress = requestdeletequoteModel.EmailAddress;
                            responseModel.CustomMessage = "The Quote was deleted successfully.";
                            responseModel.SystemMessage = "";
                            responseModel.ActionName = "QuoteRepository/DeleteQuoteForWebservice";
                            responseModel.ErrorType = "";
                        }
                        else
                        {
                            responseModel.EmailAddress = requestdeletequoteModel.EmailAddress;
                            responseModel.CustomMessage = "This Quote does not yet exist. The ExternalReference can't be found.";
                            responseModel.SystemMessage = "";
                            responseModel.ActionName = "QuoteRepository/DeleteQuoteForWebservice";
                            responseModel.ErrorType = "Custom";
                        }
                    }
                    else
                    {
                        responseModel.EmailAddress = requestdeletequoteModel.EmailAddress;
                        responseModel.CustomMessage = "This Quote can no longer be deleted.";
                        responseModel.SystemMessage = "";
                        responseModel.ActionName = "QuoteRepository/DeleteQuoteForWebservice";
                        responseModel.ErrorType = "Custom";
                    }
                }
                else
                {
                    responseModel.EmailAddress = requestdeletequoteModel.EmailAddress;
                    responseModel.CustomMessage = "An ExternalReference is required.";
                    responseModel.SystemMessage = "";
                    responseModel.ActionName = "QuoteRepository/DeleteQuoteForWebservice";
                    responseModel.ErrorType = "Custom";
                }
            }
            catch (Exception ex)
            {
                responseModel.EmailAddress = requestdeletequoteModel.EmailAddress;
                responseModel.CustomMessage = "Error generating at Delete Quote Web Services.";
                responseModel.SystemMessage = ex.Message.ToString();
                responseModel.ActionName = "QuoteRepository/DeleteQuoteForWebservice";
                responseModel.ErrorType = "System";
            }

            return responseModel;
        }

        /// <summary>
        /// All quotes matching the reference are loaded into a list and then counted. The result is
        /// true when at least one quote carries that external reference.
        /// </summary>
        public bool IsExternalReferenceExists(string ExternalReference)
        {
            try
            {
                var queryCondition = dataContext.Quotes.Where(u => u.ExternalReference == ExternalReference).ToList();
                if (queryCondition.Count() > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }



            }

            catch (Exception ex)
            {
                ErrorLogHandling ObjError = new ErrorLogHandling();
                // Every lookup in this class follows this pattern: it logs with an empty first
                // argument, type "System", an action name, the stack trace and the message, then
                // rethrows the same exception.
                ObjError.SaveError("", "System", "QuoteRepository/IsExternalReferenceExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is External Reference Exists Or Not");
                throw ex;
            }

        }

        /// <summary>
        /// The result is true when a relation with exactly this RelationID exists.
        /// </summary>
        public bool IsRelationExists(int? relationid)
        {
            try
            {
                var queryCondition = dataContext.Relations.Where(u => u.RelationID == relationid).ToList();
                if (queryCondition.Count() > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling ObjError = new ErrorLogHandling();
                ObjError.SaveError("", "System", "QuoteRepository/IsRelationExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Relation Exists");
                throw ex;
            }
        }

        /// <summary>
        /// The id is matched against Relations.RelationID, the same query IsRelationExists runs, so
        /// both methods return the same answer for the same id.
        /// </summary>
        public bool IsEmployeeExists(int? employeeid)
        {
            try
            {
                var queryCondition = dataContext.Relations.Where(u => u.RelationID == employeeid).ToList();
                if (queryCondition.Count() > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling ObjError = new ErrorLogHandling();
                ObjError.SaveError("", "System", "QuoteRepository/IsEmployeeExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Employee Exists");
                throw ex;
            }
        }

        /// <summary>
        /// Returns the RelationID of the employee whose external reference matches, or 0 when there
        /// is none. First the employee relation type is read from the RelationSettings row whose
        /// KeyValue is 141. If that setting is missing, null or 0, the method returns 0 without
        /// searching any relations.
        /// </summary>
        public int IsEmployeeExternalReferenceExists(string employeeExternalReference)
        {
            try
            {
                var employeeRelationTypeId = dataContext.RelationSettings.Where(rs => rs.KeyValue == 141).Select(rs => rs.EmployeeRelationTypeID).FirstOrDefault();
                if (employeeRelationTypeId.HasValue && employeeRelationTypeId != 0)
                {
                    // A relation counts as an employee only when RelationTypeMappings links it to
                    // the employee relation type. A relation with a matching reference but a
                    // different type mapping gives no match.
                    var employee = (from relation in dataContext.Relations
                                    join type in dataContext.RelationTypeMappings on relation.RelationID equals type.RelationID
                                    where type.RelationTypeID == employeeRelationTypeId && relation.ExternalReference == employeeExternalReference
                                    select relation.RelationID).FirstOrDefault();
                    // FirstOrDefault over int RelationIDs yields 0 when nothing matches, so 0 is
                    // the not-found value and callers must not treat it as a real id.
                    if (employee != 0)
                    {
                        return employee;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling ObjError = new ErrorLogHandling();
                ObjError.SaveError("", "System", "QuoteRepository/IsEmployeeExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Employee Exists");
                throw ex;
            }
        }

        /// <summary>
        /// Unlike the employee lookup, this matches any relation by external reference, whatever
        /// its type. It returns the first matching RelationID, or 0 when none is found.
        /// </summary>
        public int IsRelationExternalReferenceExists(string relationExternalReference)
        {
            try
            {
                var relation = dataContext.Relations.Where(u => u.ExternalReference == relationExternalReference).Select(u => u.RelationID).FirstOrDefault();
                if (relation != 0)
                {
                    return relation;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling ObjError = new ErrorLogHandling();
                ObjError.SaveError("", "System", "QuoteRepository/IsEmployeeExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Employee Exists");
                throw ex;
            }
        }

        /// <summary>
        /// The result is true when a quote type with this id exists.
        /// </summary>
        public bool IsQuoteTypeExists(int? quotetypeid)
        {
            try
            {
                var queryCondition = dataContext.QuoteTypes.Where(u => u.QuoteTypeID == quotetypeid).ToList();
                if (queryCondition.Count() > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling ObjError = new ErrorLogHandling();
                ObjError.SaveError("", "System", "QuoteRepository/IsQuoteTypeExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Quote Type Exists Or Not.");
                throw ex;
            }
        }


        public bool IsStatusIdExists(int? statusid)
        {
            try
            {
                // A status counts only when it exists and is flagged ModuleSales. For example, a
                // status with a matching Id but ModuleSales false returns false.
                var queryCondition = dataContext.Status.Where(u => u.Id == statusid && u.ModuleSales == true).ToList();

                if (queryCondition.Count() > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling ObjError = new ErrorLogHandling();
                ObjError.SaveError("", "System", "QuoteRepository/IsStatusIdExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Status Id Exists Or Not.");
                throw ex;
            }
        }

        public bool IsQuoteCategoryIdExists(int? quotecategoryid)
        {
            try
            {
                // A null category id returns false straight away, without querying.
                if (quotecategoryid.HasValue)
                {
                    var queryCondition = dataContext.QuoteCategories.Where(u => u.QuoteCategoryID == quotecategoryid).ToList();

                    if (queryCondition != null && queryCondition.Count() > 0)
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ObjError = new ErrorLogHandling();
                ObjError.SaveError("", "System", "QuoteRepository/IsQuoteCategoryIdExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Quote Category Id Exists Or Not.");
                throw ex;
            }
        }


        /// <summary>
        /// The result is true only when a quote with this reference exists and has at least one row
        /// in QuoteVersions. For example, a matching quote with two versions returns true, while a
        /// matching quote with no versions returns false.
        /// </summary>
        public bool IsCheckQuote(string externalreference)
        {
            try
            {
                // When no quote matches, FirstOrDefault yields QuoteID 0, and the check below then
                // returns false without querying versions.
                var quoteid = dataContext.Quotes.Where(u => u.ExternalReference == externalreference).Select(t=>t.QuoteID).FirstOrDefault();

                if (quoteid!=0)
                {
                    var quoteversionid = dataContext.QuoteVersions.Where(u => u.QuoteID == quoteid).Select(t => t.QuoteVersionID).ToList();

                    if (quoteversionid.Count() > 0 )
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

                return false;


            }
            catch (Exception ex)
            {
                ErrorLogHandling ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "QuoteRepository/IsCheckQuote", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Check Quote Or Not.");
                throw ex;
            }

        }
    }
}
