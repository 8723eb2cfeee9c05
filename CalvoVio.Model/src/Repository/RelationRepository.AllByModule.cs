/*
 * Fetches one page of relations from the stored procedure dbo.GetAllRelationByQuote, using paging,
 * sorting and filter values. Blank filter strings are first turned into null, and then every
 * returned row is copied into a new RelationModel. If anything fails, the error is logged and an
 * empty list is returned instead of throwing.
 */
namespace CalvoVio.Model.Repository
{
    using CalvoVio.DAL;
    using CalvoVio.DAL.Entity;
    using CalvoVio.Helper;
    using CalvoVio.Model.DTO;
    using CalvoVio.Model.Repository.Interface;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.Entity;
    using System.Diagnostics;
    using System.Linq;
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json;


#region UsingStatements
    using System.Data.SqlClient;
    using System.Reflection;
    using CalvoVio.ErrorHanddling;
#endregion

    public partial class RelationRepository : BaseRepository<Relation, CalvoVioDBContext>, IRelationRepository
    {

        private CacheProvider cacheProvider = new CacheProvider();

        #region LocalFunctions

        /// <summary>
        /// Get All the Relations by Module
        /// </summary>
        /// <returns></returns>
        public IList<RelationModel> GetAllRelationByModule(string relationType, bool? isActive, string relationName, string emailAddress, bool sortOrder, string sortName, int pageNumber, int pageSize,string zipCode,string externalReference,string searchRelationType)
        {
            List<RelationModel> getAllRelationModule;
            try
            {
                getAllRelationModule = new List<RelationModel>();
                // Text filters may arrive as "", null, or the literal strings "null" or
                // "undefined". Each of these is turned into a real null so the procedure treats
                // the filter as absent. For example, relationName "undefined" becomes null, while
                // "Smith" passes through unchanged.
                if (relationName == "" || relationName == null || relationName == "null" || relationName == "undefined")
                { relationName = null; }
                if (emailAddress == "" || emailAddress == null || emailAddress == "null" || emailAddress == "undefined")
                { emailAddress = null; }
                if (isActive == (null))
                { isActive = null; }
                if(zipCode == "" || zipCode==null || zipCode =="null" || zipCode =="undefined")
                { zipCode = null; }
                 if(externalReference == "" || externalReference== null || externalReference =="null" || externalReference == "undefined")
                { externalReference = null; }
                if (searchRelationType == "" || searchRelationType == null || searchRelationType == "null" || searchRelationType == "undefined")
                { searchRelationType = null; }
                // The arguments bind by position to @p0 through @p10, so their order here must
                // match both the placeholders and the procedure's parameter order. relationType,
                // sortOrder, sortName, pageNumber and pageSize are passed exactly as received.
                var relation = dataContext.Database.SqlQuery<RelationModel>("dbo.GetAllRelationByQuote @p0,@p1,@p2,@p3,@p4,@p5,@p6,@P7,@p8,@p9,@p10", relationType, isActive, relationName, emailAddress, sortOrder, sortName, pageNumber, pageSize,zipCode,externalReference,searchRelationType);
                // SqlQuery is deferred, so the procedure only runs when ToList enumerates it here,
                // inside the try. Each row is copied field by field into a fresh RelationModel,
                // and any property not listed keeps its default value.
                getAllRelationModule = relation.Select(relation1 => new RelationModel()
                {
                    RelationID = relation1.RelationID,
                    RelationName = relation1.RelationName,
                    EmailAddress = relation1.EmailAddress,
                    ExternalReference = relation1.ExternalReference,
                    RelationTypeID = relation1.RelationTypeID,
                    RelationTypeName = relation1.RelationTypeName,
                    DisplayName = relation1.DisplayName,
                    CreatedUser = relation1.CreatedUser,
                    CreatedAt = relation1.CreatedAt,
                    UpdatedUser = relation1.UpdatedUser,
                    UserID=relation1.UserID,
                    UpdatedAt = relation1.UpdatedAt,
                    IsActive = relation1.IsActive,
                    count = relation1.count,
                    Zipcode=relation1.Zipcode
                }).ToList();

                return getAllRelationModule;


            }
            catch (Exception ex)
            {

                ErrorLogHandling SaveErrorLog = new ErrorLogHandling();
                // The stack trace and message are logged under the fixed source label
                // "RelationRepository/GetAllRelationByModule" with the user "System".
                SaveErrorLog.SaveError("", "System", "RelationRepository/GetAllRelationByModule", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllRelationByModule");
                // Callers get the same empty list for a failure as for a search with no matches.
                return new List<RelationModel>();

            }
        }
        #endregion

    }
}
