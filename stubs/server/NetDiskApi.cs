// Replacement of the chat service's server: the net disk's paths (sysApp/cloudDisk/...: capacity, listing, folders, search, rename, delete to the recycle bin, the bin, uploads through upload/cloudDisk and their confirmation, permissions, and the chat's copies of its files: forward and recall; a file put into a group's files, by a forward or by a file message sent into the room, is announced to the room with a RoomFileUpload message), on the disks of Store.NetDisk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PBMessage;

namespace ImServer
{
    public static class NetDiskApi
    {
        private const string Base = "sysApp/cloudDisk/";
        /// <summary>The message type that tells a room of a file put into its files.</summary>
        private const int RoomFileUpload = 62;

        public static void Register(Server server)
        {
            var paths = new Dictionary<string, Func<Request, Disk, object>>
            {
                ["size/get"] = (r, d) => new { capacity = d.Capacity, usedCapacity = d.Used },
                ["myFile/list"] = List,
                ["folder/add"] = AddFolder,
                ["file/search"] = Search,
                ["file/delete"] = Delete,
                ["ren/update"] = Rename,
                ["recycleFile/list"] = BinList,
                ["recycleFile/recover"] = Recover,
                ["recycleFile/delete"] = Purge,
                ["upload/isUpload"] = (r, d) => Fits(d, ParseLong(r["fileSize"])),
                ["upload/confirm"] = Confirm,
                ["authority/list"] = AuthorityList,
                ["authority/admin/add"] = AddAdmins,
                ["authority/admin/remove"] = RemoveAdmin,
                ["authority/nominator/add"] = AddNominators,
                ["authority/nominator/remove"] = RemoveNominator,
                ["authority/update"] = UpdateAccess,
            };
            foreach (var path in paths)
            {
                server.Route(Base + path.Key, r => OnDisk(r, path.Value));
            }
            server.Route(Base + "forward", Forward);
            server.Route(Base + "recall", Recall);
            server.Route("sysApp/isUpload", SwitchUpload);
            server.Route("upload/cloudDisk", Upload);
        }

        // The handler under the store's lock, on the disk the request's isTeam and affiliateId name.
        private static object OnDisk(Request r, Func<Request, Disk, object> handler)
        {
            lock (r.Store.Sync)
            {
                return handler(r, r.Store.DiskOf(r.UserId, (int)ParseLong(r["isTeam"]), r["affiliateId"]));
            }
        }

        private static long ParseLong(string text)
        {
            return long.TryParse(text, out long value) ? value : 0;
        }

        private static object Fits(Disk disk, long size)
        {
            if (disk.Used + size > disk.Capacity)
            {
                throw new ApiError(1010102, "网盘空间不足");
            }
            return null;
        }

        // A live (not deleted, confirmed) entry of the disk the caller may see, else an error.
        private static DiskItem Find(Request r, Disk disk, string id, bool folder = false)
        {
            if (id == null || !disk.Items.TryGetValue(id, out DiskItem item) || item.Deleted || !item.Confirmed || (folder && !item.IsFolder))
            {
                throw new ApiError(1010103, "文件不存在");
            }
            if (!r.Store.MayAccess(item, r.UserId))
            {
                throw new ApiError(1010104, "没有权限访问");
            }
            return item;
        }

        // Folders first, then newest first; page and size as the app sends them.
        private static List<DiskItem> Page(Request r, IEnumerable<DiskItem> items)
        {
            int size = (int)ParseLong(r["size"]);
            return items.OrderBy(i => i.IsFolder ? 0 : 1).ThenByDescending(i => i.uploadTime).ThenBy(i => i.name)
                .Skip((int)ParseLong(r["page"]) * size).Take(size > 0 ? size : int.MaxValue).ToList();
        }

        private static bool Visible(Request r, DiskItem item)
        {
            return !item.Deleted && item.Confirmed && r.Store.MayAccess(item, r.UserId);
        }

        // fileId: the folder ("" the root).
        private static object List(Request r, Disk disk)
        {
            string folder = string.IsNullOrEmpty(r["fileId"]) ? "" : Find(r, disk, r["fileId"], true).id;
            return Page(r, disk.Items.Values.Where(i => i.pid == folder && Visible(r, i)));
        }

        // The names under folder fileId (any depth) that contain fileName.
        private static object Search(Request r, Disk disk)
        {
            string text = r.Need("fileName");
            IEnumerable<DiskItem> under = string.IsNullOrEmpty(r["fileId"]) ? disk.Items.Values
                : r.Store.Subtree(Find(r, disk, r["fileId"], true)).Skip(1);
            return Page(r, under.Where(i => Visible(r, i) && i.name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0));
        }

        // A folder at the organisation disk's root is a team folder; names are unique in a folder.
        private static object AddFolder(Request r, Disk disk)
        {
            string name = r.Need("folderName").Trim();
            DiskItem parent = string.IsNullOrEmpty(r["pId"]) ? null : Find(r, disk, r["pId"], true);
            bool team = parent == null && disk.Type == 1;
            if (!team && !r.Store.MayUpload(disk, parent, r.UserId))
            {
                throw new ApiError(1010105, "没有上传权限");
            }
            string pid = parent?.id ?? "";
            if (disk.Items.Values.Any(i => i.pid == pid && i.IsFolder && !i.Deleted && i.name == name))
            {
                throw new ApiError(1010106, "文件夹已存在");
            }
            return r.Store.AddDiskItem(disk, new DiskItem
            {
                category = team ? DiskItem.TeamFolder : DiskItem.Folder,
                name = name,
                pid = pid,
                creatorId = r.UserId,
                creatorName = r.Store.FindUser(r.UserId)?.nickname
            });
        }

        private static object Rename(Request r, Disk disk)
        {
            DiskItem item = Managed(r, disk, r["fileId"]);
            item.name = r.Need("fileName").Trim();
            return null;
        }

        private static DiskItem Managed(Request r, Disk disk, string id)
        {
            DiskItem item = Find(r, disk, id);
            if (!r.Store.MayManage(item, r.UserId))
            {
                throw new ApiError(1010107, "没有权限操作");
            }
            return item;
        }

        private static List<string> Ids(Request r)
        {
            return r.Need("fileIds").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Distinct().ToList();
        }

        // Into the bin, with everything in a folder (which stays out of the bin's list).
        private static object Delete(Request r, Disk disk)
        {
            List<DiskItem> items = Ids(r).Select(id => Managed(r, disk, id)).ToList();
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            string by = r.Store.FindUser(r.UserId)?.nickname;
            foreach (DiskItem item in items)
            {
                foreach (DiskItem inner in r.Store.Subtree(item).Where(i => !i.Deleted))
                {
                    inner.Deleted = true;
                    inner.InBin = inner == item;
                    inner.operate = 5;
                    inner.operateTime = now;
                    inner.operateUserName = by;
                }
            }
            return null;
        }

        private static object BinList(Request r, Disk disk)
        {
            int size = Math.Max(1, (int)ParseLong(r["size"]));
            return disk.Items.Values.Where(i => i.InBin).OrderByDescending(i => i.operateTime).Skip((int)ParseLong(r["page"]) * size).Take(size).ToList();
        }

        // Entries of the bin; in a group's disk only its owner and managers handle the bin.
        private static List<DiskItem> Binned(Request r, Disk disk)
        {
            int role = r.Store.DiskRole(disk, r.UserId);
            if (disk.Type == 11 && role != 1 && role != 2)
            {
                throw new ApiError(1010107, "没有权限操作");
            }
            return Ids(r).Select(id => disk.Items.TryGetValue(id, out DiskItem item) && item.InBin ? item
                : throw new ApiError(1010103, "文件不存在")).ToList();
        }

        // Back where it was (the root when that folder is gone), with what was deleted along with it.
        private static object Recover(Request r, Disk disk)
        {
            foreach (DiskItem item in Binned(r, disk))
            {
                DiskItem parent = r.Store.Parent(item);
                if (parent == null || parent.Deleted)
                {
                    item.pid = "";
                }
                foreach (DiskItem inner in r.Store.Subtree(item).Where(i => i == item || (i.Deleted && !i.InBin)))
                {
                    inner.Deleted = inner.InBin = false;
                    inner.operate = 0;
                }
            }
            return null;
        }

        private static object Purge(Request r, Disk disk)
        {
            foreach (DiskItem item in Binned(r, disk))
            {
                r.Store.RemoveDiskItems(r.Store.Subtree(item).Where(i => i == item || (i.Deleted && !i.InBin)));
            }
            return null;
        }

        // multipart: the file, access_token, isTeam, affiliateId, pId (the folder); data.fileId, shown once confirmed.
        private static object Upload(Request r)
        {
            if (r.File == null)
            {
                throw new ApiError(1010101, "missing parameter file");
            }
            return OnDisk(r, (req, disk) =>
            {
                DiskItem folder = string.IsNullOrEmpty(r["pId"]) ? null : Find(r, disk, r["pId"], true);
                if (!r.Store.MayUpload(disk, folder, r.UserId))
                {
                    throw new ApiError(1010105, folder == null ? "组织网盘根目录无法上传文件" : "没有上传权限");
                }
                Fits(disk, r.File.Data.Length);
                string served = r.Store.SaveFile(r.File.Name, r.File.Data);
                DiskItem item = r.Store.AddDiskItem(disk, new DiskItem
                {
                    category = DiskItem.File,
                    name = Path.GetFileName(served),
                    pid = folder?.id ?? "",
                    size = r.File.Data.Length,
                    fullUrl = FileApi.Url(r, served),
                    ServedPath = served,
                    Confirmed = false,
                    creatorId = r.UserId,
                    creatorName = r.Store.FindUser(r.UserId)?.nickname
                });
                return new { fileId = item.id };
            });
        }

        private static object Confirm(Request r, Disk disk)
        {
            if (!disk.Items.TryGetValue(r.Need("fileId"), out DiskItem item) || item.creatorId != r.UserId)
            {
                throw new ApiError(1010103, "文件不存在");
            }
            item.Confirmed = true;
            return null;
        }

        // A folder's permissions: the disk's admins, its access type and named people, a team folder's upload switch.
        private static object AuthorityList(Request r, Disk disk)
        {
            DiskItem item = Find(r, disk, r["fileId"], true);
            return new
            {
                authorityType = item.AuthorityType,
                isUpload = item.IsUpload,
                admin_list = disk.Admins.Select(id => new { adminId = id, adminName = Name(r, id), manageCategory = 1 }).ToList(),
                nominator_list = item.Nominators.Select(id => new { nominatorId = id, nominatorName = Name(r, id), isInherit = 0 }).ToList()
            };
        }

        private static string Name(Request r, string userId)
        {
            return r.Store.FindUser(userId)?.nickname ?? userId;
        }

        // Known users of userIds ("a,b,"), else an error.
        private static List<string> Users(Request r, string key)
        {
            List<string> ids = r.Need(key).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Distinct().ToList();
            if (ids.Any(id => r.Store.FindUser(id) == null))
            {
                throw new ApiError(1010108, "用户不存在");
            }
            return ids;
        }

        private static void NeedAdmin(Request r, Disk disk)
        {
            if (disk.Admins.Count > 0 && !disk.Admins.Contains(r.UserId))
            {
                throw new ApiError(1010107, "没有权限操作");
            }
        }

        private static object AddAdmins(Request r, Disk disk)
        {
            NeedAdmin(r, disk);
            disk.Admins.AddRange(Users(r, "userIds").Where(id => !disk.Admins.Contains(id)));
            return null;
        }

        private static object RemoveAdmin(Request r, Disk disk)
        {
            NeedAdmin(r, disk);
            disk.Admins.Remove(r.Need("userId"));
            return null;
        }

        private static DiskItem Administered(Request r, Disk disk)
        {
            DiskItem item = Find(r, disk, r["fileId"], true);
            if (!r.Store.MayAdminister(item, r.UserId))
            {
                throw new ApiError(1010107, "没有权限操作");
            }
            return item;
        }

        private static object AddNominators(Request r, Disk disk)
        {
            DiskItem item = Administered(r, disk);
            item.Nominators.AddRange(Users(r, "userIds").Where(id => !item.Nominators.Contains(id)));
            return null;
        }

        private static object RemoveNominator(Request r, Disk disk)
        {
            Administered(r, disk).Nominators.Remove(r.Need("userId"));
            return null;
        }

        // accessType 0 everybody, 1 the named people only.
        private static object UpdateAccess(Request r, Disk disk)
        {
            Administered(r, disk).AuthorityType = r.Need("accessType") == "1" ? 1 : 0;
            return null;
        }

        // A team folder's "members may upload" switch: onOff 1/0, fileId (the folder, on whichever disk it is).
        private static object SwitchUpload(Request r)
        {
            lock (r.Store.Sync)
            {
                if (!r.Store.DiskItems.TryGetValue(r.Need("fileId"), out DiskItem item) || item.Deleted || item.category != DiskItem.TeamFolder)
                {
                    throw new ApiError(1010103, "文件不存在");
                }
                if (!r.Store.MayAdminister(item, r.UserId))
                {
                    throw new ApiError(1010107, "没有权限操作");
                }
                item.IsUpload = r["onOff"] == "0" ? 0 : 1;
                return null;
            }
        }

        /// <summary>
        /// A chat file (fileUrl) put in a disk's root: affiliateId the caller (or none) means the
        /// caller's own disk isTeam (the chat's "save to net disk"); another affiliateId means the
        /// chat it was forwarded to (affiliateType 10 with that user, 11 that room).
        /// </summary>
        private static object Forward(Request r)
        {
            lock (r.Store.Sync)
            {
                string to = r["affiliateId"];
                bool own = string.IsNullOrEmpty(to) || to == r.UserId;
                Disk disk = own ? r.Store.DiskOf(r.UserId, (int)ParseLong(r["isTeam"]), "")
                    : r.Store.DiskOf(r.UserId, (int)ParseLong(r["affiliateType"]), to);
                return AddChatFile(r.Server, r.UserId, disk, r.Need("fileUrl"), r["fileName"], r["messageId"]);
            }
        }

        /// <summary>A file message sent into a room puts its file into the group's files, as the chat's file button treats it.</summary>
        public static void OnGroupFile(Server server, ChatMessage message, string jid)
        {
            lock (server.Store.Sync)
            {
                Room room = server.Store.FindRoom(jid);
                if (room?.FindMember(message.fromUserId) != null)
                {
                    Disk disk = server.Store.DiskOf(message.fromUserId, 11, room.id);
                    AddChatFile(server, message.fromUserId, disk, message.content, Path.GetFileName((message.fileName ?? "").Replace('\\', '/')), message.messageHead.messageId);
                }
            }
        }

        // A chat file (url) into disk's root, with the chat message it came with. A group's files
        // keep one entry a message (its file message and that message's forward both bring it)
        // and announce a new one to the room: RoomFileUpload, its content the entry's id.
        private static DiskItem AddChatFile(Server server, string user, Disk disk, string url, string name, string messageId)
        {
            DiskItem known = disk.Type == 11 && !string.IsNullOrEmpty(messageId) ? disk.Items.Values.FirstOrDefault(i => i.MessageId == messageId) : null;
            if (known != null)
            {
                return known;
            }
            string local = url.StartsWith(server.BaseUrl, StringComparison.Ordinal) ? server.Store.FindFile(Uri.UnescapeDataString(url.Substring(server.BaseUrl.Length))) : null;
            long size = local == null ? 0 : new FileInfo(local).Length;
            Fits(disk, size);
            DiskItem item = server.Store.AddDiskItem(disk, new DiskItem
            {
                category = DiskItem.File,
                name = string.IsNullOrEmpty(name) ? Path.GetFileName(new Uri(url).LocalPath) : name,
                size = size,
                fullUrl = url,
                MessageId = messageId,
                creatorId = user,
                creatorName = server.Store.FindUser(user)?.nickname
            });
            if (disk.Type == 11)
            {
                Room room = server.Store.Rooms.Values.First(r => "11:" + r.id == disk.Key);
                GroupApi.Signal(server, user, room, RoomFileUpload, item.id, null, item.size, item.name);
            }
            return item;
        }

        // The chat's copy of a recalled file message (messageId) leaves that chat's disk (affiliateType/affiliateId).
        private static object Recall(Request r)
        {
            lock (r.Store.Sync)
            {
                Disk disk = r.Store.DiskOf(r.UserId, (int)ParseLong(r["affiliateType"]), r["affiliateId"]);
                string messageId = r.Need("messageId");
                r.Store.RemoveDiskItems(disk.Items.Values.Where(i => i.MessageId == messageId && i.creatorId == r.UserId).ToList());
                return null;
            }
        }
    }
}
