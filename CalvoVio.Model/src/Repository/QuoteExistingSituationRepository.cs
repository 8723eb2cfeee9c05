/*
 * Reads, creates, changes and removes the existing-equipment rows attached to a quote, converting
 * between the QuoteExistingSituation entity and QuoteExistingSituationModel. The two read methods
 * query dataContext directly with LINQ, while the write methods go through the inherited AddNew,
 * Update, GetBy and Delete helpers. Every public method wraps its work in try/catch, records any
 * exception through ErrorLogHandling.SaveError with a location string naming the method, and then
 * rethrows, so callers see the failure as well as having it logged. The add and update paths also
 * turn Entity Framework validation failures into readable text before logging them.
 */
#region Reference
using CalvoVio.DAL.Entity;
#endregion

namespace CalvoVio.Model.Repository
{
    #region Reference
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CalvoVio.DAL;
    using CalvoVio.DAL.Entity;
    using CalvoVio.Model.DTO;
    using CalvoVio.Model.Repository.Interface;
    using CalvoVio.ErrorHanddling;
    using System.Transactions;
    using System.Data.Entity.Validation;

    #endregion


    /// <summary>
    /// Class QuoteExistingSituationRepository.
    /// </summary>
    /// <seealso cref="CalvoVio.Model.Repository.BaseRepository{CalvoVio.DAL.Entity.QuoteExistingSituation, CalvoVio.DAL.CalvoVioDBContext}" />
    /// <seealso cref="CalvoVio.Model.Repository.Interface.IQuoteExistingSituationRepository" />
    public class QuoteExistingSituationRepository : BaseRepository<QuoteExistingSituation, CalvoVioDBContext>, IQuoteExistingSituationRepository
    {
        #region Get Methods

        /// <summary>
        /// Gets the quote existing situation by quote identifier.
        /// </summary>
        /// <param name="quoteID">The quote identifier.</param>
        /// <returns>IList&lt;QuoteExistingSituationModel&gt;.</returns>
        public IList<QuoteExistingSituationModel> GetQuoteExistingSituationByQuoteID(int quoteID)
        {
            // Declared outside the try so it can be returned after it; every catch branch
            // rethrows, so the return only runs when the query succeeded.
            IList<QuoteExistingSituationModel> objQuoteExistingSituation;
            try
            {
                // The query runs at ToList, inside the try, so database errors reach the catch
                // below. A quote with no rows gives an empty list, not null. Rows are sorted by
                // BrandName rather than by DisplayOrder.
                objQuoteExistingSituation = (from quoteequipment in dataContext.QuoteExistingSituations
                                             where quoteequipment.QuoteID == quoteID
                                             select new QuoteExistingSituationModel
                                             {
                                                 // BrandName and SituationName come from correlated
                                                 // subqueries on Brands and Situations.
                                                 // FirstOrDefault leaves a name null when no row has
                                                 // the matching ID, and null names sort first.
                                                 QuoteID = quoteequipment.QuoteID,
                                                 QuoteExistingSituationID = quoteequipment.QuoteExistingSituationID,
                                                 EquipmentBrandID = quoteequipment.EquipmentBrandID,
                                                 BrandName = dataContext.Brands.Where(b => b.BrandID == quoteequipment.EquipmentBrandID).Select(b => b.BrandName).FirstOrDefault(),
                                                 EquipmentModel = quoteequipment.EquipmentModel,
                                                 EquipmentSituationID = quoteequipment.EquipmentSituationID,
                                                 SituationName = dataContext.Situations.Where(s => s.SituationID == quoteequipment.EquipmentSituationID).Select(s => s.SituationName).FirstOrDefault(),
                                                 EquipmentReplace = quoteequipment.EquipmentReplace,
                                                 EquipmentRented = quoteequipment.EquipmentRented,
                                                 DisplayOrder = quoteequipment.DisplayOrder,

                                             }).OrderBy(q => q.BrandName).ToList();

            }
            catch (Exception exc)
            {

                // The empty string and "System" are passed the same way by every method here; only
                // the location and the final description text change.
                ErrorLogHandling objExLogHendling = new ErrorLogHandling();
                objExLogHendling.SaveError("", "System", "QuoteExistingSituationRepository/GetQuoteExistingSituationByQuoteID", exc.StackTrace.ToString(), exc.Message.ToString(), "Error generating at Get Quote Existing Situation By Quote ID");
                // Rethrown after logging, so the caller still has to handle the failure.
                throw exc;
            }

            return objQuoteExistingSituation;
        }

        /// <summary>
        /// Gets the quote existing situation by quote existing situation identifier.
        /// </summary>
        /// <param name="quoteexistingsituationId">The quote existing situation identifier.</param>
        /// <returns>QuoteExistingSituationModel.</returns>
        public QuoteExistingSituationModel GetQuoteExistingSituationByQuoteExistingSituationID(int quoteexistingsituationId)
        {
            QuoteExistingSituationModel objQuoteExistingSituation;
            try
            {
                // Unlike the by-quote query, this one leaves BrandName and SituationName unset.
                // FirstOrDefault returns null when no row has the given ID, so callers must check
                // for null.
                objQuoteExistingSituation = (from quoteequipmentmapping in dataContext.QuoteExistingSituations
                                             where quoteequipmentmapping.QuoteExistingSituationID == quoteexistingsituationId
                                             select new QuoteExistingSituationModel
                                             {
                                                 QuoteID = quoteequipmentmapping.QuoteID,
                                                 QuoteExistingSituationID = quoteequipmentmapping.QuoteExistingSituationID,
                                                 EquipmentBrandID = quoteequipmentmapping.EquipmentBrandID,
                                                 EquipmentModel = quoteequipmentmapping.EquipmentModel,
                                                 EquipmentSituationID = quoteequipmentmapping.EquipmentSituationID,
                                                 EquipmentReplace = quoteequipmentmapping.EquipmentReplace,
                                                 EquipmentRented = quoteequipmentmapping.EquipmentRented,
                                                 DisplayOrder = quoteequipmentmapping.DisplayOrder,
                                             }).FirstOrDefault();
            }
            catch (Exception exc)
            {
                // Same logging and rethrow pattern as the list query, with this method's own
                // location string.
                ErrorLogHandling objExLogHendling = new ErrorLogHandling();
                objExLogHendling.SaveError("", "System", "QuoteExistingSituationRepository/GetQuoteExistingSituationByQuoteExistingSituationID", exc.StackTrace.ToString(), exc.Message.ToString(), "Error generating at Get Quote Existing Situation By Quote Existing Situation ID");

                throw exc;
            }

            return objQuoteExistingSituation;
        }

        #endregion

        #region Add Method

        /// <summary>
        /// Adds the new quote existing situation.
        /// </summary>
        /// <param name="quoteexistingsituationModel">The quoteexistingsituation model.</param>
        /// <returns>System.Int32.</returns>
        public Int32 AddNewQuoteExistingSituation(QuoteExistingSituationModel quoteexistingsituationModel)
        {
            QuoteExistingSituation objQuoteExistingSituation;
            try
            {

                // QuoteExistingSituationID is not copied from the model, so any key the caller set
                // is ignored when adding.
                objQuoteExistingSituation = new QuoteExistingSituation();
                objQuoteExistingSituation.QuoteID = quoteexistingsituationModel.QuoteID;
                objQuoteExistingSituation.EquipmentBrandID = quoteexistingsituationModel.EquipmentBrandID;
                objQuoteExistingSituation.EquipmentModel = quoteexistingsituationModel.EquipmentModel;
                objQuoteExistingSituation.EquipmentSituationID = quoteexistingsituationModel.EquipmentSituationID;
                objQuoteExistingSituation.EquipmentReplace = quoteexistingsituationModel.EquipmentReplace;
                objQuoteExistingSituation.EquipmentRented = quoteexistingsituationModel.EquipmentRented;
                objQuoteExistingSituation.DisplayOrder = quoteexistingsituationModel.DisplayOrder;

                // The key is read from the entity after AddNew returns. The returned number is
                // whatever that helper has left in the entity.
                AddNew(objQuoteExistingSituation);
                return (objQuoteExistingSituation.QuoteExistingSituationID);
            }
            catch (DbEntityValidationException dbEx)
            {
                // Builds text that lists each failed property. For one entity with two failing
                // properties the result is the header line followed by two lines, each starting
                // with a newline and "- Property:".
                string sValidationError = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // Assigned with "=" rather than appended, so each failing entity starts the
                    // text again with its own type name and state.
                    sValidationError = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                          validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        // One line is added per failing property, giving the property name and the
                        // validator's message.
                        sValidationError += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                          validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objExLogHendling = new ErrorLogHandling();
                objExLogHendling.SaveError("", "System", "QuoteExistingSituationRepository/AddNewQuoteExistingSituation", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), sValidationError);
                // This catch must come before the general one; otherwise validation failures would
                // be logged with only the generic description.
                throw dbEx;
            }
            catch (Exception exc)
            {
                ErrorLogHandling objExLogHendling = new ErrorLogHandling();
                // Any other failure, such as a database or mapping error, is logged with a fixed
                // description and rethrown.
                objExLogHendling.SaveError("", "System", "QuoteExistingSituationRepository/AddNewQuoteExistingSituation", exc.StackTrace.ToString(), exc.Message.ToString(), "Error generating at Add New Quote Existing Situation");
                throw exc;
            }

        }

        /// <summary>
        /// Updates the quote existing situation.
        /// </summary>
        /// <param name="quoteexistingsituationModel">The quoteexistingsituation model.</param>
        /// <returns>System.Boolean.</returns>
        public bool UpdateQuoteExistingSituation(QuoteExistingSituationModel quoteexistingsituationModel)
        {
            QuoteExistingSituation objQuoteExistingSituation;
            try
            {

                // Loads the stored row through dataContext so that the field changes below are
                // made on that entity. When the ID does not exist this yields null, and the first
                // assignment below throws NullReferenceException, which the general catch logs and
                // rethrows.
                objQuoteExistingSituation = (from quoteequipmentobj in dataContext.QuoteExistingSituations
                                             where quoteequipmentobj.QuoteExistingSituationID == quoteexistingsituationModel.QuoteExistingSituationID
                                             select quoteequipmentobj).FirstOrDefault();

                // The key is set to the same value the row was just found by, so it does not
                // change.
                objQuoteExistingSituation.QuoteExistingSituationID = quoteexistingsituationModel.QuoteExistingSituationID;
                objQuoteExistingSituation.QuoteID = quoteexistingsituationModel.QuoteID;
                objQuoteExistingSituation.EquipmentBrandID = quoteexistingsituationModel.EquipmentBrandID;
                objQuoteExistingSituation.EquipmentModel = quoteexistingsituationModel.EquipmentModel;
                objQuoteExistingSituation.EquipmentSituationID = quoteexistingsituationModel.EquipmentSituationID;
                objQuoteExistingSituation.EquipmentReplace = quoteexistingsituationModel.EquipmentReplace;
                objQuoteExistingSituation.EquipmentRented = quoteexistingsituationModel.EquipmentRented;
                objQuoteExistingSituation.DisplayOrder = quoteexistingsituationModel.DisplayOrder;
                // The method never returns false: it returns true once Update finishes, and any
                // failure leaves through one of the catches.
                Update(objQuoteExistingSituation);
                return (true);
            }
            catch (DbEntityValidationException dbEx)
            {
                // Same validation-text building as in AddNewQuoteExistingSituation, with this
                // method's location string when logged.
                string sValidationError = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    sValidationError = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                          validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        sValidationError += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                          validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objExLogHendling = new ErrorLogHandling();
                objExLogHendling.SaveError("", "System", "QuoteExistingSituationRepository/UpdateQuoteExistingSituation", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), sValidationError);
                throw dbEx;
            }
            catch (Exception exc)
            {
                ErrorLogHandling objExLogHendling = new ErrorLogHandling();
                // A missing row also ends here, since the null dereference above is not a
                // validation exception.
                objExLogHendling.SaveError("", "System", "QuoteExistingSituationRepository/UpdateQuoteExistingSituation", exc.StackTrace.ToString(), exc.Message.ToString(), "Error generating at Update Quote Existing Situation");
                throw exc;
            }

        }

        #endregion

        #region delete Methods

        /// <summary>
        /// Deletes the quote existing situation.
        /// </summary>
        /// <param name="quoteexistingsituationId">The quoteexistingsituation identifier.</param>
        /// <returns>System.Boolean.</returns>
        public bool DeleteQuoteExistingSituation(Int32 quoteexistingsituationId)
        {
            QuoteExistingSituation objQuoteExistingSituation;
            try
            {
                // GetBy receives the match as a lambda predicate on the key instead of the LINQ
                // query syntax used by the read methods.
                objQuoteExistingSituation = GetBy(quoteequipmentobj => quoteequipmentobj.QuoteExistingSituationID == quoteexistingsituationId);
                // An unknown ID is skipped quietly instead of raising an error.
                if (objQuoteExistingSituation != null)
                {
                    Delete(objQuoteExistingSituation);
                }
                // Returns true whether or not a row was found, so true does not mean that
                // something was deleted.
                return (true);
            }
            catch (Exception exc)
            {

                ErrorLogHandling objExLogHendling = new ErrorLogHandling();
                // Errors from GetBy or Delete are logged with this location and then rethrown.
                objExLogHendling.SaveError("", "System", "QuoteExistingSituationRepository/DeleteQuoteExistingSituation", exc.StackTrace.ToString(), exc.Message.ToString(), "Error generating at Delete Quote Existing Situation");
                throw exc;
            }

        }



        #endregion
    }
}
