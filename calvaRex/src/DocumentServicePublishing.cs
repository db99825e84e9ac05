/*
 * Holds the settings a document-service publishing job needs on top of the shared Publishing data:
 * whether to clean up, which pages to drop, how to split the scan into documents, and which final
 * documents result. Assignments to the three list properties go through SetList rather than
 * replacing their backing fields. CleanUp lets the base class reset first and then returns this
 * class's scalar settings to their defaults. The lifetime override keeps the object's remoting
 * lease from expiring.
 */
using System;
using System.Collections.Generic;

namespace calvaRex
{
    [Serializable]
    internal class DocumentServicePublishing : Publishing, IDocumentServicePublishing
    {
        /// <summary>
        /// Returning null from this MarshalByRefObject override gives the object an infinite
        /// remoting lease, so a proxy to it does not time out while a job still uses it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    
        /// <summary>
        /// Gets or sets a flag indicating whether cleanup of documents is required.
        /// </summary>
        public bool DocumentCleanup{ get; set; }

        /// <summary>
        /// Gets or sets the list of pages to remove.  Will be null if no remove is required.
        /// </summary>
        public List<int> PageRemovalList 
        {
            get {
                return _pageRemovalList;
            }
            // The setter passes the incoming list and the current backing list to SetList. The
            // field is passed without ref, so this property keeps the same list object and SetList
            // can only act on that object's contents.
            set {
                SetList(value, _pageRemovalList);
            }
        }

        /// <summary>
        /// Gets or sets the flag which indicates what type of seperation is required.
        /// </summary>
        public DataPublishing.DocumentSeparator DocumentSeparation { get; set; }

        /// <summary>
        /// Gets or sets the file size separator value.  Only used if <see cref="DocumentSeparation"/> is DocumentSeparator.BySize.  Default is 0.
        /// </summary>
        public int SeparateByFileSize { get; set; }

        /// <summary>
        /// Gets or sets the page count separator value.  Only used if <see cref="DocumentSeparation"/> is DocumentSeparator.BySize.  Default it 0.
        /// </summary>
        public int SeparateByNumberOfPages { get; set; }

        /// <summary>
        /// Gets or sets the list of pages to seperate at.  Only used if <see cref="DocumentSeparation"/> is DocumentSeparator.ByPage.  List of page numbers seperate at.
        /// </summary>
        public List<int> SeparateAtList 
        {
            get {
                return _separateAtList;
            }
            // Uses the same SetList pattern as PageRemovalList, so assignment does not replace the
            // list object held here.
            set {
                SetList(value, _separateAtList);
            }
        }

        /// <summary>
        /// Gets or sets flag used to indicate if all documents will need to be built.  This is the case when <see cref="DocumentSeparation"/> is not None, <see cref="PageRemovalList"/> is not NULL,
        /// and <see cref="DocumentCleanup"/> is false.  Builing the documents is required in the Indexing publishing task.
        /// </summary>
        public bool DocumentBuilding { get; set; }

        /// <summary>
        /// Gets or sets the number of final documents that exist after page removal and seperation has occured.  This becomes useful in Multi task publishing because
        /// By default, only <see cref="FinalDocuments"/> is setup and not all documents that are available in publishing.
        /// </summary>
        public new int FinalDocumentCount
        {
            get { return base.FinalDocumentCount; }
            set { base.FinalDocumentCount = value; }
        }

        /// <summary>
        /// Gets or sets the list of final documents ready for publishing.
        /// </summary>
        public List<string> FinalDocuments 
        {
            get 
            {
                return _finalDocumentsList;
            }
            set 
            {
                // Uses the same SetList pattern, so FinalDocuments keeps its list object across
                // assignments.
                SetList(value, _finalDocumentsList);
            }
        }

        /// <summary>
        /// Method used to cleanup the publishing object.
        /// </summary>
        public override void CleanUp()
        {
            // Resets the state held by Publishing before the settings specific to this class.
            base.CleanUp();

            // Only the scalar settings are reset, for example DocumentSeparation back to None and
            // both separator thresholds to 0. This override does not change PageRemovalList,
            // SeparateAtList or FinalDocuments.
            DocumentCleanup = false;
            DocumentSeparation = DataPublishing.DocumentSeparator.None;
            SeparateByFileSize = 0;
            SeparateByNumberOfPages = 0;
            DocumentBuilding = false;
            FinalDocumentCount = 0;
        }
    }
}
