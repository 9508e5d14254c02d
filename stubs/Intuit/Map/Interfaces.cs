// Stand-in for the vendor framework's shell interfaces (not the real library).
namespace Intuit.Ctg.Map
{
    /// <summary>A component that can veto and then perform shutdown.</summary>
    public interface IShutdownAware
    {
        bool CanShutdown();

        void Shutdown();
    }

    /// <summary>The side bar hosting the Flags (bookmarks) and Live Community panes.</summary>
    public interface ISideBarHost
    {
        bool BookmarksVisible { get; set; }

        bool LiveCommunityVisible { get; set; }
    }
}
