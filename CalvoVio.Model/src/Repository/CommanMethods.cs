using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using Newtonsoft.Json;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Declares no fields, so calls share no state; whatever persists lives in the XmlDocument,
    /// DataTable, list and model objects the callers pass in, and several methods change those
    /// objects in place.
    /// </summary>
    public class CommanMethods
    {
        /// <summary>
        /// The user name an error is logged under; its name is written as text ("System").
        /// </summary>
        public enum ExceptionType
        {
            System
        }

        /// <summary>
        /// Builds a new XML document from web form fields, creating one element path per filled
        /// field from its Xpath, and returns it as text with an XML declaration in front.
        /// </summary>
        public static string ConvertWebFormFieldsToStringXML(List<WebFormFieldModel> WebFormFields)
        {
            try
            {
                // The document starts empty, so the first written path creates the root element.
                // Every Xpath must therefore begin with the same first segment: a document holds a
                // single root, and a second, different root makes AppendChild throw, which is
                // logged and rethrown.
                XmlDocument xmlDoc = new XmlDocument();
                foreach (var item in WebFormFields)
                {
                    // Fields with a null or empty value are skipped completely, so not even their
                    // ancestor elements are created.
                    if (item.FormFilledValue != "" && item.FormFilledValue != null)
                    {
                        // CreateNodeUsingXpath changes the document it is given and returns that
                        // same instance, so the reassignment keeps the same object.
                        xmlDoc = CreateNodeUsingXpath(item.Xpath, xmlDoc, item.FormFilledValue);
                    }
                }
                StringWriter sw = new StringWriter();
                XmlTextWriter xw = new XmlTextWriter(sw);
                xmlDoc.WriteTo(xw);
                // A document built from scratch has no declaration node, so the declaration is
                // prepended as text. When no field had a value, nothing is written and the result
                // is only the declaration.
                return "<?xml version=\'1.0\'?>" + sw.ToString();
            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrorHand = new ErrorLogHandling();
                ErrorHand.SaveError("", "System", "CommanMethods/ConvertWebFormFieldsToStringXML", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Convert WebForm Fields To String XML");
                // Rethrowing after logging lets the caller still see the failure.
                throw ex;
            }
        }

        /// <summary>
        /// Walks the path one segment at a time, reusing elements that already exist and appending
        /// missing ones, then puts the value in the last segment. Example: "/form/person/name" with
        /// "Jan" on an empty document splits into ["", "form", "person", "name"]. It creates FORM
        /// as the root, then PERSON, then NAME with text "Jan". A later call for "/form/person/age"
        /// finds /FORM and /FORM/PERSON and only appends AGE.
        /// </summary>
        private static XmlDocument CreateNodeUsingXpath(string path, XmlDocument xmlDoc, string value) /// Create node using Xpath and set value in node
        {
            try
            {
                // A leading '/' gives an empty first segment, which is skipped below. x still
                // counts it, so x equals the segment's index in nodes and the last-segment test
                // can compare it with nodes.Length - 1. If the path ends with '/', the last
                // segment is empty, and no value is ever written.
                string[] nodes = path.Split('/');
                int x = 0;
                XmlNode node = null;
                string temp = string.Empty;
                foreach (string nodeName in nodes)
                {
                    
                    if (!string.IsNullOrEmpty(nodeName.ToUpper()))
                    {
                        // Names are uppercased both for the lookup and for the created element, so
                        // "/form/Name" and "/FORM/NAME" reach the same elements.
                        temp += "/" + nodeName.ToUpper();
                        // The prefix is looked up from the document root each time. For example,
                        // "/FORM/PERSON" is tested before PERSON is created under FORM.
                        XmlElement existNode = (XmlElement)xmlDoc.SelectSingleNode(temp);
                        if (existNode == null)
                        {
                            // node is still null only when no earlier segment was found or
                            // created, so this missing segment becomes the document's root
                            // element.
                            if (node == null)
                            {
                                node = xmlDoc.AppendChild(xmlDoc.CreateElement(nodeName.ToUpper()));
                            }
                            else
                            {
                                XmlNode newNode = null;
                                // This is the last element in the xpath that we iterate, and we want to set its value.
                                if (x == (nodes.Length - 1))
                                {
                                    //One :  For radio bttons condition is check if value contains Pipe then insert single node with value otherwise Multile nodes.
                                    //Two : Data fetch for Select list need values comma seprated.
                                    if (value.Split('|').Length == 1)
                                    {
                                        // A value with no pipe gives exactly one element, and its
                                        // text is the whole value.
                                        newNode = node.AppendChild(xmlDoc.CreateElement(nodeName.ToUpper()));
                                        newNode.InnerText = value;
                                    }
                                    else
                                    {
                                        // "red|blue" appends two sibling elements with texts "red"
                                        // and "blue". An empty piece, as in "a|", gives an empty
                                        // element.
                                        foreach (string item in value.Split('|'))
                                        {
                                            newNode = node.AppendChild(xmlDoc.CreateElement(nodeName.ToUpper()));
                                            newNode.InnerText = item;
                                        }
                                    }

                                }
                                else  // This is not the last element, so we don't want to set any value, but we want it to appand/create in path
                                {
                                    // An intermediate segment is created without text so that
                                    // later segments can hang under it.
                                    newNode = node.AppendChild(xmlDoc.CreateElement(nodeName.ToUpper()));

                                }
                                // After the last segment, node points to the last sibling created.
                                // This does not matter, because the loop then ends.
                                node = newNode;
                            }
                        }
                        else
                        {
                            // If the final element already exists, the value is not written, so a
                            // second field with the same Xpath keeps the first field's value.
                            node = existNode; // The node already exists, no need to create a new one for that XPath fragment.
                        }
                    }
                    // x grows for every raw segment, including the skipped empty ones, so that it
                    // stays aligned with nodes.
                    x++;
                }
                return xmlDoc;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrorHand = new ErrorLogHandling();
                ErrorHand.SaveError("", "System", "CommanMethods/CreateNodeUsingXpath", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Create Node Using Xpath");
                throw ex;
            }
        }

        /// <summary>
        /// Maps a numeric field type to the readable label used for it. Only 0 to 9 have labels.
        /// </summary>
        public static string GetTypeNameByType(int type)
        {
            switch (type)
            {
                case 0:
                    return "read only";
                case 1:
                    return "text";
                case 2:
                    return "e-mail address";
                case 3:
                    return "date";
                case 4:
                    return "number";
                case 5:
                    return "telephone number";
                case 6:
                    return "text field";
                case 7:
                    return "selection box";
                case 8:
                    return "checkbox";
                case 9:
                    return "radio button";
                // Any other number, including the 10, 11 and 12 handled in
                // ConvertWebFormFieldsToStringOutPutXML, gives an empty string.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Same path building as ConvertWebFormFieldsToStringXML, but driven by the custom fields'
        /// Xpath and CustomFieldFilledValue.
        /// </summary>
        public static string ConvertCustomFieldsToStringXML(List<ProcessingItemCustomFieldModel> customFieldModel)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                foreach (var item in customFieldModel)
                {
                    if (item.CustomFieldFilledValue != "" && item.CustomFieldFilledValue != null)
                    {
                        xmlDoc = CreateNodeUsingXpath(item.Xpath, xmlDoc, item.CustomFieldFilledValue);
                    }
                }
                StringWriter sw = new StringWriter();
                XmlTextWriter xw = new XmlTextWriter(sw);
                xmlDoc.WriteTo(xw);
                // Unlike the web form version, it returns null instead of a bare declaration when
                // no custom field had a value, so callers can store nothing for an empty set.
                if (sw.ToString() != "") // No need to append XML if No and custom fields is empty
                {
                    return "<?xml version=\'1.0\'?>" + sw.ToString();
                }
                else
                {
                    return null;
                }

            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrorHand = new ErrorLogHandling();
                ErrorHand.SaveError("", "System", "CommanMethods/ConvertCustomFieldsToStringXML", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Convert CustomFields To String XML");
                throw ex;
            }
        }

        /// <summary>
        /// Writes a value into an existing template document. If the whole path already resolves,
        /// it overwrites that element's content. Otherwise it builds the missing part of the path
        /// and sets the value on the newly created last element. For type 11 the value is parsed as
        /// XML markup, and for every other type it is set as text.
        /// </summary>
        public static XmlDocument InsertValueInInputXMLToGenerateOutPutXML(string path, XmlDocument xmlDoc, string value, int type) /// Create node using Xpath and set value in node
        {
            try
            {
                // The match is cast to XmlElement, so a path that selects an attribute or a text
                // node throws InvalidCastException, which is logged and rethrown.
                XmlNode existNode = (XmlElement)xmlDoc.SelectSingleNode(path);
                if (existNode != null)
                {
                    // A null value leaves the existing element's content as it is.
                    if (value != null)
                    {
                        if (type == 11)
                        {
                            // InnerXml parses the value into child elements, so for type 11 the
                            // value must be a well-formed fragment, or an XmlException is raised.
                            // The fragment replaces all current children.
                            existNode.InnerXml = value;
                        }
                        else
                        {
                            // InnerText escapes markup characters and replaces all children with
                            // one text node. For example, "<b>" is stored as "&lt;b&gt;".
                            existNode.InnerText = value;
                        }
                    }
                }
                else
                {
                    // The full path was not found, so the path is walked segment by segment, as in
                    // CreateNodeUsingXpath, but without uppercasing.
                    string[] nodes = path.Split('/');
                    int x = 0;
                    XmlNode node = null;
                    string temp = string.Empty;
                    foreach (string nodeName in nodes)
                    {
                        if (!string.IsNullOrEmpty(nodeName))
                        {
                            // A lowercase "xml" segment is looked up as "/XML", so a path written
                            // as "/xml/..." matches a root element named XML. If that root is
                            // missing, the element created keeps the name "xml".
                            if (nodeName == "xml")
                            {
                                temp = temp + "/XML";
                            }
                            else
                            {
                                temp = temp + "/" + nodeName;

                            }

                            // Names are used as given here, so lookups are case-sensitive.
                            // "/XML/Name" does not match an existing "/XML/NAME".
                            XmlElement xmlNodeExisting = (XmlElement)xmlDoc.SelectSingleNode(temp);
                            if (xmlNodeExisting == null)
                            {
                                if (node == null)
                                {
                                    // Creating a root works only on an empty document. If the
                                    // document already has a root with another name, AppendChild
                                    // throws.
                                    node = xmlDoc.AppendChild(xmlDoc.CreateElement(nodeName));
                                }
                                else
                                {
                                    XmlNode newNode = null;
                                    // This is the last element in the xpath that we iterate, and we want to set its value.
                                    if (x == (nodes.Length - 1))
                                    {
                                        // With a null value, the ancestors are still created, but
                                        // the final element is not.
                                        if (value != null)
                                        {
                                            //One :  For radio bttons condition is check if value contains Pipe then insert single node with value otherwise Multile nodes.
                                            //Two : Data fetch for Select list need values comma seprated.
                                            if (value.Split('|').Length == 1)
                                            {
                                                newNode = node.AppendChild(xmlDoc.CreateElement(nodeName));
                                                // A single value keeps the type 11 split: it is
                                                // parsed as markup for type 11 and stored as text
                                                // otherwise.
                                                if (type == 11)
                                                {
                                                    newNode.InnerXml = value;

                                                }
                                                else
                                                {
                                                    newNode.InnerText = value;

                                                }
                                            }
                                            else
                                            {
                                                // Each pipe-separated piece is always stored as
                                                // text, even for type 11, so markup that contains
                                                // '|' is not parsed when the element is new.
                                                foreach (string item in value.Split('|'))
                                                {
                                                    newNode = node.AppendChild(xmlDoc.CreateElement(nodeName));
                                                    newNode.InnerText = item;
                                                }
                                            }
                                        }
                                    }
                                    else  // This is not the last element, so we don't want to set any value, but we want it to appand/create in path
                                    {
                                        newNode = node.AppendChild(xmlDoc.CreateElement(nodeName));

                                    }
                                    node = newNode;
                                }
                            }
                            else
                            {
                                // An existing prefix is reused, so several fields under the same
                                // parent share one parent element.
                                node = xmlNodeExisting; // The node already exists, no need to create a new one for that XPath fragment.
                            }
                        }
                        // x counts every raw segment, including empty ones, to match the index
                        // check against nodes.Length - 1.
                        x++;
                    }
                }
                return xmlDoc;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrorHand = new ErrorLogHandling();
                ErrorHand.SaveError("", "System", "CommanMethods/InsertValueInInputXMLToGenerateOutPutXML", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Insert Value In Input XML To Generate Out Put XML");
                throw ex;
            }
        }

        /// <summary>
        /// Path builder for mail templates. It always walks the path, with no shortcut for a path
        /// that already exists, and has no "xml" mapping. An existing element named Content or
        /// ContentType is treated as absent, so each call appends a new sibling instead of
        /// overwriting the old one.
        /// </summary>
        public static XmlDocument InsertValueInInputXMLToGenerateOutPutXMLForFlowMailer(string path, XmlDocument xmlDoc, string value) /// Create node using Xpath and set value in node
        {
            try
            {
                XmlNode existNode = (XmlElement)xmlDoc.SelectSingleNode(path);
                string[] nodes = path.Split('/');
                int x = 0;
                XmlNode node = null;
                string temp = string.Empty;
                foreach (string nodeName in nodes)
                {
                    if (!string.IsNullOrEmpty(nodeName))
                    {
                        temp = temp + "/" + nodeName;
                        XmlElement xmlNodeExisting = (XmlElement)xmlDoc.SelectSingleNode(temp);
                        // Because of the name test, a path ending in .../Content adds another
                        // Content element on each call. Other existing elements are reused, as in
                        // the other builders.
                        if (xmlNodeExisting == null || xmlNodeExisting.Name == "Content" || xmlNodeExisting.Name == "ContentType" || xmlNodeExisting.Name == "")
                        {
                            if (node == null)
                            {
                                node = xmlDoc.AppendChild(xmlDoc.CreateElement(nodeName));
                            }
                            else
                            {
                                XmlNode newNode = null;
                                // This is the last element in the xpath that we iterate, and we want to set its value.
                                if (x == (nodes.Length - 1))
                                {
                                    // A null value creates only the ancestors, as in
                                    // InsertValueInInputXMLToGenerateOutPutXML.
                                    if (value != null)
                                    {
                                        //One :  For radio bttons condition is check if value contains Pipe then insert single node with value otherwise Multile nodes.
                                        //Two : Data fetch for Select list need values comma seprated.
                                        if (value.Split('|').Length == 1)
                                        {
                                            newNode = node.AppendChild(xmlDoc.CreateElement(nodeName));
                                            // Values are always stored as text here, with no
                                            // markup option.
                                            newNode.InnerText = value;
                                        }
                                        else
                                        {
                                            foreach (string item in value.Split('|'))
                                            {
                                                newNode = node.AppendChild(xmlDoc.CreateElement(nodeName));
                                                newNode.InnerText = item;
                                            }
                                        }
                                    }
                                }
                                else  // This is not the last element, so we don't want to set any value, but we want it to appand/create in path
                                {
                                    newNode = node.AppendChild(xmlDoc.CreateElement(nodeName));

                                }
                                node = newNode;
                            }
                        }
                        else
                        {
                            node = xmlNodeExisting; // The node already exists, no need to create a new one for that XPath fragment.
                        }
                    }
                    x++;
                }
                return xmlDoc;
            }
            catch (Exception ex) 
            {
                ErrorLogHandling ErrorHand = new ErrorLogHandling();
                ErrorHand.SaveError("", "System", "CommanMethods/InsertValueInInputXMLToGenerateOutPutXML", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Insert Value In Input XML To Generate Out Put XML");
                throw ex;
            }
        }

        /// <summary>
        /// Loads outputXML and appends under its root a WebformAttachments element holding one
        /// WebformAttachment per item, each with WebformAttachmentID, Filename, MimeType and
        /// CreatedAt children. It then returns the whole document as text. An empty list leaves an
        /// empty WebformAttachments element.
        /// </summary>
        public static string generateSubXmlForWebformFieldAttachment(IList<WebFormAttachmentModel> webformFieldAttachment, string outputXML)
        {
            try
            {
                var outputxmlsub = new XmlDocument();
                // outputXML must be a well-formed document with a root element, or LoadXml throws,
                // and the error is logged and rethrown.
                outputxmlsub.LoadXml(outputXML);

                var webformattachment = outputxmlsub.CreateElement("WebformAttachments");
                // The container is added as the last child of the root element.
                webformattachment = outputxmlsub.DocumentElement.AppendChild(webformattachment) as XmlElement;

                foreach (var Webformattachmentlist in webformFieldAttachment)
                {

                    // The inner loop runs once for each WebformAttachments element in the whole
                    // document, and every pass writes into the container created above. With a
                    // template such as "<XML></XML>", which has none of its own, it runs once per
                    // attachment.
                    foreach (XmlElement element in outputxmlsub.SelectNodes("//WebformAttachments").OfType<XmlElement>())
                    {
                        var webformAttachment = outputxmlsub.CreateElement("WebformAttachment");
                        // The new element is first placed under the root element so that its
                        // children can be attached. It is moved into the container below.
                        webformAttachment = outputxmlsub.DocumentElement.AppendChild(webformAttachment) as XmlElement;

                        var webformAttachmentId = outputxmlsub.CreateElement("WebformAttachmentID");
                        var filename = outputxmlsub.CreateElement("Filename");
                        var mimeType = outputxmlsub.CreateElement("MimeType");
                        var createdAt = outputxmlsub.CreateElement("CreatedAt");

                        webformAttachmentId = webformAttachment.AppendChild(webformAttachmentId) as XmlElement;
                        // The id and CreatedAt are written as their ToString() text, while
                        // FileName and MimeType are stored as text as they are.
                        webformAttachmentId.InnerText = Webformattachmentlist.WebFormAttachmentId.ToString();

                        filename = webformAttachment.AppendChild(filename) as XmlElement;
                        filename.InnerText = Webformattachmentlist.FileName;

                        mimeType = webformAttachment.AppendChild(mimeType) as XmlElement;
                        mimeType.InnerText = Webformattachmentlist.MimeType;

                        createdAt = webformAttachment.AppendChild(createdAt) as XmlElement;
                        createdAt.InnerText = Webformattachmentlist.CreatedAt.ToString();
                        // Appending a node that is already in the tree moves it, so the item ends
                        // up only inside WebformAttachments.
                        webformAttachment = webformattachment.AppendChild(webformAttachment) as XmlElement;
                    }


                }

                StringWriter sw = new StringWriter();
                XmlTextWriter xw = new XmlTextWriter(sw);
                outputxmlsub.WriteTo(xw);
                // No declaration is added, so the output has one only if outputXML had one.
                return sw.ToString();
            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrorHand = new ErrorLogHandling();
                ErrorHand.SaveError("", "System", "CommanMethods/generateSubXmlForWebformFieldAttachment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at generate SubXml For WebformField Attachment");
                throw ex;
            }
        }

        /// <summary>
        /// Fills the outputXML template with every web form field and returns the result as text.
        /// The branch depends on Type: 11 inserts that field's stored attachments as markup, 12
        /// writes row lists, and every other type writes one value. The items are changed in place:
        /// select values are re-joined, time values are padded and Xpaths are trimmed. Callers
        /// therefore see the normalized values afterwards.
        /// </summary>
        public static string ConvertWebFormFieldsToStringOutPutXML(List<WebFormFieldModel> WebFormFields, string outputXML, int sourceRecordId)
        {
            try
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(outputXML);
                foreach (var item in WebFormFields)
                {
                    // Type 7 values are re-joined with commas, so "a|b|c" becomes "a,b,c". Because
                    // no pipe is left, the builder then writes a single element.
                    if (item.Type == 7) //For Select List need pipe | seprated but with comma in Ouput so convert value of select list
                    {
                        if (item.FormFilledValue != null)
                        {
                            var values = item.FormFilledValue.Split('|');
                            item.FormFilledValue = "";
                            for (int i = 0; i < values.Length; i++)
                            {
                                item.FormFilledValue = item.FormFilledValue + values[i] + ",";
                            }
                            // TrimEnd removes every trailing comma, so "a|" ends as "a" rather
                            // than "a,".
                            item.FormFilledValue = item.FormFilledValue.TrimEnd(',');
                        }
                    }
                    // The flag is reset for each field, so padding decisions never carry over from
                    // one field to the next.
                    bool IsIntegerForTime = false;
                    if (item.Type != 11)
                    {
                        // Type 12 bypasses the empty-value check and goes straight to the row
                        // writer.
                        if (item.Type == 12)
                        {
                            if (item.XpathMouseOver != null)
                            {
                                // The mouse-over value is written before the rows. A null
                                // FormFilledValueMouseOver only creates the missing ancestors of
                                // that path.
                                xmlDoc = InsertValueInInputXMLToGenerateOutPutXML(item.XpathMouseOver, xmlDoc, item.FormFilledValueMouseOver, item.Type);
                            }
                            // Xpath and RootNodeRow are passed without checks, so a null there
                            // ends in the catch block and is rethrown.
                            xmlDoc = InsertMultipleValueInInputXMLToGenerateOutPutXML(item.Xpath, xmlDoc, item.RootNodeRow, item.RowLists);
                        }
                        else
                        {
                            // A value is written only when both the value and its Xpath are
                            // non-empty.
                            if (item.FormFilledValue != "" && item.FormFilledValue != null && item.Xpath != "" && item.Xpath != null)
                            {
                                // Type 10 values with a colon get their first two parts padded to
                                // two digits.
                                if (item.Type == 10 && item.FormFilledValue.IndexOf(':') > -1)
                                {
                                    string[] Values = item.FormFilledValue.Split(':');
                                    if (Values[0].Length == 1)
                                    {
                                        // The integer 0 plus a string concatenates, so "9" becomes
                                        // "09". Example: "9:5" becomes "09:05", "9:05" becomes
                                        // "09:05", and "10:30" stays as it is. Only the first two
                                        // parts are checked, so "9:5:3" gives "09:05:3".
                                        Values[0] = 0 + Values[0];
                                        IsIntegerForTime = true;

                                    }
                                    if (Values[1].Length == 1)
                                    {
                                        Values[1] = 0 + Values[1];
                                        IsIntegerForTime = true;
                                    }
                                    // The value is rebuilt only when a part was padded, so an
                                    // unpadded value keeps its original text.
                                    if(IsIntegerForTime == true)
                                    {
                                        item.FormFilledValue = string.Join(":", Values);
                                    }
                                }
                                // Trimming '\n' first and then '\r' removes a trailing "\r\n".
                                // Without this, the line break would become part of the last
                                // element name.
                                item.Xpath = item.Xpath.TrimEnd('\n');
                                item.Xpath = item.Xpath.TrimEnd('\r');
                                xmlDoc = InsertValueInInputXMLToGenerateOutPutXML(item.Xpath, xmlDoc, item.FormFilledValue, item.Type);
                            }
                            // The mouse-over path is written even when the main value was empty.
                            if (item.XpathMouseOver != null)
                            {
                                xmlDoc = InsertValueInInputXMLToGenerateOutPutXML(item.XpathMouseOver, xmlDoc, item.FormFilledValueMouseOver, item.Type);
                            }
                        }
                    }
                    else
                    {
                        // Type 11 does not check Xpath for null, so a null here throws
                        // NullReferenceException, which is logged and rethrown.
                        item.Xpath = item.Xpath.TrimEnd('\n');
                        item.Xpath = item.Xpath.TrimEnd('\r');
                        string SubXML = "";

                        IWebFormAttachmentRepository webformattachment = new WebFormAttachmentRepository();
                        IList<WebFormAttachmentModel> WebformAttachmentModel = new List<WebFormAttachmentModel>();
                        // The attachments are fetched for this record, field and form.
                        WebformAttachmentModel = webformattachment.GetWebFormAttachmentByFieldType(sourceRecordId, item.WebFormFieldID, item.WebFormID).ToList();
                        // A wrapper root is needed because LoadXml requires a document with one
                        // root element.
                        SubXML = generateSubXmlForWebformFieldAttachment(WebformAttachmentModel, "<XML></XML>");
                        // Removing the wrapper tags leaves only the WebformAttachments fragment,
                        // for example
                        // "<WebformAttachments><WebformAttachment>...</WebformAttachment></WebformAttachments>".
                        SubXML = SubXML.Replace("<XML>", "").Replace("</XML>", "");
                        // Type 11 makes the insert use InnerXml, so the fragment becomes real
                        // child elements instead of escaped text.
                        xmlDoc = InsertValueInInputXMLToGenerateOutPutXML(item.Xpath, xmlDoc, SubXML, item.Type);
                    }
                }
                StringWriter sw = new StringWriter();
                XmlTextWriter xw = new XmlTextWriter(sw);
                xmlDoc.WriteTo(xw);
                // The template's own declaration, if it has one, is kept. None is prepended here.
                return sw.ToString();
            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrorHand = new ErrorLogHandling();
                ErrorHand.SaveError("", "System", "CommanMethods/ConvertWebFormFieldsToStringOutPutXML", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Convert Web Form Fields To String Out Put XML");
                throw ex;
            }
        }

        /// <summary>
        /// Writes each workflow step element's value into the outputXML template at its XPath and
        /// returns the filled document as text.
        /// </summary>
        public static string ConvertWorkflowCustomFieldsToStringOutPutXML(List<WorkflowTaskStepXmlElement> WorkflowCustomeFields, string outputXML, string Xpath)
        {
            try
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(outputXML);
                foreach (var item in WorkflowCustomeFields)
                {
                    // Only an exact empty string falls back to SpecificationValue. A null value is
                    // passed on and leaves any existing element untouched. The fallback is stored
                    // back on the item.
                    if (item.XMLInputValue == "")
                    {
                        item.XMLInputValue = item.SpecificationValue;
                    }
                    // Type 1 makes every value be stored as escaped text.
                    xmlDoc = InsertValueInInputXMLToGenerateOutPutXML(item.XPath, xmlDoc, item.XMLInputValue, 1);
                }
                StringWriter sw = new StringWriter();
                XmlTextWriter xw = new XmlTextWriter(sw);
                xmlDoc.WriteTo(xw);
                return sw.ToString();
            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrorHand = new ErrorLogHandling();
                ErrorHand.SaveError("", "System", "CommanMethods/ConvertWorkflowCustomeFieldsToStringOutPutXML", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Convert WorkflowCustomeFields s To String Out Put XML");
                throw ex;
            }
        }
        /// <summary>
        /// Appends an Attachments container to the template root and fills it with one Attachment
        /// per mail attachment, each holding Content, ContentType and FileName. It then returns the
        /// document as text. An empty list leaves an empty Attachments element.
        /// </summary>
        public static string ConvertLeadFlowmailerAttachmentToStringOutPutXML(List<FlowMailerAttachmentModel> flowmailerAttachment, string outputXML)
        {
            try
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(outputXML);

                var attachments = xmlDoc.CreateElement("Attachments");
                attachments = xmlDoc.DocumentElement.AppendChild(attachments) as XmlElement;

                foreach (var flowmailerAttachmentlist in flowmailerAttachment)
                {

                    // The inner loop runs once for each Attachments element in the whole document,
                    // and every pass writes into the container created above. With a template that
                    // has none of its own, each attachment is written once.
                    foreach (XmlElement element in xmlDoc.SelectNodes("//Attachments").OfType<XmlElement>())
                    {
                        var attachment = xmlDoc.CreateElement("Attachment");
                        attachment = xmlDoc.DocumentElement.AppendChild(attachment) as XmlElement;

                        var content = xmlDoc.CreateElement("Content");
                        var contentType = xmlDoc.CreateElement("ContentType");
                        var fileName = xmlDoc.CreateElement("FileName");

                        content = attachment.AppendChild(content) as XmlElement;
                        // The content is stored as text, so any markup characters in it are
                        // escaped, not parsed.
                        content.InnerText = flowmailerAttachmentlist.Content;

                        contentType = attachment.AppendChild(contentType) as XmlElement;
                        contentType.InnerText = flowmailerAttachmentlist.ContentType;

                        fileName = attachment.AppendChild(fileName) as XmlElement;
                        fileName.InnerText = flowmailerAttachmentlist.FileName;
                        // This moves the finished Attachment from the root element into the
                        // container.
                        attachment = attachments.AppendChild(attachment) as XmlElement;
                    }


                }

                StringWriter sw = new StringWriter();
                XmlTextWriter xw = new XmlTextWriter(sw);
                xmlDoc.WriteTo(xw);
                return sw.ToString();
            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrorHand = new ErrorLogHandling();
                ErrorHand.SaveError("", "System", "CommanMethods/ConvertWorkflowCustomeFieldsToStringOutPutXML", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Convert WorkflowCustomeFields s To String Out Put XML");
                throw ex;
            }
        }
        /// <summary>
        /// Single-element version of ConvertWorkflowCustomFieldsToStringOutPutXML: it applies the
        /// same empty-string fallback and text write to one item on a freshly loaded template.
        /// </summary>
        public static string ConvertContentOutPutXML(WorkflowTaskStepXmlElement WorkflowCustomeFields, string outputXML, string Xpath)
        {
            try
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(outputXML);
                if (WorkflowCustomeFields.XMLInputValue == "")
                {
                    WorkflowCustomeFields.XMLInputValue = WorkflowCustomeFields.SpecificationValue;
                }
                xmlDoc = InsertValueInInputXMLToGenerateOutPutXML(WorkflowCustomeFields.XPath, xmlDoc, WorkflowCustomeFields.XMLInputValue, 1);

                StringWriter sw = new StringWriter();
                XmlTextWriter xw = new XmlTextWriter(sw);
                xmlDoc.WriteTo(xw);
                return sw.ToString();
            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrorHand = new ErrorLogHandling();
                ErrorHand.SaveError("", "System", "CommanMethods/ConvertWorkflowCustomeFieldsToStringOutPutXML", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Convert WorkflowCustomeFields s To String Out Put XML");
                throw ex;
            }
        }

        /// <summary>
        /// Finds or creates the container element at path, then replaces its row children. Each row
        /// with custom fields becomes one element named rootnode, and each field becomes a child
        /// named after its Xpath, holding the field value. Example: rootnode "Row" and two rows
        /// with fields Name and Age give
        /// &lt;Row&gt;&lt;Name&gt;..&lt;/Name&gt;&lt;Age&gt;..&lt;/Age&gt;&lt;/Row&gt;&lt;Row&gt;...&lt;/Row&gt;
        /// under the container.
        /// </summary>
        public static XmlDocument InsertMultipleValueInInputXMLToGenerateOutPutXML(string path, XmlDocument xmlDoc, string rootnode, List<RowListModel> rowlist) /// Create node using Xpath and set value in node
        {
            try
            {
                XmlNode existNode = (XmlElement)xmlDoc.SelectSingleNode(path);
                string[] nodes = path.Split('/');
                int x = 0;
                XmlNode node = null;
                string temp = string.Empty;

                // The segment walk runs only when the full path is missing. It creates every
                // missing element, including the last, without any text.
                if (existNode == null)
                {
                    foreach (string nodeName in nodes)
                    {
                        if (!string.IsNullOrEmpty(nodeName))
                        {
                            // As in InsertValueInInputXMLToGenerateOutPutXML, a lowercase "xml"
                            // segment is looked up as the XML root.
                            if (nodeName == "xml")
                            {
                                temp = temp + "/XML";
                            }
                            else
                            {
                                temp = temp + "/" + nodeName;
                            }
                            XmlElement xmlNodeExisting = (XmlElement)xmlDoc.SelectSingleNode(temp);
                            if (xmlNodeExisting == null)
                            {
                                if (node == null)
                                {
                                    node = xmlDoc.AppendChild(xmlDoc.CreateElement(nodeName));
                                }
                                else
                                {
                                    XmlNode newNode = null;
                                    // This is the last element in the xpath that we iterate, and we want to set its value.
                                    if (x == (nodes.Length - 1))
                                    {
                                        // The last segment is created empty, because the rows are
                                        // appended to it below instead of text.
                                        newNode = node.AppendChild(xmlDoc.CreateElement(nodeName));
                                    }
                                    else  // This is not the last element, so we don't want to set any value, but we want it to appand/create in path
                                    {
                                        newNode = node.AppendChild(xmlDoc.CreateElement(nodeName));

                                    }
                                    node = newNode;
                                }
                            }
                            else
                            {
                                node = xmlNodeExisting; // The node already exists, no need to create a new one for that XPath fragment.
                            }
                        }
                        x++;
                    }
                }
                else
                {
                    node = existNode; // The node already exists, no need to create a new one for that XPath fragment.
                }
                // rootnode is evaluated as an XPath relative to the container, so "Row" finds the
                // container's first Row child.
                XmlNode rootNodes = node.SelectSingleNode(rootnode);
                if (rootNodes != null)
                {
                    // RemoveAll clears every child and attribute of the matched row's parent. When
                    // rootnode is a direct child name, that parent is the container itself, so
                    // earlier rows are replaced instead of added to. Other children of that parent
                    // are removed as well.
                    rootNodes.ParentNode.RemoveAll();
                }
                foreach (var item in rowlist)
                {
                    // Rows with a null field list add nothing. An empty list still adds an empty
                    // row element.
                    if (item.WebFromCustomFields != null) //Add node for row if Have Custom Fields
                    {
                        XmlNode newNode1 = node.AppendChild(xmlDoc.CreateElement(rootnode));

                        foreach (var customfield in item.WebFromCustomFields)
                        {
                            // The field's Xpath is used as an element name, not as a path, so it
                            // must be a valid XML name. A value such as "a/b" makes CreateElement
                            // throw.
                            XmlNode newNode2 = newNode1.AppendChild(xmlDoc.CreateElement(customfield.Xpath));
                            newNode2.InnerText = customfield.FormFilledValue;
                        }
                    }
                }
                return xmlDoc;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrorHand = new ErrorLogHandling();
                ErrorHand.SaveError("", "System", "CommanMethods/InsertValueInInputXMLToGenerateOutPutXML", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Insert Value In Input XML To Generate Out Put XML");
                throw ex;
            }
        }

        /// <summary>
        /// Runs a query on the DefaultConnection database and returns the names of its result
        /// columns that contain neither '1' nor '2', joined by commas. Example: columns FirstName,
        /// Address1 and Email give "FirstName,Email".
        /// </summary>
        public static string GetPlaceHolderNew(string querydata)
        {
            try
            {
                // The query is cut at its last lowercase "where", so "select a, b from t where id
                // = 1" runs as "select a, b from t ". A null query throws here and ends in the
                // catch block, which returns null.
                if (querydata.IndexOf("where") > -1)
                {
                    querydata = querydata.Substring(0, querydata.LastIndexOf("where"));
                }
                string PlaceHolder = string.Empty;
                // A missing DefaultConnection entry throws, which is logged, and the method
                // returns null.
                string conStr = System.Configuration.ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;
                string queryString = querydata;

                // "undefined" becomes empty, so finalQuery stays null, ExecuteReader fails and the
                // method returns null through the catch block.
                if (queryString == null) queryString = string.Empty;
                else if (queryString == "undefined") queryString = string.Empty;

                var sb = new StringBuilder();
                TextWriter tw = new StringWriter(sb);
                JsonTextWriter jsonWriter = new JsonTextWriter(tw);
                using (SqlConnection con = new SqlConnection(conStr))
                {
                    string command = null;
                    string finalQuery = null;

                    con.Open();

                    if (!string.IsNullOrEmpty(queryString))
                    {
                        command = queryString;
                        // string.Format with no arguments still parses braces. "{{" becomes "{",
                        // and a single '{' or '}' throws FormatException, which makes the method
                        // return null.
                        finalQuery = string.Format(command);

                    }

                    SqlCommand cmd = new SqlCommand(finalQuery, con);
                    Dictionary<string, object> resultObject = new Dictionary<string, object>();
                    List<Dictionary<string, string>> rowsResult = new List<Dictionary<string, string>>();
                    SqlDataReader rdr = cmd.ExecuteReader();
                    //Reading the data into data table.
                    DataTable dataTable = new DataTable();
                    // Load reads the whole result set, so the column list is known as soon as the
                    // table is filled.
                    dataTable.Load(rdr);

                    //Checking whether any data is returned.
                    if (dataTable != null && dataTable.Rows.Count > 0)
                    {
                        //Removing Duplicates from the table.
                        var results = dataTable.AsEnumerable().Distinct(DataRowComparer.Default);

                        //Copying the unique values back to the datatable
                        dataTable = results.CopyToDataTable();

                        // Column names are collected only when at least one row came back. An
                        // empty result gives an empty string, not null.
                        foreach (DataColumn column in dataTable.Columns)
                        {
                            // The test looks at the column name text. For example, "Phone2" and
                            // "Line1" are left out.
                            if (column.ToString().IndexOf("1") == -1 && column.ToString().IndexOf("2") == -1)
                            {
                                //Adding Placeholder to the column
                                if (string.IsNullOrEmpty(PlaceHolder))
                                {
                                    PlaceHolder = column.ToString();
                                }
                                else
                                {
                                    PlaceHolder = PlaceHolder + "," + column.ToString();
                                }
                            }
                        }
                        // Close the reader
                        rdr.Close();
                    }

                }
                // Returns an empty string when no rows came back and null on any error, so callers
                // must handle both.
                return PlaceHolder;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrorHand = new ErrorLogHandling();
                ErrorHand.SaveError(CommanHelper.GetIPAddress(), "System", "CalvoVio.Model/CommanMethods/GetPlaceHolderNew IHttpActionResult", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Place Holder New in Comman Methods");
                return null;
            }
        }

        /// <summary>
        /// For each name in placeholderarray, it finds the first "[HasName]...[/HasName]" block in
        /// body. If the first row of dt has a non-empty value in column Name, the inner text is
        /// kept and only the markers are removed. If the value is empty, the whole block is
        /// removed. Example: "Hi [HasName]dear #Name#[/HasName]!" becomes "Hi dear #Name#!" when
        /// Name is "Ann" and "Hi !" when it is empty.
        /// </summary>
        public static string GetRplacedValue(System.Data.DataTable dt, string body, string[] placeholderarray)
        {
            try
            {

                // With no rows, an empty body or no "[Has" anywhere, body is returned unchanged.
                if (dt.Rows.Count > 0 && !string.IsNullOrEmpty(body) && body.IndexOf("[Has") > -1)
                {
                    foreach (string item in placeholderarray)
                    {
                        // Names are matched exactly, so "[HasName]" does not match "[hasname]".
                        string hasPlaceHolderName = "[Has" + item + "]";
                        if (body.IndexOf(hasPlaceHolderName) > -1)
                        {
                            // Positions come from the first occurrence of each marker. In the
                            // example, "[HasName]" starts at 3, so startIndex is 3 + 9 = 12. The
                            // end marker starts at 23, so endIndex is 23 + 10 = 33.
                            int startIndex = body.IndexOf(hasPlaceHolderName) + hasPlaceHolderName.Length;
                            string hasPlaceHolderEndName = "[/Has" + item + "]";
                            int endIndex = body.IndexOf(hasPlaceHolderEndName) + hasPlaceHolderEndName.Length;
                            // Without an end marker, the start marker is left in the text.
                            if (body.IndexOf(hasPlaceHolderEndName) > -1)
                            {
                                string plcholder = string.Format("#{0}#", item);
                                string hasvalue = string.Empty;

                                // Only row 0 does any work. The && stops the check for every later
                                // index, including Rows.Count itself, before dt.Rows is indexed.
                                for (int i = 0; i <= dt.Rows.Count; i++)
                                {
                                    // If the row has no column with this name, the block is left
                                    // untouched, markers included.
                                    if (i == 0 && dt.Rows[i].Table.Columns.Contains(item))
                                    {
                                        // Convert.ToString turns DBNull into an empty string, so a
                                        // database NULL removes the block.
                                        hasvalue = System.Convert.ToString(dt.Rows[i][item]);
                                        if (!string.IsNullOrEmpty(hasvalue))
                                        {
                                            string sbstr1 = body.Substring(0, body.IndexOf(hasPlaceHolderName));
                                            // count is the length of the inner text, 23 - 12 = 11
                                            // in the example, which gives "dear #Name#". An end
                                            // marker placed before the start marker gives a
                                            // negative count and throws, and the method then
                                            // returns an empty string.
                                            int count = System.Convert.ToInt32(body.IndexOf(hasPlaceHolderEndName) - System.Convert.ToInt32(startIndex));
                                            string substr2 = body.Substring(startIndex, count);
                                            string substr3 = body.Substring(endIndex, body.Length - endIndex);
                                            // The #item# tokens inside the kept text are not
                                            // replaced here. Only the markers are removed.
                                            body = sbstr1 + substr2 + substr3;
                                        }
                                        else
                                        {
                                            // When the value is empty, everything from the start
                                            // marker through the end of the end marker is removed.
                                            string sbstr1 = body.Substring(0, body.IndexOf(hasPlaceHolderName));
                                            string substr3 = body.Substring(endIndex, body.Length - endIndex);
                                            body = sbstr1 + substr3;
                                        }

                                    }

                                }

                            }

                        }
                    }
                }

                return body;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrorHand = new ErrorLogHandling();
                ErrorHand.SaveError(CommanHelper.GetIPAddress(), "System", "CalvoVio/CommonController/GetRplacedValue IHttpActionResult", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Rplaced Value in Common Controller");
                // On any error, including a null dt or placeholderarray, the caller gets an empty
                // string instead of the original body.
                return string.Empty;
            }
        }

        /// <summary>
        /// Same keep-or-remove rule for the fixed [HasMessage]...[/HasMessage] block, but the
        /// choice depends on the hasvalue argument. dt only needs at least one row. There is no
        /// catch here, so a negative length from misordered markers throws to the caller.
        /// </summary>
        public static string GetReplaceMessaheValue(System.Data.DataTable dt, string body, string hasvalue)
        {
            // The outer test only requires some "[Has" text, so a body without "[HasMessage]" is
            // returned as it is.
            if (dt.Rows.Count > 0 && !string.IsNullOrEmpty(body) && body.IndexOf("[Has") > -1)
            {
                string hasPlaceHolderName = "[HasMessage]";
                if (body.IndexOf(hasPlaceHolderName) > -1)
                {
                    int startIndex = body.IndexOf(hasPlaceHolderName) + hasPlaceHolderName.Length;
                    string hasPlaceHolderEndName = "[/HasMessage]";
                    int endIndex = body.IndexOf(hasPlaceHolderEndName) + hasPlaceHolderEndName.Length;
                    if (body.IndexOf(hasPlaceHolderEndName) > -1)
                    {
                        string hasvalue1 = string.Empty;

                        for (int i = 0; i <= dt.Rows.Count; i++)
                        {
                            if (i == 0)
                            {
                                // A non-empty hasvalue keeps the inner text, and an empty or null
                                // one removes the whole block.
                                hasvalue1 = hasvalue;
                                if (!string.IsNullOrEmpty(hasvalue1))
                                {
                                    string sbstr1 = body.Substring(0, body.IndexOf(hasPlaceHolderName));
                                    int count = System.Convert.ToInt32(body.IndexOf(hasPlaceHolderEndName) - System.Convert.ToInt32(startIndex));
                                    string substr2 = body.Substring(startIndex, count);
                                    string substr3 = body.Substring(endIndex, body.Length - endIndex);
                                    body = sbstr1 + substr2 + substr3;
                                }
                                else
                                {
                                    string sbstr1 = body.Substring(0, body.IndexOf(hasPlaceHolderName));
                                    string substr3 = body.Substring(endIndex, body.Length - endIndex);
                                    body = sbstr1 + substr3;
                                }


                            }

                        }

                    }

                }
            }
            return body;
        }

        /// <summary>
        /// Reads the DisableCache app setting. Any value that contains "true" in any letter case,
        /// such as "True" or "TRUE", gives true. A missing or blank setting, or any other text,
        /// gives false.
        /// </summary>
        public static bool IsDisableCache()
        {
            try
            {
                bool result = false;

                // AllKeys.Contains avoids reading an absent key. A whitespace-only value counts as
                // unset.
                if (ConfigurationManager.AppSettings.AllKeys.Contains("DisableCache") && !string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings.Get("DisableCache")))
                {
                    string configValue = ConfigurationManager.AppSettings.Get("DisableCache");

                    // Contains, not equality, is used here, so "true " and "istrue" also switch
                    // the cache off.
                    if (configValue.ToLower().Contains("true"))
                    {
                        result = true;
                    }
                    else if (configValue.ToLower().Contains("false"))
                    {
                        result = false;
                    }
                    else
                    {
                        result = false;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrorHand = new ErrorLogHandling();
                ErrorHand.SaveError(CommanHelper.GetIPAddress(), "System", "CalvoVio.Model/CommanMethods/IsDisableCache IHttpActionResult", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsDisableCache in Comman Methods");

                // A failure while reading the configuration is logged and treated as cache
                // enabled.
                return false;
            }
        }

        /// <summary>
        /// Base of the per-item interaction cache key ("GetAllLeadInteraction_" plus the id).
        /// </summary>
        public static string GetAllLeadInteractionCachedKey()
        {
            return "GetAllLeadInteraction";
        }

        /// <summary>
        /// Applies exactly the same block rule as GetRplacedValue: the first row of dt decides, per
        /// placeholder, whether the inner text is kept or the whole block is removed. Only the
        /// label written to the error log differs.
        /// </summary>
        public static string GetRplacedValueForRowTempate(System.Data.DataTable dt, string body, string[] placeholderarray)
        {
            try
            {

                if (dt.Rows.Count > 0 && !string.IsNullOrEmpty(body) && body.IndexOf("[Has") > -1)
                {
                    foreach (string item in placeholderarray)
                    {
                        string hasPlaceHolderName = "[Has" + item + "]";
                        if (body.IndexOf(hasPlaceHolderName) > -1)
                        {
                            int startIndex = body.IndexOf(hasPlaceHolderName) + hasPlaceHolderName.Length;
                            string hasPlaceHolderEndName = "[/Has" + item + "]";
                            int endIndex = body.IndexOf(hasPlaceHolderEndName) + hasPlaceHolderEndName.Length;
                            if (body.IndexOf(hasPlaceHolderEndName) > -1)
                            {
                                string plcholder = string.Format("#{0}#", item);
                                string hasvalue = string.Empty;

                                // Only i == 0 does any work, and the && stops the check for later
                                // indexes before dt.Rows is indexed.
                                for (int i = 0; i <= dt.Rows.Count; i++)
                                {
                                    if (i == 0 && dt.Rows[i].Table.Columns.Contains(item))
                                    {
                                        hasvalue = System.Convert.ToString(dt.Rows[i][item]);
                                        if (!string.IsNullOrEmpty(hasvalue))
                                        {
                                            string sbstr1 = body.Substring(0, body.IndexOf(hasPlaceHolderName));
                                            int count = System.Convert.ToInt32(body.IndexOf(hasPlaceHolderEndName) - System.Convert.ToInt32(startIndex));
                                            string substr2 = body.Substring(startIndex, count);
                                            string substr3 = body.Substring(endIndex, body.Length - endIndex);
                                            body = sbstr1 + substr2 + substr3;
                                        }
                                        else
                                        {
                                            string sbstr1 = body.Substring(0, body.IndexOf(hasPlaceHolderName));
                                            string substr3 = body.Substring(endIndex, body.Length - endIndex);
                                            body = sbstr1 + substr3;
                                        }

                                    }

                                }

                            }

                        }
                    }
                }

                return body;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrorHand = new ErrorLogHandling();
                ErrorHand.SaveError(CommanHelper.GetIPAddress(), "System", "CalvoVio/CommonController/GetRplacedValueForRowTempate IHttpActionResult", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Rplaced Value For Row Tempate in Common Controller");
                // Errors give an empty string, not the original body.
                return string.Empty;
            }
        }

        /// <summary>
        /// Describes how long ago dt was, compared with the local DateTime.Now, in Dutch for "nl"
        /// and in English for any other value, null included. A null dt measures from now, so it
        /// gives "0 seconds ago".
        /// </summary>
        public static string ToRelativeTime(DateTime? dt, string currentLanguage)
        {
            DateTime currentTime = new DateTime();

            if (dt == null)
            {
                currentTime = DateTime.Now;
            }
            else
            {
                currentTime = Convert.ToDateTime(dt);
            }

            // No time zone conversion is done, so dt is compared with local time as it is.
            TimeSpan diff = DateTime.Now - currentTime;

            // Each band below is tested against the total seconds, and the first bound larger than
            // the total seconds picks the wording.
            var times = diff.TotalSeconds;


            // Only the exact lowercase "nl" selects Dutch.
            if(currentLanguage == "nl")
            {
                // A time in the future gives " not yet" in both languages.
                if (times < 0)
                {
                    return " not yet";
                }

                if (times < 60)
                {

                    // diff.Seconds is the total here because times is under a minute. Exactly 1
                    // uses the singular, and 0 gives "0 seconden geleden".
                    if (diff.Seconds != 1)
                    {
                        return diff.Seconds + " seconden geleden";
                    }

                    return " Één seconde geleden";


                }
                // From 60 to 119 seconds, the text reads one minute.
                if (times < 120)
                {
                    return " Één minuut geleden";
                }
                // 2700 seconds is 45 minutes. diff.Minutes is the whole count because the span is
                // under an hour, so 600 seconds gives "10 minuten geleden".
                if (times < 2700)
                {
                    return diff.Minutes + " minuten geleden";
                }
                // From 45 to 89 minutes (5400 seconds), the text reads one hour.
                if (times < 5400)
                {
                    return " Één uur geleden";
                }
                // Under 86400 seconds (24 hours), diff.Hours is the full hour count. For example,
                // 12000 seconds gives "3 uren geleden".
                if (times < 86400)
                {
                    return diff.Hours + " uren geleden";
                }
                // From 24 to 47 hours (172800 seconds), the text reads yesterday.
                if (times < 172800)
                {
                    return " Gisteren";
                }
                // Under 604800 seconds (7 days), diff.Days is used, so it gives 2 to 6.
                if (times < 604800)
                {
                    return diff.Days + " dagen geleden";
                }
                // 1.2096e+6 seconds is 14 days, so days 7 to 13 read as one week.
                if (times < 1.2096e+6)
                {
                    return " Één week geleden";
                }
                // 2.4192e+6 seconds is 28 days. Integer division makes days 14 to 27 read as 2 or
                // 3 weeks.
                if (times < 2.4192e+6)
                {
                    return Convert.ToInt32(diff.Days / 7) + " weken geleden";
                }
                // 3.1104e+7 seconds is 360 days. Months are whole 30-day blocks, so 95 days gives
                // 3.
                if (times < 3.1104e+7)
                {
                    var month = Convert.ToInt32(Math.Floor((double)diff.Days / 30));
                    
                        // Days 28 and 29 give 0 and days 30 to 59 give 1. Both use the singular
                        // wording below.
                        if (month > 1)
                        {
                            return month + " maanden geleden";
                        }

                        return " Één maand geleden";
                }

                // Years are whole 365-day blocks. Days 360 to 729 give 0 or 1, which use the
                // singular, and 800 days gives 2.
                var years = Convert.ToInt32(Math.Floor((double)diff.Days / 365));

                if (years > 1)
                {
                    return years + " jaren geleden";
                }

                return " Één jaar geleden";

                
            }
            else
            {
                // The English branch uses the same bands and arithmetic as the Dutch one above.
                // Only the wording changes.
                if (times < 0)
                {
                    return " not yet";
                }

                if (times < 60)
                {

                    // diff.Seconds is the total here because times is under a minute. Exactly 1
                    // uses the singular.
                    if (diff.Seconds != 1)
                    {
                        return diff.Seconds + " seconds ago";
                    }

                    return " one second ago";
                    

                }
                if (times < 120)
                {
                    return " a minute ago";
                }
                if (times < 2700)
                {
                    return diff.Minutes + " minutes ago";
                }
                if (times < 5400)
                {
                    return " an hour ago";
                }
                if (times < 86400)
                {
                    return diff.Hours + " hours ago";
                }
                if (times < 172800)
                {
                    return " yesterday";
                }
                if (times < 604800)
                {
                    return diff.Days + " days ago";
                }
                if (times < 1.2096e+6)
                {
                    return " a week ago";
                }
                if (times < 2.4192e+6)
                {
                    return Convert.ToInt32(diff.Days / 7) + " weeks ago";
                }
                if (times < 3.1104e+7)
                {
                    // Whole 30-day blocks are used. Days 28 to 59 fall to " one month ago".
                    var month = Convert.ToInt32(Math.Floor((double)diff.Days / 30));

                    if (month > 1)
                    {
                        return month + " months ago";
                    }

                    return " one month ago";
                }

                // Whole 365-day blocks are used, and anything under 730 days reads " one year
                // ago".
                var years = Convert.ToInt32(Math.Floor((double)diff.Days / 365));

                if (years > 1)
                {
                    return years + " years ago";
                }

                return " one year ago";
            }

            
        }

        /// <summary>
        /// The standard MIME type for .xlsx workbooks, to pair with the bytes returned by the
        /// exporters.
        /// </summary>
        public static string ExcelContentType
        {
            get
            {
                return "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            }
        }
        /// <summary>
        /// Builds a DataTable with one column per public property of T, in descriptor order, and
        /// one row per list item. An empty list gives the columns with no rows. Any failure gives
        /// an empty table with no columns.
        /// </summary>
        public static DataTable ListToDataTable<T>(List<T> data)
        {
            try
            {
                // The properties of the type T are read, not those of each item's runtime type, so
                // properties that only a subclass has are not exported.
                PropertyDescriptorCollection props =
                    TypeDescriptor.GetProperties(typeof(T));
                DataTable table = new DataTable();
                for (int i = 0; i < props.Count; i++)
                {
                    PropertyDescriptor prop = props[i];
                    // DataColumn does not accept Nullable<T> types, so int? becomes an int column.
                    table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
                }
                // One buffer is filled again for each item before its row is added.
                object[] values = new object[props.Count];
                foreach (T item in data)
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        values[i] = props[i].GetValue(item);
                    }
                    table.Rows.Add(values);
                }
                return table;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrorHand = new ErrorLogHandling();
                ErrorHand.SaveError(CommanHelper.GetIPAddress(), "System", "CalvoVio/CommanMethods/ListToDataTable", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at ListToDataTable in CommanMethods");
                // A conversion failure is logged and gives an empty table instead of an exception.
                return new DataTable();
            }
        }
        /// <summary>
        /// Writes dataTable to a one-sheet xlsx and returns its bytes, or null on any failure. It
        /// formats dates, autofits columns, styles the header row and gives the data cells borders.
        /// It then deletes every column not named in columnsToTake and, when heading is set, adds a
        /// title in the top-left and shifts the sheet by one row and one column.
        /// </summary>
        public static byte[] ExportExcel(DataTable dataTable
    , string heading = ""
    , bool showSrNo = false
    , params string[] columnsToTake)
        {
            try
            {
                byte[] result = null;
                using (ExcelPackage package = new ExcelPackage())
                {
                    // The sheet is named "<heading> Data", so an empty heading gives " Data".
                    ExcelWorksheet workSheet = package.Workbook.Worksheets.Add(String.Format("{0} Data", heading));
                    // With a heading, row 1 holds the title and row 2 stays blank, so the table
                    // starts at row 3.
                    int startRowFrom = String.IsNullOrEmpty(heading) ? 1 : 3;
                    if (showSrNo)
                    {
                        // The "#" column is added to the caller's own DataTable and stays there
                        // after the call.
                        DataColumn dataColumn = dataTable.Columns.Add("#", typeof(int));
                        dataColumn.SetOrdinal(0);
                        int index = 1;
                        foreach (DataRow item in dataTable.Rows)
                        {
                            item[0] = index;
                            index++;
                        }
                    }
                    // The column names fill row startRowFrom and the data rows follow, starting in
                    // column A. Worksheet column i + 1 therefore matches table column i.
                    workSheet.Cells["A" + startRowFrom].LoadFromDataTable(dataTable, true);
                    var cols = 1;
                    foreach (DataColumn DtCol in dataTable.Columns)
                    {
                        if (DtCol.DataType == typeof(DateTime))
                        {
                            // Only columns whose type is exactly DateTime get the date format.
                            workSheet.Column(cols).Style.Numberformat.Format = "DD/MM/YYYY HH:MM:SS";
                        }
                        var n = workSheet.Cells[workSheet.Dimension.Start.Row, cols, workSheet.Dimension.End.Row, cols];
                        // The range covers the used height of this column. It is autofitted when
                        // that range reports a value.
                        if (workSheet.Cells[workSheet.Dimension.Start.Row, cols, workSheet.Dimension.End.Row, cols].Value != null)
                        {
                            var w = workSheet.Cells[workSheet.Dimension.Start.Row, cols, workSheet.Dimension.End.Row, cols];
                            workSheet.Column(cols).AutoFit();
                        }

                        cols++;
                    }

                    // The header styling spans one cell per table column on row startRowFrom.
                    using (ExcelRange headerCells = workSheet.Cells[startRowFrom, 1, startRowFrom, dataTable.Columns.Count])
                    {
                        headerCells.Style.Font.Color.SetColor(Color.White);
                        headerCells.Style.Font.Bold = true;
                        headerCells.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        headerCells.Style.Fill.BackgroundColor.SetColor(ColorTranslator.FromHtml("#1fb5ad"));
                    }
                    // Borders cover the data rows only, from the row below the header to
                    // startRowFrom + Rows.Count.
                    using (ExcelRange cells = workSheet.Cells[startRowFrom + 1, 1, startRowFrom + dataTable.Rows.Count, dataTable.Columns.Count])
                    {
                        cells.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                        cells.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                        cells.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                        cells.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                        cells.Style.Border.Top.Color.SetColor(Color.Red);
                        cells.Style.Border.Bottom.Color.SetColor(Color.Black);
                        cells.Style.Border.Left.Color.SetColor(Color.Black);
                        cells.Style.Border.Right.Color.SetColor(Color.Black);
                    }
                    // Columns are deleted from right to left, so deleting one does not shift the
                    // ones still to be checked.
                    for (int i = dataTable.Columns.Count - 1; i >= 0; i--)
                    {
                        // The "#" column is kept whatever columnsToTake holds.
                        if (i == 0 && showSrNo)
                        {
                            continue;
                        }

                        // Names must match exactly, including case. An empty columnsToTake deletes
                        // every column except "#".
                        if (!columnsToTake.Contains(dataTable.Columns[i].ColumnName))
                        {
                            workSheet.DeleteColumn(i + 1);
                        }
                    }
                    // The title goes into A1 before the shift. After InsertColumn and InsertRow,
                    // the title sits in B2, the header in row 4 and the data from column B, and
                    // column A becomes a narrow margin.
                    if (!String.IsNullOrEmpty(heading))
                    {
                        workSheet.Cells["A1"].Value = heading;
                        workSheet.Cells["A1"].Style.Font.Size = 20;

                        workSheet.InsertColumn(1, 1);
                        workSheet.InsertRow(1, 1);
                        workSheet.Column(1).Width = 5;
                    }
                    // The bytes are taken inside the using block, before the package is disposed.
                    result = package.GetAsByteArray();
                }

                return result;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrorHand = new ErrorLogHandling();
                ErrorHand.SaveError(CommanHelper.GetIPAddress(), "System", "CalvoVio/CommanMethods/ExportToExcel", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at ExportToExcel in CommanMethods");
                // Any failure, for example a null dataTable, is logged and gives null.
                return null;
            }
        }
        /// <summary>
        /// Converts the list with ListToDataTable and exports it with the column filter. If the
        /// conversion fails, an empty table is exported.
        /// </summary>
        public static byte[] ExportExcel<T>(List<T> data, string Heading = "", bool showSlno = false,
       params string[] ColumnsToTake)
        {
            return ExportExcel(ListToDataTable<T>(data), Heading, showSlno, ColumnsToTake);
        }

        /// <summary>
        /// Same export as ExportExcel, including the "#" column, date format, styling and heading
        /// shift, but every table column is kept.
        /// </summary>
        public static byte[] ExportExcelWithOutColumnCheck(DataTable dataTable
    , string heading = ""
    , bool showSrNo = false
    , params string[] columnsToTake)
        {
            try
            {
                byte[] result = null;
                using (ExcelPackage package = new ExcelPackage())
                {
                    ExcelWorksheet workSheet = package.Workbook.Worksheets.Add(String.Format("{0} Data", heading));
                    int startRowFrom = String.IsNullOrEmpty(heading) ? 1 : 3;
                    if (showSrNo)
                    {
                        DataColumn dataColumn = dataTable.Columns.Add("#", typeof(int));
                        dataColumn.SetOrdinal(0);
                        int index = 1;
                        foreach (DataRow item in dataTable.Rows)
                        {
                            item[0] = index;
                            index++;
                        }
                    }
                    workSheet.Cells["A" + startRowFrom].LoadFromDataTable(dataTable, true);
                    var cols = 1;
                    foreach (DataColumn DtCol in dataTable.Columns)
                    {
                        if (DtCol.DataType == typeof(DateTime))
                        {
                            workSheet.Column(cols).Style.Numberformat.Format = "DD/MM/YYYY HH:MM:SS";
                        }
                        var n = workSheet.Cells[workSheet.Dimension.Start.Row, cols, workSheet.Dimension.End.Row, cols];
                        if (workSheet.Cells[workSheet.Dimension.Start.Row, cols, workSheet.Dimension.End.Row, cols].Value != null)
                        {
                            var w = workSheet.Cells[workSheet.Dimension.Start.Row, cols, workSheet.Dimension.End.Row, cols];
                            workSheet.Column(cols).AutoFit();
                        }

                        cols++;
                    }

                    using (ExcelRange headerCells = workSheet.Cells[startRowFrom, 1, startRowFrom, dataTable.Columns.Count])
                    {
                        headerCells.Style.Font.Color.SetColor(Color.White);
                        headerCells.Style.Font.Bold = true;
                        headerCells.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        headerCells.Style.Fill.BackgroundColor.SetColor(ColorTranslator.FromHtml("#1fb5ad"));
                    }
                    using (ExcelRange cells = workSheet.Cells[startRowFrom + 1, 1, startRowFrom + dataTable.Rows.Count, dataTable.Columns.Count])
                    {
                        cells.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                        cells.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                        cells.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                        cells.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                        cells.Style.Border.Top.Color.SetColor(Color.Red);
                        cells.Style.Border.Bottom.Color.SetColor(Color.Black);
                        cells.Style.Border.Left.Color.SetColor(Color.Black);
                        cells.Style.Border.Right.Color.SetColor(Color.Black);
                    }
                    // The heading shift is the same as in ExportExcel: the title ends in B2 and
                    // the table starts at row 4, column B.
                    if (!String.IsNullOrEmpty(heading))
                    {
                        workSheet.Cells["A1"].Value = heading;
                        workSheet.Cells["A1"].Style.Font.Size = 20;

                        workSheet.InsertColumn(1, 1);
                        workSheet.InsertRow(1, 1);
                        workSheet.Column(1).Width = 5;
                    }
                    result = package.GetAsByteArray();
                }

                return result;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ErrorHand = new ErrorLogHandling();
                ErrorHand.SaveError(CommanHelper.GetIPAddress(), "System", "CalvoVio/CommanMethods/ExportToExcel", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at ExportToExcel in CommanMethods");
                return null;
            }
        }
        /// <summary>
        /// Converts the list with ListToDataTable and exports every column without filtering.
        /// </summary>
        public static byte[] ExportExcelWithOutColumnCheck<T>(List<T> data, string Heading = "", bool showSlno = false,
       params string[] ColumnsToTake)
        {
            return ExportExcelWithOutColumnCheck(ListToDataTable<T>(data), Heading, showSlno, ColumnsToTake);
        }
    }
}
