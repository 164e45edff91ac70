// Replacement of the chat service's server: the net disks. A disk is the personal one of a user (isTeam 0 or 2), the organisation's (1: one for this server, starting with the team folder 公共文件), a department's (3), a private chat's (10, the pair of users) or a group's (11, the room); each keeps its files and folders (an uploaded file's data under the store's data folder), its capacity, its recycle bin (30 days) and its permissions (admins; per folder: access for named people only, members' uploads allowed).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace ImServer
{
    /// <summary>A file or folder of a disk, sent as the app's PanDataInfo (its public fields).</summary>
    public class DiskItem
    {
        public const int Folder = 1, TeamFolder = 3, File = 2;

        public string id;
        /// <summary>1 folder, 3 team folder (a folder at the organisation disk's root), 2 file.</summary>
        public int category;
        public string name;
        public string fullUrl = "";
        public long size;
        public string creatorId;
        public string creatorName;
        public long uploadTime;
        /// <summary>For an entry of the recycle bin: 5 (deleted), when and by whom.</summary>
        public int operate;
        public long operateTime;
        public string operateUserName;
        /// <summary>The parent folder's id, "" at the root.</summary>
        public string pid = "";
        /// <summary>0: the caller is one of the organisation's own staff.</summary>
        public int staffType;

        [JsonIgnore] public Disk Disk;
        /// <summary>The stored data of an upload (null for a copy, which points at a chat file or at another entry's address).</summary>
        [JsonIgnore] public string ServedPath;
        /// <summary>The chat message a forwarded file came with (a recall removes it).</summary>
        [JsonIgnore] public string MessageId;
        /// <summary>False until the upload is confirmed.</summary>
        [JsonIgnore] public bool Confirmed = true;
        [JsonIgnore] public bool Deleted;
        /// <summary>Deleted by itself (listed in the bin), not with a folder it was in.</summary>
        [JsonIgnore] public bool InBin;
        /// <summary>A folder's access: 0 everybody, 1 the named people (Nominators) only.</summary>
        [JsonIgnore] public int AuthorityType;
        /// <summary>A team folder: 1 members may upload into it, 0 only admins and its creator.</summary>
        [JsonIgnore] public int IsUpload = 1;
        [JsonIgnore] public readonly List<string> Nominators = new List<string>();

        [JsonIgnore] public bool IsFolder => category == Folder || category == TeamFolder;
    }

    public class Disk
    {
        public string Key;
        public int Type;
        public long Capacity;
        public readonly Dictionary<string, DiskItem> Items = new Dictionary<string, DiskItem>();
        /// <summary>The disk's admins (they manage every folder's permissions).</summary>
        public readonly List<string> Admins = new List<string>();

        public long Used => Items.Values.Where(i => !i.IsFolder).Sum(i => i.size);
    }

    public partial class Store
    {
        public const long PersonalCapacity = 1L << 30, SharedCapacity = 10L << 30;
        public static readonly TimeSpan BinLifetime = TimeSpan.FromDays(30);

        /// <summary>Disks by key ("0:&lt;user&gt;", "1:org", "3:&lt;id&gt;", "10:&lt;a&gt;|&lt;b&gt;", "11:&lt;room id&gt;").</summary>
        public readonly Dictionary<string, Disk> Disks = new Dictionary<string, Disk>();
        /// <summary>Every disk's entries by id.</summary>
        public readonly Dictionary<string, DiskItem> DiskItems = new Dictionary<string, DiskItem>();

        /// <summary>
        /// The disk isTeam/affiliateId names for user (made on first use). 0 and 2 are the user's
        /// own; 1 is the organisation's (affiliateId, else the one organisation of this server); 10
        /// the chat of user and affiliateId; 11 the room affiliateId (id or jid), for its members.
        /// </summary>
        public Disk DiskOf(string user, int isTeam, string affiliateId)
        {
            lock (Sync)
            {
                string key;
                switch (isTeam)
                {
                    case 0:
                    case 2:
                        key = "0:" + user;
                        break;
                    case 1:
                        key = "1:" + (string.IsNullOrEmpty(affiliateId) ? "org" : affiliateId);
                        break;
                    case 3:
                        key = "3:" + Need(affiliateId);
                        break;
                    case 10:
                        key = "10:" + ConversationKey(user, Need(affiliateId), false).Substring(2);
                        break;
                    case 11:
                        Room room = Rooms.Values.FirstOrDefault(r => r.id == affiliateId || r.jid == affiliateId);
                        if (room?.FindMember(user) == null)
                        {
                            throw new ApiError(1030102, "not a member of this group");
                        }
                        key = "11:" + room.id;
                        break;
                    default:
                        throw new ApiError(1010101, "unknown isTeam " + isTeam);
                }
                if (!Disks.TryGetValue(key, out Disk disk))
                {
                    long capacity = key.StartsWith("0:") ? PersonalCapacity : isTeam >= 10 ? long.MaxValue : SharedCapacity;
                    Disks[key] = disk = new Disk { Key = key, Type = isTeam == 2 ? 0 : isTeam, Capacity = capacity };
                    if (disk.Type == 1)
                    {
                        // The app adds nothing at the organisation's root: it starts with one team folder.
                        AddDiskItem(disk, new DiskItem { category = DiskItem.TeamFolder, name = "公共文件", creatorId = "", creatorName = "" });
                    }
                }
                PurgeBin(disk);
                return disk;
            }
        }

        private static string Need(string affiliateId)
        {
            if (string.IsNullOrEmpty(affiliateId))
            {
                throw new ApiError(1010101, "missing parameter affiliateId");
            }
            return affiliateId;
        }

        /// <summary>A 11 disk's room role of user (1 owner, 2 manager, 3 member), else 0.</summary>
        public int DiskRole(Disk disk, string user)
        {
            return disk.Type == 11 ? Rooms.Values.FirstOrDefault(r => "11:" + r.id == disk.Key)?.FindMember(user)?.role ?? 0 : 0;
        }

        /// <summary>May user rename or delete item: in a group's disk its owner, managers and the item's creator; elsewhere anyone who sees it.</summary>
        public bool MayManage(DiskItem item, string user)
        {
            int role = DiskRole(item.Disk, user);
            return item.Disk.Type != 11 || role == 1 || role == 2 || item.creatorId == user;
        }

        /// <summary>May user change item's permissions: a disk admin, its creator, or anyone while the disk has no admins.</summary>
        public bool MayAdminister(DiskItem item, string user)
        {
            return item.Disk.Admins.Count == 0 || item.Disk.Admins.Contains(user) || item.creatorId == user;
        }

        /// <summary>False when item or a folder above it is for named people only and user is none of them (nor an admin or its creator).</summary>
        public bool MayAccess(DiskItem item, string user)
        {
            for (DiskItem at = item; at != null; at = Parent(at))
            {
                if (at.IsFolder && at.AuthorityType == 1 && !at.Nominators.Contains(user) && at.creatorId != user && !at.Disk.Admins.Contains(user))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>May user add files or folders into folder (null: the root): not at the organisation's root, and a team folder closed to uploads only for its admins and creator.</summary>
        public bool MayUpload(Disk disk, DiskItem folder, string user)
        {
            if (folder == null)
            {
                return disk.Type != 1;
            }
            for (DiskItem at = folder; at != null; at = Parent(at))
            {
                if (at.category == DiskItem.TeamFolder && at.IsUpload == 0 && at.creatorId != user && !disk.Admins.Contains(user))
                {
                    return false;
                }
            }
            return MayAccess(folder, user);
        }

        public DiskItem Parent(DiskItem item)
        {
            return item.pid != "" && item.Disk.Items.TryGetValue(item.pid, out DiskItem parent) ? parent : null;
        }

        /// <summary>item and everything in it, at any depth.</summary>
        public List<DiskItem> Subtree(DiskItem item)
        {
            var all = new List<DiskItem> { item };
            for (int i = 0; i < all.Count; i++)
            {
                string id = all[i].id;
                all.AddRange(item.Disk.Items.Values.Where(c => c.pid == id));
            }
            return all;
        }

        public DiskItem AddDiskItem(Disk disk, DiskItem item)
        {
            lock (Sync)
            {
                item.id = NewId();
                item.Disk = disk;
                item.uploadTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                disk.Items[item.id] = item;
                DiskItems[item.id] = item;
                return item;
            }
        }

        /// <summary>
        /// Removes entries for good, with the stored data of each that nothing else serves (no
        /// other entry, copies among them, and no chat message has its address).
        /// </summary>
        public void RemoveDiskItems(IEnumerable<DiskItem> items)
        {
            lock (Sync)
            {
                List<DiskItem> removed = items.ToList();
                foreach (DiskItem item in removed)
                {
                    item.Disk.Items.Remove(item.id);
                    DiskItems.Remove(item.id);
                }
                foreach (DiskItem item in removed)
                {
                    if (item.ServedPath != null && !IsServed(item.fullUrl) && Files.TryGetValue(item.ServedPath, out string local))
                    {
                        Files.Remove(item.ServedPath);
                        try
                        {
                            Directory.Delete(Path.GetDirectoryName(local), true);
                        }
                        catch (IOException)
                        {
                        }
                    }
                }
            }
        }

        private bool IsServed(string url)
        {
            return DiskItems.Values.Any(i => i.fullUrl == url) || Conversations.Values.Any(c => c.Messages.Any(m => m.content == url));
        }

        // Entries in the bin for longer than BinLifetime are deleted for good.
        private void PurgeBin(Disk disk)
        {
            long limit = DateTimeOffset.UtcNow.Add(-BinLifetime).ToUnixTimeSeconds();
            List<DiskItem> old = disk.Items.Values.Where(i => i.InBin && i.operateTime < limit).ToList();
            foreach (DiskItem item in old)
            {
                RemoveDiskItems(Subtree(item).Where(i => i == item || (i.Deleted && !i.InBin)));
            }
        }
    }
}
