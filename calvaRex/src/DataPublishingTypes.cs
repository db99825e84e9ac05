/*
 * Defines the string keys used to name published items and the fixed part of temporary scan file
 * names. The static constructor builds the shared table of required keys once per AppDomain,
 * before the first use of the type.
 */
using System;
using System.Collections.Generic;

namespace calvaRex
{
    [Serializable]
    public class DataPublishingTypes
    {
        /// <summary>
        /// Publishing.GetScannedDocuments builds scan paths as
        /// ScanLocation\norviNexScannedImage_N.tif or .jpg, with N counting from 1.
        /// </summary>
        internal const string szTempScannedFileName		= "norviNexScannedImage";
        internal const string szTempThumbnail                   = "norviNexThumbnail";
        public const string szClientID			        = "ALDENEX_CLIENT_ID";
        internal const string szDelimiter                       = "ALDENEX_DELIMITER";
        public const string szMatterNumber                      = "ALDENEX_MATTER_NUMBER";
        internal const string szDTEnabled			= "ALDENEX_DOCUMENTTRACKING_ENABLED";
        internal const string szDTLocation			= "ALDENEX_DOCUMENTTRACKING_LOCATION";
        internal const string szDTUsername			= "ALDENEX_DOCUMENTTRACKING_USERNAME";
        internal const string szDTDomain			= "ALDENEX_DOCUMENTTRACKING_DOMAIN";
        internal const string szDTDocName			= "ALDENEX_DOCUMENTTRACKING_DOCNAME";
        internal const string szDTDocPath			= "ALDENEX_DOCUMENTTRACKING_DOCPATH";
        /// <summary>
        /// Publishing treats this key specially: AddItem copies its value into FinalDocumentCount,
        /// and GetItem answers it from that property.
        /// </summary>
        internal const string szDocumentCount		        = "ALDENEX_DOCUMENT_COUNT";
        internal const string szDPBatesNumbering                = "ALDENEX_BATESNUMBERING_ENABLED";
        internal const string szDPBatesAutoScale                = "ALDENEX_BATESNUMBERING_AUTOSCALE";
        internal const string szDPBatesPrefix                   = "ALDENEX_BATES_PREFIX";
        internal const string szDPBatesSuffix                   = "ALDENEX_BATES_SUFFIX";
        internal const string szDPBatesStartPageNumber          = "ALDENEX_BATES_START_PAGENUM";
        internal const string szDPBatesTextMessage              = "ALDENEX_BATES_TEXTMESSAGE";
        internal const string szDPBatesPosition                 = "ALDENEX_BATES_POSITION";

        // aldeNex required key definitions
        internal static Dictionary<string, PublishedKey> aldeNexDefs;
        /// <summary>
        /// Each entry is keyed by the same constant its StringKey is built from. Dictionary.Add
        /// throws on a repeated key, so two entries with equal names would make the type fail to
        /// initialize. The dictionary is one static instance that Publishing.GeteCopyDefinitions
        /// hands out directly.
        /// </summary>
        static DataPublishingTypes()
        {
            aldeNexDefs = new Dictionary<string, PublishedKey>();
            aldeNexDefs.Add(szClientID, new PublishedKey.StringKey(szClientID));
            aldeNexDefs.Add(szMatterNumber, new PublishedKey.StringKey(szMatterNumber));
        }
    }

}
