/*
 * Plain records used across the core: folder and file entries, sync event codes, a message record
 * and a search result pairing a name with a URL.
 */
using System;

namespace MeldeRixCore
{
    public struct FolderType
    {
        public string Name;
        public string ParentName;
    }

    public struct FileType
    {
        public string Name;
        public string FullName;
        public string Contents;
        public string FolderName;
    }

    /// <summary>
    /// The hundreds digit gives the action (1 add, 2 delete, 3 update, 4 full sync), and the last
    /// digit picks category (1), bookmark (2) or share (3).
    /// </summary>
    public enum EventTypes
    {
        AddCategory = 101,
        AddBookmark = 102,
        AddShare = 103,
        DeleteCategory = 201,
        DeleteBookmark = 202,
        DeleteShare = 203,
        UpdateCategory = 301,
        UpdateBookmark = 302,
        UpdateShare = 303,
        FullSync = 401
    };

    public struct SkyMessage
    {
        public string ID;
        public string Type;
        public string Timestamp;
        public string Title;
        public string Message;
        public string Custom1;
        public string Custom2;
    }

  public struct ClientSearchResult
    {
        public string Name;
        public string URL;
    }

}
