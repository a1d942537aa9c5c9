/*
 * Static text helpers: a blank-string test and a formatter that turns an error object into one
 * readable string.
 */
using System;
namespace TelerikXamarinApp1.Portable.Utils
{
    public class Tools
    {
        public static bool isEmpty(String str)
        {
            if (str == null)
            {
                return true;
            }
            else
            {
                // Whitespace-only input counts as empty: "  " trims to "" and gives true.
                return str.Trim().Length == 0;
            }
        }

        public static String getErrorInfo(object e)
        {
            if (e == null) return "null";
            if (e is Exception)
            {
                String result = "Exception["+e.GetType().FullName+"]";
                Exception ex = (Exception)e;
                // The message follows the type bracket with no separator.
                result += ex.Message + "["+ex.Source+"]-" + ex.StackTrace;
                return result;
            }
            else {
                return e.ToString();
            }
        }

    }
}
