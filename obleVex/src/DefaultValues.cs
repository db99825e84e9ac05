/*
 * Holds -1, the integer that element fields use to mean "not set".
 */
namespace obleVex
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal sealed class DefaultValues
    {
        public const int IntDefaultValue = -1;
    }
}
