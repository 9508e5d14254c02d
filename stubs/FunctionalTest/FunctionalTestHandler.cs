// Stand-in for the functional test library's request handler (not the real library).
namespace Intuit.Ctg.Wte.FunctionalTest
{
    /// <summary>Answers a functional test request by echoing what it was given; it drives nothing.</summary>
    public class FunctionalTestHandler
    {
        /// <summary>The answer names the request path and the length of the posted data.</summary>
        public object FunctionalTestRequestHandler(string request, string postData, object mainWin)
        {
            return "Request " + request + " with " + (postData ?? string.Empty).Length + " characters of post data";
        }
    }
}
