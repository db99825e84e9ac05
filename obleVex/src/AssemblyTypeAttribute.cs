/*
 * An assembly-level attribute that takes an SDKAssemblyType in its constructor and exposes it
 * read-only through AssemblyType.
 */
using System;

namespace obleVex
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyTypeAttribute : System.Attribute
    {
        public AssemblyTypeAttribute(SDKAssemblyType AssemblyType)
        {
            _assemblyType = AssemblyType;
        }

        private SDKAssemblyType _assemblyType;

        public virtual SDKAssemblyType AssemblyType
        {
            get { return _assemblyType; }
        }
    }
}
