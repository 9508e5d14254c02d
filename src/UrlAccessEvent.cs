namespace TurboTax
{
    /// <summary>
    /// event being logged when a tracked URL is accessed.
    /// </summary>
    public class UrlAccessEvent
    {
        public const string TrackedUrlAccessed = "TurboTax.UrlAccessEvent.TrackedUrlAccessed";
    }
}
