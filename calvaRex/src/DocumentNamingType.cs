/*
 * Three naming modes for published documents. Default has value 0, so an unset field holds
 * Default.
 */
namespace calvaRex
{
    [global::System.SerializableAttribute()]
    public enum DocumentNamingType
    {
        Default,
        SpecifyName,
        AdvancedFileName
    }
}
