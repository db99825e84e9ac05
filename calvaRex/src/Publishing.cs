/*
 * Collects the published data of one scan job: scanner and document facts, free-form named items,
 * per-file index fields, warnings and destination results. AddItem stores an item under its own
 * name, then looks for elements in a process-wide XML mapping file that match the name, the
 * current connector id and the connector profile. For each match it converts the value to the
 * element's type and also stores it under the connector key. GetItem and the
 * GetFirstItem/GetNextItem pair read items back, and GetXml writes them all out as item elements.
 * The static constructor loads the mapping file once, and CleanUp, which the constructor also
 * calls, clears per-job state between jobs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using ShareScanHelper;
using obleVex;

namespace calvaRex
{
    [Serializable]
    internal class Publishing : MarshalByRefObject, IPublishing
    {
        #region Variable definitions

        /// <summary>
        /// Static, so every instance reports the same version.
        /// </summary>
        internal static string _ShareScanVersion;
        /// <summary>
        /// Keyed by item name. It holds both the names callers pass to AddItem and the connector
        /// key names AddItem derives from them, so one AddItem call can add several entries.
        /// </summary>
        private Hashtable _publishedItems = new Hashtable();
        /// <summary>
        /// Each value is a List&lt;DocumentIndex&gt; for one file name, and each index name appears
        /// at most once per file.
        /// </summary>
        internal Hashtable _publishingFieldsIndexList = new Hashtable();   //index name & value for each document
        private List<string> _destinationList = new List<string>();
        private List<string> _warningsList = new List<string>();
        internal List<string> _finalDocumentsList = new List<string>();
        internal List<int> _pageRemovalList = new List<int>();
        internal List<int> _separateAtList = new List<int>();
        internal List<string> _renamedFinalDocumentsList = new List<string>();
        /// <summary>
        /// Maps a final document name to its boxed int page count.
        /// </summary>
        internal Hashtable _finalDocumentPages = new Hashtable();
        /// <summary>
        /// A single cursor shared by GetFirstItem, GetNextItem and GetXml, so only one walk over
        /// the items can run at a time per instance. A Hashtable enumerator throws
        /// InvalidOperationException on MoveNext if items were added or removed after it was
        /// created.
        /// </summary>
        private IEnumerator _publishingItemsEnum;
        /// <summary>
        /// Worked out on the first CheckForCustomXmlFields call and kept afterwards.
        /// </summary>
        private static string _systemInformationPath = string.Empty;
        /// <summary>
        /// Root of the mapping file, shared by all instances. Its children carry id, valueId,
        /// valueSource, valueProfileId, valueType, valueFormat, status and valueStatus attributes.
        /// </summary>
        private static XElement _publishingFieldsXmlElem;
        private static object _publishingFieldsLock = new object();
        /// <summary>
        /// Converts a mapping element's valueType to a .NET type. "datetime" is not in this table,
        /// and AddItem handles it on its own branch.
        /// </summary>
        private static Dictionary<string, Type> keyTypestoDotnetTypes = new Dictionary<string, Type>();

        #endregion

        #region Static initializer

        /// <summary>
        /// Runs once per AppDomain, before the first instance is made. If CheckForCustomXmlFields
        /// throws, for example on a malformed mapping file, the type fails with
        /// TypeInitializationException and cannot be used afterwards.
        /// </summary>
        static Publishing()
        {
            // Setup the key types and dotnet types
            keyTypestoDotnetTypes.Add("boolean", typeof(bool));
            keyTypestoDotnetTypes.Add("float", typeof(float));
            keyTypestoDotnetTypes.Add("integer", typeof(int));
            keyTypestoDotnetTypes.Add("string", typeof(string));
            CheckForCustomXmlFields();
        }

        #endregion

        #region ctors

        public Publishing()
        {
            // Gives the string properties defined empty values instead of null from the start.
            // Because CleanUp is virtual, a derived override runs here before the derived
            // constructor body does.
            CleanUp();
        }

		public object Clone()
		{
			// Shallow copy: the clone shares the same Hashtables and Lists, so items added through
			// either object appear in both.
			return MemberwiseClone();
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

        #endregion

        #region Read-only properties


        #region Document Scanning scanner state information
        
        public long FinalDocumentsSize { get; internal set; }

        /// <summary>
        /// Returns TRUE if batch scanning is enabled, FALSE otherwise. 
        /// </summary>
        public bool Batching { get; internal set; }

        /// <summary>
        /// Returns the scanner device name.
        /// </summary>
        public string DeviceName { get; internal set; }

        /// <summary>
        /// Returns the scanner device forms selector.
        /// </summary>
        public int DeviceFormSelector { get; internal set; }

        /// <summary>
        /// Returns the scanner device IP address. 
        /// </summary>
        public string DeviceIP { get; internal set; }

        /// <summary>
        /// Returns TRUE if encryption is enabled, FALSE otherwise.
        /// </summary>
        public bool DocumentEncryption { get; internal set; }

        /// <summary>
        /// Returns the type of final document format. Ex. PDF
        /// </summary>
        public string DocumentFormatType { get; internal set; }

        /// <summary>
        /// This field will return empty if shared is not installed.
        /// </summary>
        public string ShareScanVersion
        {
            get { return Publishing._ShareScanVersion; }
        }

        /// <summary>
        /// Return TRUE if Document Services is configured. Ex. DSS or DCS
        /// </summary>
        public bool DocumentService { get; internal set; }

        /// <summary>
        /// Return the document service name like DSS or DCS
        /// </summary>
        public string DocumentServiceName { get; internal set; }

        /// <summary>
        /// Return the total scans that was taken for one document. 
        /// </summary>
        public int TotalScans { get; internal set; }

        /// <summary>
        /// Return the total B&W scans that was taken for one document. 
        /// </summary>
        public int TotalBWScans { get; internal set; }

        /// <summary>
        /// Return the total color scans that was taken for one document. 
        /// </summary>
        public int TotalColorScans { get; internal set; }

        /// <summary>
        /// Return the scan location. Probably won't have valid information until after the scan has been complete.
        /// </summary>
        public string ScanLocation { get; internal set; }

        /// <summary>
        /// Return the total final documents that was generated. Probably won't have valid information until after the scan has been complete.
        /// </summary>
        public int FinalDocumentCount { get; internal set; }

        /// <summary>
        /// Return the timestamp including date when the document was completed. 
        /// </summary>
        public string FinalDocDateTime { get; internal set; }
        #endregion


        /// <summary>
        /// Get or set the authentication user. This should be domain\username format.
        /// </summary>
        public string AuthenticatedUser { get; set; }

        /// <summary>
        /// Get or set the destination information. Usually this is really only set by the Connector after a destination has been processed. 
        /// </summary>
        public List<string> DestinationList
        {
            get { return _destinationList; }
            // The list's contents are copied into the existing list rather than the reference
            // being replaced, so a list already obtained from the getter stays current. A null
            // value is ignored.
            set { SetList<string>(value, _destinationList); }
        }

        /// <summary>
        /// Get or set the status of the destination.
        /// </summary>
        public bool DestinationStatus { get; set; }

        /// <summary>
        /// Get or set th.e destination message that was logged. This string contains the destination message that was logged by the Connector.
        /// </summary>
        public string DestinationMessage { get; set; }

        /// <summary>
        /// Get or set the renamed final documents information. This string array contains the renamed final documents information relevant to FinalDocuments.
        /// It is a matter of how the connector is designed to handle multiple destinations particularly changing the name like razor appends _001 
        /// resulting in a renamed document.
        /// </summary>
        public List<string> RenamedFinalDocuments
        {
            get { return _renamedFinalDocumentsList; }
            set { SetList<string>(value, _renamedFinalDocumentsList); }
        }

        /// <summary>
        /// Return the warnings field that includes which file that could not be deleted and other warnings. 
        /// </summary>
        public List<string> Warnings
        {
            get { return _warningsList; }
            set { SetList<string>(value, _warningsList); }
        }

        /// <summary>
        /// Write a warning to the Datapublishing warning list.
        /// </summary>
        /// <param name="warning"></param>
        public void AddWarning(string warning)
        {
            // Null or empty warnings are dropped silently.
            if (String.IsNullOrEmpty(warning))
                return;

            this._warningsList.Add(warning);
        }

        /// <summary>
        /// Return TRUE if tracing is enabled and FALSE otherwise. 
        /// </summary>
        public bool Tracing { get; internal set; }

        /// <summary>
        /// Return TRUE if verbose tracing is enabled and FALSE otherwise. This may cause performance issues if used.
        /// </summary>
        public bool VerboseTracing { get; internal set; }

        /// <summary>
        /// Return TRUE if offline processing is enabled and FALSE otherwise. 
        /// </summary>
        public bool OfflineProcessing { get; internal set; }

        /// <summary>
        /// Return the final documents information. This is the full path of the final document(s). 
        /// </summary>
        public List<string> FinalDocuments
        {
            get { return _finalDocumentsList; }
            internal set { SetList<string>(value, _finalDocumentsList); }
        }

        /// <summary>
        /// Return the number of pages for the the final document name.
        /// </summary>
        /// <param name="finalDocumentName">Final document name with the extension</param>
        /// <returns>Returns the number of pages or 0</returns>
        public int FinalDocumentPages(string finalDocumentName)
        {
            // Hashtable uses plain string equality here, so the lookup is case-sensitive, and an
            // unknown name gives 0.
            if (_finalDocumentPages.ContainsKey(finalDocumentName))
                return (int)_finalDocumentPages[finalDocumentName];
            return 0;
        }

        public bool BatesEndorsement { get; internal set; }
        public BatesFormats BatesFormat { get; internal set; }

        /// <summary>
        /// Return the final document size for the final document name.
        /// </summary>
        /// <param name="finalDocumentName">Final document name with the extension</param>
        /// <returns>Returns the document size or 0</returns>
        public long FinalDocumentSize(string finalDocumentName)
        {
            return aldeNexHelper.GetFileSize(finalDocumentName);
        }

        /// <summary>
        /// Return a string array of scanned documents.
        /// </summary>
        public List<string> ScannedDocuments
        {
            // Built anew on every read by probing the file system, so each access costs file
            // checks.
            get { return GetScannedDocuments(); }
        }

        /// <summary>
        /// Return the count of the Published Items.
        /// </summary>
        public int Count
        {
            get { return _publishedItems.Count; }
        }

        /// <summary>
        /// Adds or replaces an aldeNex DataPublishing item to the DataPublishing object.
        /// </summary>
        /// <param name="name">Type of data to be added. Example "ALDENEX_DELIMITER"</param>
        /// <param name="value">Value of the data being published. Example ","</param>
        public void AddItem(string name, object value)
        {
            AddItem(name, value, true);
        }

        /// <summary>
        /// Adds an aldeNex DataPublishing item to the DataPublishing object.
        /// </summary>
        /// <param name="Name">Unique name of the aldeNex DataPublishing item to be added.</param>
        /// <param name="Value">Value to the aldeNex DataPublishing item added to the publishing item.</param>
        /// <param name="OverWriteIfFound">Flag to determine whether to overwrite or not. TRUE - overwrites, FALSE - does not overwrite.</param>
        public void AddItem(string Name, object sourceValue, bool OverWriteIfFound)
        {
            // Check if the name already exists
            bool isNameMatched = _publishedItems.Contains(Name);
            // The value is stored unless the name already exists and overwriting was refused. The
            // mapping step below runs in both cases, with the new value.
            if (isNameMatched && OverWriteIfFound || !isNameMatched)
                _publishedItems[Name] = sourceValue;

            System.Diagnostics.Debugger.Log(0, string.Empty, string.Format(@"******Datapublishing - LOCATING mapping keys for item: {0}{1}", Name, "\n"));
                       

            if (Name == DataPublishingTypes.szDocumentCount)
            {
                // For example, the string "3" gives 3. A value that cannot convert throws out of
                // AddItem after the raw item has already been stored.
                FinalDocumentCount = (int)Convert.ChangeType(sourceValue, typeof(int));
            }

            IEnumerable<XElement> results = null;
            lock (_publishingFieldsLock)
            {
                if (_publishingFieldsXmlElem.Elements().Count() >= 0)
                {
                    // Matches children whose id equals Name exactly, whose valueSource equals
                    // ConnectorProgId, whose profile is the current ConnectorProfile or "Common
                    // Keys", and whose status and valueStatus are not "invalid" in any letter
                    // case. The query is deferred, so it actually runs at the Count and foreach
                    // below, outside the lock.
                    results = from element in _publishingFieldsXmlElem.Elements()
                              where (element.Attribute("id") != null && element.Attribute("id").Value == Name &&
                                  element.Attribute("valueId") != null && element.GetAttributeValue("valueSource") == ConnectorProgId &&
                                    (element.GetAttributeValue("valueProfileId") == ConnectorProfile || element.GetAttributeValue("valueProfileId") == "Common Keys") &&
                                  string.Compare((element.GetAttributeValue("status")), "invalid", true) != 0 &&
                                  string.Compare((element.GetAttributeValue("valueStatus")), "invalid", true) != 0)
                              select element;
                }
            }
            // Without a mapping only the raw item stays stored.
            if (results == null || results.Count() <= 0)
            {
                return;
            }

            System.Diagnostics.Debugger.Log(0, string.Empty, string.Format(@"------Datapublishing - FOUND mapping keys for item: {0}{1}", Name, "\n"));

            // These are declared outside the loop so that the catch block can report the connector
            // key being converted.
            string valueId = null;
            string valueType = null;
            string valueFormat = null;

            // Each match adds its own connector key. For example, one id mapped to valueIds
            // "Client" and "ClientNo" stores the value under both names.
            foreach (XElement e in results)
            {
                try
                {

                    valueId = e.GetAttributeValue("valueId");
                    valueType = e.GetAttributeValue("valueType");
                    valueFormat = e.GetAttributeValue("valueFormat");

                    if (valueType != "datetime")
                    {
                        // Do not translate datetime objects to a value but we need the type to perform a value change
                        Type outPutKey = null;
                        // The dictionary lookup is case-sensitive, so a valueType of "String"
                        // falls through to the log at the else branch and nothing is stored.
                        if (keyTypestoDotnetTypes.TryGetValue(valueType, out outPutKey))
                        {
                            object outPutValue = null;
                            // A DateTime bound for a string key is formatted with the culture
                            // whose hex LCID FormatLang holds. If FormatLang holds no valid LCID, the constructor
                            // throws, and the catch below logs it.
                            if (sourceValue.GetType() == typeof(DateTime) && outPutKey == typeof(string))
                            {
                                // If the connector returns date/time objects, they should present it in selected pd language regardless of its value type.

                                System.IFormatProvider format = new System.Globalization.CultureInfo(Convert.ToInt32(FormatLang, 16), true);
                                outPutValue = ((DateTime)sourceValue).ToString(format);    
                            }
                            else
                            {
                                // For example, "12" with valueType "integer" gives 12, while "abc"
                                // throws FormatException, which is caught below so that only this
                                // mapping is skipped.
                                outPutValue = Convert.ChangeType(sourceValue, outPutKey);
                            }
                            // The format checks apply only to string keys. A value that fails them
                            // is logged, and the connector key is not stored.
                            if (valueType == "string" && string.Compare(valueFormat, "AlphaNumeric", true) == 0 &&
                                !((string)outPutValue).IsAlphanumeric())
                            {
                                System.Diagnostics.Debugger.Log(0, string.Empty, string.Format(@"******Datapublishing - AddItem: Connector key '{0}' value {1} is not a alphanumeric string.  Key-value will not be added to Published Items.{2}", valueId, ((string)outPutValue), "\r\n"));
                            }
                            else if (valueType == "string" && string.Compare(valueFormat, "Numeric", true) == 0 &&
                                !((string)outPutValue).IsNumeric())
                            {
                                System.Diagnostics.Debugger.Log(0, string.Empty, string.Format(@"******Datapublishing - AddItem: Connector key '{0}' value {1} is not a numeric string.  Key-value will not be added to Published Items.{2}", valueId, ((string)outPutValue), "\r\n"));
                            }
                            else
                            {
                                // Written unconditionally, so an existing item with this connector
                                // key name is replaced whatever OverWriteIfFound says.
                                _publishedItems[valueId] = outPutValue;
                                System.Diagnostics.Debugger.Log(0, string.Empty, string.Format(@"------Datapublishing - Mapping keys added successfully for item: {0}:{1}{2}", valueId, outPutValue, "\n"));
                            }
                        }
                        else
                        {
                            System.Diagnostics.Debugger.Log(0, string.Empty, string.Format(@"******Datapublishing - AddItem: Incorrect type '{0}' for the key '{1}'.{2}", valueType, e.Name.ToString(), "\r\n"));
                        }
                    }
                    else if (sourceValue.GetType() == typeof(String))
                    {
                        System.IFormatProvider format = new System.Globalization.CultureInfo(Convert.ToInt32(FormatLang, 16), true);
                        // Parses with the FormatLang culture. Because of NoCurrentDateDefault, a
                        // time-only string such as "14:30" gets the date 1/1/0001 instead of
                        // today.
                        DateTime parseOutput = DateTime.Parse((string)sourceValue,
                                                                format,
                                                                System.Globalization.DateTimeStyles.AllowLeadingWhite |
                                                                System.Globalization.DateTimeStyles.AllowTrailingWhite |
                                                                System.Globalization.DateTimeStyles.AllowInnerWhite |
                                                                System.Globalization.DateTimeStyles.NoCurrentDateDefault);

                        _publishedItems[valueId] = parseOutput;
                    }
                    else if (sourceValue.GetType() == typeof(DateTime))
                    {
                        _publishedItems[valueId] = sourceValue;
                        System.Diagnostics.Debugger.Log(0, string.Empty, string.Format(@"------Datapublishing - Mapping keys added successfully for item: {0}{1}", valueId, "\n"));
                    }
                    else
                    {
                        // The return leaves the loop, so any mapping elements after this one are
                        // not processed for this call.
                        System.Diagnostics.Debugger.Log(0, string.Empty, string.Format(@"******Datapublishing - AddItem: Published key {0} is not a DateTime or valid string value.{1}", e.Name.ToString(), "\r\n"));
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged per element, and the loop goes on with the next mapping.
                    System.Diagnostics.Debugger.Log(0, string.Empty, string.Format(@"******Datapublishing - AddItem: Error while converting published key {0} to connector key {1}: {2}.{3}", e.Name.ToString(), valueId, ex.Message, "\r\n"));
                }
            }
        }

        /// <summary>
        /// Gets an aldeNex DataPublishing item from the DataPublishing object.
        /// </summary>
        /// <param name="Name">Unique name of the aldeNex DataPublishing item to be retrieved.</param>
        /// <returns>Returns the object based on its name otherwise it returns null.</returns>
        public object GetItem(string Name)
        {
            // The document count comes from FinalDocumentCount rather than from the stored item,
            // and it is returned boxed as an int.
            if (Name == DataPublishingTypes.szDocumentCount)
            {
                return FinalDocumentCount;
            }
            if (_publishedItems.Contains(Name))
            {
                // Return the document index object we put in
                return _publishedItems[Name];
            } 
            else
            {
                // A missing name and an item stored with a null value both give null.
                return null;
            }
        }

        /// <summary>
        /// Returns TRUE and the fields name & value for the first DataPublishing item located in aldeNexItems and FALSE if none found.
        /// </summary>
        /// <param name="name">Returns the name of the item.</param>
        /// <param name="value">Returns the value of the item.</param>
        /// <returns>Returns TRUE if there is at least one item otherwise it returns FALSE.</returns>
        public bool GetFirstItem(ref string name, ref object value)
        {
            // A fresh enumerator restarts the walk. Order follows the Hashtable's buckets, not the
            // order in which items were added.
            _publishingItemsEnum = _publishedItems.GetEnumerator();
            return GetNextItem(ref name, ref value);
        }

        /// <summary>
        /// Returns TRUE and the field's name & value for the next DataPublishing item located in aldeNexItems and FALSE if none found.
        /// </summary>
        /// <param name="name">Returns the name of the item.</param>
        /// <param name="value">Returns the value of the item.</param>
        /// <returns>Returns TRUE if there is at least one item otherwise it returns FALSE.</returns>
        public bool GetNextItem(ref string name, ref object value)
        {
            // False until GetFirstItem has been called, and false once the items run out.
            if (_publishingItemsEnum != null && _publishedItems.Count > 0)
            {
                if (_publishingItemsEnum.MoveNext())
                {
                    DictionaryEntry de = (DictionaryEntry)(_publishingItemsEnum.Current);
                    if (_publishedItems.Contains(de.Key) == true)
                    {
                        name = (string)de.Key;
                        value = de.Value;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Return the DataPublishing XML structure back to the caller. This will include all published items to date.
        /// </summary>
        /// <returns></returns>
        public string GetXml()
        {
            // AddElem clears both variables through ref after each use, so a value is never
            // carried over to the next item.
            string itemName = string.Empty;
            object itemValue = null;

            XElement itemsElem = new XElement(PublishedKey.XmlTags.DataPublishing);

            try
            {
                // GetXml uses the shared cursor, so it restarts any walk a caller had in progress.
                if (GetFirstItem(ref itemName, ref itemValue))
                {
                    // Add first item
                    AddElem(ref itemsElem, ref itemName, ref itemValue);

                    // Add the rest of the item in the published item
                    while (GetNextItem(ref itemName, ref itemValue))
                    {
                        AddElem(ref itemsElem, ref itemName, ref itemValue);
                    }
                }
            } 
            catch (Exception ex)
            {
                // After an error, the items added so far are still returned in the XML.
                System.Diagnostics.Debugger.Log(0, string.Empty, string.Format(@"******Datapublishing GetXml error: {0}", ex.Message));
            }

            // The root element is named "datapublishing" in lower case, with one item element for
            // each entry.
            return ShareScanHelper.aldeNexHelper.CreateXmlDecl(itemsElem);
        }

        /// <summary>
        /// Add an item to xml element
        /// </summary>
        /// <param name="elem">Element to add item to</param>
        /// <param name="ItemName">Name of the element</param>
        /// <param name="ItemValue">Value of the element</param>
        private void AddElem(ref XElement elem, ref string ItemName, ref object ItemValue)
        {
            if (ItemName.IsEmpty())
                return;

            // A null value becomes value="". Other values use ToString, so numbers and dates
            // follow the current thread's culture.
            if (ItemValue == null)
                ItemValue = string.Empty;

            elem.Add(new XElement("item",
                            new XAttribute("name", ItemName),
                            new XAttribute("value", ItemValue.ToString())
                            ));

            // Clear up the item for the next addelem
            ItemName = string.Empty;
            ItemValue = null;
        }

        /// <summary>
        /// Set the fields for Document Index given the filename, indexname, and value. 
        /// </summary>
        /// <param name="FileName">Assign index to a given file.</param>
        /// <param name="IndexName">String name of the index.</param>
        /// <param name="IndexValue">String value of the index.</param>
        public void SetDocumentIndex(string FileName, string IndexName, string IndexValue)
        {
            // Create the document index object and set the values
            SetDocumentIndex(FileName, new DocumentIndex(IndexName, IndexValue));
        }

        /// <summary>
        /// Set the fields for Document Index given the filename, indexname, and value. 
        /// </summary>
        /// <param name="FileName">Assign index to a given file.</param>
        /// <param name="DocumentIndexObj">Document Index Object that contains index name and index value characteristic.</param>
        public void SetDocumentIndex(string FileName, DocumentIndex DocumentIndexObj)
        {
            // Make sure we actually set something.
            if (DocumentIndexObj == null || DocumentIndexObj.IndexName.IsEmpty())
                return;

            if (_publishingFieldsIndexList.Contains(FileName))
            {
                // Get the current list
                List<DocumentIndex> CurrList = (List<DocumentIndex>)_publishingFieldsIndexList[FileName];

                // Make sure the key doesn't already exist. If it doesn't then add the document index object and overwrite the current list
                DocumentIndex SearchResults = CurrList.Find(delegate(DocumentIndex ListItem) { return ListItem.IndexName == DocumentIndexObj.IndexName; });
                if (SearchResults == null)
                {
                    CurrList.Add(DocumentIndexObj);
                }
                else
                {
                    // The index name matches so just replace the index value which allows users to update index values
                    SearchResults.IndexValue = DocumentIndexObj.IndexValue;
                }
            }
            else
            {
                // This is a new file to the index list so set it
                List<DocumentIndex> tempIndexList = new List<DocumentIndex>();
                tempIndexList.Add(DocumentIndexObj);
                // A file's list is created on its first valid index, so every stored list has at
                // least one entry.
                _publishingFieldsIndexList.Add(FileName, tempIndexList);
            }
        }


        /// <summary>
        /// Get the document index given the filename and the index item.
        /// </summary>
        /// <param name="FileName">File name the index is for.</param>
        /// <param name="IndexItem">Index number to retrieve. This is based off a zero base.</param>
        /// <param name="IndexName">Returns the index name string</param>
        /// <param name="IndexValue">Returns the index value string</param>
        public void GetDocumentIndex(string FileName, long IndexItem, ref string IndexName, ref string IndexValue)
        {
            // Cleared first, so both outputs are empty when the file or position is not found.
            IndexValue = IndexName = string.Empty;

            DocumentIndex DocIndexInfo = GetDocumentIndex(FileName, IndexItem);

            // Set the values
            if (DocIndexInfo != null && !DocIndexInfo.IndexName.IsEmpty())
            {
                IndexName = DocIndexInfo.IndexName;
                IndexValue = DocIndexInfo.IndexValue;
            }
        }

        /// <summary>
        /// Get the document index given the filename and the index item. Additional information can be retrieved 
        /// given the object that is returned.
        /// </summary>
        /// <param name="FileName">File name the index is for.</param>
        /// <param name="IndexItem">Index number to retrieve. This is based off a zero base.</param>
        public DocumentIndex GetDocumentIndex(string FileName, long IndexItem)
        {
            if (_publishingFieldsIndexList.Contains(FileName))
            {
                List<DocumentIndex> IndexList = (List<DocumentIndex>)_publishingFieldsIndexList[FileName];

                // Indexes are stored 0-base so anything greater equal plus 1 is out of bound
                if (IndexItem >= IndexList.Count)
                    return null;

                return IndexList[(int)IndexItem];

            }
            return null;
        }

        /// <summary>
        /// Get the document index given the filename. Returns back a list.
        /// </summary>
        /// <param name="FileName">File name the index is for.</param>
        public List<DocumentIndex> GetDocumentIndex(string FileName)
        {
            if (_publishingFieldsIndexList.Contains(FileName))
            {
                List<DocumentIndex> IndexList = (List<DocumentIndex>)_publishingFieldsIndexList[FileName];
                // The stored list itself is returned, so changes made by the caller alter the
                // job's indexes. An unknown file gets a new empty list that is not stored.
                return IndexList;
            }
            return new List<DocumentIndex>();
        }

        /// <summary>
        /// Return the Document Index count.
        /// </summary>
        /// <param name="FileName">File name the index is for.</param>
        /// <param name="TotalCount">Returns the Index total count</param>
        public void GetDocumentIndexCount(string FileName, ref long TotalCount)
        {
            if (_publishingFieldsIndexList.Contains(FileName))
            {
                // A file with no indexes gives 0, the same as an unknown file.
                TotalCount = ((List<DocumentIndex>)_publishingFieldsIndexList[FileName]).Count;
            }
            else
            {
                TotalCount = 0;
            }
        }


        /// <summary>
        /// Return the current aldeNex Device client display language LCID (hex string). This comes from the SME "Display" field which is "Device Locale". Ex. 0x41b (Swedish) or 0x809 in int format
        /// </summary>
        public string ClientDisplayLang { get; internal set; }
        public int ClientDisplayLangCode { get; internal set; }

        /// <summary>
        /// Return the current aldeNex Device client keyboard LCID (hex string). This comes from the SDK "GetClientLocale" which is "Device Keyboard". Ex. 0x809 (English UK)
        /// </summary>
        public string KeyboardLang { get; internal set; }

        /// <summary>
        /// Return the current aldeNex Server format language LCID (hex string). The is the "Device Server Management Language". Ex. 0x804 (Chinese)
        /// </summary>
        public string FormatLang { get; internal set; }

        public int FormatLangCode { get; internal set; }

        /// <summary>
        /// Returns the current aldeNex device vendor. Ex. Toshiba
        /// </summary>
        public string Vendor { get; internal set; }

        /// <summary>
        /// Returns the document naming type selected from the device. 
        /// </summary>
        public DocumentNamingType DocumentNaming { get; internal set; }

        /// <summary>
        /// Returns TRUE if the device was selected to do double sided.
        /// </summary>
        public bool DoubleSided { get; internal set; }

        #endregion

        #region private methods

        /// <summary>
        /// Looks up the published ids that map to one connector key for the current connector and
        /// profile, or for "Common Keys". Unlike AddItem, every comparison here ignores letter
        /// case. It reads the shared element without taking the lock.
        /// </summary>
        public List<string> GetPublishedKeys(string connectorKeyName)
        {
            if (_publishingFieldsXmlElem == null || _publishingFieldsXmlElem.Elements().Count() < 0)
                return new List<string>();
            return (from element in _publishingFieldsXmlElem.Elements()
                        where (string.Compare((element.GetAttributeValue("valueId")), connectorKeyName, true) == 0 &&
                               string.Compare((element.GetAttributeValue("valueSource")), ConnectorProgId, true) == 0 &&
                               (string.Compare((element.GetAttributeValue("valueProfileId")), ConnectorProfile, true) == 0 ||
                                string.Compare((element.GetAttributeValue("valueProfileId")), "Common Keys", true) == 0) &&
                               string.Compare((element.GetAttributeValue("status")), "invalid", true) != 0 &&
                               string.Compare((element.GetAttributeValue("valueStatus")), "invalid", true) != 0)
                               select element.GetAttributeValue("id")).ToList<string>();
        }

        /// <summary>
        /// Returns the connector keys for every connector mapped to a published id, since
        /// valueSource and profile are not checked here. The id comparison ignores letter case.
        /// </summary>
        public List<string> GetConnectorKeys(string publishedKeyName)
        {
            if (_publishingFieldsXmlElem == null || _publishingFieldsXmlElem.Elements().Count() < 0)
                return new List<string>();
            return (from element in _publishingFieldsXmlElem.Elements()
                        where (string.Compare((element.GetAttributeValue("id")), publishedKeyName, true) == 0 &&
                               string.Compare((element.GetAttributeValue("status")), "invalid", true) != 0 &&
                               string.Compare((element.GetAttributeValue("valueStatus")), "invalid", true) != 0)
                               select element.GetAttributeValue("valueId")).ToList<string>();
        }

        /// <summary>
        /// Gets the final documents array
        /// </summary>
        /// <returns>Returns a list of file name that is the list of final documents.</returns>
        private List<string> GetScannedDocuments()
        {
            // Tries each scan number from 1 to TotalScans as .tif first and then as .jpg. A number
            // with neither file is skipped. For example, TotalScans 3 with scan 2 missing gives
            // two paths, and TotalScans 0 gives an empty list.
            List<string> scannedDocuments = new List<string>();

            // Iterate through each file and verify it exist
            for (int i = 1; i <= this.TotalScans; i++)
            {
                // Each file is check for TIF and JPEG
                bool getNextDoc = true;
                string filePath = string.Format(@"{0}\{1}_{2}.{3}", this.ScanLocation, DataPublishingTypes.szTempScannedFileName, i, "tif");
                if (!System.IO.File.Exists(filePath))
                {
                    filePath = string.Format(@"{0}\{1}_{2}.{3}", this.ScanLocation, DataPublishingTypes.szTempScannedFileName, i, "jpg");
                    if (!System.IO.File.Exists(filePath))
                    {
                        getNextDoc = false;
                    }
                }
                if (getNextDoc)
                {
                    scannedDocuments.Add(filePath);
                }
            }
            return scannedDocuments;
        }

        /// <summary>
        /// Get the Keys Definition publishing items
        /// </summary>
        private Dictionary<string, PublishedKey> GeteCopyDefinitions()
        {
            // Returns the shared static dictionary itself, not a copy.
            return DataPublishingTypes.aldeNexDefs;
        }

        internal static void CheckForCustomXmlFields()
        {
            // Setup a custom DataPublishing file that exist and locate them
            if (string.IsNullOrEmpty(_systemInformationPath))
            {
                // The path is fixed on the first call, so later calls reload the same file.
                _systemInformationPath = aldeNexHelper.GetShareScanServerInstallLocation() + @"\Data\ShareScanDataPublishing.xml";
            }
            lock (_publishingFieldsLock)
            {
                // Under the lock the element is replaced whole. A missing file gives an empty
                // root, so mapping queries find nothing rather than failing.
                if (File.Exists(_systemInformationPath))
                {
                    _publishingFieldsXmlElem = XElement.Load(_systemInformationPath);
                }
                else
                {
                    _publishingFieldsXmlElem = new XElement(PublishedKey.MappedXmlTags.Root);
                }
            }

        }
        internal void SetList<T>(List<T> source, List<T> dest)
        {
            if (source == null || dest == null || ReferenceEquals(source, dest))
                return;
            // With T the same for both lists, the runtime types differ only when one list is a
            // subclass of List<T>, and then nothing is copied.
            if (source.GetType() != dest.GetType())
                return;
            dest.Clear();
            if (source.Count > 0)
                dest.AddRange(source);
        }

       /// <summary>
        /// Virtual method for the Publishing data source to clean up its internals.
        /// </summary>
        public virtual void CleanUp()
        {
            // Virtual method in case a parent object needs to respond
            if (_publishedItems != null && _publishedItems.Count > 0)
                _publishedItems.Clear();
            if (_publishingFieldsIndexList != null && _publishingFieldsIndexList.Count > 0)
                _publishingFieldsIndexList.Clear();
            if (_finalDocumentPages != null && _finalDocumentPages.Count > 0)
                _finalDocumentPages.Clear();

            // Scanner and language settings such as DeviceName, ScanLocation and FormatLang, and
            // the static mapping, are left as they are.
            FinalDocumentsSize = 0;
            FinalDocumentCount = 0;
            DocumentFormatType = string.Empty;
            DocumentServiceName = string.Empty;
            DocumentEncryption = false;
            TotalBWScans = 0;
            TotalColorScans = 0;
            TotalScans = 0;
            AuthenticatedUser = string.Empty;
            DestinationMessage = string.Empty;
            DestinationStatus = false;
            _destinationList.Clear();
            _warningsList.Clear();
            _finalDocumentsList.Clear();
            _pageRemovalList.Clear();
            _separateAtList.Clear();
            _renamedFinalDocumentsList.Clear();

            // With empty connector values, AddItem matches only mapping elements whose valueSource
            // is empty, until DataPublishing sets the connector values again.
            ConnectorProgId = string.Empty;
            ConnectorProfile = string.Empty;
            DocumentServiceProfile = string.Empty;
            FinalDocDateTime = string.Empty;
        }
        #endregion

        #region internal methods

        /// <summary>
        /// Set through DataPublishing and used as the valueSource filter for mapping lookups.
        /// </summary>
        internal string ConnectorProgId { get; set; }

        internal string ConnectorProfile { get; set; }

        internal string DocumentServiceProfile { get; set; }

        /// <summary>
        /// Passed to the image helpers, which decide their handling from it.
        /// </summary>
        internal int VendorCode { get; set; }

        /// <summary>
        /// Return the validity of converting the filename to a BMP
        /// </summary>
        /// <param name="filename">Name of the file</param>
        /// <returns></returns>
        internal bool CheckConvertToBMP(string filename)
        {

            return aldeNexHelper.CheckConvertToBMP(VendorCode, filename);
        }

        /// <summary>
        /// Convert the PNG to a temp BMP file.
        /// </summary>
        /// <param name="filename">Name of the file to convert to a BMP.</param>
        /// <returns>New filename of the temp BMP file.</returns>
        internal string ConvertToBMP(string filename)
        {
            return aldeNexHelper.ConvertToBMP(filename);
        }

        internal string GetBase64Image(ref string filename)
        {
            // The filename is passed by ref, so the helper can change the caller's string.
            return aldeNexHelper.GetBase64Image(this.VendorCode, ref filename);
        }

        internal static Image LoadImage(string fileName)
        {
            return aldeNexHelper.LoadImage(fileName);
        }

        internal static Image LoadImage32(string fileName)
        {
            return aldeNexHelper.LoadImage32(fileName);
        }

        internal static Image LoadImage24(string fileName)
        {
            return aldeNexHelper.LoadImage24(fileName);
        }

        internal static Image ResizeImage(string fileName, Size size)
        {
            return aldeNexHelper.ResizeImage(fileName, size);
        }

        internal static string GetGlossaryString(string key, string stringId)
        {
            return aldeNexGlossary.LoadString(key, stringId);
        }

        internal static string FormatGlossaryString(string key, string stringId, object[] formattingData)
        {
            return aldeNexGlossary.FormatString(key, stringId, formattingData);
        }

        /// <summary>
        /// Set the number of pages for the final document name if not already set.
        /// </summary>
        /// <param name="finalDocumentName">Final document name with the extension</param>
        /// <param name="pages">Number of pages</param>
        internal void FinalDocumentPages(string finalDocumentName, int pages)
        {
            // The first page count for a name is kept, and later calls for the same name are
            // ignored. For example, setting 5 and then 7 for a.pdf leaves 5.
            if (!_finalDocumentPages.ContainsKey(finalDocumentName))
                _finalDocumentPages.Add(finalDocumentName, pages);
        }

        #endregion

    }
}
