// Stand-in for the ACE security library's HTML encoder; it hands on to the framework's encoder.
using System.Net;

namespace Microsoft.ACESec
{
    public static class IOSec
    {
        public static string EncodeHtml(string input)
        {
            return WebUtility.HtmlEncode(input);
        }
    }
}
