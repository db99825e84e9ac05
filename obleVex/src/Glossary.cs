/*
 * Looks up and formats localized glossary strings through the publishing library, passing the
 * current managed thread's ID as a string along with each string ID.
 */
using System.Threading;

namespace obleVex
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Glossary
    {

        public static string GetString(string stringId)
        {
            return calvaRex.Publishing.GetGlossaryString(Thread.CurrentThread.ManagedThreadId.ToString(), stringId);
        }

        public static string Format(string stringId, object[] formattingData)
        {
            return calvaRex.Publishing.FormatGlossaryString(Thread.CurrentThread.ManagedThreadId.ToString(), stringId, formattingData);
        }
    }
}
