/*
 * Keeps one row of relation form settings per security key. Each row holds per-field flags named
 * with Active, Advanced or Required, per-section flags named with Available or Expanded, three
 * nullable relation type links, and the created and updated audit values. AddNewRelationSetting
 * and UpdateRelationSetting copy a RelationSettingModel onto a RelationSetting entity property by
 * property, then pass it to the inherited AddNew or Update. GetRelationSettingBySecurityKeyID
 * projects a stored row back into a model by its key. Because the three methods name the same
 * properties, a flag added to the entity and model must be added to all three, or it is dropped on
 * save or left at its default on read. Validation failures in the two write methods are logged and
 * turned into 0 or false, while any failure in the two read methods is logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL; //make sure that this is added into your project, so this folder can use the method "dataContext" in DAL namespace
using CalvoVio.DAL.Entity; //this is used to get to the entity from DAL project, if we do not include so we can't call the Entity object
using CalvoVio.Model.Repository.Interface;
using System.Data.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Helper;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository for the per-screen relation form settings. AddNew, Update and dataContext come
    /// from BaseRepository, and each row is tied to one SecurityKeyID.
    /// </summary>
    public class RelationSettingRepository : BaseRepository<RelationSetting, CalvoVioDBContext>, IRelationSettingRepository
    {


        #region AddNewRelationSetting
        /// <summary>
        /// Copies every flag from the model into a new entity and stores it. Returns the entity's
        /// RelationSettingID as read after AddNew, or 0 when Entity Framework validation rejects
        /// the entity. Callers must treat 0 as "not saved".
        /// </summary>
        public int AddNewRelationSetting(RelationSettingModel relationsettingModel)
        {

            // Building the entity and calling AddNew share one try block. A validation exception
            // raised during AddNew is caught by the first catch below. Any other exception goes to
            // the general catch and is rethrown, including the NullReferenceException that reading
            // properties of a null model would raise.
            try
            {
                // A fresh entity is built on every call, and nothing from an existing row is
                // merged in. Any entity property not assigned below keeps whatever value a new
                // RelationSetting starts with.
                RelationSetting relationsetting = new RelationSetting();

                // The ID is copied from the model, so the value returned below is whatever key the
                // entity holds once AddNew has finished.
                relationsetting.RelationSettingID = relationsettingModel.RelationSettingID;
                // The model calls the screen key SecurityKeyID, while the entity stores it in
                // KeyValue. GetRelationSettingBySecurityKeyID filters on KeyValue, so this
                // assignment is what makes the new row findable by that key later.
                relationsetting.KeyValue = relationsettingModel.SecurityKeyID;
                // From here down to the comments pair, every field flag is copied straight from
                // the model with no check or conversion. The row therefore stores exactly the
                // combination the caller sent, even one where a field has Advanced true and Active
                // false.
                relationsetting.IsRelationNameActive = relationsettingModel.IsRelationNameActive;
                relationsetting.IsRelationNameAdvanced = relationsettingModel.IsRelationNameAdvanced;
                relationsetting.IsSearchCodeActive = relationsettingModel.IsSearchCodeActive;
                relationsetting.IsSearchCodeAdvanced = relationsettingModel.IsSearchCodeAdvanced;
                relationsetting.IsRelationTypeActive = relationsettingModel.IsRelationTypeActive;
                relationsetting.IsRelationTypeAdvanced = relationsettingModel.IsRelationTypeAdvanced;
                relationsetting.IsUserActive = relationsettingModel.IsUserActive;
                relationsetting.IsUserAdvanced = relationsettingModel.IsUserAdvanced;
                // The external reference flags belong to a form field. They are separate from
                // ExternalRelationTypeID, which is set much further down as a nullable link rather
                // than a flag.
                relationsetting.IsExternalReferenceActive = relationsettingModel.IsExternalReferenceActive;
                relationsetting.IsExternalReferenceAdvanced = relationsettingModel.IsExternalReferenceAdvanced;
                // First, middle and last name each have their own pair. A model can carry
                // IsMiddleNameActive false while IsFirstNameActive and IsLastNameActive are true,
                // and all three values are stored as sent.
                relationsetting.IsFirstNameActive = relationsettingModel.IsFirstNameActive;
                relationsetting.IsFirstNameAdvanced = relationsettingModel.IsFirstNameAdvanced;
                relationsetting.IsMiddleNameActive = relationsettingModel.IsMiddleNameActive;
                relationsetting.IsMiddleNameAdvanced = relationsettingModel.IsMiddleNameAdvanced;
                relationsetting.IsLastNameActive = relationsettingModel.IsLastNameActive;
                relationsetting.IsLastNameAdvanced = relationsettingModel.IsLastNameAdvanced;
                // The main email and the alternative email each keep their own pair, and the phone
                // fields below repeat the same split. A false value for the alternative address
                // leaves the main address flags exactly as they were sent.
                relationsetting.IsEmailAddressActive = relationsettingModel.IsEmailAddressActive;
                relationsetting.IsEmailAddressAdvanced = relationsettingModel.IsEmailAddressAdvanced;
                relationsetting.IsEmailAddressAlternativeActive = relationsettingModel.IsEmailAddressAlternativeActive;
                relationsetting.IsEmailAddressAlternativeAdvanced = relationsettingModel.IsEmailAddressAlternativeAdvanced;
                // Three phone fields are kept apart here: main, alternative and mobile. Each has
                // its own Active and Advanced pair and, further down, its own Required flag.
                relationsetting.IsPhoneActive = relationsettingModel.IsPhoneActive;
                relationsetting.IsPhoneAdvanced = relationsettingModel.IsPhoneAdvanced;
                relationsetting.IsPhoneAlternativeActive = relationsettingModel.IsPhoneAlternativeActive;
                relationsetting.IsPhoneAlternativeAdvanced = relationsettingModel.IsPhoneAlternativeAdvanced;
                relationsetting.IsPhoneMobileActive = relationsettingModel.IsPhoneMobileActive;
                relationsetting.IsPhoneMobileAdvanced = relationsettingModel.IsPhoneMobileAdvanced;
                // Date of birth and sex follow the same pair pattern.
                // GetRelationSettingBySecurityKeyID reads them back under the same property names,
                // so these names tie the write and read paths together.
                relationsetting.IsDateOfBirthActive = relationsettingModel.IsDateOfBirthActive;
                relationsetting.IsDateOfBirthAdvanced = relationsettingModel.IsDateOfBirthAdvanced;
                relationsetting.IsSexActive = relationsettingModel.IsSexActive;
                relationsetting.IsSexAdvanced = relationsettingModel.IsSexAdvanced;
                // IsAddressActive and IsAddressAdvanced cover the address as a whole, in addition
                // to the street, house number, extension, postal code and country pairs that
                // follow. The city pair for this block is set separately further down.
                relationsetting.IsAddressActive = relationsettingModel.IsAddressActive;
                relationsetting.IsAddressAdvanced = relationsettingModel.IsAddressAdvanced;
                relationsetting.IsStreetActive = relationsettingModel.IsStreetActive;
                relationsetting.IsStreetAdvanced = relationsettingModel.IsStreetAdvanced;
                relationsetting.IsHouseNrActive = relationsettingModel.IsHouseNrActive;
                relationsetting.IsHouseNrAdvanced = relationsettingModel.IsHouseNrAdvanced;
                relationsetting.IsHouseNrExtActive = relationsettingModel.IsHouseNrExtActive;
                relationsetting.IsHouseNrExtAdvanced = relationsettingModel.IsHouseNrExtAdvanced;
                relationsetting.IsPostalCodeActive = relationsettingModel.IsPostalCodeActive;
                relationsetting.IsPostalCodeAdvanced = relationsettingModel.IsPostalCodeAdvanced;
                relationsetting.IsCountryActive = relationsettingModel.IsCountryActive;
                relationsetting.IsCountryAdvanced = relationsettingModel.IsCountryAdvanced;
                // The PostalAddressDiff pair comes before the postal address block. That block
                // then repeats the address block one for one: address, street, house number,
                // extension, postal code and country.
                relationsetting.IsPostalAddressDiffActive = relationsettingModel.IsPostalAddressDiffActive;
                relationsetting.IsPostalAddressDiffAdvanced = relationsettingModel.IsPostalAddressDiffAdvanced;
                relationsetting.IsPostalAddressActive = relationsettingModel.IsPostalAddressActive;
                relationsetting.IsPostalAddressAdvanced = relationsettingModel.IsPostalAddressAdvanced;
                relationsetting.IsPostalStreetActive = relationsettingModel.IsPostalStreetActive;
                relationsetting.IsPostalStreetAdvanced = relationsettingModel.IsPostalStreetAdvanced;
                relationsetting.IsPostalHouseNrActive = relationsettingModel.IsPostalHouseNrActive;
                relationsetting.IsPostalHouseNrAdvanced = relationsettingModel.IsPostalHouseNrAdvanced;
                relationsetting.IsPostalHouseNrExtActive = relationsettingModel.IsPostalHouseNrExtActive;
                relationsetting.IsPostalHouseNrExtAdvanced = relationsettingModel.IsPostalHouseNrExtAdvanced;
                // IsPostalPostalCodeActive follows the Postal prefix used throughout this block,
                // Postal plus PostalCode. It is a different property from IsPostalCodeActive
                // above, and swapping the two would move the value into the other block.
                relationsetting.IsPostalPostalCodeActive = relationsettingModel.IsPostalPostalCodeActive;
                relationsetting.IsPostalPostalCodeAdvanced = relationsettingModel.IsPostalPostalCodeAdvanced;
                relationsetting.IsPostalCountryActive = relationsettingModel.IsPostalCountryActive;
                relationsetting.IsPostalCountryAdvanced = relationsettingModel.IsPostalCountryAdvanced;
                // The IBAN pair is followed by the direct debit pairs. The direct debit city,
                // email address and phone flags are not part of this run and are set later as
                // Active, Advanced and Required triples.
                relationsetting.IsIBANActive = relationsettingModel.IsIBANActive;
                relationsetting.IsIBANAdvanced = relationsettingModel.IsIBANAdvanced;
                relationsetting.IsDirectDebitActive = relationsettingModel.IsDirectDebitActive;
                relationsetting.IsDirectDebitAdvanced = relationsettingModel.IsDirectDebitAdvanced;
                // The DirectDebitAscriptionDiff pair comes before the DirectDebitAscription pair.
                // This is the same Diff-before-field order the postal address block uses with
                // PostalAddressDiff.
                relationsetting.IsDirectDebitAscriptionDiffActive = relationsettingModel.IsDirectDebitAscriptionDiffActive;
                relationsetting.IsDirectDebitAscriptionDiffAdvanced = relationsettingModel.IsDirectDebitAscriptionDiffAdvanced;
                relationsetting.IsDirectDebitAscriptionActive = relationsettingModel.IsDirectDebitAscriptionActive;
                relationsetting.IsDirectDebitAscriptionAdvanced = relationsettingModel.IsDirectDebitAscriptionAdvanced;
                relationsetting.IsDirectDebitAddressActive = relationsettingModel.IsDirectDebitAddressActive;
                relationsetting.IsDirectDebitAddressAdvanced = relationsettingModel.IsDirectDebitAddressAdvanced;
                relationsetting.IsDirectDebitPostalCodeActive = relationsettingModel.IsDirectDebitPostalCodeActive;
                relationsetting.IsDirectDebitPostalCodeAdvanced = relationsettingModel.IsDirectDebitPostalCodeAdvanced;
                // IsCommentsActive and IsCommentsAdvanced are the field pair. They are independent
                // of IsCommentsAvailable and IsCommentsExpanded, which are set in the section
                // block below, and all four are stored separately.
                relationsetting.IsCommentsActive = relationsettingModel.IsCommentsActive;
                relationsetting.IsCommentsAdvanced = relationsettingModel.IsCommentsAdvanced;
                
                // The Available/Expanded pairs describe whole form sections rather than single
                // fields.
                relationsetting.IsSystemInfoAvailable = relationsettingModel.IsSystemInfoAvailable;
                // Each section's two flags are copied independently. Nothing here stops a row from
                // having IsSystemInfoExpanded true while IsSystemInfoAvailable is false; that
                // combination is stored as sent.
                relationsetting.IsSystemInfoExpanded = relationsettingModel.IsSystemInfoExpanded;
                relationsetting.IsPersonalAvailable = relationsettingModel.IsPersonalAvailable;
                relationsetting.IsPersonalExpanded = relationsettingModel.IsPersonalExpanded;
                // IsAddressAvailable is a section flag and a different property from
                // IsAddressActive above. Mixing the two would store a section setting in a field
                // flag.
                relationsetting.IsAddressAvailable = relationsettingModel.IsAddressAvailable;
                relationsetting.IsAddressExpanded = relationsettingModel.IsAddressExpanded;
                relationsetting.IsFinancialAvailable = relationsettingModel.IsFinancialAvailable;
                relationsetting.IsFinancialExpanded = relationsettingModel.IsFinancialExpanded;
                relationsetting.IsCommentsAvailable = relationsettingModel.IsCommentsAvailable;
                relationsetting.IsCommentsExpanded = relationsettingModel.IsCommentsExpanded;
                // The relation groups and specifications sections have section flags only. No
                // field flag assigned in this method carries either name.
                relationsetting.IsRelationGroupsAvailable = relationsettingModel.IsRelationGroupsAvailable;
                relationsetting.IsRelationGroupsExpanded = relationsettingModel.IsRelationGroupsExpanded;
                relationsetting.IsSpecificationsAvailable = relationsettingModel.IsSpecificationsAvailable;
                relationsetting.IsSpecificationsExpanded = relationsettingModel.IsSpecificationsExpanded;
                
                // The city flags end in "Advance", not "Advanced". The names must match the entity
                // and model properties as they stand.
                relationsetting.IsPostalCityActive = relationsettingModel.IsPostalCityActive;
                // The two city pairs are set here, apart from the address and postal address
                // blocks above. Their Required flags follow together with the other Required
                // values.
                relationsetting.IsPostalCityAdvance = relationsettingModel.IsPostalCityAdvance;
                relationsetting.IsCityActive = relationsettingModel.IsCityActive;
                relationsetting.IsCityAdvance = relationsettingModel.IsCityAdvance;
                // UpdatedUser is filled on creation too, but UpdatedAt is not. Only CreatedAt gets
                // a timestamp here.
                relationsetting.CreatedUser = relationsettingModel.CreatedUser;
                // Both user names are taken from the model as sent. Nothing here looks a user up
                // or compares the two names with each other.
                relationsetting.UpdatedUser = relationsettingModel.UpdatedUser;
                // Server local time, not UTC. UpdateRelationSetting uses the same clock for
                // UpdatedAt, so the two stay comparable.
                relationsetting.CreatedAt = DateTime.Now;
                // The Required flags come as a third block, one per field. This method sets no
                // Required flag for PostalAddressDiff, DirectDebitAscriptionDiff, DirectDebit or
                // Comments, so those four carry only Active and Advanced values here.
                relationsetting.IsRelationNameRequired = relationsettingModel.IsRelationNameRequired;
                relationsetting.IsSearchCodeRequired = relationsettingModel.IsSearchCodeRequired;
                relationsetting.IsRelationTypeRequired = relationsettingModel.IsRelationTypeRequired;
                relationsetting.IsUserRequired = relationsettingModel.IsUserRequired;
                relationsetting.IsExternalReferenceRequired = relationsettingModel.IsExternalReferenceRequired;
                // The three name fields again get separate values. For example,
                // IsFirstNameRequired true and IsMiddleNameRequired false are stored side by side.
                relationsetting.IsFirstNameRequired = relationsettingModel.IsFirstNameRequired;
                relationsetting.IsMiddleNameRequired = relationsettingModel.IsMiddleNameRequired;
                relationsetting.IsLastNameRequired = relationsettingModel.IsLastNameRequired;
                relationsetting.IsEmailAddressRequired = relationsettingModel.IsEmailAddressRequired;
                relationsetting.IsEmailAddressAlternativeRequired = relationsettingModel.IsEmailAddressAlternativeRequired;
                relationsetting.IsPhoneRequired = relationsettingModel.IsPhoneRequired;
                relationsetting.IsPhoneAlternativeRequired = relationsettingModel.IsPhoneAlternativeRequired;
                relationsetting.IsPhoneMobileRequired = relationsettingModel.IsPhoneMobileRequired;
                relationsetting.IsDateOfBirthRequired = relationsettingModel.IsDateOfBirthRequired;
                relationsetting.IsSexRequired = relationsettingModel.IsSexRequired;
                // IsAddressRequired, like IsAddressActive, covers the address as a whole. It is
                // stored next to the per-part Required flags for street, house number, extension,
                // postal code and country.
                relationsetting.IsAddressRequired = relationsettingModel.IsAddressRequired;
                relationsetting.IsStreetRequired = relationsettingModel.IsStreetRequired;
                relationsetting.IsHouseNrRequired = relationsettingModel.IsHouseNrRequired;
                relationsetting.IsHouseNrExtRequired = relationsettingModel.IsHouseNrExtRequired;
                relationsetting.IsPostalCodeRequired = relationsettingModel.IsPostalCodeRequired;
                relationsetting.IsCountryRequired = relationsettingModel.IsCountryRequired;
                // The postal Required flags mirror the main address ones. A model with
                // IsStreetRequired true and IsPostalStreetRequired false stores both values
                // unchanged.
                relationsetting.IsPostalAddressRequired = relationsettingModel.IsPostalAddressRequired;
                relationsetting.IsPostalStreetRequired = relationsettingModel.IsPostalStreetRequired;
                relationsetting.IsPostalHouseNrRequired = relationsettingModel.IsPostalHouseNrRequired;
                relationsetting.IsPostalHouseNrExtRequired = relationsettingModel.IsPostalHouseNrExtRequired;
                relationsetting.IsPostalPostalCodeRequired = relationsettingModel.IsPostalPostalCodeRequired;
                relationsetting.IsPostalCountryRequired = relationsettingModel.IsPostalCountryRequired;
                // IBAN has a Required flag here, and so do the direct debit ascription, address
                // and postal code fields, while the direct debit field itself does not.
                relationsetting.IsIBANRequired = relationsettingModel.IsIBANRequired;
                relationsetting.IsDirectDebitAscriptionRequired = relationsettingModel.IsDirectDebitAscriptionRequired;
                relationsetting.IsDirectDebitAddressRequired = relationsettingModel.IsDirectDebitAddressRequired;
                relationsetting.IsDirectDebitPostalCodeRequired = relationsettingModel.IsDirectDebitPostalCodeRequired;     
                // The city Required flags use the full Required ending, unlike the Advance flags
                // set above. Each city field ends up with an Active, an Advance and a Required
                // value.
                relationsetting.IsPostalCityRequired = relationsettingModel.IsPostalCityRequired;
                relationsetting.IsCityRequired = relationsettingModel.IsCityRequired;
                // The relation field has Active and Advanced flags but no Required flag set in
                // this method.
                relationsetting.IsRelationActive = relationsettingModel.IsRelationActive;
                relationsetting.IsRelationAdvanced = relationsettingModel.IsRelationAdvanced;

                // A null type ID is stored as null, which leaves the setting without a linked
                // external relation type.
                if (relationsettingModel.ExternalRelationTypeID == null)
                    relationsetting.ExternalRelationTypeID = null;
                else
                    relationsetting.ExternalRelationTypeID = relationsettingModel.ExternalRelationTypeID;

                // From here on, each remaining field's Active, Advanced and Required flags are set
                // together as a triple, instead of being spread over the pair and Required blocks
                // above. Direct debit city comes first.
                relationsetting.IsDirectDebitCityActive = relationsettingModel.IsDirectDebitCityActive;
                relationsetting.IsDirectDebitCityAdvanced = relationsettingModel.IsDirectDebitCityAdvanced;
                relationsetting.IsDirectDebitCityRequired = relationsettingModel.IsDirectDebitCityRequired;

                // Direct debit email address uses the same Active, Advanced, Required order.
                // UpdateRelationSetting and the read projection follow this order too.
                relationsetting.IsDirectDebitEmailAddressActive = relationsettingModel.IsDirectDebitEmailAddressActive;
                relationsetting.IsDirectDebitEmailAddressAdvanced = relationsettingModel.IsDirectDebitEmailAddressAdvanced;
                relationsetting.IsDirectDebitEmailAddressRequired = relationsettingModel.IsDirectDebitEmailAddressRequired;

                // Direct debit phone follows the same triple pattern as the two groups above.
                relationsetting.IsDirectDebitPhoneActive = relationsettingModel.IsDirectDebitPhoneActive;
                relationsetting.IsDirectDebitPhoneAdvanced = relationsettingModel.IsDirectDebitPhoneAdvanced;
                relationsetting.IsDirectDebitPhoneRequired = relationsettingModel.IsDirectDebitPhoneRequired;


                // These three language values are copied without the null-to-false step that
                // UpdateRelationSetting applies to the same flags.
                relationsetting.IsLanguageActive = relationsettingModel.IsLanguageActive;
                relationsetting.IsLanguageAdvanced = relationsettingModel.IsLanguageAdvanced;
                relationsetting.IsLanguageRequired = relationsettingModel.IsLanguageRequired;


                // Origin and employee relation type IDs follow the same rule: null in the model
                // means no linked type.
                if (relationsettingModel.OriginRelationTypeID == null)
                    relationsetting.OriginRelationTypeID = null;
                else
                    relationsetting.OriginRelationTypeID = relationsettingModel.OriginRelationTypeID;
                // With OriginRelationTypeID 4 and EmployeeRelationTypeID null in the model, the
                // new row is linked to origin type 4 and to no employee type.
                if (relationsettingModel.EmployeeRelationTypeID == null)
                    relationsetting.EmployeeRelationTypeID = null;
                else
                    relationsetting.EmployeeRelationTypeID = relationsettingModel.EmployeeRelationTypeID;

                // The entity is complete before this call. Any flag assigned after it would not be
                // part of the insert.
                AddNew(relationsetting);


                // Only reached when AddNew did not throw.
                return relationsetting.RelationSettingID;
            }

            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Builds one readable text from the validation errors so the log shows which
                // property failed and why.
                string IEMLmessage = string.Empty;
                // Walks each entity entry reported by the exception. For each entry it writes a
                // header naming the entity's type and its EntityState, then lists that entry's
                // failing properties.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // For an entry in state Added the header reads: Entity of type
                    // "RelationSetting" in state "Added" has the following validation errors:
                    IEMLmessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        // Each failing property adds one line under the header: a dash, the
                        // property name in quotes and the validation message in quotes.
                        IEMLmessage += Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                // The validation failure is logged and swallowed here. The caller only sees the 0
                // return value.
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // The first argument is passed empty and the second is the fixed text System. The
                // third names this method so the log entry can be traced here, followed by the
                // stack trace, the exception message and the validation text built above.
                errorLogHandling.SaveError("", "System", "RelationSettingRepository/AddNewRelationSetting",
                    dbEx.StackTrace.ToString(), dbEx.Message.ToString(), IEMLmessage);
                // The log call runs before this return. A rejected setting therefore always leaves
                // a log entry, even though the caller only receives the number.
                return 0;
            }
            catch (Exception ex)
            {
                // Any error other than a validation error goes back to the caller without being
                // logged here.
                throw ex;
            }// end AddNewRelationSetting
            

        }
        #endregion

        #region UpdateRelationSetting
        /// <summary>
        /// Overwrites every flag of the existing row that has the model's RelationSettingID.
        /// Returns true after Update, or false when Entity Framework validation rejects the entity.
        /// CreatedUser and CreatedAt are never touched, so the creation audit values survive every
        /// update.
        /// </summary>
        public bool UpdateRelationSetting(RelationSettingModel relationsettingModel)
        {

            // The lookup, the copying and the Update call share one try block. A validation
            // exception from Update becomes false below, and any other exception, including one
            // raised while querying the row, goes to the general catch and is rethrown.
            try
            {
                // The lookup is by primary key. FirstOrDefault gives null when no row has this ID.
                RelationSetting relationsetting = (from relationsettingobj in dataContext.RelationSettings
                                                   where relationsettingobj.RelationSettingID == relationsettingModel.RelationSettingID
                                                   select relationsettingobj).FirstOrDefault();


                // The key is written back with the same value it was looked up by.
                relationsetting.RelationSettingID = relationsettingModel.RelationSettingID;
                // SecurityKeyID can be changed here, which moves the setting to another screen.
                relationsetting.KeyValue = relationsettingModel.SecurityKeyID;                
                // Each property is overwritten from the model, so an update is a full replacement.
                // A caller that wants to change one flag must first load the current settings, for
                // example with GetRelationSettingBySecurityKeyID, change that flag and send the
                // whole model back. Otherwise every other flag takes whatever the model holds.
                relationsetting.IsRelationNameActive = relationsettingModel.IsRelationNameActive;
                relationsetting.IsRelationNameAdvanced = relationsettingModel.IsRelationNameAdvanced;
                relationsetting.IsSearchCodeActive = relationsettingModel.IsSearchCodeActive;
                relationsetting.IsSearchCodeAdvanced = relationsettingModel.IsSearchCodeAdvanced;
                relationsetting.IsRelationTypeActive = relationsettingModel.IsRelationTypeActive;
                relationsetting.IsRelationTypeAdvanced = relationsettingModel.IsRelationTypeAdvanced;
                relationsetting.IsUserActive = relationsettingModel.IsUserActive;
                relationsetting.IsUserAdvanced = relationsettingModel.IsUserAdvanced;
                relationsetting.IsExternalReferenceActive = relationsettingModel.IsExternalReferenceActive;
                relationsetting.IsExternalReferenceAdvanced = relationsettingModel.IsExternalReferenceAdvanced;
                relationsetting.IsFirstNameActive = relationsettingModel.IsFirstNameActive;
                relationsetting.IsFirstNameAdvanced = relationsettingModel.IsFirstNameAdvanced;
                relationsetting.IsMiddleNameActive = relationsettingModel.IsMiddleNameActive;
                relationsetting.IsMiddleNameAdvanced = relationsettingModel.IsMiddleNameAdvanced;
                relationsetting.IsLastNameActive = relationsettingModel.IsLastNameActive;
                relationsetting.IsLastNameAdvanced = relationsettingModel.IsLastNameAdvanced;
                relationsetting.IsEmailAddressActive = relationsettingModel.IsEmailAddressActive;
                relationsetting.IsEmailAddressAdvanced = relationsettingModel.IsEmailAddressAdvanced;
                relationsetting.IsEmailAddressAlternativeActive = relationsettingModel.IsEmailAddressAlternativeActive;
                relationsetting.IsEmailAddressAlternativeAdvanced = relationsettingModel.IsEmailAddressAlternativeAdvanced;
                relationsetting.IsPhoneActive = relationsettingModel.IsPhoneActive;
                relationsetting.IsPhoneAdvanced = relationsettingModel.IsPhoneAdvanced;
                relationsetting.IsPhoneAlternativeActive = relationsettingModel.IsPhoneAlternativeActive;
                relationsetting.IsPhoneAlternativeAdvanced = relationsettingModel.IsPhoneAlternativeAdvanced;
                relationsetting.IsPhoneMobileActive = relationsettingModel.IsPhoneMobileActive;
                relationsetting.IsPhoneMobileAdvanced = relationsettingModel.IsPhoneMobileAdvanced;
                relationsetting.IsDateOfBirthActive = relationsettingModel.IsDateOfBirthActive;
                relationsetting.IsDateOfBirthAdvanced = relationsettingModel.IsDateOfBirthAdvanced;
                relationsetting.IsSexActive = relationsettingModel.IsSexActive;
                relationsetting.IsSexAdvanced = relationsettingModel.IsSexAdvanced;
                // The address block is overwritten in the same order as in AddNewRelationSetting.
                // Reading the two methods side by side shows any flag that appears in one but not
                // the other.
                relationsetting.IsAddressActive = relationsettingModel.IsAddressActive;
                relationsetting.IsAddressAdvanced = relationsettingModel.IsAddressAdvanced;
                relationsetting.IsStreetActive = relationsettingModel.IsStreetActive;
                relationsetting.IsStreetAdvanced = relationsettingModel.IsStreetAdvanced;
                relationsetting.IsHouseNrActive = relationsettingModel.IsHouseNrActive;
                relationsetting.IsHouseNrAdvanced = relationsettingModel.IsHouseNrAdvanced;
                relationsetting.IsHouseNrExtActive = relationsettingModel.IsHouseNrExtActive;
                relationsetting.IsHouseNrExtAdvanced = relationsettingModel.IsHouseNrExtAdvanced;
                relationsetting.IsPostalCodeActive = relationsettingModel.IsPostalCodeActive;
                relationsetting.IsPostalCodeAdvanced = relationsettingModel.IsPostalCodeAdvanced;
                relationsetting.IsCountryActive = relationsettingModel.IsCountryActive;
                relationsetting.IsCountryAdvanced = relationsettingModel.IsCountryAdvanced;
                // The Diff pair and the postal address block are replaced like the rest. A row
                // whose postal flags were true keeps none of those values once the model sends
                // false.
                relationsetting.IsPostalAddressDiffActive = relationsettingModel.IsPostalAddressDiffActive;
                relationsetting.IsPostalAddressDiffAdvanced = relationsettingModel.IsPostalAddressDiffAdvanced;
                relationsetting.IsPostalAddressActive = relationsettingModel.IsPostalAddressActive;
                relationsetting.IsPostalAddressAdvanced = relationsettingModel.IsPostalAddressAdvanced;
                relationsetting.IsPostalStreetActive = relationsettingModel.IsPostalStreetActive;
                relationsetting.IsPostalStreetAdvanced = relationsettingModel.IsPostalStreetAdvanced;
                relationsetting.IsPostalHouseNrActive = relationsettingModel.IsPostalHouseNrActive;
                relationsetting.IsPostalHouseNrAdvanced = relationsettingModel.IsPostalHouseNrAdvanced;
                relationsetting.IsPostalHouseNrExtActive = relationsettingModel.IsPostalHouseNrExtActive;
                relationsetting.IsPostalHouseNrExtAdvanced = relationsettingModel.IsPostalHouseNrExtAdvanced;
                relationsetting.IsPostalPostalCodeActive = relationsettingModel.IsPostalPostalCodeActive;
                relationsetting.IsPostalPostalCodeAdvanced = relationsettingModel.IsPostalPostalCodeAdvanced;
                relationsetting.IsPostalCountryActive = relationsettingModel.IsPostalCountryActive;
                relationsetting.IsPostalCountryAdvanced = relationsettingModel.IsPostalCountryAdvanced;
                // IBAN and the direct debit pairs are overwritten here. The direct debit city,
                // email address and phone triples follow further down.
                relationsetting.IsIBANActive = relationsettingModel.IsIBANActive;
                relationsetting.IsIBANAdvanced = relationsettingModel.IsIBANAdvanced;
                relationsetting.IsDirectDebitActive = relationsettingModel.IsDirectDebitActive;
                relationsetting.IsDirectDebitAdvanced = relationsettingModel.IsDirectDebitAdvanced;
                relationsetting.IsDirectDebitAscriptionDiffActive = relationsettingModel.IsDirectDebitAscriptionDiffActive;
                relationsetting.IsDirectDebitAscriptionDiffAdvanced = relationsettingModel.IsDirectDebitAscriptionDiffAdvanced;
                relationsetting.IsDirectDebitAscriptionActive = relationsettingModel.IsDirectDebitAscriptionActive;
                relationsetting.IsDirectDebitAscriptionAdvanced = relationsettingModel.IsDirectDebitAscriptionAdvanced;
                relationsetting.IsDirectDebitAddressActive = relationsettingModel.IsDirectDebitAddressActive;
                relationsetting.IsDirectDebitAddressAdvanced = relationsettingModel.IsDirectDebitAddressAdvanced;
                relationsetting.IsDirectDebitPostalCodeActive = relationsettingModel.IsDirectDebitPostalCodeActive;
                relationsetting.IsDirectDebitPostalCodeAdvanced = relationsettingModel.IsDirectDebitPostalCodeAdvanced;
                relationsetting.IsCommentsActive = relationsettingModel.IsCommentsActive;
                relationsetting.IsCommentsAdvanced = relationsettingModel.IsCommentsAdvanced;
                
                // Section flags are replaced just like field flags. A model with default section
                // values would overwrite each Available and Expanded setting stored before.
                relationsetting.IsSystemInfoAvailable = relationsettingModel.IsSystemInfoAvailable;
                relationsetting.IsSystemInfoExpanded = relationsettingModel.IsSystemInfoExpanded;
                relationsetting.IsPersonalAvailable = relationsettingModel.IsPersonalAvailable;
                relationsetting.IsPersonalExpanded = relationsettingModel.IsPersonalExpanded;
                relationsetting.IsAddressAvailable = relationsettingModel.IsAddressAvailable;
                relationsetting.IsAddressExpanded = relationsettingModel.IsAddressExpanded;
                relationsetting.IsFinancialAvailable = relationsettingModel.IsFinancialAvailable;
                relationsetting.IsFinancialExpanded = relationsettingModel.IsFinancialExpanded;
                relationsetting.IsCommentsAvailable = relationsettingModel.IsCommentsAvailable;
                relationsetting.IsCommentsExpanded = relationsettingModel.IsCommentsExpanded;
                relationsetting.IsRelationGroupsAvailable = relationsettingModel.IsRelationGroupsAvailable;
                relationsetting.IsRelationGroupsExpanded = relationsettingModel.IsRelationGroupsExpanded;
                relationsetting.IsSpecificationsAvailable = relationsettingModel.IsSpecificationsAvailable;
                relationsetting.IsSpecificationsExpanded = relationsettingModel.IsSpecificationsExpanded;
                
                // The city flags keep the Advance spelling here as well, matching the names used
                // on insert and in the read projection.
                relationsetting.IsPostalCityActive = relationsettingModel.IsPostalCityActive;
                relationsetting.IsPostalCityAdvance = relationsettingModel.IsPostalCityAdvance;
                relationsetting.IsCityActive = relationsettingModel.IsCityActive;
                relationsetting.IsCityAdvance = relationsettingModel.IsCityAdvance;
               
                // Only the update audit fields change. Creation values stay as they were stored on
                // insert.
                relationsetting.UpdatedUser = relationsettingModel.UpdatedUser;               
                // Same local clock as CreatedAt in AddNewRelationSetting.
                relationsetting.UpdatedAt = DateTime.Now;
                // Required flags are overwritten together with all other flags. No separate method
                // changes only which fields are required.
                relationsetting.IsRelationNameRequired = relationsettingModel.IsRelationNameRequired;
                relationsetting.IsSearchCodeRequired = relationsettingModel.IsSearchCodeRequired;
                relationsetting.IsRelationTypeRequired = relationsettingModel.IsRelationTypeRequired;
                relationsetting.IsUserRequired = relationsettingModel.IsUserRequired;
                relationsetting.IsExternalReferenceRequired = relationsettingModel.IsExternalReferenceRequired;
                relationsetting.IsFirstNameRequired = relationsettingModel.IsFirstNameRequired;
                relationsetting.IsMiddleNameRequired = relationsettingModel.IsMiddleNameRequired;
                relationsetting.IsLastNameRequired = relationsettingModel.IsLastNameRequired;
                relationsetting.IsEmailAddressRequired = relationsettingModel.IsEmailAddressRequired;
                relationsetting.IsEmailAddressAlternativeRequired = relationsettingModel.IsEmailAddressAlternativeRequired;
                relationsetting.IsPhoneRequired = relationsettingModel.IsPhoneRequired;
                relationsetting.IsPhoneAlternativeRequired = relationsettingModel.IsPhoneAlternativeRequired;
                relationsetting.IsPhoneMobileRequired = relationsettingModel.IsPhoneMobileRequired;
                relationsetting.IsDateOfBirthRequired = relationsettingModel.IsDateOfBirthRequired;
                relationsetting.IsSexRequired = relationsettingModel.IsSexRequired;
                relationsetting.IsAddressRequired = relationsettingModel.IsAddressRequired;
                relationsetting.IsStreetRequired = relationsettingModel.IsStreetRequired;
                relationsetting.IsHouseNrRequired = relationsettingModel.IsHouseNrRequired;
                relationsetting.IsHouseNrExtRequired = relationsettingModel.IsHouseNrExtRequired;
                relationsetting.IsPostalCodeRequired = relationsettingModel.IsPostalCodeRequired;
                relationsetting.IsCountryRequired = relationsettingModel.IsCountryRequired;
                relationsetting.IsPostalAddressRequired = relationsettingModel.IsPostalAddressRequired;
                relationsetting.IsPostalStreetRequired = relationsettingModel.IsPostalStreetRequired;
                relationsetting.IsPostalHouseNrRequired = relationsettingModel.IsPostalHouseNrRequired;
                relationsetting.IsPostalHouseNrExtRequired = relationsettingModel.IsPostalHouseNrExtRequired;
                relationsetting.IsPostalPostalCodeRequired = relationsettingModel.IsPostalPostalCodeRequired;
                relationsetting.IsPostalCountryRequired = relationsettingModel.IsPostalCountryRequired;
                relationsetting.IsIBANRequired = relationsettingModel.IsIBANRequired;
                relationsetting.IsDirectDebitAscriptionRequired = relationsettingModel.IsDirectDebitAscriptionRequired;
                relationsetting.IsDirectDebitAddressRequired = relationsettingModel.IsDirectDebitAddressRequired;
                // The direct debit postal code is the last of the per-part Required flags in this
                // block; the city ones follow.
                relationsetting.IsDirectDebitPostalCodeRequired = relationsettingModel.IsDirectDebitPostalCodeRequired;
                relationsetting.IsPostalCityRequired = relationsettingModel.IsPostalCityRequired;
                relationsetting.IsCityRequired = relationsettingModel.IsCityRequired;
                // As on insert, the relation field gets Active and Advanced values but no Required
                // value.
                relationsetting.IsRelationActive = relationsettingModel.IsRelationActive;
                relationsetting.IsRelationAdvanced = relationsettingModel.IsRelationAdvanced;

                // As in AddNewRelationSetting, null clears the link. A row linked to external type
                // 3 loses that link when the model carries null.
                if (relationsettingModel.ExternalRelationTypeID == null)
                    relationsetting.ExternalRelationTypeID = null;
                else
                    relationsetting.ExternalRelationTypeID = relationsettingModel.ExternalRelationTypeID;

                // The direct debit city, email address and phone triples are overwritten in the
                // same grouping used on insert.
                relationsetting.IsDirectDebitCityActive = relationsettingModel.IsDirectDebitCityActive;
                relationsetting.IsDirectDebitCityAdvanced = relationsettingModel.IsDirectDebitCityAdvanced;
                relationsetting.IsDirectDebitCityRequired = relationsettingModel.IsDirectDebitCityRequired;

                relationsetting.IsDirectDebitEmailAddressActive = relationsettingModel.IsDirectDebitEmailAddressActive;
                relationsetting.IsDirectDebitEmailAddressAdvanced = relationsettingModel.IsDirectDebitEmailAddressAdvanced;
                relationsetting.IsDirectDebitEmailAddressRequired = relationsettingModel.IsDirectDebitEmailAddressRequired;

                relationsetting.IsDirectDebitPhoneActive = relationsettingModel.IsDirectDebitPhoneActive;
                relationsetting.IsDirectDebitPhoneAdvanced = relationsettingModel.IsDirectDebitPhoneAdvanced;
                relationsetting.IsDirectDebitPhoneRequired = relationsettingModel.IsDirectDebitPhoneRequired;


                // A null language flag in the model is stored as false. An update without language
                // values therefore switches the language field off, makes it non-advanced and
                // makes it not required.
                if (relationsettingModel.IsLanguageActive == null)
                    relationsetting.IsLanguageActive = false;
                else
                    relationsetting.IsLanguageActive = relationsettingModel.IsLanguageActive;

                // Same rule as above: null becomes false.
                if (relationsettingModel.IsLanguageAdvanced == null)
                    relationsetting.IsLanguageAdvanced = false;
                else
                    relationsetting.IsLanguageAdvanced = relationsettingModel.IsLanguageAdvanced;

                // Same rule as above: null becomes false.
                if (relationsettingModel.IsLanguageRequired == null)
                    relationsetting.IsLanguageRequired = false;
                else
                    relationsetting.IsLanguageRequired = relationsettingModel.IsLanguageRequired;


                // Null type IDs clear any previously linked origin or employee relation type.
                if (relationsettingModel.OriginRelationTypeID == null)
                    relationsetting.OriginRelationTypeID = null;
                else
                    relationsetting.OriginRelationTypeID = relationsettingModel.OriginRelationTypeID;
                // A row linked to employee type 5 keeps a link after this update only if the model
                // sends a non-null EmployeeRelationTypeID, for example 5 again.
                if (relationsettingModel.EmployeeRelationTypeID == null)
                    relationsetting.EmployeeRelationTypeID = null;
                else
                    relationsetting.EmployeeRelationTypeID = relationsettingModel.EmployeeRelationTypeID;

                // Every assignment above must come before this call to be saved.
                Update(relationsetting);


                // Only reached when Update did not throw.
                return true;
            }

            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Same message format as in AddNewRelationSetting, so log entries from insert and
                // update read alike.
                string IEMLmessage = string.Empty;
                // Same loop as in AddNewRelationSetting: a header for each reported entity entry,
                // then one line per failing property.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    IEMLmessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        // The line format matches the insert path, so one search pattern finds
                        // property errors from both methods in the log.
                        IEMLmessage += Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                // The validation failure is logged and swallowed. The caller only sees false.
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // Logged under the UpdateRelationSetting name, so an update failure can be told
                // apart from an insert failure in the log.
                errorLogHandling.SaveError("", "System", "RelationSettingRepository/UpdateRelationSetting",
                    dbEx.StackTrace.ToString(), dbEx.Message.ToString(), IEMLmessage);
                // false tells the caller nothing about which property failed. That detail exists
                // only in the log entry written just above.
                return false;
            }
            catch (Exception ex)
            {
                // Errors other than validation errors reach the caller without being logged here.
                throw ex;
            }// end UpdateRelationSetting


        }
        #endregion

        #region GetRelationSettingBySecurityKeyID

        /// <summary>
        /// Returns the settings for one screen's security key, or null when that key has no
        /// settings row. If several rows share the key, FirstOrDefault without ordering returns any
        /// one of them.
        /// </summary>
        public RelationSettingModel GetRelationSettingBySecurityKeyID(int securitykeyId)
        {
            // Declared before the try and assigned from the query. The catch does not use it,
            // since that path always rethrows.
            RelationSettingModel relationSettingModel;
            // The query, the projection and the FirstOrDefault call all run inside this try. Any
            // exception they raise reaches the single catch below.
            try
            {
                // The projection into RelationSettingModel is part of the query, so only the
                // listed columns are read. A property missing from this list stays at its default
                // value in the returned model.
                relationSettingModel = (from relationsetting in dataContext.RelationSettings.Where(relationsetting => relationsetting.KeyValue == securitykeyId)
                                        select new RelationSettingModel()
                                        {
                                            // KeyValue is mapped back to SecurityKeyID, the
                                            // reverse of the assignment in the two write methods.
                                            // Every flag and link those methods write is read back
                                            // here, along with CreatedAt, CreatedUser, UpdatedAt
                                            // and UpdatedUser. A model read here and passed to
                                            // UpdateRelationSetting carries its CreatedUser along,
                                            // but the update does not write it.
                                            RelationSettingID = relationsetting.RelationSettingID,
                                            SecurityKeyID = relationsetting.KeyValue,
                                            IsRelationNameActive = relationsetting.IsRelationNameActive,
                                            IsRelationNameAdvanced = relationsetting.IsRelationNameAdvanced,
                                            IsSearchCodeActive = relationsetting.IsSearchCodeActive,
                                            IsSearchCodeAdvanced = relationsetting.IsSearchCodeAdvanced,
                                            IsRelationTypeActive = relationsetting.IsRelationTypeActive,
                                            IsRelationTypeAdvanced = relationsetting.IsRelationTypeAdvanced,
                                            IsUserActive = relationsetting.IsUserActive,
                                            IsUserAdvanced = relationsetting.IsUserAdvanced,
                                            IsExternalReferenceActive = relationsetting.IsExternalReferenceActive,
                                            IsExternalReferenceAdvanced = relationsetting.IsExternalReferenceAdvanced,
                                            IsFirstNameActive = relationsetting.IsFirstNameActive,
                                            IsFirstNameAdvanced = relationsetting.IsFirstNameAdvanced,
                                            IsMiddleNameActive = relationsetting.IsMiddleNameActive,
                                            IsMiddleNameAdvanced = relationsetting.IsMiddleNameAdvanced,
                                            IsLastNameActive = relationsetting.IsLastNameActive,
                                            IsLastNameAdvanced = relationsetting.IsLastNameAdvanced,
                                            IsEmailAddressActive = relationsetting.IsEmailAddressActive,
                                            IsEmailAddressAdvanced = relationsetting.IsEmailAddressAdvanced,
                                            IsEmailAddressAlternativeActive = relationsetting.IsEmailAddressAlternativeActive,
                                            IsEmailAddressAlternativeAdvanced = relationsetting.IsEmailAddressAlternativeAdvanced,
                                            IsPhoneActive = relationsetting.IsPhoneActive,
                                            IsPhoneAdvanced = relationsetting.IsPhoneAdvanced,
                                            IsPhoneAlternativeActive = relationsetting.IsPhoneAlternativeActive,
                                            IsPhoneAlternativeAdvanced = relationsetting.IsPhoneAlternativeAdvanced,
                                            IsDateOfBirthActive = relationsetting.IsDateOfBirthActive,
                                            IsDateOfBirthAdvanced = relationsetting.IsDateOfBirthAdvanced,
                                            IsSexActive = relationsetting.IsSexActive,
                                            IsSexAdvanced = relationsetting.IsSexAdvanced,
                                            IsAddressActive = relationsetting.IsAddressActive,
                                            IsAddressAdvanced = relationsetting.IsAddressAdvanced,
                                            IsStreetActive = relationsetting.IsStreetActive,
                                            IsStreetAdvanced = relationsetting.IsStreetAdvanced,
                                            IsHouseNrActive = relationsetting.IsHouseNrActive,
                                            IsHouseNrAdvanced = relationsetting.IsHouseNrAdvanced,
                                            IsHouseNrExtActive = relationsetting.IsHouseNrExtActive,
                                            IsHouseNrExtAdvanced = relationsetting.IsHouseNrExtAdvanced,
                                            IsPostalCodeActive = relationsetting.IsPostalCodeActive,
                                            IsPostalCodeAdvanced = relationsetting.IsPostalCodeAdvanced,
                                            IsCountryActive = relationsetting.IsCountryActive,
                                            IsCountryAdvanced = relationsetting.IsCountryAdvanced,
                                            IsPostalAddressDiffActive = relationsetting.IsPostalAddressDiffActive,
                                            IsPostalAddressDiffAdvanced = relationsetting.IsPostalAddressDiffAdvanced,
                                            IsPostalAddressActive = relationsetting.IsPostalAddressActive,
                                            IsPostalAddressAdvanced = relationsetting.IsPostalAddressAdvanced,
                                            IsPostalStreetActive = relationsetting.IsPostalStreetActive,
                                            IsPostalStreetAdvanced = relationsetting.IsPostalStreetAdvanced,
                                            IsPostalHouseNrActive = relationsetting.IsPostalHouseNrActive,
                                            IsPostalHouseNrAdvanced = relationsetting.IsPostalHouseNrAdvanced,
                                            IsPostalHouseNrExtActive = relationsetting.IsPostalHouseNrExtActive,
                                            IsPostalHouseNrExtAdvanced = relationsetting.IsPostalHouseNrExtAdvanced,
                                            IsPostalPostalCodeActive = relationsetting.IsPostalPostalCodeActive,
                                            IsPostalPostalCodeAdvanced = relationsetting.IsPostalPostalCodeAdvanced,
                                            IsPostalCountryActive = relationsetting.IsPostalCountryActive,
                                            IsPostalCountryAdvanced = relationsetting.IsPostalCountryAdvanced,
                                            IsIBANActive = relationsetting.IsIBANActive,
                                            IsIBANAdvanced = relationsetting.IsIBANAdvanced,
                                            IsDirectDebitActive = relationsetting.IsDirectDebitActive,
                                            IsDirectDebitAdvanced = relationsetting.IsDirectDebitAdvanced,
                                            IsDirectDebitAscriptionDiffActive = relationsetting.IsDirectDebitAscriptionDiffActive,
                                            IsDirectDebitAscriptionDiffAdvanced = relationsetting.IsDirectDebitAscriptionDiffAdvanced,
                                            IsDirectDebitAscriptionActive = relationsetting.IsDirectDebitAscriptionActive,
                                            IsDirectDebitAscriptionAdvanced = relationsetting.IsDirectDebitAscriptionAdvanced,
                                            IsDirectDebitAddressActive = relationsetting.IsDirectDebitAddressActive,
                                            IsDirectDebitAddressAdvanced = relationsetting.IsDirectDebitAddressAdvanced,
                                            IsDirectDebitPostalCodeActive = relationsetting.IsDirectDebitPostalCodeActive,
                                            IsDirectDebitPostalCodeAdvanced = relationsetting.IsDirectDebitPostalCodeAdvanced,
                                            IsCommentsActive = relationsetting.IsCommentsActive,
                                            IsCommentsAdvanced = relationsetting.IsCommentsAdvanced,
                                            
                                            IsSystemInfoAvailable = relationsetting.IsSystemInfoAvailable,
                                            IsSystemInfoExpanded = relationsetting.IsSystemInfoExpanded,
                                            IsPersonalAvailable = relationsetting.IsPersonalAvailable,
                                            IsPersonalExpanded = relationsetting.IsPersonalExpanded,
                                            IsAddressAvailable = relationsetting.IsAddressAvailable,
                                            IsAddressExpanded = relationsetting.IsAddressExpanded,
                                            IsFinancialAvailable = relationsetting.IsFinancialAvailable,
                                            IsFinancialExpanded = relationsetting.IsFinancialExpanded,
                                            IsCommentsAvailable = relationsetting.IsCommentsAvailable,
                                            IsCommentsExpanded = relationsetting.IsCommentsExpanded,
                                            IsRelationGroupsAvailable = relationsetting.IsRelationGroupsAvailable,
                                            IsRelationGroupsExpanded = relationsetting.IsRelationGroupsExpanded,
                                            IsSpecificationsAvailable = relationsetting.IsSpecificationsAvailable,
                                            IsSpecificationsExpanded = relationsetting.IsSpecificationsExpanded,
                                            
                                            
                                            CreatedAt = relationsetting.CreatedAt,
                                            CreatedUser = relationsetting.CreatedUser,
                                            UpdatedAt = relationsetting.UpdatedAt,
                                            UpdatedUser = relationsetting.UpdatedUser,
                                            IsPhoneMobileActive = relationsetting.IsPhoneMobileActive,
                                            IsPhoneMobileAdvanced = relationsetting.IsPhoneMobileAdvanced,
                                            IsRelationNameRequired = relationsetting.IsRelationNameRequired,
                                            IsSearchCodeRequired = relationsetting.IsSearchCodeRequired,
                                            IsRelationTypeRequired = relationsetting.IsRelationTypeRequired,
                                            IsUserRequired = relationsetting.IsUserRequired,
                                            IsExternalReferenceRequired = relationsetting.IsExternalReferenceRequired,
                                            IsFirstNameRequired = relationsetting.IsFirstNameRequired,
                                            IsMiddleNameRequired = relationsetting.IsMiddleNameRequired,
                                            IsLastNameRequired = relationsetting.IsLastNameRequired,
                                            IsEmailAddressRequired = relationsetting.IsEmailAddressRequired,
                                            IsEmailAddressAlternativeRequired = relationsetting.IsEmailAddressAlternativeRequired,
                                            IsPhoneRequired = relationsetting.IsPhoneRequired,
                                            IsPhoneAlternativeRequired = relationsetting.IsPhoneAlternativeRequired,
                                            IsPhoneMobileRequired = relationsetting.IsPhoneMobileRequired,
                                            IsDateOfBirthRequired = relationsetting.IsDateOfBirthRequired,
                                            IsSexRequired = relationsetting.IsSexRequired,
                                            IsAddressRequired = relationsetting.IsAddressRequired,
                                            IsStreetRequired = relationsetting.IsStreetRequired,
                                            IsHouseNrRequired = relationsetting.IsHouseNrRequired,
                                            IsHouseNrExtRequired = relationsetting.IsHouseNrExtRequired,
                                            IsPostalCodeRequired = relationsetting.IsPostalCodeRequired,
                                            IsCountryRequired = relationsetting.IsCountryRequired,
                                            IsPostalAddressRequired = relationsetting.IsPostalAddressRequired,
                                            IsPostalStreetRequired = relationsetting.IsPostalStreetRequired,
                                            IsPostalHouseNrRequired = relationsetting.IsPostalHouseNrRequired,
                                            IsPostalHouseNrExtRequired = relationsetting.IsPostalHouseNrExtRequired,
                                            IsPostalPostalCodeRequired = relationsetting.IsPostalPostalCodeRequired,
                                            IsPostalCountryRequired = relationsetting.IsPostalCountryRequired,
                                            IsIBANRequired = relationsetting.IsIBANRequired,
                                            IsDirectDebitAscriptionRequired = relationsetting.IsDirectDebitAscriptionRequired,
                                            IsDirectDebitAddressRequired = relationsetting.IsDirectDebitAddressRequired,
                                            IsDirectDebitPostalCodeRequired = relationsetting.IsDirectDebitPostalCodeRequired,



                                            IsCityActive = relationsetting.IsCityActive,
                                            IsPostalCityActive = relationsetting.IsPostalCityActive,
                                            IsCityAdvance = relationsetting.IsCityAdvance,
                                            IsPostalCityAdvance = relationsetting.IsPostalCityAdvance,
                                            IsPostalCityRequired = relationsetting.IsPostalCityRequired,
                                            IsCityRequired = relationsetting.IsCityRequired,

                                            IsRelationActive = relationsetting.IsRelationActive,
                                            IsRelationAdvanced = relationsetting.IsRelationAdvanced,
                                            ExternalRelationTypeID = relationsetting.ExternalRelationTypeID,

                                            IsDirectDebitCityActive = relationsetting.IsDirectDebitCityActive,
                                            IsDirectDebitCityAdvanced = relationsetting.IsDirectDebitCityAdvanced,
                                            IsDirectDebitCityRequired = relationsetting.IsDirectDebitCityRequired,

                                            IsDirectDebitEmailAddressActive = relationsetting.IsDirectDebitEmailAddressActive,
                                            IsDirectDebitEmailAddressAdvanced = relationsetting.IsDirectDebitEmailAddressAdvanced,
                                            IsDirectDebitEmailAddressRequired = relationsetting.IsDirectDebitEmailAddressRequired,


                                            IsDirectDebitPhoneActive = relationsetting.IsDirectDebitPhoneActive,
                                            IsDirectDebitPhoneAdvanced = relationsetting.IsDirectDebitPhoneAdvanced,
                                            IsDirectDebitPhoneRequired = relationsetting.IsDirectDebitPhoneRequired,


                                            IsLanguageActive = relationsetting.IsLanguageActive,
                                            IsLanguageAdvanced = relationsetting.IsLanguageAdvanced,
                                            IsLanguageRequired = relationsetting.IsLanguageRequired,
                                            OriginRelationTypeID = relationsetting.OriginRelationTypeID,
                                            EmployeeRelationTypeID = relationsetting.EmployeeRelationTypeID

                                        }).FirstOrDefault();

                // May be null. Callers must check before reading flags.
                return relationSettingModel;

            }

            catch (Exception ex)
            {

                // Read failures are logged and then rethrown, unlike the validation failures in
                // add and update, which are converted to return values.
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // The extra text passed to the log is fixed and does not include securitykeyId, so
                // the key that was asked for is not recorded in this entry.
                errorLogHandling.SaveError("", "System", "RelationSettingRepository/GetRelationSettingBySecurityKeyID",
                                           ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Relation Setting By Security Key ID");
                // Rethrowing means a failure here reaches the caller after the log entry is
                // written. A null result therefore signals a missing row, never a failure.
                throw ex;
            }
        }
        #endregion

        #region GetAllMainSecurityKeyForRelationSetting


        /// <summary>
        /// Lists main menu security keys that can receive relation settings, sorted by name. Only
        /// keys with Menu equal to 1 are kept, and a fixed set of IDs is left out.
        /// </summary>
        public IList<SecurityKeyModel> GetAllMainSecurityKeyForRelationSetting()
        {
            // Worked case for the filter below: a key with Menu 1 and SecurityKeyID 8 is kept, one
            // with Menu 1 and ID 7 is dropped because 7 is excluded, and one with Menu 0 and ID 8
            // is dropped by the Menu check. The parent ID is then mapped, so a null parent becomes
            // 0 and a parent of 5 stays 5. The list is sorted by name last, after filtering.
            try
            {
                // The stored procedure result is materialised with ToList before the Where, so the
                // menu and ID filter runs in memory on the full result, not in SQL. The excluded
                // IDs are fixed values: adding or removing a screen from this list means editing
                // the conditions below.
                var resultList = dataContext.SecurityKey.SqlQuery("dbo.GetAllMainSecurityKey").ToList<SecurityKey>()
                    .Where(securitykey => securitykey.Menu == 1 && 
                        securitykey.SecurityKeyID != 1 && 
                        securitykey.SecurityKeyID != 2 && 
                        securitykey.SecurityKeyID != 7 &&
                        securitykey.SecurityKeyID != 12 && 
                        securitykey.SecurityKeyID != 15 && 
                        securitykey.SecurityKeyID != 71 && 
                        securitykey.SecurityKeyID != 286 &&
                        securitykey.SecurityKeyID != 355 )
                    .Select(securitykey => new SecurityKeyModel()
                    {
                        SecurityKeyName = securitykey.SecurityKeyName,
                        SecurityKeyID = securitykey.SecurityKeyID,
                        SecurityKeyParentID = (securitykey.SecurityKeyParentID == null) ? 0 : securitykey.SecurityKeyParentID
                    }).OrderBy(r => r.SecurityKeyName).ToList();


                // The list is a new copy sorted by SecurityKeyName. A null parent ID has been
                // turned into 0, so top-level keys all share parent 0. The list can be empty.
                return resultList;

            }

            catch (Exception ex)
            {

                // Logged and rethrown, so a caller never gets a partial list.
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // Logged under this method's name with a fixed extra text, so the log entry marks
                // the failure as coming from loading the security key list.
                errorLogHandling.SaveError("", "System",
                       "RelationSettingRepository/GetAllMainSecurityKeyForRelationSetting"
                       , ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllMainSecurityKeyForRelationSetting");
                // The exception is passed on after logging. A caller receives either the full
                // sorted list or an exception, never an empty list that stands for a failure.
                throw ex;
            }
        }
        #endregion


    }
}
