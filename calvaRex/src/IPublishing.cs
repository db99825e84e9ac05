/*
 * Defines the view of one scanned batch that publishing code works against: final and scanned
 * document names, scan counts, device, user, language and Bates settings, per-document index
 * entries, and a general name-to-object item store. Most members are read-only. Six settable
 * properties (AuthenticatedUser, DestinationList, DestinationStatus, DestinationMessage,
 * RenamedFinalDocuments and Warnings), together with AddItem and AddWarning, are the only ways to
 * write back into the job. Index entries are looked up by file name and can be read as a count
 * followed by positional reads, as single DocumentIndex objects, or as a whole list.
 */
using System;
using System.Collections.Generic;
using ShareScanHelper;

namespace calvaRex
{

    /// <summary>
    /// IDocumentServicePublishing extends this interface, so everything here is also available
    /// wherever a document-service publishing object is used.
    /// </summary>
    public interface IPublishing
    {
        /// <summary>
        /// Method to add a item to the publishing object manually.
        /// </summary>
        /// <param name="name">Name of the item to be added.</param>
        /// <param name="value">Value of the item to be added.</param>
        /// <param name="overRide">
        /// if set to True items with the same name as before will be overwritten
        /// if set to False items with the same name will not be overwritten.
        /// </param>
        void AddItem(string name, object value);
        /// <summary>
        /// The two-argument overload has no overwrite flag, so its handling of an existing name is
        /// not fixed by this interface.
        /// </summary>
        void AddItem(string name, object value, bool overWriteIfFound);

        /// <summary>
        /// Gets an item from the internal publishing dictionary.
        /// </summary>
        /// <param name="name">Name of the item to be retrieved.</param>
        /// <returns>An object that is the value of the item to be retrieved.</returns>
        object GetItem(string name);

        /// <summary>
        /// Gets the number of items in the internal dictionary.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Get the first item in the internal dictionary
		/// May be used to iterate through and read all items
        /// </summary>
        /// <param name="name">Name of the item returned</param>
        /// <param name="value">Value of the item returned</param>
        /// <returns>Returns true if something is found false if not</returns>
        bool GetFirstItem(ref string name, ref object value);

        /// <summary>
        /// Get the Next item using a bool that sets the start and end of a
        /// document index tag list
        /// </summary>
        /// <param name="name">Name of the item returned</param>
        /// <param name="value">Value of the item returned</param>
        /// <returns>Returns true if something is found false if not</returns>
        bool GetNextItem(ref string name, ref object value);

        /// <summary>
        /// Gets the List of publishing documents not extracted by PublishDocuments method.
        /// </summary>
        List<string> FinalDocuments { get; }

        /// <summary>
        /// Gets the List of document name entries containing the Published Entry.
        /// </summary>
        List<string> ScannedDocuments { get; }

        /// <summary>
        /// Gets the total number of scans done in this batch.
        /// </summary>
        int TotalScans { get; }

        /// <summary>
        /// Gets the number of black and white scans done in this batch.
        /// </summary>
        int TotalBWScans { get; }

        /// <summary>
        /// Gets the number of color scans done in this batch.
        /// </summary>
        int TotalColorScans { get; }

        /// <summary>
        /// Gets the authenticated user name when validate is used in the profile.
        /// </summary>
        string AuthenticatedUser { get; set; }

        /// <summary>
        /// Gets the location where the scanned documents are copied to before processing. 
        /// DO NOT MODIFY THE FILES IN THIS LOCATION as publishing may not have the latest changes.
        /// </summary>
        string ScanLocation { get; }

        /// <summary>
        /// Gets the number of documents being published.
        /// </summary>
        int FinalDocumentCount { get; }

        /// <summary>
        /// Get the String Xml for publish documents
        /// Note: This information can be got from MixPublishing or CommonPublishing
        /// </summary>
        string GetXml();

        /// <summary>
        /// This function gets the total number of Document Index Entries
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="TotalCount"></param>
        void GetDocumentIndexCount(string FileName, ref long TotalCount);

        /// <summary>
        /// This function gets the required Index from Within a Doc index
        /// </summary>
        /// <param name="FileName">File Name</param>
        /// <param name="index">The Index from within which you want to retrieve</param>
        /// <param name="IndexName">The Name of the Index</param>
        /// <param name="IndexValue">The Value of the Index</param>
        void GetDocumentIndex(string FileName, long index, ref string IndexName, ref string IndexValue);

        /// <summary>
        /// Returns the entry at the given position as a DocumentIndex object. Int64 is the same
        /// type as the long in the ref overload above, so the two differ only in how the result
        /// comes back.
        /// </summary>
        DocumentIndex GetDocumentIndex(string FileName, Int64 IndexItem);

        /// <summary>
        /// Returns every index entry for the file in one list, which replaces the
        /// count-then-position loop with a single call.
        /// </summary>
        List<DocumentIndex> GetDocumentIndex(string FileName);

        /// <summary>
        /// Flag used to determine if tracing is being used.
        /// </summary>
        bool Tracing { get; }

        /// <summary>
        /// Flag used to determine if verbose tracing is being used.
        /// </summary>
        bool VerboseTracing { get; }

        /// <summary>
        /// Gets or Sets the list of destinations for this profile.
        /// </summary>
        List<string> DestinationList { get; set; }

        /// <summary>
        /// Gets or Sets the overall publishing status.
        /// Status is good if its set to true, and not so good if its false.
        /// </summary>
        bool DestinationStatus { get; set; }

        /// <summary>
        /// Gets or Sets the list of destination messages/results.
        /// </summary>
        string DestinationMessage { get; set; }

        /// <summary>
        /// Gets the list of document names that could be renamed during the publishing process.
        /// </summary>
        List<string> RenamedFinalDocuments { get; set; }

        /// <summary>
        /// Determines whether or not DomentService was used during publishing.
        /// </summary>
        bool DocumentService { get; }

        /// <summary>
        /// Gets the FriendlyName of the Document Service.  If DocumentService is false then empty string will be returned.
        /// </summary>
        string DocumentServiceName { get; }

        /// <summary>
        /// Gets the version of the share scan application that called calvarex
        /// </summary>
        string ShareScanVersion { get; }

        /// <summary>
        /// Gets boolean whether or not there is a batch being scanned.
        /// </summary>
        bool Batching { get; }

        /// <summary>
        /// Gets the name of the device
        /// </summary>
        string DeviceName { get; }

        /// <summary>
        /// Gets the IP address of the device
        /// </summary>
        string DeviceIP { get; }

        /// <summary>
        /// FormSelector for Device
        /// </summary>
        int DeviceFormSelector { get; }

        /// <summary>
        /// Gets whether or not document encryption is enabled for this aldenex device
        /// </summary>
        bool DocumentEncryption { get; }

        /// <summary>
        /// Gets the type of format this profiles has set for each of it's documents
        /// </summary>
        string DocumentFormatType { get; }

        long FinalDocumentsSize { get; }

        /// <summary>
        /// The date and time come back as a string, so any parsing and its format are left to the
        /// caller.
        /// </summary>
        string FinalDocDateTime { get; }

        bool OfflineProcessing { get; }

        /// <summary>
        /// Gets the list of warnings not extracted by PublishDocuments method (connectors did not have a chance to process this because of a security issue, unavailable destination, or other critial problem).
        /// </summary>
        List<string> Warnings { get; set; }

        /// <summary>
        /// Adds one warning at a time, whereas the Warnings setter takes a whole list.
        /// </summary>
        void AddWarning(string warning);

        /// <summary>
        /// Gets the Client Display Language as a string
        /// </summary>
        string ClientDisplayLang { get; }

        /// <summary>
        /// Gets the the Client Display Language as an integer
        /// </summary>
        int ClientDisplayLangCode { get; }
        
        /// <summary>
        /// Unlike ClientDisplayLang and FormatLang, the keyboard language has only a string form
        /// and no integer code counterpart.
        /// </summary>
        string KeyboardLang { get; }

        /// <summary>
        /// Gets the Profile Format Language as a string
        /// </summary>
        string FormatLang { get; }

        /// <summary>
        /// Gets the Profile Format Language as an integer
        /// </summary>
        int FormatLangCode { get; }

        /// <summary>
        /// Gets the name of the MFD device vendor
        /// </summary>
        string Vendor { get; }

        /// <summary>
        /// This property has no setter, so code using this interface can read the naming mode but
        /// not change it.
        /// </summary>
        DocumentNamingType DocumentNaming { get; }

        bool DoubleSided { get; }

        /// <summary>
        /// This method gets the number of pages of a final document that will be published.
        /// </summary>
        /// <param name="finalDocumentName">filename as stored in the job log</param>
        /// <returns>number of pages or 0 if not found</returns>
        int FinalDocumentPages(string finalDocumentName);

        bool BatesEndorsement { get; }

        /// <summary>
        /// BatesFormats is written fully qualified from ShareScanHelper, even though this file also
        /// imports that namespace.
        /// </summary>
        ShareScanHelper.BatesFormats BatesFormat { get; }

        /// <summary>
        /// File size of published document.
        /// </summary>
        /// <param name="finalDocumentName">filename as stored in the job log</param>
        /// <returns>size of document in bytes</returns>
        long FinalDocumentSize(string finalDocumentName);

        /// <summary>
        /// Returns a list of all the (non-static) published keys for a connector key.
        /// </summary>
        /// <param name="connectorKeyName">name of key from connector life cycle events as defined by OS configuration setup</param>
        /// <returns>list of published keys</returns>
        List<string> GetPublishedKeys(string connectorKeyName);

        /// <summary>
        /// Returns a list of all the connector keys for a published key.
        /// </summary>
        /// <param name="publishedKeyName">name of published as defined by OS configuration setup</param>
        /// <returns>list of connector keys</returns>
        List<string> GetConnectorKeys(string publishedKeyName);
    }
}
