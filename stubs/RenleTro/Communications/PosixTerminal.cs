// Part of the stand-in for the outside library RenleTro (RenleTro.Communications).
// Mono's SerialPort cannot open a pseudo-terminal (it sets the RTS/DTR modem lines, which a
// pseudo-terminal does not have, and fails with "Inappropriate ioctl for device"). This is the
// fallback the serial streams use on Linux for such a device: the terminal opened with open(2),
// read with poll(2) and a short timeout, written with write(2). The line settings of a
// pseudo-terminal are the serving side's (the badge reader stand-in sets raw mode).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace RenleTro.Communications
{
    internal sealed class PosixTerminal
    {
        private const int O_RDWR = 2;
        private const int O_NOCTTY = 0x100;
        private const short POLLIN = 1;

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int fd;
            public short events;
            public short revents;
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)]
        private static extern int close(int fd);
        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)]
        private static extern int poll([In, Out] PollFd[] fds, uint nfds, int timeout);

        private int _Fd;

        private PosixTerminal(int fd)
        {
            _Fd = fd;
        }

        /// <summary>Opens the device, or null when this is not a Unix system or it cannot be opened.</summary>
        public static PosixTerminal Open(string path)
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix || string.IsNullOrEmpty(path) || !File.Exists(path))
                return null;
            int fd = open(path, O_RDWR | O_NOCTTY);
            return fd < 0 ? null : new PosixTerminal(fd);
        }

        public bool IsOpen
        {
            get { return _Fd >= 0; }
        }

        public void Close()
        {
            int fd = _Fd;
            _Fd = -1;
            if (fd >= 0)
                close(fd);
        }

        public void Write(byte[] data)
        {
            int done = 0;
            while (done < data.Length)
            {
                byte[] rest = new byte[data.Length - done];
                Array.Copy(data, done, rest, 0, rest.Length);
                long n = (long)write(_Fd, rest, (IntPtr)rest.Length);
                if (n < 0)
                    throw new IOException("write failed, errno " + Marshal.GetLastWin32Error());
                done += (int)n;
            }
        }

        /// <summary>Bytes read, 0 when nothing came within Timeout_ms.</summary>
        public int Read(byte[] buffer, int Timeout_ms)
        {
            int fd = _Fd;
            if (fd < 0)
                throw new IOException("terminal closed");
            PollFd[] fds = { new PollFd { fd = fd, events = POLLIN } };
            int r = poll(fds, 1, Timeout_ms);
            if (r <= 0 || (fds[0].revents & POLLIN) == 0)
                return 0;
            long n = (long)read(fd, buffer, (IntPtr)buffer.Length);
            if (n < 0)
                throw new IOException("read failed, errno " + Marshal.GetLastWin32Error());
            return (int)n;
        }
    }
}
