using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using SocketLibrary;

namespace WinFrmTalk.API.p2p
{
    /// <summary>
    /// Moves one file over a signed-in SocketLibrary client, straight to the peer's address or through
    /// the server's relay (Client.HostPoint). The sender offers the file (begin: id, name, size), sends it
    /// in 16 KB chunks, each acknowledged with the next offset the receiver wants, and ends it; a packet
    /// not acknowledged within 500 ms goes again, and 12 misses in a row fail the transfer. The receiver
    /// keeps the file in AppDirectory.FileFolderPath and gives up after 30 s without a packet.
    /// The task's callbacks come on its own thread.
    /// </summary>
    public class InteranetEngine
    {
        internal const byte Begin = 1, Chunk = 2, End = 3, Ack = 4, Done = 5;
        private const int ChunkSize = 16 * 1024, Retry = 500, Retries = 12, Idle = 30000;

        public static InteranetEngine Instance { get; } = new InteranetEngine();

        /// <summary>Sends path as fileId from fromId to toId through remoteAddr ("address:port").</summary>
        public InteranetTask SendFile(Client client, string remoteAddr, string path, string fileId, string fromId, string toId)
        {
            int colon = remoteAddr.LastIndexOf(':');
            var remote = new IPEndPoint(IPAddress.Parse(remoteAddr.Substring(0, colon)), int.Parse(remoteAddr.Substring(colon + 1)));
            return new InteranetTask(task => Send(task, client, remote, path, fileId, toId));
        }

        /// <summary>Receives the next file offered to client; the result is the saved file's path.</summary>
        public InteranetTask ReceFile(Client client)
        {
            return new InteranetTask(task => Receive(task, client));
        }

        private static string Send(InteranetTask task, Client client, IPEndPoint remote, string path, string fileId, string toId)
        {
            using (FileStream file = File.OpenRead(path))
            {
                long size = file.Length;
                byte[] buffer = new byte[ChunkSize];
                if (Exchange(client, remote, toId, Packet(Begin, fileId, w => { w.Write(Path.GetFileName(path)); w.Write(size); }), fileId, Ack, next => next == 0) == null)
                {
                    return null;
                }
                long offset = 0;
                while (offset < size)
                {
                    file.Position = offset;
                    int count = file.Read(buffer, 0, (int)Math.Min(ChunkSize, size - offset));
                    long sent = offset + count;
                    byte[] chunk = Packet(Chunk, fileId, w => { w.Write(offset); w.Write(count); w.Write(buffer, 0, count); });
                    if (Exchange(client, remote, toId, chunk, fileId, Ack, next => next >= sent) == null)
                    {
                        return null;
                    }
                    offset = sent;
                    client.FileOffset = offset;
                    task.Moved(offset);
                }
                return Exchange(client, remote, toId, Packet(End, fileId, null), fileId, Done, next => true) == null ? null : path;
            }
        }

        // Sends packet until the answer of kind for fileId that passes check comes; null when none came.
        private static object Exchange(Client client, IPEndPoint remote, string toId, byte[] packet, string fileId, byte kind, Func<long, bool> check)
        {
            for (int i = 0; i < Retries && !client.IsClosed; i++)
            {
                client.Send(remote, toId, packet);
                DateTime end = DateTime.UtcNow.AddMilliseconds(Retry);
                while (DateTime.UtcNow < end)
                {
                    var got = client.Receive((int)Math.Max(1, (end - DateTime.UtcNow).TotalMilliseconds));
                    if (got == null)
                    {
                        break;
                    }
                    var reader = Reader(got.Value.Payload);
                    if (reader.ReadByte() == kind && reader.ReadString() == fileId && check(kind == Ack ? reader.ReadInt64() : 0))
                    {
                        return got;
                    }
                }
            }
            return null;
        }

        private static string Receive(InteranetTask task, Client client)
        {
            string fileId = null, path = null;
            FileStream file = null;
            long expected = 0;
            try
            {
                while (true)
                {
                    var got = client.Receive(Idle);
                    if (got == null)
                    {
                        return null; // closed, or the sender went quiet
                    }
                    var (from, fromId, payload) = got.Value;
                    var reader = Reader(payload);
                    byte kind = reader.ReadByte();
                    string id = reader.ReadString();
                    if (fileId == null && kind == Begin)
                    {
                        fileId = id;
                        path = FreePath(reader.ReadString());
                        file = File.Create(path);
                    }
                    if (id != fileId)
                    {
                        continue;
                    }
                    if (kind == Chunk && reader.ReadInt64() == expected)
                    {
                        int count = reader.ReadInt32();
                        file.Write(reader.ReadBytes(count), 0, count);
                        expected += count;
                        client.FileOffset = expected;
                        task.Moved(expected);
                    }
                    if (kind == End)
                    {
                        file.Dispose();
                        file = null;
                        client.Send(from, fromId, Packet(Done, fileId, null));
                        return path;
                    }
                    client.Send(from, fromId, Packet(Ack, fileId, w => w.Write(expected)));
                }
            }
            finally
            {
                if (file != null)
                {
                    file.Dispose();
                    File.Delete(path);
                }
            }
        }

        // name in the download folder, as "name (1).ext" when the name is taken
        private static string FreePath(string name)
        {
            name = Path.GetFileName(name);
            string path = AppDirectory.FileFolderPath + name;
            for (int i = 1; File.Exists(path); i++)
            {
                path = AppDirectory.FileFolderPath + Path.GetFileNameWithoutExtension(name) + " (" + i + ")" + Path.GetExtension(name);
            }
            return path;
        }

        private static byte[] Packet(byte kind, string fileId, Action<BinaryWriter> body)
        {
            var buffer = new MemoryStream();
            using (var writer = new BinaryWriter(buffer, Encoding.UTF8))
            {
                writer.Write(kind);
                writer.Write(fileId);
                body?.Invoke(writer);
            }
            return buffer.ToArray();
        }

        private static BinaryReader Reader(byte[] payload)
        {
            return new BinaryReader(new MemoryStream(payload), Encoding.UTF8);
        }
    }

    /// <summary>A transfer to start: UpSpeed gets the speed once a second ("12.3 KB/s"), UpProgress the bytes done, Execute (success, the file's path or why it failed) when it ends.</summary>
    public class InteranetTask
    {
        private readonly Func<InteranetTask, string> work;
        private Action<string> speed;
        private Action<object> progress;
        private long lastBytes;
        private DateTime lastTime = DateTime.UtcNow;

        internal InteranetTask(Func<InteranetTask, string> work)
        {
            this.work = work;
        }

        public InteranetTask UpSpeed(Action<string> speed)
        {
            this.speed = speed;
            return this;
        }

        public InteranetTask UpProgress(Action<object> progress)
        {
            this.progress = progress;
            return this;
        }

        public void Execute(Action<bool, string> done)
        {
            new Thread(() =>
            {
                string result;
                try
                {
                    result = work(this);
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ObjectDisposedException)
                {
                    LogUtils.Log("direct file transfer: " + e.Message);
                    result = null;
                }
                done?.Invoke(result != null, result ?? "transfer failed");
            }) { IsBackground = true, Name = "file transfer" }.Start();
        }

        internal void Moved(long bytes)
        {
            progress?.Invoke(bytes);
            double seconds = (DateTime.UtcNow - lastTime).TotalSeconds;
            if (seconds >= 1)
            {
                double rate = (bytes - lastBytes) / seconds;
                speed?.Invoke(rate >= 1 << 20 ? (rate / (1 << 20)).ToString("0.0") + " MB/s" : (rate / 1024).ToString("0.0") + " KB/s");
                lastBytes = bytes;
                lastTime = DateTime.UtcNow;
            }
        }
    }
}
