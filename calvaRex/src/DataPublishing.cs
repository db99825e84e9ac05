/*
 * Gives one scan job a single remotable entry point to its credentials and published data. The
 * same DocumentServicePublishing instance is returned through both the Publishing and
 * DocumentServicePublishing properties, so data added through one interface can be read through
 * the other. The internal setters for connector id, connector profile and document service profile
 * pass their values to that instance. The CleanUp methods reset that state between jobs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Xml.Linq;

namespace calvaRex
{
    [Serializable]
    public sealed class DataPublishing : MarshalByRefObject
    {
        /// <summary>
        /// Returning null gives a remoting object no lease, so a proxy to it does not expire while
        /// the AppDomain is alive.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        private Credentials CredentialsImp = new Credentials();

        private DocumentServicePublishing DocumentServiceImp = new DocumentServicePublishing();

        internal DataPublishing()
        {
        }

        public ICredentials Credentials
        {
            get { return CredentialsImp; }
            // The cast throws InvalidCastException if a different ICredentials implementation is
            // assigned.
            internal set { CredentialsImp = (Credentials)value; }
        }

        public IPublishing Publishing
        {
            get { return DocumentServiceImp; }
        }

        public IDocumentServicePublishing DocumentServicePublishing
        {
            get { return DocumentServiceImp; }
            internal set { DocumentServiceImp = (DocumentServicePublishing)value; }
        }

        internal bool Initialize(string DataPublishingXml)
        {
            // Each <item name value> of the host's XML (the form GetXml writes) sets the
            // publishing or credentials property of that name, or else is added as an item.
            foreach (XElement item in XElement.Parse(DataPublishingXml).Elements("item"))
            {
                string name = (string)item.Attribute("name");
                string value = (string)item.Attribute("value") ?? string.Empty;
                if (!SetProperty(DocumentServiceImp, name, value) && !SetProperty(CredentialsImp, name, value))
                    DocumentServiceImp.AddItem(name, value);
            }
            return true;
        }

        private static bool SetProperty(object target, string name, string value)
        {
            PropertyInfo property = target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase);
            if (property == null || property.GetSetMethod(true) == null)
                return false;
            Type type = property.PropertyType;
            string[] parts = value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            object converted;
            if (type == typeof(List<string>))
                converted = new List<string>(parts);
            else if (type == typeof(List<int>))
                converted = parts.Select(int.Parse).ToList();
            else if (type.IsEnum)
                converted = Enum.Parse(type, value, true);
            else
                converted = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            property.SetValue(target, converted, null);
            return true;
        }

        /// <summary>
        /// Any exception from the inner CleanUp is only traced, and true is returned either way, so
        /// callers cannot tell whether the reset finished.
        /// </summary>
        internal bool CleanUp()
        {
            try
            {
                DocumentServiceImp.CleanUp();
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("Publishing CleanUp: " + e.Message);
            }

            return true;            
        }

        internal bool CleanUpCredentials()
        {
            try
            {
                CredentialsImp.CleanUp();
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("Credentials CleanUp: " + e.Message);
            }

            return true;
        }

        internal string ConnectorProgId
        {
            // The cast to Publishing works only because the held instance is a Publishing; another
            // IPublishing implementation would throw InvalidCastException here.
            set { ((Publishing)Publishing).ConnectorProgId = value; }
        }

        internal string ConnectorProfile
        {
            set { ((Publishing)Publishing).ConnectorProfile = value; }
        }

        internal string DocumentServiceProfile
        {
            set { ((Publishing)Publishing).DocumentServiceProfile = value; }
        }

        [Serializable]
        public enum DocumentSeparator
        {
            None = 0,
            SeparateByNumberOfPages = 1,
            SeparateByFileSize = 2,
            SeparateAt = 3
        }
    }

}
