/*
 * Stand-in for the aldeNex SerializeHelper, Shared, Stamping and JSException libraries: the
 * project only imports these namespaces and calls none of their members.
 */
namespace aldeNex.SerializeHelper { internal static class NamespaceMarker { } }
namespace aldeNex.Shared { internal static class NamespaceMarker { } }
namespace aldeNex.Stamping { internal static class NamespaceMarker { } }
namespace aldeNex.JSException { internal static class NamespaceMarker { } }
