/*
 * Gets the fill-in-form questionnaires for the list from a stored procedure and keeps only rows
 * with relation type 3. It then collapses duplicates and adds up each questionnaire's saved answer
 * counts. Any failure is logged and rethrown.
 */
#region
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;

#endregion

namespace CalvoVio.Model.Repository {
	/// <summary>
	///     Class QuestionnaireRepository
	/// </summary>
	public partial class QuestionnaireRepository : BaseRepository<Questionnaire, CalvoVioDBContext>, IQuestionnaireRepository {

		public IList<QuestionaryWithOtherDataModel> GetAllFillinFormQuestionnaire()
		{
			try
			{
				List<int> saveCount;
				// The procedure's rows are filtered in memory after AsEnumerable. SaveCount starts
				// at 0 so the loop below can add to it.
				var alldata = (dataContext.FillInFormQuestionnaireDatas.SqlQuery("dbo.GetAllFillInFromList").AsEnumerable().Where(q => q.RelationTypeID == 3).Select(q => new QuestionaryWithOtherDataModel {
					QuestionaryID = q.QuestionaryID,
					Title = q.Title,
					IsActive = q.IsActive,
					RelationTypeID = q.RelationTypeID,
					DisplayName = q.DisplayName,
					SaveCount = 0
				})).ToList();
				// Rows that share ID, title, active flag and relation type collapse to their first
				// row, so a different DisplayName is lost. For example, two rows for questionnaire
				// 5 named A and B keep only A.
				alldata =
					alldata.AsEnumerable()
						.GroupBy(
							d =>
							new {
								d.QuestionaryID,
								d.Title,
								d.IsActive,
								d.RelationTypeID
							})
						.Select(group => group.First())
						.ToList();
				
				foreach (var item in alldata)
				{
					// This runs one query per questionnaire. The answers' SaveCount values are
					// summed onto the item, so counts 2 and 3 give 5.
					saveCount = dataContext.QuestionnaireAnswers.Where(c => c.QuestionaryID == item.QuestionaryID).Select(c => c.SaveCount).ToList();

					foreach (var count in saveCount)
					{
						item.SaveCount = (item.SaveCount + count);
					}
				}
				
				return alldata;
			}
			catch(Exception ex)
			{
				// The error is logged with its stack trace and message before it is rethrown to
				// the caller.
				ErrorLogHandling handler = new ErrorLogHandling();
				handler.SaveError("", "System", "QuestionnaireRepository/GetAllFillinFormQuestionnaire", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Fill in Form Questionnaire");
				throw ex;
			}
		}

	}
}
