// Stands in for Microsoft's XACT tool: writes placeholder XACT banks that MonoGame's Xact readers load.
// Usage: XactBankWriter <cues.txt> <outDir> <xgsName> [dB]
// Writes <xgsName>.xgs (categories Global, Default, Music; cue variable Volume 0..1 with an RPC curve
// giving loudness proportional to it, or with dB a level -96..0 in decibels), "Wave Bank.xwb" and
// "Sound Bank.xsb": one cue per listed name, each a 0.3 s 16-bit mono sine, 220 Hz for the first and a
// semitone higher for each next one.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace XactBankWriter
{
    static class Program
    {
        const int Rate = 44100, Samples = Rate * 3 / 10, Bytes = Samples * 2;

        static void Write(string path, Action<BinaryWriter> body)
        {
            using var w = new BinaryWriter(File.Create(path));
            body(w);
        }

        static byte[] Names(params string[] names) => Encoding.ASCII.GetBytes(string.Concat(names.Select(s => s + "\0")));

        static void Main(string[] args)
        {
            string[] cues = File.ReadAllLines(args[0]).Select(s => s.Trim()).Where(s => s != "").ToArray();
            int n = cues.Length;
            bool dB = args.Length > 3 && args[3] == "dB";
            Directory.CreateDirectory(args[1]);
            byte[] cats = Names("Global", "Default", "Music"), vars = Names("Volume"), cueNames = Names(cues);
            byte[] bank = new byte[64];
            Encoding.ASCII.GetBytes("Wave Bank").CopyTo(bank, 0);

            // .xgs: 77-byte header, 3 categories of 10 bytes, 1 variable of 13, the names, then the curve.
            const int vars0 = 77 + 30, names0 = vars0 + 13, curve = names0 + 21 + 7;
            Write(Path.Combine(args[1], args[2] + ".xgs"), w =>
            {
                w.Write("XGSF"u8); w.Write((ushort)0); w.Write((ushort)42); w.Write((ushort)0); w.Write(0L); w.Write((byte)1);
                w.Write((ushort)3); w.Write((ushort)1); w.Write(0); w.Write((ushort)1); w.Write(0); // cats, vars, rpc, no DSP
                w.Write(77); w.Write(vars0); w.Write(0L); w.Write(0L); w.Write(names0); w.Write(names0 + 21); w.Write(curve); w.Write(0L);
                for (int i = 0; i < 3; i++)
                {   // no instance limit, no fades, 0 dB, public
                    w.Write((byte)0xff); w.Write(0); w.Write((byte)0); w.Write((ushort)0); w.Write((byte)0xb4); w.Write((byte)2);
                }
                w.Write((byte)5); w.Write(dB ? 0f : 1f); w.Write(dB ? -96f : 0f); w.Write(dB ? 0f : 1f); // Volume: public, per cue; init, min, max
                w.Write(cats); w.Write(vars);
                // Curve on variable 0 for parameter Volume, in 1/100 dB: 20 log10(v) at v = 1/16 .. 1, -96 dB at 0
                // (dB: v itself, at v = -96, -64 .. 0).
                w.Write((ushort)0); w.Write((byte)6); w.Write((ushort)0);
                w.Write(dB ? -96f : 0f); w.Write(-9600f); w.Write((byte)0);
                for (int k = 4; k >= 0; k--) { w.Write(dB ? -16f * k : 1f / (1 << k)); w.Write(dB ? -1600f * k : -602.06f * k); w.Write((byte)0); }
            });

            // .xwb: header and 5 segments, bank data (84 bytes), 24 bytes per entry, then the waves.
            int data = 52 + 84 + 24 * n;
            Write(Path.Combine(args[1], "Wave Bank.xwb"), w =>
            {
                w.Write("WBND"u8); w.Write(46); w.Write(44);
                w.Write(52); w.Write(84); w.Write(136); w.Write(24 * n); w.Write(0L); w.Write(0L); w.Write(data); w.Write(Bytes * n);
                w.Write(0); w.Write(n); w.Write(bank); w.Write(24); w.Write(0); w.Write(4);
                for (int i = 0; i < n; i++) // duration, format (PCM, mono, rate, block align 2, 16-bit), offset, length, no loop
                { w.Write(Samples << 4); w.Write(1 << 2 | Rate << 5 | 2 << 23 | 1 << 31); w.Write(Bytes * i); w.Write(Bytes); w.Write(0L); }
                for (int i = 0; i < n; i++)
                    for (int t = 0; t < Samples; t++)
                        w.Write((short)(16000 * Math.Sin(2 * Math.PI * 220 * Math.Pow(2, i / 12.0) * t / Rate)));
            });

            // .xsb: 74-byte header, simple cues (5 bytes each), cue names, wave bank name, sounds (19 bytes each).
            int names = 74 + 5 * n, banks = names + cueNames.Length, sounds = banks + 64;
            Write(Path.Combine(args[1], "Sound Bank.xsb"), w =>
            {
                w.Write("SDBK"u8); w.Write((ushort)0); w.Write((ushort)43); w.Write((ushort)0); w.Write(0L); w.Write((byte)1);
                w.Write((ushort)n); w.Write((ushort)0); w.Write((ushort)0); w.Write((ushort)n); w.Write((byte)1); w.Write((ushort)n);
                w.Write((ushort)cueNames.Length); w.Write((ushort)0);
                w.Write(74); w.Write(0); w.Write(names); w.Write(0L); w.Write(0); w.Write(banks); w.Write(0L); w.Write(sounds);
                for (int i = 0; i < n; i++) { w.Write((byte)0); w.Write(sounds + 19 * i); }
                w.Write(cueNames); w.Write(bank);
                for (int i = 0; i < n; i++)
                {   // has RPC, category Music, 0 dB, no pitch, priority, track i of wave bank 0, one curve
                    w.Write((byte)2); w.Write((ushort)2); w.Write((byte)0xb4); w.Write((short)0); w.Write((byte)0); w.Write((ushort)19);
                    w.Write((ushort)i); w.Write((byte)0); w.Write((ushort)7); w.Write((byte)1); w.Write(curve);
                }
            });
        }
    }
}
