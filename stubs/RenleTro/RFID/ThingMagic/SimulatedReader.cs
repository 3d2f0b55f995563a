// Stand-in for a device: the RFID reader (and the tags in front of its antenna) that MercuryComm
// talks to. There is no reader on this machine, so the tags live in a plain text "field file"
// that a tester edits while the program runs. The file is read again on every inventory and
// rewritten after every write and kill.
//
// Where: the environment variable RGSTATION_FIELD_FILE, else
//        <LocalApplicationData>/RGStation/field.txt (~/.local/share/RGStation/field.txt under Mono).
//        A missing file is created holding only the comment header below (an empty field).
// Format: one tag per line, fields separated by blanks; '#' starts a comment line:
//   TID       24 hex digits (6 words); the first byte is E2 and words 2-5 are not all zero
//   EPC       the EPC bank from the PC word on: PC word, then the EPC words (hex, whole words);
//             the top 5 bits of PC give the EPC length in words (3000 = 96 bits, 4000 = 128 bits)
//   KILLPWD   8 hex digits, the kill password (reserved words 0-1); 00000000 = not killable
//   killed    optional 4th field written by the reader once a tag is killed: it never answers again
// Example: E2003412013CF0000ABC0001 3000000000000000000000000000 00000000
//
// The reader's FTDI serial number is RGSTATION_READER_SERIAL (default RGSIM0001); it also answers
// on the serial port name RGSTATION_READER_PORT (default COM9).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace RenleTro.RFID.ThingMagic
{
    internal class SimulatedTag
    {
        public int LineIndex;               // index in the file's lines, -1 for a new line
        public ushort[] TID;
        public ushort[] EPCBank;         // PC word then the EPC memory words
        public uint KillPassword;
        public bool Killed;

        /// <summary>PC word and the EPC words the PC length announces.</summary>
        public ushort[] ReportedEPC
        {
            get
            {
                int len = EPCBank[0] >> 11;
                ushort[] full = new ushort[len + 1];
                for (int i = 0; i < full.Length; i++)
                    full[i] = i < EPCBank.Length ? EPCBank[i] : (ushort)0;
                return full;
            }
        }

        public string ToLine()
        {
            return string.Format("{0} {1} {2:X8}{3}", Hex(TID), Hex(EPCBank), KillPassword, Killed ? " killed" : "");
        }

        public static string Hex(ushort[] words)
        {
            StringBuilder sb = new StringBuilder();
            foreach (ushort w in words) sb.Append(w.ToString("X4"));
            return sb.ToString();
        }

        public static ushort[] Words(string hex)
        {
            if (hex.Length == 0 || hex.Length % 4 != 0)
                throw new FormatException("hex text must be whole 16-bit words");
            ushort[] w = new ushort[hex.Length / 4];
            for (int i = 0; i < w.Length; i++)
                w[i] = ushort.Parse(hex.Substring(4 * i, 4), NumberStyles.HexNumber);
            return w;
        }
    }

    internal static class SimulatedReader
    {
        public const double MinTxPower_dBm = 5.0;
        public const double MaxTxPower_dBm = 30.0;
        /// <summary>Words of EPC memory each simulated chip has (PC excluded).</summary>
        public const int EPC_CAPACITY_WORDS = 8;

        private static readonly object sFileLock = new object();

        /// <summary>The reader's serial link speed; it keeps its rate across connections.</summary>
        public static int BaudRate = 115200;

        public static string SerialNumber
        {
            get { return Environment.GetEnvironmentVariable("RGSTATION_READER_SERIAL") ?? "RGSIM0001"; }
        }

        public static string PortName
        {
            get { return Environment.GetEnvironmentVariable("RGSTATION_READER_PORT") ?? "COM9"; }
        }

        public static string FieldFilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("RGSTATION_FIELD_FILE");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                        "RGStation", "field.txt");
                return path;
            }
        }

        private static readonly string[] sHeader =
        {
            "# Simulated RFID field: one tag per line: TID (24 hex) EPC-bank (PC + EPC words, hex) KILLPWD (8 hex) [killed]",
            "# Example: E2003412013CF0000ABC0001 3000000000000000000000000000 00000000",
        };

        /// <summary>Reads the field file: its lines and the tags parsed from them (bad lines are skipped).</summary>
        public static List<SimulatedTag> Load(out List<string> lines)
        {
            lock (sFileLock)
            {
                string path = FieldFilePath;
                if (!File.Exists(path))
                {
                    string dir = Path.GetDirectoryName(path);
                    if (!string.IsNullOrEmpty(dir))
                        Directory.CreateDirectory(dir);
                    File.WriteAllLines(path, sHeader);
                }
                lines = new List<string>(File.ReadAllLines(path));
                List<SimulatedTag> tags = new List<SimulatedTag>();
                for (int i = 0; i < lines.Count; i++)
                {
                    string text = lines[i].Trim();
                    if (text.Length == 0 || text.StartsWith("#"))
                        continue;
                    string[] f = text.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                        SimulatedTag tag = new SimulatedTag { LineIndex = i };
                        tag.TID = SimulatedTag.Words(f[0]);
                        tag.EPCBank = SimulatedTag.Words(f[1]);
                        tag.KillPassword = f.Length > 2 ? uint.Parse(f[2], NumberStyles.HexNumber) : 0;
                        tag.Killed = f.Length > 3 && f[3].Equals("killed", StringComparison.OrdinalIgnoreCase);
                        tags.Add(tag);
                    }
                    catch (Exception)
                    {
                        // not a tag line: left as it is
                    }
                }
                return tags;
            }
        }

        /// <summary>Writes the tag back into its line, keeping every other line as it was.</summary>
        public static void Save(SimulatedTag tag, List<string> lines)
        {
            lock (sFileLock)
            {
                lines[tag.LineIndex] = tag.ToLine();
                string path = FieldFilePath;
                string tmp = path + ".tmp";
                File.WriteAllLines(tmp, lines.ToArray());
                if (File.Exists(path))
                    File.Delete(path);
                File.Move(tmp, path);
            }
        }
    }
}
