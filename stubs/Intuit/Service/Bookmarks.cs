// Stand-in for the host's bookmarks (Flags) and Live Community services (not the real library).
using System;
using Intuit.Ctg.Map;
using Intuit.Ctg.Wte.Service.Bookmarks.Bookmarks.DataAccess;

namespace Intuit.Ctg.Wte.Service.Bookmarks.Bookmarks.DataAccess
{
    /// <summary>A stored flag; Item is an InterviewBookmarkElement or an EZStepBookmarkElement.</summary>
    public class BookmarkElement
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public object Item { get; set; }
    }

    /// <summary>Flag on an interview topic.</summary>
    public class InterviewBookmarkElement
    {
        public string TopicId { get; set; }

        public string FormSetId { get; set; }
    }

    /// <summary>Flag on an EasyStep screen.</summary>
    public class EZStepBookmarkElement
    {
        public string EntryPointId { get; set; }

        public string FormSetId { get; set; }
    }
}

namespace Intuit.Ctg.Wte.Service.Bookmarks
{
    public static class BookmarksEvents
    {
        public const string UserCreatedBookmark = "Intuit.Ctg.Wte.Service.Bookmarks.BookmarksEvents.UserCreatedBookmark";
    }

    /// <summary>Payload of BookmarksEvents.UserCreatedBookmark.</summary>
    public class BookmarkAddedEventArgs : EventArgs
    {
        public BookmarkElement NewBookmark { get; set; }
    }

    /// <summary>Bookmarks service.</summary>
    public interface IBookmarks
    {
        void Stop();
    }

    public class BookmarksService : IBookmarks
    {
        public BookmarksService()
        {
            Logger.Instance().Info("Bookmarks service started");
        }

        public void Stop()
        {
            Logger.Instance().Info("Bookmarks service stopped");
        }
    }
}

namespace Intuit.Ctg.Wte.Service.Community
{
    public static class SideBarEvents
    {
        public const string LiveCommunityVisibilityChange = "Intuit.Ctg.Wte.Service.Community.SideBarEvents.LiveCommunityVisibilityChange";
    }

    /// <summary>Live Community service.</summary>
    public interface ICommunityService
    {
    }

    public class CommunityService : ICommunityService
    {
        public CommunityService()
        {
            Logger.Instance().Info("Community service started");
        }
    }
}
