/*
 * Extends IPublishing with settings a document service reads and writes while it prepares
 * documents: cleanup, page removal, separation by size, page count or page list, whether documents
 * must be built, and the resulting final documents. Unlike in the base interface, these members
 * have setters. SetDocumentIndex records an index name and value for a given document file.
 */
using System;
using System.Collections.Generic;

namespace calvaRex
{
    /// <summary>
    /// FinalDocuments and FinalDocumentCount are redeclared here with setters and hide the get-only
    /// IPublishing members of the same name. Code typed as IPublishing sees only the getters. A
    /// single public property in an implementing class, as in DocumentServicePublishing, satisfies
    /// both declarations.
    /// </summary>
    public interface IDocumentServicePublishing : IPublishing
    {
        /// <summary>
        /// Gets or sets a flag indicating whether cleanup of documents is required.
        /// </summary>
        bool DocumentCleanup { get; set; }

        /// <summary>
        /// Gets or sets the list of pages to remove.  Will be null if no remove is required.
        /// </summary>
        List<int> PageRemovalList { get; set; }

        /// <summary>
        /// Gets or sets the flag which indicates what type of seperation is required.
        /// </summary>
        DataPublishing.DocumentSeparator DocumentSeparation { get; set; }

        /// <summary>
        /// Gets or sets the file size separator value.  Only used if <see cref="DocumentSeparation"/> is DocumentSeparator.BySize.  Default is 0.
        /// </summary>
        int SeparateByFileSize { get; set; }

        /// <summary>
        /// Gets or sets the page count separator value.  Only used if <see cref="DocumentSeparation"/> is DocumentSeparator.BySize.  Default it 0.
        /// </summary>
        int SeparateByNumberOfPages { get; set; }

        /// <summary>
        /// Gets or sets the list of pages to seperate at.  Only used if <see cref="DocumentSeparation"/> is DocumentSeparator.ByPage.  List of page numbers seperate at.
        /// </summary>
        List<int> SeparateAtList { get; set; }

        /// <summary>
        /// Gets or sets flag used to indicate if all documents will need to be built.  This is the case when <see cref="DocumentSeparation"/> is not None, <see cref="PageRemovalList"/> is not NULL,
        /// and <see cref="DocumentCleanup"/> is false.  Builing the documents is required in the Indexing publishing task.
        /// </summary>
        bool DocumentBuilding { get; set; }

        /// <summary>
        /// Gets or sets the number of final documents that exist after page removal and seperation has occured.  This becomes useful in Multi task publishing because
        /// By default, only <see cref="FinalDocuments"/> is setup and not all documents that are available in publishing.
        /// </summary>
        int FinalDocumentCount { get; set; }

        /// <summary>
        /// Gets or sets the list of final documents ready for publishing.
        /// </summary>
        List<string> FinalDocuments { get; set; }

		/// <summary>
		/// This method sets document index columns for a doc file. 
		/// </summary>
		/// <param name="FileName">Name of Doc file.</param>
		/// <param name="IndexName">Name of Index.</param>
		/// <param name="IndexValue">Value of the Index.</param>
		void SetDocumentIndex(string FileName, string IndexName, string IndexValue);
    }
}
