/*
 * Builds, saves and serves the data behind a web form that is opened by a response code.
 * GetPreFilledFormByResponseCode finds the source record for a code and checks its status. It can
 * run an e-mail template query, then assembles sections, fields, rules, attachments and grid rows,
 * and fills field values from the record's InputXML or OutputXML. The two static grid builders
 * turn the children of an XML node into row models for that method. AddPreFilledFormValues and
 * SavePreFilledFormValues write submitted values back as XML and set the record's status from the
 * pressed button. The remaining methods log access history, fetch attachments by id or security
 * key, and resolve a status flag.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;
using System.Xml;
using System.Drawing;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Every query here goes through dataContext, which this class does not declare and so inherits
    /// from BaseRepository. All methods of one instance share that context, so entities loaded in
    /// one call stay attached to it. A later SaveChanges on the same instance, as in the write
    /// methods, can therefore persist changes that another method made to those tracked entities.
    /// </summary>
    public class PreFilledFormRepository : BaseRepository<WebForm, CalvoVioDBContext>, IPreFilledFormRepository
    {

        /// <summary>
        /// Get Pre FilledForm By ResponseCode
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public PreFilledFormModel GetPreFilledFormByResponseCode(String code)
        {
            // These four addresses are filled only from the first row of the template query below.
            // For records whose status is not 23 they are later copied into the text fields
            // labelled ToEmail, FromEmail, CCEmail and BCCEmail. When there is no template, or the
            // query returns no matching column, they stay null and those fields are overwritten
            // with null.
            String EmailTo = null;
            String FromEmail = null;
            String CCEmail = null;
            String BCCEmail = null;
            try
            {
                // The preview size comes from a system constraint whose type and name are the same
                // string. Its KeyValue is converted to an integer later, but only when a JPEG
                // attachment is processed, so a missing constraint only matters once such an
                // attachment appears.
                ISystemConstraintRepository systemconstraint = new SystemConstraintRepository();
                String ThumbnailType = "WebForm ImagePreview Size";
                String ThumbnailName = "WebForm ImagePreview Size";
                SystemConstraintModel ThumbnailSize = systemconstraint.GetSystemConstraintByTypeAndName(ThumbnailType, ThumbnailName);

                // Both this query and the next use the same predicate on SourceRecords.
                // sourceRecord drives the full build, and webformdata feeds the fallback branches
                // that only show footer data and messages. The first matching record wins if
                // several share a code.
                var sourceRecord = (from sr in dataContext.SourceRecords
                                    where sr.ResponseCode == code
                                    select sr).FirstOrDefault();
                var webformdata = (from wf in dataContext.SourceRecords
                                   where wf.ResponseCode == code
                                   select wf).FirstOrDefault();

                // An unknown response code is logged together with the caller's IP address, and an
                // empty PreFilledFormModel is returned instead of throwing, so callers must handle
                // a model with no form id or fields.
                if (sourceRecord == null && webformdata == null)
                {
                    ErrorLogHandling errorObj = new ErrorLogHandling();
                    errorObj.SaveError(CommanHelper.GetIPAddress(), "System", "PreFilledFormRepository/GetPreFilledFormByResponseCode", "Custom Rersponse Code ", "Incorrect response code", "Attempt to access unavailable response code" + code);
                    return new PreFilledFormModel();

                }

                // The status check runs before any other work and decides the main branch below.
                // When this call returns false, the whole form is built. When it returns true,
                // which includes status 0 and a failed lookup, only footer data and a message are
                // filled in.
                bool IsSourceRecordsStatusNotSuccesFul = SourceRecordsStatusNotSuccesFul(sourceRecord.Status);

                // This single result object is filled by whichever branch runs and is returned at
                // the end. In the branch for an unknown code, the empty model returned above takes
                // its place.
                var webformval = new PreFilledFormModel();


                // The template query and the full build both key off sourceRecord. The later
                // else-if branch handles only the case where sourceRecord is null but webformdata
                // is not.
                if (sourceRecord != null)
                {

                    // A pre-filled template row links the form to an e-mail template. Only when
                    // one exists is the template's QueryData run to pick up e-mail addresses.
                    // Without one the address locals stay null.
                    var prefilledFormTemplates = (from p in dataContext.PrefilledFormTemplates
                                                  where p.WebFormID == sourceRecord.WebFormID
                                                  select p).FirstOrDefault();
                    if (prefilledFormTemplates != null)
                    {
                        var template = (from p in dataContext.EmailTemplates
                                        where p.EmailTemplateID == prefilledFormTemplates.Template
                                        select p).FirstOrDefault();

                        DataTable QueryDataTable = new DataTable();
                        // The template query runs on its own SqlConnection opened from the
                        // DefaultConnection setting, not through the Entity Framework context. Its
                        // results therefore never enter the change tracker.
                        string cs = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;

                        string query = template.QueryData;
                        // The @SourceRecordID token is replaced as text, not bound as a parameter.
                        // For example, with record id 42, "SELECT ... WHERE SourceRecordID =
                        // @SourceRecordID" becomes "SELECT ... WHERE SourceRecordID = 42".
                        query = query.Replace("@SourceRecordID", Convert.ToString(sourceRecord.SourceRecordID));

                        using (SqlConnection con = new SqlConnection(cs))
                        {
                            string cmdText = null;
                            string str = null;
                            con.Open();
                            if (!string.IsNullOrEmpty(query))
                            {
                                cmdText = query;
                                str = String.Format(cmdText);
                            }

                            // The command runs whatever text the template holds. The parms
                            // dictionary and list declared here are never attached to it.
                            var cmd = new SqlCommand(str, con);
                            var parms = new Dictionary<string, Object>();
                            List<Dictionary<string,string>> list = new List<Dictionary<string, string>>();
                            SqlDataReader r = cmd.ExecuteReader();
                            // Load pulls every row from the reader into the DataTable, so the
                            // reader is already at its end when it is closed further down.
                            QueryDataTable.Load(r);
                            // Distinct with DataRowComparer.Default compares rows by all of their
                            // column values. The Rows.Count check guards CopyToDataTable, which
                            // throws InvalidOperationException when its source has no rows.
                            var query1 = QueryDataTable.AsEnumerable().Distinct(DataRowComparer.Default);
                            if (QueryDataTable.Rows.Count > 0)
                            {
                                 QueryDataTable = query1.CopyToDataTable();
                            }

                            if (QueryDataTable.Rows.Count > 0)
                            {
                                // Only row 0 supplies values. The loop reads that row's columns
                                // and calls Delete on the others, so a query returning several
                                // distinct rows still yields one set of addresses.
                                for (int i = 0; i < QueryDataTable.Rows.Count; i++)
                                {
                                    if (i != 0)
                                    {
                                        QueryDataTable.Rows[i].Delete();
                                    }
                                    if (i == 0)
                                    {
                                        // Each address accepts either of two column spellings,
                                        // such as EmailTo or ToEmail, and EmailCC or CCEmail. When
                                        // both spellings exist, the later column in the table
                                        // wins. Columns with other names are ignored.
                                        foreach (DataColumn item in QueryDataTable.Columns)
                                        {
                                            if (item.ColumnName == "EmailTo")
                                            {
                                                EmailTo = QueryDataTable.Rows[0]["EmailTo"].ToString();
                                            }
                                            else if (item.ColumnName == "ToEmail")
                                            {
                                                EmailTo = QueryDataTable.Rows[0]["ToEmail"].ToString();
                                            }

                                            if (item.ColumnName == "EmailCC")
                                            {
                                                CCEmail = QueryDataTable.Rows[0]["EmailCC"].ToString();
                                            }
                                            else if (item.ColumnName == "CCEmail")
                                            {
                                                CCEmail = QueryDataTable.Rows[0]["CCEmail"].ToString();
                                            }

                                            if (item.ColumnName == "EmailBCC")
                                            {
                                                BCCEmail = QueryDataTable.Rows[0]["EmailBCC"].ToString();
                                            }
                                            else if (item.ColumnName == "BCCEmail")
                                            {
                                                BCCEmail = QueryDataTable.Rows[0]["BCCEmail"].ToString();
                                            }


                                            if (item.ColumnName == "FromEmail")
                                            {
                                                FromEmail = QueryDataTable.Rows[0]["FromEmail"].ToString();
                                            }
                                            else if (item.ColumnName == "FromEmail")
                                            {
                                                FromEmail = QueryDataTable.Rows[0]["FromEmail"].ToString();
                                            }
                                        }
                                    }
                                }
                            }
                            // The reader is closed explicitly. The connection is disposed when the
                            // using block ends.
                            r.Close();
    

                        }
                    }
                    // The full form is built only when the status lookup above returned false,
                    // that is, when the record has a non-zero status whose IsSuccesful flag is
                    // false.
                    if (!IsSourceRecordsStatusNotSuccesFul)
                    {

                        // Form header, every field of the form, and the form's custom messages are
                        // loaded up front. webFormField drives the main field loop below; webForm
                        // and webFormMessage fill the model after that loop.
                        var webForm = (from wf in dataContext.WebForms
                                       where wf.WebFormID == sourceRecord.WebFormID
                                       select wf).FirstOrDefault();

                        var webFormField = (from wf in dataContext.WebFormFields
                                       where wf.WebFormID == sourceRecord.WebFormID
                                       select wf).ToList();

                        var webFormMessage = (from wfm in dataContext.WebFormMessages
                                              where wfm.WebFormID == sourceRecord.WebFormID
                                              select wfm).FirstOrDefault();

                        //Create value object

                        var templateList = new List<WebFormFieldModel>();
                        // Several of these lists are filled later or never. columnCustomlist is
                        // replaced for each grid field (type 12) and then handed to the grid
                        // builders, and templateList collects every finished field model.
                        var webFormButtonlist = new List<WebformButtonModel>();
                        var webFormSectionlist = new List<WebFormSectionModel>();
                        var rowLists = new List<RowListModel>();
                        var columnlist = new List<ColumnListModel>();
                        var columnCustomlist = new List<WebFormCustomFieldModel>();
                        var webFormFieldRuleActions = new List<WebFormFieldRuleActionModel>();
                        var webFormFieldRules = new List<WebFormFieldRuleModel>();
                        var webFormFieldAttachments = new List<WebFormAttachmentModel>(); 

                        //
                        //Get UnAssign Webfields at webform level
                        //

                        var webFormObject = this.GetUnAssignWebFormFieldByWebForm(sourceRecord.WebFormID);

                        // Fields that belong to no section are grouped into a synthetic common
                        // section. It is added first, so it precedes the real sections, and it is
                        // skipped when it would be empty.
                        if (webFormObject.WebFormFields.Count != 0)
                            webFormSectionlist.Add(webFormObject);
                        //
                        //Get Webfields at section level and webform level
                        //

                        var webFormSections = (from wf in dataContext.WebFormSections
                                          where wf.WebFormID == sourceRecord.WebFormID
                                          select wf).ToList();

                        // Each real section becomes a section model whose field list holds only
                        // field ids and Delta values, ordered by Delta. The full field data lives
                        // in WebFormFields on the result and is matched by id elsewhere.
                        foreach (var webFormSection in webFormSections)
                        {
                            var sectionWebFormObject = new WebFormSectionModel();
                            sectionWebFormObject.WebFormSectionID = webFormSection.WebFormSectionID;
                            sectionWebFormObject.WebFormSectionName = webFormSection.WebFormSectionName;
                            sectionWebFormObject.WebFormID = webFormSection.WebFormID;
                            sectionWebFormObject.IsActive = webFormSection.IsActive;
                            sectionWebFormObject.Xpath = webFormSection.Xpath;
                            sectionWebFormObject.Description = webFormSection.Description;
                            sectionWebFormObject.CreatedAt = webFormSection.CreatedAt;
                            sectionWebFormObject.UpdatedAt = webFormSection.UpdatedAt;
                            sectionWebFormObject.CreatedUser = webFormSection.CreatedUser;
                            sectionWebFormObject.UpdatedUser = webFormSection.UpdatedUser;
                            webFormSectionlist.Add(sectionWebFormObject);
                            var WebFormFieldList = new List<WebFormFieldModel>();
                            var webFormFieldSectionModels = new List<WebFormFieldSectionModel>();

                            // Section membership comes from WebFormFieldSections rows matching
                            // both the form id and the section id. One database query runs per
                            // linked field, so the cost grows with the number of links.
                            var webFormFieldSectionObjects =  (from wfs in dataContext.WebFormFieldSections
                                              where wfs.WebFormID == webFormSection.WebFormID && 
                                              wfs.WebFormSectionID == webFormSection.WebFormSectionID
                                              select wfs).ToList();
                            foreach (var webFormFieldSectionObj in webFormFieldSectionObjects)
                            {
                                var webFormFieldData = (from wf in dataContext.WebFormFields
                                                    where wf.WebFormFieldID == webFormFieldSectionObj.WebFormFieldID
                                                    select wf).FirstOrDefault();

                                //webform fields
                                var webFormFieldObject = new WebFormFieldModel();
                                webFormFieldObject.WebFormFieldID = webFormFieldData.WebFormFieldID;
                                webFormFieldObject.Delta = webFormFieldData.Delta;
                                WebFormFieldList.Add(webFormFieldObject);
                            }
                            // Ordering by Delta gives the display order inside the section. For
                            // example, fields with Delta 3, 1 and 2 end up as 1, 2, 3.
                            sectionWebFormObject.WebFormFields = WebFormFieldList.OrderBy(wfs => wfs.Delta).ToList();
                        }

                        // The section list is assigned before the field loop. Sections reference
                        // fields only by id, so they need nothing from that loop.
                        webformval.WebFormSections = webFormSectionlist;

                        // One full field model is built per form field. Type then selects the
                        // extra work: type 11 loads attachments, type 12 loads grid columns and
                        // rows, type 13 reads values with the HTML-content helper, and every other
                        // type uses the plain value helpers.
                        foreach (var item in webFormField)
                        {
                            var webFormFieldModel = new WebFormFieldModel();
                            webFormFieldModel.Label = item.Label;
                            webFormFieldModel.CreatedAt = item.CreatedAt;
                            webFormFieldModel.CreateUser = item.CreatedUser;
                            webFormFieldModel.Delta = item.Delta;
                            webFormFieldModel.Description = item.Description;
                            webFormFieldModel.Multiple = item.Multiple;
                            webFormFieldModel.Options = item.Options;
                            webFormFieldModel.Required = item.Required;
                            webFormFieldModel.Type = item.Type;
                            webFormFieldModel.UpdatedAt = item.UpdatedAt;
                            webFormFieldModel.UpdateUser = item.UpdatedUser;
                            webFormFieldModel.WebFormFieldID = item.WebFormFieldID;
                            webFormFieldModel.WebFormID = item.WebFormID;
                            webFormFieldModel.Xpath = item.Xpath;
                            webFormFieldModel.IsCanGrow = item.IsCanGrow;
                            webFormFieldModel.MaximumRow = item.MaximumRow;
                            webFormFieldModel.RootNodeRow = item.RootNodeRow;
                            webFormFieldModel.WebFormCustomFieldTemplateID = item.WebFormCustomFieldTemplateID;
                            webFormFieldModel.XpathMouseOver = item.XpathMouseOver;
                            webFormFieldModel.EnableFiltering = item.EnableFiltering;
                            webFormFieldModel.EnableSorting = item.EnableSorting;
                            webFormFieldModel.PageSize = item.PageSize;
                            webFormFieldModel.MinSelectableValue = item.MinSelectableValue;
                            webFormFieldModel.MaxSelectableValue = item.MaxSelectableValue;
                            webFormFieldModel.IsHidden = item.IsHidden;
                            webFormFieldModel.IsShowImagePreview = item.IsShowImagePreview;

                            //webFormFieldRuleActions

                            webFormFieldModel.WebFormFieldRuleActionList = (from ruleAction in dataContext.WebFormFieldRuleActions
                                                                            where ruleAction.WebFormFieldID == webFormFieldModel.WebFormFieldID
                                                                            select new WebFormFieldRuleActionModel()
                                                                            {
                                                                                WebFormFieldID = ruleAction.WebFormFieldID,
                                                                                WebFormFieldRuleActionID = ruleAction.WebFormFieldRuleActionID,
                                                                                ActionID = ruleAction.ActionID,
                                                                                ValidationCallback = ruleAction.ValidationCallback,
                                                                                CreatedAt = ruleAction.CreatedAt,
                                                                                CreatedUser = ruleAction.CreatedUser,
                                                                                UpdatedAt = ruleAction.UpdatedAt,
                                                                                UpdatedUser = ruleAction.UpdatedUser
                                                                            }).OrderBy(cf => cf.ActionID).ToList();

                            // Each field's rule actions come from WebFormFieldRuleActions ordered
                            // by ActionID, and the rules of each action are ordered by
                            // ValidationTypeID. Every rule also carries the Type of the field it
                            // names, through a nested lookup on WebFormFields inside the
                            // projection.
                            foreach (var ruleData in webFormFieldModel.WebFormFieldRuleActionList)
                            {
                                ruleData.WebFormFieldRuleList = (from rule in dataContext.WebFormFieldRules
                                                                 where rule.WebFormFieldRuleActionID == ruleData.WebFormFieldRuleActionID
                                                                 select new WebFormFieldRuleModel()
                                                                 {
                                                                     WebFormFieldID = rule.WebFormFieldID,
                                                                     WebFormFieldRuleActionID = rule.WebFormFieldRuleActionID,
                                                                     WebFormFieldRuleID = rule.WebFormFieldRuleID,
                                                                     ValidationTypeID = rule.ValidationTypeID,
                                                                     ValidationValue = rule.ValidationValue,
                                                                     WebFormFieldTypeID = rule.WebFormFieldTypeID,
                                                                     CreatedAt = rule.CreatedAt,
                                                                     CreatedUser = rule.CreatedUser,
                                                                     UpdatedAt = rule.UpdatedAt,
                                                                     UpdatedUser = rule.UpdatedUser,
                                                                     WebFormFieldType =  dataContext.WebFormFields.Where(w => w.WebFormFieldID == rule.WebFormFieldID).Select(w => w.Type).FirstOrDefault()
                                                                 }).OrderBy(cf => cf.ValidationTypeID).ToList();
                            }


                            // Type 11 fields get file formats, document count and an empty value.
                            // Their attachments are restricted to this field, this source record
                            // and this form.
                            if (webFormFieldModel.Type == 11)
                            {
                                webFormFieldModel.FileFormats = item.FileFormats;
                                webFormFieldModel.NoOfDocument = item.NoOfDocument;
                                webFormFieldModel.FormFilledValue = "";

                                webFormFieldAttachments = (from webformAttachment in dataContext.WebFormAttachments where webformAttachment.WebFormFieldID == webFormFieldModel.WebFormFieldID && webformAttachment.SourceRecordID == sourceRecord.SourceRecordID && webformAttachment.WebFormID == webForm.WebFormID
                                                           select new WebFormAttachmentModel()
                                                           {
                                                               WebFormFieldID = webformAttachment.WebFormFieldID,
                                                               WebFormAttachmentId = webformAttachment.WebFormAttachmentId,
                                                               SourceRecordID = webformAttachment.SourceRecordID,
                                                               WebFormID = webformAttachment.WebFormID,
                                                               FileData = webformAttachment.FileData,
                                                               FileName = webformAttachment.FileName,
                                                               MimeType = webformAttachment.MimeType,
                                                               Xpath = webformAttachment.Xpath

                                                           }).OrderBy(cf => cf.WebFormFieldID).ToList();

                                // Each attachment gets preview dimensions when it is a JPEG, then
                                // a size and a data-URI prefix whenever it has file data.
                                // Attachments of other MIME types skip only the dimension step.
                                foreach (var res in webFormFieldAttachments)
                                {
                                    if (res.MimeType == "image/jpeg")
                                    {
                                        byte[] bytes = System.Convert.FromBase64String(res.FileData);
                                        using (MemoryStream ms = new MemoryStream(bytes))
                                        {
                                            Image img = Image.FromStream(ms);
                                            // For example, with a constraint value of 200 and an
                                            // image 800 wide and 600 high, Width = 200 / 800 × 600
                                            // = 150. Because 200 is less than 800, the preview
                                            // becomes 200 by 150.
                                            double Height = System.Convert.ToInt32(ThumbnailSize.KeyValue);
                                            double Width = (System.Convert.ToDouble(Height) / System.Convert.ToDouble(img.Width)) * System.Convert.ToDouble(img.Height);

                                            if (Height < img.Width)
                                            {
                                                res.PreViewHeight = Height;
                                                res.PreViewWidth = Width;
                                            }
                                            else
                                            {
                                                res.PreViewHeight = img.Width;
                                                res.PreViewWidth = img.Height;
                                            }
                                        }
                                }

                                if (res.FileData != null)
                                {
                                    // The size is measured on the base64 text, not on the decoded
                                    // bytes. For example, 2,097,152 characters give 2,097,152 /
                                    // 1024 / 1024 = 2.0. The prefix is added only after the length
                                    // is taken, so it does not count toward the size.
                                    res.Filesize = (res.FileData.Length / 1024f) / 1024f;
                                    res.FileData = "data:image/png;base64," + res.FileData;

                                }
                                else
                                    res.Filesize = 0;

                        }


                                // Count and list come from the attachments just loaded. A type 11
                                // field with none gets a count of 0 and an empty list.
                                webFormFieldModel.WebFormFieldAttachmentCount = webFormFieldAttachments.Count();
                                webFormFieldModel.WebFormAttachmentList = webFormFieldAttachments;


                            }
                            // For grid fields (type 12), the column definitions come from the
                            // custom fields of the field's template, ordered by Delta. The list is
                            // kept in columnCustomlist so the grid builders below use the same
                            // columns.
                            if (webFormFieldModel.Type == 12)
                            {
                                //Get Column Fields
                                var customfields = dataContext.WebFormCustomFields.Where(customfield => customfield.WebFormCustomFieldTemplateID == webFormFieldModel.WebFormCustomFieldTemplateID);
                                columnCustomlist = customfields.Select(customfield => new WebFormCustomFieldModel()
                                {
                                    Label = customfield.Label,
                                    Delta = customfield.Delta,
                                    Description = customfield.Description,
                                    Multiple = customfield.Multiple,
                                    Options = customfield.Options,
                                    Regexp = customfield.Regexp,
                                    Required = customfield.Required,
                                    Type = customfield.Type,
                                    ValidationCallback = customfield.ValidationCallback,
                                    WebFormCustomFieldID = customfield.WebFormCustomFieldID,
                                    WebFormCustomFieldTemplateID = customfield.WebFormCustomFieldTemplateID,
                                    WebFormID = customfield.WebFormID,
                                    Xpath = customfield.Xpath,
                                    CreatedAt = customfield.CreatedAt,
                                    CreateUser = customfield.CreatedUser,
                                    UpdatedAt = customfield.UpdatedAt,
                                    UpdateUser = customfield.UpdatedUser
                                }).OrderBy(cf => cf.Delta).ToList();

                                webFormFieldModel.WebFromCustomFields = columnCustomlist;
                            }

                            // The record id is copied onto every field model, so the client can
                            // send it back with each field.
                            webFormFieldModel.SourceRecordID = sourceRecord.SourceRecordID;
                            // The XPaths are rewritten so that lowercase "xml" becomes "XML",
                            // matching the upper-case root tags that the record XML is normalised
                            // to below; XPath is case-sensitive. For example, "/xml/Customer/Name"
                            // becomes "/XML/Customer/Name". Every occurrence is replaced,
                            // including ones inside element names.
                            if (item.Xpath != null && item.Xpath != "")
                            {
                                item.Xpath = item.Xpath.Replace("xml", "XML");
                            }
                            if (item.XpathMouseOver != null && item.XpathMouseOver != "")
                            {
                                item.XpathMouseOver = item.XpathMouseOver.Replace("xml", "XML");
                            }

                            //Get Field values
                            //Input and output is null show empty
                            if ((sourceRecord.InputXML == null || sourceRecord.InputXML == "<XML></XML>" || sourceRecord.InputXML == "<xml></xml>"))
                            {

                                // This first of four value passes handles a record with neither
                                // input nor output data (null or a bare root). InputXML is set
                                // temporarily to an empty XML root so the helpers have a document
                                // to read, then reset to null afterwards. The record is shared
                                // across fields, so each iteration sees the reset value again.
                                if (sourceRecord.OutputXML == null || sourceRecord.OutputXML == "<xml></xml>" || sourceRecord.OutputXML == "<XML></XML>")
                                {
                                    sourceRecord.InputXML = "<XML></XML>";
                                    //textbox
                                    if (webFormFieldModel.Type != 11)
                                    {
                                        // Grid fields (type 12) get rows from
                                        // GetInputRootNodeCustomField, which can pad rows up to
                                        // MaximumRow. Their row count is the size of that list.
                                        if (webFormFieldModel.Type == 12)
                                        {
                                            var gridrowVal = GetInputRootNodeCustomField(sourceRecord.InputXML, item.Xpath, templateList, columnCustomlist, item.MaximumRow, item.IsCanGrow);
                                            webFormFieldModel.RowLists = gridrowVal;
                                            webFormFieldModel.CustomFieldRowCount = gridrowVal.Count();
                                            if (item.XpathMouseOver != null)
                                            {
                                                webFormFieldModel.FormFilledValueMouseOver = Convert.ToString(SiteHelper.GetXMLValuesForPrefilledForm(sourceRecord.InputXML, item.XpathMouseOver));
                                            }
                                            else
                                            {
                                                webFormFieldModel.FormFilledValueMouseOver = null;
                                            }
                                        }
                                        else if (webFormFieldModel.Type == 13)
                                        {
                                            if (item.XpathMouseOver != null)
                                            {
                                                // This branch rewrites the mouse-over XPath a second
                                                // time. This is harmless, because the earlier
                                                // replacement already removed any lowercase "xml".
                                                item.XpathMouseOver = item.XpathMouseOver.Replace("xml", "XML");
                                                webFormFieldModel.FormFilledValueMouseOver = Convert.ToString(SiteHelper.GetXMLValuesForPrefilledForm(sourceRecord.InputXML, item.XpathMouseOver));
                                            }
                                            else
                                            {
                                                webFormFieldModel.FormFilledValueMouseOver = null;
                                            }
                                            // Type 13 values go through GetXMLValuesForHtmlContent
                                            // instead of the plain helper used for other field
                                            // types.
                                            webFormFieldModel.FormFilledValue = Convert.ToString(SiteHelper.GetXMLValuesForHtmlContent(sourceRecord.InputXML, item.Xpath));
                                        }
                                        else
                                        {
                                            if (item.XpathMouseOver != null)
                                            {
                                                webFormFieldModel.FormFilledValueMouseOver = Convert.ToString(SiteHelper.GetXMLValuesForPrefilledForm(sourceRecord.InputXML, item.XpathMouseOver));
                                            }
                                            else
                                            {
                                                webFormFieldModel.FormFilledValueMouseOver = null;
                                            }
                                            webFormFieldModel.FormFilledValue = Convert.ToString(SiteHelper.GetXMLValuesForPrefilledForm(sourceRecord.InputXML, item.Xpath));
                                        }
                                    }
                                    //value not exist so show empty
                                    sourceRecord.InputXML = null;
                                }

                            }
                            // The second pass fills values from InputXML when output is missing or
                            // a bare root. Lowercase root tags are switched to upper case so the
                            // normalised XPaths match, for example "<xml><A>1</A></xml>" becomes
                            // "<XML><A>1</A></XML>".
                            if (sourceRecord.InputXML != null)
                            {

                                if (sourceRecord.OutputXML == null || sourceRecord.OutputXML == "<XML></XML>" || sourceRecord.OutputXML == "<xml></xml>")
                                {   
                                    sourceRecord.InputXML = sourceRecord.InputXML.Replace("<xml>", "<XML>");
                                    sourceRecord.InputXML = sourceRecord.InputXML.Replace("</xml>", "</XML>");
                                    //textbox
                                    if (webFormFieldModel.Type != 11)
                                    {
                                        if (webFormFieldModel.Type == 12)
                                        {
                                            var gridrowVal = GetInputRootNodeCustomField(sourceRecord.InputXML, item.Xpath, templateList, columnCustomlist, item.MaximumRow, item.IsCanGrow);
                                            webFormFieldModel.RowLists = gridrowVal;
                                            webFormFieldModel.CustomFieldRowCount = gridrowVal.Count();
                                            if (item.XpathMouseOver != null)
                                            {
                                                webFormFieldModel.FormFilledValueMouseOver = Convert.ToString(SiteHelper.GetXMLValuesForPrefilledForm(sourceRecord.InputXML, item.XpathMouseOver));
                                            }
                                            else
                                            {
                                                webFormFieldModel.FormFilledValueMouseOver = null;
                                            }
                                        }
                                        else if (webFormFieldModel.Type == 13)
                                        {
                                            if (item.XpathMouseOver != null)
                                            {
                                                webFormFieldModel.FormFilledValueMouseOver = Convert.ToString(SiteHelper.GetXMLValuesForPrefilledForm(sourceRecord.InputXML, item.XpathMouseOver));
                                            }
                                            else
                                            {
                                                webFormFieldModel.FormFilledValueMouseOver = null;
                                            }
                                            webFormFieldModel.FormFilledValue = Convert.ToString(SiteHelper.GetXMLValuesForHtmlContent(sourceRecord.InputXML, item.Xpath));
                                        }
                                        else
                                        {
                                            if (item.XpathMouseOver != null)
                                            {
                                                webFormFieldModel.FormFilledValueMouseOver = Convert.ToString(SiteHelper.GetXMLValuesForPrefilledForm(sourceRecord.InputXML, item.XpathMouseOver));
                                            }
                                            else
                                            {
                                                webFormFieldModel.FormFilledValueMouseOver = null;
                                            }
                                            webFormFieldModel.FormFilledValue = Convert.ToString(SiteHelper.GetXMLValuesForPrefilledForm(sourceRecord.InputXML, item.Xpath));
                                        }
                                    }
                                }
                            }

                            //Input is null and output is there Add Output Values
                            if (sourceRecord.InputXML == null || sourceRecord.InputXML == "<XML></XML>" || sourceRecord.InputXML == "<xml></xml>")
                            {
                                // The third pass reads from OutputXML when input is empty and
                                // output exists. IsOutputXML is set true when OutputXML is the
                                // empty string and false otherwise. Grid fields here use
                                // GetRootNodeCustomField, which adds no padding rows. Non-grid,
                                // non-HTML fields use GetXMLValues instead of
                                // GetXMLValuesForPrefilledForm.
                                if (sourceRecord.OutputXML != null)
                                {
                                    sourceRecord.OutputXML = sourceRecord.OutputXML.Replace("<xml>", "<XML>");
                                    sourceRecord.OutputXML = sourceRecord.OutputXML.Replace("</xml>", "</XML>");
                                    //textbox
                                    if (webFormFieldModel.Type != 11)
                                    {
                                        if (String.IsNullOrEmpty(sourceRecord.OutputXML))
                                        {
                                            webformval.IsOutputXML = true;
                                        }
                                        else
                                        {
                                            webformval.IsOutputXML = false;
                                        }
                                        if (webFormFieldModel.Type == 12)
                                        {
                                            if (String.IsNullOrEmpty(sourceRecord.OutputXML))
                                            {
                                                webformval.IsOutputXML = true;
                                            }
                                            else
                                            {
                                                // For grid fields, the rows are rebuilt from output
                                                // data. When OutputXML is empty, no rows are
                                                // assigned and the field keeps whatever an earlier
                                                // pass gave it.
                                                var gridrowVal = GetRootNodeCustomField(sourceRecord.OutputXML, item.Xpath, templateList, columnCustomlist, item.MaximumRow, item.IsCanGrow);
                                                webFormFieldModel.RowLists = gridrowVal;
                                                webFormFieldModel.CustomFieldRowCount = gridrowVal.Count();
                                                webformval.IsOutputXML = false;

                                                if (item.XpathMouseOver != null)
                                                {
                                                    webFormFieldModel.FormFilledValueMouseOver = Convert.ToString(SiteHelper.GetXMLValuesForPrefilledForm(sourceRecord.OutputXML, item.XpathMouseOver));
                                                }
                                                else
                                                {
                                                    webFormFieldModel.FormFilledValueMouseOver = "";
                                                }

                                            
                                            }
                                        }
                                        else if (webFormFieldModel.Type == 13)
                                        {
                                            if (item.XpathMouseOver != null)
                                            {
                                                webFormFieldModel.FormFilledValueMouseOver = Convert.ToString(SiteHelper.GetXMLValuesForPrefilledForm(sourceRecord.OutputXML, item.XpathMouseOver));
                                            }
                                            else
                                            {
                                                webFormFieldModel.FormFilledValueMouseOver = null;
                                            }
                                            webFormFieldModel.FormFilledValue = Convert.ToString(SiteHelper.GetXMLValuesForHtmlContent(sourceRecord.OutputXML, item.Xpath));
                                        }
                                        else
                                        {
                                            if (item.XpathMouseOver != null)
                                            {
                                                webFormFieldModel.FormFilledValueMouseOver = Convert.ToString(SiteHelper.GetXMLValuesForPrefilledForm(sourceRecord.OutputXML, item.XpathMouseOver));
                                            }
                                            else
                                            {
                                                webFormFieldModel.FormFilledValueMouseOver = null;
                                            }
                                            webFormFieldModel.FormFilledValue = Convert.ToString(SiteHelper.GetXMLValues(sourceRecord.OutputXML, item.Xpath));
                                        }
                                    }
                                }
                            }

                            //Both input and output available show mix values
                            if (sourceRecord.InputXML != null || sourceRecord.InputXML != "<xml></xml>" || sourceRecord.InputXML != "<XML></XML>")
                            {
                                // The fourth pass reads from any output that is not null and not
                                // an upper-case bare root. Because it runs after the input passes,
                                // output values replace any values set above. Output therefore
                                // wins whenever both input and output exist.
                                if (sourceRecord.OutputXML != null && sourceRecord.OutputXML != "<XML></XML>")
                                {
                                    sourceRecord.OutputXML = sourceRecord.OutputXML.Replace("<xml>", "<XML>");
                                    sourceRecord.OutputXML = sourceRecord.OutputXML.Replace("</xml>", "</XML>");
                                    //textbox
                                    if (webFormFieldModel.Type != 11)
                                    {
                                        if (String.IsNullOrEmpty(sourceRecord.OutputXML))
                                        {
                                            webformval.IsOutputXML = true;
                                        }
                                        else
                                        {
                                            webformval.IsOutputXML = false;
                                        }
                                        if (webFormFieldModel.Type == 12)
                                        {
                                            if (String.IsNullOrEmpty(sourceRecord.OutputXML))
                                            {
                                                webformval.IsOutputXML = true;
                                            }
                                            else
                                            {
                                                // The grid rows from output replace the rows built
                                                // from input. CustomFieldRowCount is taken from the
                                                // replacing list.
                                                var gridrowVal = GetRootNodeCustomField(sourceRecord.OutputXML, item.Xpath, templateList, columnCustomlist, item.MaximumRow, item.IsCanGrow);
                                                webFormFieldModel.RowLists = gridrowVal;
                                                webFormFieldModel.CustomFieldRowCount = gridrowVal.Count();
                                                webformval.IsOutputXML = false;

                                                if (item.XpathMouseOver != null)
                                                {
                                                    webFormFieldModel.FormFilledValueMouseOver = Convert.ToString(SiteHelper.GetXMLValuesForPrefilledForm(sourceRecord.OutputXML, item.XpathMouseOver));
                                                }
                                                else
                                                {
                                                    webFormFieldModel.FormFilledValueMouseOver = "";
                                                }



                                            }
                                        }
                                        else if (webFormFieldModel.Type == 13)
                                        {
                                            if (item.XpathMouseOver != null)
                                            {
                                                webFormFieldModel.FormFilledValueMouseOver = Convert.ToString(SiteHelper.GetXMLValuesForPrefilledForm(sourceRecord.OutputXML, item.XpathMouseOver));
                                            }
                                            else
                                            {
                                                webFormFieldModel.FormFilledValueMouseOver = null;
                                            }
                                            webFormFieldModel.FormFilledValue = Convert.ToString(SiteHelper.GetXMLValuesForHtmlContent(sourceRecord.OutputXML, item.Xpath));
                                        }
                                        else
                                        {
                                            if (item.XpathMouseOver != null)
                                            {
                                                webFormFieldModel.FormFilledValueMouseOver = Convert.ToString(SiteHelper.GetXMLValuesForPrefilledForm(sourceRecord.OutputXML, item.XpathMouseOver));
                                            }
                                            else
                                            {
                                                webFormFieldModel.FormFilledValueMouseOver = null;
                                            }
                                            // Plain fields read their output value through
                                            // GetXMLValues, the same helper the third pass uses.
                                            webFormFieldModel.FormFilledValue = Convert.ToString(SiteHelper.GetXMLValues(sourceRecord.OutputXML, item.Xpath));
                                        }
                                    }
                                }

                            }

                            // The finished model is collected here and sorted by Delta once all
                            // fields are done.
                            templateList.Add(webFormFieldModel);

                        }

                        //Prefilled Form Model
                        webformval.ResponseCode = sourceRecord.ResponseCode;
                        // Header and styling come from the WebForms row. The field list is ordered
                        // by Delta, so display order follows Delta and not database order.
                        webformval.WebFormID = sourceRecord.WebFormID;
                        webformval.Title = webForm.Title;
                        webformval.Intro = webForm.Intro;
                        webformval.WebFormLogoPath = webForm.WebFormLogoPath;
                        webformval.TitleBarColor = webForm.TitleBarColor;
                        webformval.TitleBarTextColor = webForm.TitleBarTextColor;
                        webformval.FooterText = webForm.FooterText;
                        webformval.LayoutBackgroundColor = webForm.LayoutBackgroundColor;
                        webformval.FooterBackgroundColor = webForm.FooterBackgroundColor;
                        webformval.FooterForColor = webForm.FooterForColor;
                        webformval.IsResponsive = webForm.IsResponsive;
                        webformval.WebFormWidth = webForm.WebFormWidth;
                        webformval.IsLogo = webForm.IsLogo;
                        webformval.WebFormFields = templateList.OrderBy(wff => wff.Delta).ToList();

                       
                        // Unless the record's status is 23, the addresses from the template query
                        // overwrite text fields labelled ToEmail, FromEmail, CCEmail or BCCEmail.
                        // This overrides any value read from the XML passes. Fields whose TypeName
                        // is not "text" are left alone.
                        if(sourceRecord.Status != 23)
                        {
                            foreach (var wFormfield in webformval.WebFormFields)
                            {
                                if (wFormfield.Label == "ToEmail" && wFormfield.TypeName == "text")
                                {
                                    wFormfield.FormFilledValue = EmailTo;
                                }
                                if (wFormfield.Label == "FromEmail" && wFormfield.TypeName == "text")
                                {
                                    wFormfield.FormFilledValue = FromEmail;
                                }
                                if (wFormfield.Label == "CCEmail" && wFormfield.TypeName == "text")
                                {
                                    wFormfield.FormFilledValue = CCEmail;
                                }
                                if (wFormfield.Label == "BCCEmail" && wFormfield.TypeName == "text")
                                {
                                    wFormfield.FormFilledValue = BCCEmail;
                                }
                            }
                        }

                        
                        

                        //get webform buttons
                        IWebFormButtonRepository iWebFormButtonRepository = new WebFormButtonRepository();
                        // Only active buttons are returned, ordered by Sequence. The button a user
                        // presses later supplies the status used by the save methods.
                        webformval.WebFormButtons = iWebFormButtonRepository.GetAllWebFormButtonByFormID(sourceRecord.WebFormID).Where(p => p.IsActive).OrderBy(l => l.Sequence).ToList();

                        //assigning custom messages

                        if(webFormMessage != null)
                        {
                            // Custom messages are copied only when a WebFormMessages row exists
                            // for the form. Otherwise these properties keep their defaults.
                            webformval.SaveAndCloseMessage = webFormMessage.SaveAndCloseMessage;
                            webformval.SaveMessage = webFormMessage.SaveMessage;
                            webformval.ErrorMessage = webFormMessage.ErrorMessage;
                            webformval.ValidationMessage = webFormMessage.ValidationMessage;
                            webformval.SavedStatusWrong = webFormMessage.SavedStatusWrong;
                        }
                       
                    }
                        else
                    {
                        // This fallback runs when the status lookup returned true. The model gets
                        // only footer styling and a message: SavedStatusWrong with IsOutputXML set
                        // for status 0, and CodeNotUseMessage for any other status.
                        if(webformdata != null )
                        {
                            var webForm = (from wf in dataContext.WebForms
                                           where wf.WebFormID == webformdata.WebFormID
                                           select wf).FirstOrDefault();


                            webformval.FooterBackgroundColor = webForm.FooterBackgroundColor;
                            webformval.FooterForColor = webForm.FooterForColor;
                            webformval.FooterText = webForm.FooterText;

                            var webFormMessage = (from wfm in dataContext.WebFormMessages
                                                  where wfm.WebFormID == webformdata.WebFormID
                                                  select wfm).FirstOrDefault();

                            if(webFormMessage != null)
                            {
                                if(sourceRecord.Status == 0)
                                {
                                    webformval.IsOutputXML = true;
                                    webformval.SavedStatusWrong = webFormMessage.SavedStatusWrong;  
                                }
                                else
                                {
                                   webformval.CodeNotUseMessage = webFormMessage.CodeNotUseMessage; 
                                }
                                    
                            }
                        }
                        
                    }

                }
               else if(webformdata != null)
                {
                    // This is reached only when sourceRecord is null while webformdata is not. The
                    // form's footer styling and its CodeNotUseMessage are returned without any
                    // fields.
                    var webForm = (from wf in dataContext.WebForms
                                   where wf.WebFormID == webformdata.WebFormID
                                   select wf).FirstOrDefault();

                    webformval.FooterBackgroundColor = webForm.FooterBackgroundColor;
                    webformval.FooterForColor = webForm.FooterForColor;
                    webformval.FooterText = webForm.FooterText;

                    var webFormMessage = (from wfm in dataContext.WebFormMessages
                                          where wfm.WebFormID == webformdata.WebFormID
                                          select wfm).FirstOrDefault();

                    if (webFormMessage != null)
                    {
                         webformval.CodeNotUseMessage = webFormMessage.CodeNotUseMessage;

                    }

                }
                // The model returned depends on the branch taken. It can be a full form, a
                // footer-and-message-only model, or a model with nothing set.
                return webformval;
            }
            catch (Exception ex)
            {
                // Any failure is logged with its stack trace and message under this method's name,
                // then rethrown so the caller still sees the exception.
                ErrorLogHandling errorObj = new ErrorLogHandling();
                errorObj.SaveError("", "System", "PreFilledFormRepository/GetPreFilledFormByResponseCode", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get PreFilled Form By Response Code");
                throw ex;
            }

        }
        
        /// <summary>
        /// Builds the synthetic common section (id 0, name "Common_Section", Xpath "/XML/Common")
        /// holding the form's fields that no WebFormFieldSections row links to a section. For
        /// example, if the form has fields 1, 2 and 3 and only field 2 is linked, the section holds
        /// 1 and 3. The caller adds it only when it is not empty.
        /// </summary>
        public WebFormSectionModel GetUnAssignWebFormFieldByWebForm(int webFormId) {
            var webFormSection = new WebFormSectionModel();
            webFormSection.WebFormSectionID = 0;
            webFormSection.WebFormSectionName = "Common_Section";
            webFormSection.WebFormID = webFormId;
            webFormSection.IsActive = true;
            webFormSection.Xpath = "/XML/Common";
            var webFormFields = new List<WebFormFieldModel>();
            var webFormFieldSections = new List<WebFormFieldSectionModel>();
            // The ids of section-linked fields are loaded into memory first. The Contains call in
            // the next query is then translated into a SQL IN list built from them.
            var webFormFieldSectionObjects = dataContext.WebFormFieldSections.Where(webFormField => webFormField.WebFormID == webFormId).Select(webFormField => webFormField.WebFormFieldID).ToList();
            var webFormFieldObjs = (from webFormFieldObj in dataContext.WebFormFields
                                    where !webFormFieldSectionObjects.Contains(webFormFieldObj.WebFormFieldID) &&
                                    webFormFieldObj.WebFormID == webFormId
                                    select new WebFormFieldModel
                                    {
                                        WebFormFieldID = webFormFieldObj.WebFormFieldID,
                                        WebFormID = webFormFieldObj.WebFormID,
                                        Label = webFormFieldObj.Label,
                                        Type = webFormFieldObj.Type,
                                        Delta = webFormFieldObj.Delta
                                    }).ToList();
            // Each unlinked field is fetched again by id, and only its id and Delta are kept. This
            // matches the trimmed entries used for the real sections.
            foreach(var webFormField in webFormFieldObjs)
            {
                var webFormObject = dataContext.WebFormFields.Where(wf => wf.WebFormFieldID == webFormField.WebFormFieldID).FirstOrDefault();
                var webFormFieldObject = new WebFormFieldModel();
                webFormFieldObject.WebFormFieldID = webFormObject.WebFormFieldID;
                webFormFieldObject.Delta = webFormObject.Delta;
                webFormFields.Add(webFormFieldObject);
            }
            // The section's fields are ordered by Delta so they match the display order used for
            // the real sections.
            webFormSection.WebFormFields = webFormFields.OrderBy(w => w.Delta).ToList();
            return webFormSection;
        }

        /// <summary>
        /// GetCustomField GridView
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="xpathQuery"></param>
        /// <param name="webformfield"></param>
        /// <param name="columnlist"></param> 
        /// <returns></returns>
        public static List<RowListModel> GetRootNodeCustomField(string xml, string xpathQuery, List<WebFormFieldModel> webformfield,List<WebFormCustomFieldModel> columnlist , int? maxrow , bool? iscangrow)
        {
            // Turns the children of the node found by xpathQuery into grid rows, one per child
            // element, each holding a value for every column in columnlist. A missing XPath or an
            // empty XML string gives an empty list. A node that is missing or has no children
            // gives a single placeholder row. No padding up to a maximum row count is done here.
            try
            {
                if(xpathQuery != null)
                {
                    if (!String.IsNullOrEmpty(xml))
                    {
                        var rowListModel = new List<RowListModel>();
                        var xmlDoc = new XmlDocument();
                        var webformObj = new WebFormFieldModel();
                        // Every ampersand is escaped before parsing so that LoadXml accepts text
                        // containing a bare &. Text that already held "&amp;" becomes "&amp;amp;"
                        // and reads back as "&amp;".
                        xml = xml.Replace("&", "&amp;");
                        xmlDoc.LoadXml(xml);
                        // Only the first node matching xpathQuery is used. Its direct children are
                        // the grid rows, so in <Items><Row>…</Row><Row>…</Row></Items> each Row
                        // becomes one row.
                        var nodes = xmlDoc.SelectSingleNode(xpathQuery);
                        int index = 1;
                        if (nodes != null)
                        {
                            if (nodes.ChildNodes.Count != 0)
                            {
                                foreach (XmlNode node in nodes.ChildNodes)
                                {
                                    RowListModel rowList = new RowListModel();
                                    // Rows are numbered from 1 in document order. The counter
                                    // advances only when a row is actually added.
                                    rowList.Index = index;
                                    rowList.WebFromCustomFields = new List<WebFormCustomFieldModel>();
                                    if (node != null)
                                    {
                                        foreach (var column in columnlist)
                                        {
                                            // Each row gets fresh copies of the column
                                            // definitions. Rows therefore never share model
                                            // objects, even though the values are staged on the
                                            // column objects of the caller's list.
                                            WebFormCustomFieldModel customColumn = new WebFormCustomFieldModel();
                                            customColumn.CreatedAt = column.CreatedAt;
                                            customColumn.Delta = column.Delta;
                                            customColumn.Description = column.Description;
                                            customColumn.Multiple = column.Multiple;
                                            customColumn.Options = column.Options;
                                            customColumn.Regexp = column.Regexp;
                                            customColumn.Required = column.Required;
                                            customColumn.Type = column.Type;
                                            customColumn.WebFormCustomFieldTemplateID = column.WebFormCustomFieldTemplateID;
                                            customColumn.WebFormCustomFieldID = column.WebFormCustomFieldID;
                                            customColumn.WebFormID = column.WebFormID;
                                            customColumn.Xpath = column.Xpath;
                                            customColumn.UpdatedAt = column.UpdatedAt;
                                            customColumn.Label = column.Label;
                                            string finalXpath = xpathQuery + "/" + node.Name + "/" + column.Xpath;
                                            // The value is staged on the caller's column object,
                                            // reset to null first, so a value never carries over
                                            // from the previous row. After the call, the caller's
                                            // columns hold the values of the last row.
                                            column.FormFilledValue = null;
                                            foreach (XmlNode childNode in node.ChildNodes)
                                            {
                                                // column.Xpath is matched against child element
                                                // names, and the value is read only when such a
                                                // child exists. For example, a row
                                                // <Row><Qty>5</Qty></Row> with column Xpath "Qty"
                                                // gives "5". A missing child leaves the value null.
                                                if (childNode.Name == column.Xpath)
                                                {
                                                    var res = node.SelectSingleNode(column.Xpath);
                                                    if (res != null)
                                                    {
                                                        column.FormFilledValue = res.InnerText;
                                                    }
                                                    column.FormFilledValue = res != null ? res.InnerText : null;
                                                }
                                            }
                                            customColumn.FormFilledValue = column.FormFilledValue;
                                            rowList.WebFromCustomFields.Add(customColumn);
                                        }
                                        index++;
                                        rowListModel.Add(rowList);
                                    }
                                }
                            }
                            else
                            {
                                // A node with no children still gives one placeholder row with
                                // empty-string values, so the grid shows one editable line.
                                RowListModel rowList = new RowListModel();
                                rowList.Index = index;
                                rowList.WebFromCustomFields = new List<WebFormCustomFieldModel>();
                                foreach (var column in columnlist)
                                {
                                    WebFormCustomFieldModel customColumn = new WebFormCustomFieldModel();
                                    customColumn.CreatedAt = column.CreatedAt;
                                    customColumn.Delta = column.Delta;
                                    customColumn.Description = column.Description;
                                    customColumn.Multiple = column.Multiple;
                                    customColumn.Options = column.Options;
                                    customColumn.Regexp = column.Regexp;
                                    customColumn.Required = column.Required;
                                    customColumn.Type = column.Type;
                                    customColumn.WebFormCustomFieldTemplateID = column.WebFormCustomFieldTemplateID;
                                    customColumn.WebFormCustomFieldID = column.WebFormCustomFieldID;
                                    customColumn.WebFormID = column.WebFormID;
                                    customColumn.Xpath = column.Xpath;
                                    customColumn.UpdatedAt = column.UpdatedAt;
                                    customColumn.Label = column.Label;
                                    customColumn.FormFilledValue = "";
                                    rowList.WebFromCustomFields.Add(customColumn);
                                }
                                index++;
                                rowListModel.Add(rowList);
                            }
                        }
                        else
                        {
                            // When the XPath matches nothing, one row with null values is
                            // returned. It has no Index set, unlike the placeholder rows built
                            // elsewhere.
                            RowListModel rowList = new RowListModel();
                            rowList.WebFromCustomFields = new List<WebFormCustomFieldModel>();

                            foreach (var column in columnlist)
                            {
                                WebFormCustomFieldModel customColumn = new WebFormCustomFieldModel();
                                customColumn.CreatedAt = column.CreatedAt;
                                customColumn.Delta = column.Delta;
                                customColumn.Description = column.Description;
                                customColumn.Multiple = column.Multiple;
                                customColumn.Options = column.Options;
                                customColumn.Regexp = column.Regexp;
                                customColumn.Required = column.Required;
                                customColumn.Type = column.Type;
                                customColumn.WebFormCustomFieldTemplateID = column.WebFormCustomFieldTemplateID;
                                customColumn.WebFormCustomFieldID = column.WebFormCustomFieldID;
                                customColumn.WebFormID = column.WebFormID;
                                customColumn.Xpath = column.Xpath;
                                customColumn.UpdatedAt = column.UpdatedAt;
                                customColumn.Label = column.Label;
                                customColumn.FormFilledValue = null;
                                rowList.WebFromCustomFields.Add(customColumn);
                            }
                            index++;
                            rowListModel.Add(rowList);
                        }

                        // The list returned holds at least one row for any non-empty XML. An empty
                        // list comes only from the two early exits below.
                        return rowListModel;
                    }
                    return new List<RowListModel>();
                }
                return new List<RowListModel>();
              
            }
            catch (Exception ex)
            {
                throw ex;
            }
            
        }

        /// <summary>
        /// GetCustomField GridView
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="xpathQuery"></param>
        /// <param name="webformfield"></param>
        /// <param name="columnlist"></param>
        /// <returns></returns>
        public static List<RowListModel> GetInputRootNodeCustomField(string xml, string xpathQuery, List<WebFormFieldModel> webformfield, List<WebFormCustomFieldModel> columnlist, int? maxrow, bool? iscangrow)
        {
            // Works like GetRootNodeCustomField when reading rows. In addition, the node-not-found
            // row gets an Index, and after reading the list is trimmed or padded according to
            // maxrow and iscangrow, so input-side grids can show a fixed number of lines.
            try
            {
                if(xpathQuery != null)
                {
                    if (!String.IsNullOrEmpty(xml))
                    {
                        var rowListModel = new List<RowListModel>();
                        var xmlDoc = new XmlDocument();
                        var webformObj = new WebFormFieldModel();
                        xml = xml.Replace("&", "&amp;");
                        xmlDoc.LoadXml(xml);
                        var nodes = xmlDoc.SelectSingleNode(xpathQuery);
                        int index = 1;
                        if (nodes != null)
                        {
                            if (nodes.ChildNodes.Count != 0)
                            {
                                foreach (XmlNode node in nodes.ChildNodes)
                                {
                                    RowListModel rowList = new RowListModel();
                                    rowList.Index = index;
                                    rowList.WebFromCustomFields = new List<WebFormCustomFieldModel>();
                                    if (node != null)
                                    {
                                        foreach (var column in columnlist)
                                        {
                                            WebFormCustomFieldModel customColumn = new WebFormCustomFieldModel();
                                            customColumn.CreatedAt = column.CreatedAt;
                                            customColumn.Delta = column.Delta;
                                            customColumn.Description = column.Description;
                                            customColumn.Multiple = column.Multiple;
                                            customColumn.Options = column.Options;
                                            customColumn.Regexp = column.Regexp;
                                            customColumn.Required = column.Required;
                                            customColumn.Type = column.Type;
                                            customColumn.WebFormCustomFieldTemplateID = column.WebFormCustomFieldTemplateID;
                                            customColumn.WebFormCustomFieldID = column.WebFormCustomFieldID;
                                            customColumn.WebFormID = column.WebFormID;
                                            customColumn.Xpath = column.Xpath;
                                            customColumn.UpdatedAt = column.UpdatedAt;
                                            customColumn.Label = column.Label;
                                            string finalXpath = xpathQuery + "/" + node.Name + "/" + column.Xpath;
                                            column.FormFilledValue = null;
                                            foreach (XmlNode childNode in node.ChildNodes)
                                            {
                                                if (childNode.Name == column.Xpath)
                                                {
                                                    var res = node.SelectSingleNode(column.Xpath);
                                                    if (res != null)
                                                    {
                                                        column.FormFilledValue = res.InnerText;
                                                    }
                                                    column.FormFilledValue = res != null ? res.InnerText : null;
                                                }
                                            }
                                            customColumn.FormFilledValue = column.FormFilledValue;
                                            rowList.WebFromCustomFields.Add(customColumn);
                                        }
                                        index++;
                                        rowListModel.Add(rowList);
                                    }
                                }
                            }
                            else
                            {
                                RowListModel rowList = new RowListModel();
                                rowList.Index = index;
                                rowList.WebFromCustomFields = new List<WebFormCustomFieldModel>();
                                foreach (var column in columnlist)
                                {
                                    WebFormCustomFieldModel customColumn = new WebFormCustomFieldModel();
                                    customColumn.CreatedAt = column.CreatedAt;
                                    customColumn.Delta = column.Delta;
                                    customColumn.Description = column.Description;
                                    customColumn.Multiple = column.Multiple;
                                    customColumn.Options = column.Options;
                                    customColumn.Regexp = column.Regexp;
                                    customColumn.Required = column.Required;
                                    customColumn.Type = column.Type;
                                    customColumn.WebFormCustomFieldTemplateID = column.WebFormCustomFieldTemplateID;
                                    customColumn.WebFormCustomFieldID = column.WebFormCustomFieldID;
                                    customColumn.WebFormID = column.WebFormID;
                                    customColumn.Xpath = column.Xpath;
                                    customColumn.UpdatedAt = column.UpdatedAt;
                                    customColumn.Label = column.Label;
                                    customColumn.FormFilledValue = "";
                                    rowList.WebFromCustomFields.Add(customColumn);
                                }
                                index++;
                                rowListModel.Add(rowList);
                            }
                        }
                        else
                        {
                            // Unlike the output-side builder, the placeholder row for a missing
                            // node is numbered. That keeps the numbering continuous when padding
                            // rows follow.
                            RowListModel rowList = new RowListModel();
                            rowList.Index = index;
                            rowList.WebFromCustomFields = new List<WebFormCustomFieldModel>();

                            foreach (var column in columnlist)
                            {
                                WebFormCustomFieldModel customColumn = new WebFormCustomFieldModel();
                                customColumn.CreatedAt = column.CreatedAt;
                                customColumn.Delta = column.Delta;
                                customColumn.Description = column.Description;
                                customColumn.Multiple = column.Multiple;
                                customColumn.Options = column.Options;
                                customColumn.Regexp = column.Regexp;
                                customColumn.Required = column.Required;
                                customColumn.Type = column.Type;
                                customColumn.WebFormCustomFieldTemplateID = column.WebFormCustomFieldTemplateID;
                                customColumn.WebFormCustomFieldID = column.WebFormCustomFieldID;
                                customColumn.WebFormID = column.WebFormID;
                                customColumn.Xpath = column.Xpath;
                                customColumn.UpdatedAt = column.UpdatedAt;
                                customColumn.Label = column.Label;
                                customColumn.FormFilledValue = null;
                                rowList.WebFromCustomFields.Add(customColumn);
                            }
                            index++;
                            rowListModel.Add(rowList);
                        }

                        // With maxrow 0, a grid that cannot grow and whose node was missing loses
                        // its placeholder row and comes back empty. In every other maxrow 0 case
                        // the list is returned unchanged.
                        if (maxrow == 0)
                        {
                            if (iscangrow == false && nodes == null)
                            {
                                rowListModel = new List<RowListModel>();
                            }
                        }
                        else if (iscangrow == false && maxrow != null && rowListModel.Count < maxrow)
                        {
                            // Padding applies only when iscangrow is false and maxrow is greater
                            // than the rows found. For example, with maxrow 5 and two rows read,
                            // index is 3 after reading, so three null-valued rows numbered 3, 4
                            // and 5 are added. When more rows are found than maxrow, nothing is
                            // removed.
                            for (int a = rowListModel.Count; a < maxrow; a++)
                            {
                                RowListModel rowList = new RowListModel();
                                rowList.Index = index;
                                rowList.WebFromCustomFields = new List<WebFormCustomFieldModel>();
                                foreach (var column in columnlist)
                                {
                                    WebFormCustomFieldModel customColumn = new WebFormCustomFieldModel();
                                    customColumn.CreatedAt = column.CreatedAt;
                                    customColumn.Delta = column.Delta;
                                    customColumn.Description = column.Description;
                                    customColumn.Multiple = column.Multiple;
                                    customColumn.Options = column.Options;
                                    customColumn.Regexp = column.Regexp;
                                    customColumn.Required = column.Required;
                                    customColumn.Type = column.Type;
                                    customColumn.WebFormCustomFieldTemplateID = column.WebFormCustomFieldTemplateID;
                                    customColumn.WebFormCustomFieldID = column.WebFormCustomFieldID;
                                    customColumn.WebFormID = column.WebFormID;
                                    customColumn.Xpath = column.Xpath;
                                    customColumn.UpdatedAt = column.UpdatedAt;
                                    customColumn.Label = column.Label;
                                    customColumn.FormFilledValue = null;
                                    rowList.WebFromCustomFields.Add(customColumn);
                                }
                                index++;
                                rowListModel.Add(rowList);
                            }
                        }
                        return rowListModel;
                    }
                    return new List<RowListModel>();
                }
                return new List<RowListModel>();
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
            
        }


        /// <summary>
        /// Update DATA at Pre_Filled form
        /// </summary>
        /// <param name="preFilledFormModel"></param>
        /// <returns></returns>
        public bool AddPreFilledFormValues(PreFilledFormModel preFilledFormModel)
        {
            // Writes the submitted fields into the record's OutputXML and moves the record to the
            // pressed button's status. It returns true on success and false when Entity Framework
            // validation fails. Any other exception propagates.
            try
            {
                var webForm = (from wf in dataContext.WebForms
                               where wf.WebFormID == preFilledFormModel.WebFormID
                               select wf).FirstOrDefault();
                var sourceRecord = (from sr in dataContext.SourceRecords
                                    where sr.ResponseCode == preFilledFormModel.ResponseCode
                                    select sr).FirstOrDefault();

                // A missing InputXML is replaced by an empty root before conversion, so the
                // converter always receives a document. The new root is saved along with the
                // output.
                if (sourceRecord.InputXML == null)
                {
                    sourceRecord.InputXML = "<XML></XML>";
                }
                // The output XML is produced by CommanMethods from the submitted fields, the
                // current input XML and the record id. Any earlier OutputXML is replaced entirely.
                sourceRecord.OutputXML = CommanMethods.ConvertWebFormFieldsToStringOutPutXML(preFilledFormModel.WebFormFields, sourceRecord.InputXML, sourceRecord.SourceRecordID);
                // An unknown button id makes FirstOrDefault return 0. This method stores that 0 as
                // the status, unlike SavePreFilledFormValues, which keeps the old status in that
                // case.
                int webFormStatusId = (from w in dataContext.WebformButtons where w.WebformButtonID == preFilledFormModel.WebformButtonID select w.StatusID).FirstOrDefault();
                sourceRecord.Status = Convert.ToInt32(webFormStatusId);
                sourceRecord.UpdatedAt = DateTime.Now;
                // Marking the entry Modified makes SaveChanges write every column of the record,
                // not only the ones changed here.
                dataContext.Entry(sourceRecord).State = System.Data.Entity.EntityState.Modified;
                dataContext.SaveChanges();
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // The validation details are gathered into one string, listing each property name
                // with its error, and passed to SaveError as the last argument.
                string sb = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    sb = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        sb = sb + Environment.NewLine + string.Format(
                        "- Property: \"{0}\", Error: \"{1}\"",
                        validationError.PropertyName, validationError.ErrorMessage);
                    }

                }
                // After logging, execution falls through to return false rather than rethrowing.
                // This is the only way this method returns false.
                ErrorLogHandling errorObj = new ErrorLogHandling();
                errorObj.SaveError("", "System", "PreFilledFormRepository/AddPreFilledFormValues", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), sb);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return false;
        }

        /// <summary>
        /// Add or save Source reccord history
        /// </summary>
        /// <param name="sourceRecordHistoryModel"></param>
        /// <returns></returns>
        public bool AddSourceRecordHistory(SourceRecordHistoryModel sourceRecordHistoryModel)
        {
            // Inserts one access-history row with the given id, IP address and response code. The
            // timestamp is taken from the server clock at save time, not from the model.
            try
            {
                var source = new SourceRecordHistory();
                source.SourceRecordHistoryID = sourceRecordHistoryModel.SourceRecordHistoryID;
                source.IPAddress = sourceRecordHistoryModel.IPAddress;
                source.ResponseCode = sourceRecordHistoryModel.ResponseCode;
                source.HistoryDateTime = DateTime.Now;
                // Setting the state to Added attaches the new entity and queues an insert, which
                // SaveChanges then executes.
                dataContext.Entry(source).State = System.Data.Entity.EntityState.Added;
                dataContext.SaveChanges();
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string sb = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    sb = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        sb = sb + Environment.NewLine + string.Format(
                        "- Property: \"{0}\", Error: \"{1}\"",
                        validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                // Validation failures are logged with their property details and then rethrown.
                // Unlike the form-save methods, this method never returns false.
                ErrorLogHandling errorObj = new ErrorLogHandling();
                errorObj.SaveError("", "System", "PreFilledFormRepository/AddSourceRecordHistory", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), sb);
                throw dbEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Save PreFilled Form Values
        /// </summary>
        /// <param name="preFilledFormModel"></param>
        /// <returns></returns>
        public bool SavePreFilledFormValues(PreFilledFormModel preFilledFormModel)
        {
            // Saves submitted values without requiring a status change. IsSaveModulePrefilled
            // decides whether the generated XML replaces InputXML or OutputXML.
            try
            {
                var webForm = (from wf in dataContext.WebForms
                               where wf.WebFormID == preFilledFormModel.WebFormID
                               select wf).FirstOrDefault();
                var sourceRecord = (from sr in dataContext.SourceRecords
                                    where sr.ResponseCode == preFilledFormModel.ResponseCode
                                    select sr).FirstOrDefault();
                //Save and close prefilled Form
                if (preFilledFormModel.IsSaveModulePrefilled == true)
                {
                    // When IsSaveModulePrefilled is true, the generated XML is written back into
                    // InputXML, built on top of the existing input. Later reads then take values
                    // from the second value pass of GetPreFilledFormByResponseCode, as long as no
                    // output exists.
                    if (sourceRecord.InputXML == null)
                    {
                        sourceRecord.InputXML = "<XML></XML>";
                    }
                    sourceRecord.InputXML = CommanMethods.ConvertWebFormFieldsToStringOutPutXML(preFilledFormModel.WebFormFields, sourceRecord.InputXML, sourceRecord.SourceRecordID);
                }
                else
                {
                    // Otherwise the fields go to OutputXML, as in AddPreFilledFormValues. A
                    // missing InputXML is still replaced by an empty root first, and that root is
                    // saved too.
                    if (sourceRecord.InputXML == null)
                    {
                        sourceRecord.InputXML = "<XML></XML>";
                    }
                    sourceRecord.OutputXML = CommanMethods.ConvertWebFormFieldsToStringOutPutXML(preFilledFormModel.WebFormFields, sourceRecord.InputXML, sourceRecord.SourceRecordID);
                }

                int webFormStatusId = (from w in dataContext.WebformButtons where w.WebformButtonID == preFilledFormModel.WebformButtonID select w.StatusID).FirstOrDefault();
                // A button with no status, or an unknown button id (both read as 0), leaves the
                // record's current status unchanged.
                if(webFormStatusId != 0 )
                {
                    sourceRecord.Status = Convert.ToInt32(webFormStatusId);
                }

                sourceRecord.UpdatedAt = DateTime.Now;
                // The whole record is marked Modified, so SaveChanges writes all its columns. The
                // UpdatedAt value set above is saved with them.
                dataContext.Entry(sourceRecord).State = System.Data.Entity.EntityState.Modified;
                dataContext.SaveChanges();
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string sb = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    sb = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        sb = sb + Environment.NewLine + string.Format(
                        "- Property: \"{0}\", Error: \"{1}\"",
                        validationError.PropertyName, validationError.ErrorMessage);
                    }
                   
                }
                ErrorLogHandling errorObj = new ErrorLogHandling();
                errorObj.SaveError("", "System", "PreFilledFormRepository/SavePreFilledFormValues", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), sb);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return false;
        }

        /// <summary>
        /// Get web AttachMent
        /// </summary>
        /// <returns></returns>
        public WebFormAttachment web(int Id)
        {
            try
            {
                // Returns the attachment with the given id, or null when none exists. No download
                // rules are checked and no counter is changed here.
                var webFormAttachment = dataContext.WebFormAttachments.Where(c => c.WebFormAttachmentId == Id).FirstOrDefault();

                return webFormAttachment;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get webformatachment by SecuirityKey
        /// </summary>
        /// <returns></returns>
        public WebFormAttachment webattachmentBySecuitityKey(string SecuirityKey)
        {
            try
            {
                bool attachentSucess;
                // An empty or null key returns a new, blank attachment instead of null. An unknown
                // key returns null, so callers must handle both cases.
                if (!(String.IsNullOrEmpty(SecuirityKey)))
                { 
                    var webFormAttachment = dataContext.WebFormAttachments.Where(c => c.SecurityKey == SecuirityKey).FirstOrDefault();
                    if (webFormAttachment != null)
                    {
                        // A null DownloadCount is set to 0 in memory so the increment below has a
                        // number to add to. It is saved only when the download is allowed, or by a
                        // later SaveChanges on the same context.
                        if (webFormAttachment.DownloadCount == null)
                        {
                            webFormAttachment.DownloadCount = 0;
                        }
                        attachentSucess = true;
                        // A download is refused when the expiry moment is already past or
                        // IsActiveDownload is false. For example, an expiry of yesterday at noon,
                        // checked today, leaves the flag false.
                        if (webFormAttachment.DownloadExpireDate != null)
                        {
                            if (webFormAttachment.DownloadExpireDate.Value < DateTime.Now)
                            {
                                attachentSucess = false;
                            }

                        }
                        if (webFormAttachment.IsActiveDownload == false)
                        { 
                            attachentSucess = false;
                        }
                        // Only allowed downloads increase the counter and save it. A refused
                        // attachment is still returned, so the caller must apply the same expiry
                        // and active checks before serving the file.
                        if(attachentSucess)
                        {
                            webFormAttachment.DownloadCount = webFormAttachment.DownloadCount + 1;
                            dataContext.SaveChanges();
                        }
                    }
                    return webFormAttachment;
                }
                else
                    return new WebFormAttachment();


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Check Source Records Status is SuccesFul or Not
        /// </summary>
        /// <param name="statusId"></param>
        /// <returns></returns>
        public bool SourceRecordsStatusNotSuccesFul(int statusId)
        {
            try
            {
                // Status 0 skips the lookup. The method returns the IsSuccesful flag of the
                // matching Status row, and GetPreFilledFormByResponseCode builds the full form
                // only when this result is false.
                if (statusId != 0) {
                    var status = dataContext.Status.Where(s=> s.Id == statusId).FirstOrDefault();
                    return status.IsSuccesful;
                }
                // A status of 0 gives true, which sends GetPreFilledFormByResponseCode into its
                // fallback branch, where status 0 shows the SavedStatusWrong message.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorObj = new ErrorLogHandling();
                errorObj.SaveError("", "System", "PreFilledFormRepository/SourceRecordsStatusNotSuccesFul", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Source Records Status Not SuccesFul");
                // Any failure, including a status id with no matching row, is logged and treated
                // as true. The caller then takes the fallback branch instead of building the form.
                return true;
            }
        }

    }
}
