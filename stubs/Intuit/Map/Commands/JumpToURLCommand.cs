// Stand-in for the vendor framework's URL jump command (not the real library).
using Intuit.Ctg.Wte.Kernel;
using Intuit.Ctg.Wte.Kernel.Config;

namespace Intuit.Ctg.Map.Commands
{
    /// <summary>
    /// Resolves a URL-lookup key through the UrlLookup configuration and announces the jump
    /// ("Intuit.Ctg.Wte.Kernel.ServiceEvents.JumpToUrlRequested"); it logs the URL and opens nothing.
    /// </summary>
    public class JumpToURLCommand
    {
        public void Execute(object urlKey)
        {
            string key = urlKey == null ? string.Empty : urlKey.ToString();
            string url = ConfigManager.GetString(ConfigConst.UrlLookup, key, string.Empty);
            Logger.Instance().Info("Jump to URL '" + key + "' -> '" + url + "' (not opened)");
            ServiceMediator.EventMediator.Publish("Intuit.Ctg.Wte.Kernel.ServiceEvents.JumpToUrlRequested", this,
                new JumpToUrlEventArgs("JumpToURLCommand", url));
        }
    }
}
