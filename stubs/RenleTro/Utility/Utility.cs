// Stand-in for the outside company library's utility classes (RenleTro.Utility): not the
// vendor's code. Misc (file-name cleaning), ArrayEx (array slices, copies and joining as text),
// Security (SHA-256 hash as base64), ByteWriter (big-endian word serialiser) and BlockingQueue<T>
// (a thread-safe FIFO with a wait handle signalled while it holds items).
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace RenleTro.Utility
{
    public static class Misc
    {
        /// <summary>Replaces every character not allowed in a file or folder name with the replacement.</summary>
        public static string RemoveIllegalCharsInFileName(string name, string replacement)
        {
            if (name == null) return null;
            if (replacement == null) replacement = "";
            char[] invalid = Path.GetInvalidFileNameChars();
            StringBuilder sb = new StringBuilder(name.Length);
            foreach (char c in name)
            {
                // Also clean the Windows-only characters, so names are the same on every host.
                if (Array.IndexOf(invalid, c) >= 0 || "<>:\"/\\|?*".IndexOf(c) >= 0 || c < ' ')
                    sb.Append(replacement);
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }

    public static class ArrayEx
    {
        /// <summary>Copies count elements from start.</summary>
        public static T[] GetSubset<T>(T[] src, int start, int count)
        {
            if (src == null) return null;
            T[] result = new T[count];
            Array.Copy(src, start, result, 0, count);
            return result;
        }

        /// <summary>A copy of the array (null stays null).</summary>
        public static T[] Clone<T>(T[] src)
        {
            if (src == null) return null;
            return (T[])src.Clone();
        }

        /// <summary>
        /// Joins the elements as text. Integer elements are written as upper-case hex, two
        /// digits per byte of their size (a ushort gives 4 digits); other elements use ToString.
        /// The two strings are placed between elements (both are used, one after the other), so
        /// <c>AsString(" ", "")</c> and <c>AsString("", " ")</c> both separate with a space and
        /// <c>AsString("", "")</c> writes the elements end to end.
        /// </summary>
        public static string AsString<T>(this T[] a, string separator, string secondSeparator)
        {
            if (a == null) return "";
            string between = (separator ?? "") + (secondSeparator ?? "");
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < a.Length; i++)
            {
                if (i > 0) sb.Append(between);
                sb.Append(ElementText(a[i]));
            }
            return sb.ToString();
        }

        private static string ElementText(object v)
        {
            if (v is byte) return ((byte)v).ToString("X2");
            if (v is sbyte) return ((sbyte)v).ToString("X2");
            if (v is ushort) return ((ushort)v).ToString("X4");
            if (v is short) return ((short)v).ToString("X4");
            if (v is uint) return ((uint)v).ToString("X8");
            if (v is int) return ((int)v).ToString("X8");
            if (v is ulong) return ((ulong)v).ToString("X16");
            if (v is long) return ((long)v).ToString("X16");
            return v == null ? "" : v.ToString();
        }
    }

    public static class Security
    {
        /// <summary>Base64 of the SHA-256 hash of the UTF-8 text (44 characters).</summary>
        public static string EncryptStringSHA256(string plain)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(plain ?? "")));
            }
        }
    }

    /// <summary>Collects bytes; words are written big-endian (high byte first).</summary>
    public class ByteWriter
    {
        private readonly List<byte> _data = new List<byte>();

        public ByteWriter() { }

        public void Write(byte b) { _data.Add(b); }

        public void Write(ushort[] words)
        {
            if (words == null) return;
            foreach (ushort w in words)
            {
                _data.Add((byte)(w >> 8));
                _data.Add((byte)(w & 0xFF));
            }
        }

        public byte[] Data { get { return _data.ToArray(); } }
    }

    /// <summary>
    /// Thread-safe FIFO. Dequeue blocks until an item is there; Enqueue blocks while a bounded
    /// queue is full. WaitDequeue is signalled while the queue holds items.
    /// </summary>
    public class BlockingQueue<T>
    {
        private readonly Queue<T> _queue = new Queue<T>();
        private readonly int _capacity;
        private readonly ManualResetEvent _notEmpty = new ManualResetEvent(false);

        public BlockingQueue() : this(0) { }

        /// <summary>capacity 0 or less means unbounded.</summary>
        public BlockingQueue(int capacity)
        {
            _capacity = capacity;
        }

        public void Enqueue(T item)
        {
            lock (_queue)
            {
                while (_capacity > 0 && _queue.Count >= _capacity)
                    Monitor.Wait(_queue);
                _queue.Enqueue(item);
                _notEmpty.Set();
                Monitor.PulseAll(_queue);
            }
        }

        public T Dequeue()
        {
            lock (_queue)
            {
                while (_queue.Count == 0)
                    Monitor.Wait(_queue);
                T item = _queue.Dequeue();
                if (_queue.Count == 0) _notEmpty.Reset();
                Monitor.PulseAll(_queue);
                return item;
            }
        }

        public int Count { get { lock (_queue) { return _queue.Count; } } }

        public bool IsEmpty { get { return Count == 0; } }

        public WaitHandle WaitDequeue { get { return _notEmpty; } }
    }
}
