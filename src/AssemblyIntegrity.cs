using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Diagnostics;
using System.Runtime.CompilerServices;

/// <summary>
/// Derives a 64-bit key from the assembly name, its public key token and metadata tokens, and keeps
/// it encrypted in cipher between calls.
/// </summary>
internal static class AssemblyIntegrity
{
    private static TeaCipher cipher = new TeaCipher();

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long GetIntegrityKey()
    {
        // A call from another assembly, or a failed frame check, gets 0 instead of an exception.
        if (Assembly.GetCallingAssembly() != typeof(AssemblyIntegrity).Assembly) return 0;
        if (!IsCallerTrusted()) return 0;
        lock (cipher)
        {
            long result = cipher.Decrypt();
            // The cipher starts out holding the encryption of 0, so a decrypted 0 means the key
            // has not been derived yet.
            if (result == 0)
            {
                Assembly info = Assembly.GetExecutingAssembly();
                List<byte> data = new List<byte>();
                AssemblyName infoName;
                try
                {
                    infoName = info.GetName();
                }
                catch
                {
                    // GetName can throw, so fall back to parsing FullName.
                    infoName = new AssemblyName(info.FullName);
                }
                byte[] key = infoName.GetPublicKeyToken();
                // An empty token is treated like null, so an assembly without one adds no token
                // bytes.
                if (key != null && key.Length == 0)
                    key = null;
                if (key != null)
                    data.AddRange(key);
                data.AddRange(Encoding.Unicode.GetBytes(infoName.Name));
                int token1 = GetToken(typeof(AssemblyIntegrity));
                int token2 = ChecksumSeedFour.ComputeSeedFour();
                // The tokens' bytes are interleaved in the order 0, 2, 1, 3. Changing this order,
                // the mixing steps or the constant below changes every derived key.
                data.Add((byte)token1);
                data.Add((byte)token2);
                data.Add((byte)(token1 >> 16));
                data.Add((byte)(token2 >> 16));
                data.Add((byte)(token1 >> 8));
                data.Add((byte)(token2 >> 8));
                data.Add((byte)(token1 >> 24));
                data.Add((byte)(token2 >> 24));
                int len = data.Count;
                ulong seed = 0;
                for (int i = 0; i != len; i++)
                {
                    seed += data[i];
                    seed += seed << 20;
                    seed ^= seed >> 12;
                    data[i] = 0;
                }
                seed += seed << 6;
                seed ^= seed >> 22;
                seed += seed << 30;
                result = (long)seed;
                result ^= 4620990248300489904L;
                cipher.Encrypt(result);
            }
            return result;
        }
    }

    /// <summary>
    /// XORs each byte with key[i &amp; 7] + i, truncated to a byte; for example, i = 9 uses key[1]
    /// + 9. Applying it twice restores the data.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ApplyIntegrityKey(byte[] data)
    {
        if (Assembly.GetCallingAssembly() != typeof(AssemblyIntegrity).Assembly) return;
        if (!IsCallerTrusted()) return;
        long key1 = GetIntegrityKey();
        byte[] key = new byte[8];
        // The key bytes are a fixed permutation of key1's bytes and must stay in this order.
        key[0] = (byte)key1;
        key[1] = (byte)(key1 >> 40);
        key[2] = (byte)(key1 >> 56);
        key[3] = (byte)(key1 >> 48);
        key[4] = (byte)(key1 >> 32);
        key[5] = (byte)(key1 >> 24);
        key[6] = (byte)(key1 >> 16);
        key[7] = (byte)(key1 >> 8);
        int len = data.Length;
        for (int i = 0; i != len; i++)
            data[i] ^= (byte)(key[i & 7] + i);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool IsCallerTrusted()
    {
        if (!CheckCallingFrame()) return false;
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool CheckCallingFrame()
    {
        StackTrace trace = new StackTrace();
        // Frame 3 skips this method, IsCallerTrusted and the public entry point. The index holds
        // only while NoInlining keeps those frames.
        StackFrame frame = trace.GetFrame(3);
        System.Reflection.MethodBase method = frame == null ? null : frame.GetMethod();
        Type declaringType = method == null ? null : method.DeclaringType;
        // Frames declared on RuntimeMethodHandle are rejected.
        if (declaringType == typeof(System.RuntimeMethodHandle)) return false;
        if (declaringType == null) return false;
        if (declaringType.Assembly != typeof(AssemblyIntegrity).Assembly) return false;
        return true;
    }

    private static int GetToken(Type t)
    {
        return t.MetadataToken;
    }

    private sealed class ChecksumSeedOne
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeedOne()
        {
            // The results depend on the metadata tokens of these nested types, so adding or
            // reordering types changes the key. The call chain ends at ComputeSeedThree, which
            // uses tokens only.
            return MixOps.MixLeft(GetToken(typeof(ChecksumSeedOne)), MixOps.MixCombine(MixOps.MixRight(GetToken(typeof(ChecksumSeedTwo)), GetToken(typeof(ChecksumSeedFour))), MixOps.MixCombine(GetToken(typeof(ChecksumSeedFive)) ^ -525195428, ChecksumSeedTwo.ComputeSeedTwo())));
        }
    }

    private sealed class TeaCipher
    {
        private int first;
        private int second;

        internal TeaCipher()
        {
            // Seeds the state with the encryption of 0, which GetIntegrityKey reads as "not
            // derived yet".
            Encrypt(0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal long Decrypt()
        {
            // A failed check returns a fixed nonzero value, not the stored key.
            if (Assembly.GetCallingAssembly() != typeof(TeaCipher).Assembly) return 2918384L;
            if (!IsCallerTrusted()) return 2918384L;
            int[] key = new int[4];
            key[0] = 0x11111111;
            key[1] = 0x22222222;
            key[2] = 0x33333333;
            key[3] = 0x44444444;
            int low = first;
            int high = second;
            int delta = -1640531527;
            int sum = -957401312;
            // This must run Encrypt's rounds in reverse, with the same key, delta and round count.
            // Because >> on int is arithmetic, both methods must keep these signed types.
            for (int n = 0; n != 32; n++)
            {
                high -= ((low << 4 ^ low >> 5) + low) ^ (sum + key[sum >> 11 & 3]);
                sum -= delta;
                low -= ((high << 4 ^ high >> 5) + high) ^ (sum + key[sum & 3]);
            }
            for (int n = 0; n != 4; n++)
                key[n] = 0;
            ulong result = (ulong)high << 32;
            // Casting to uint stops sign extension from overwriting the high half.
            result |= (uint)low;
            return (long)result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Encrypt(long value)
        {
            if (Assembly.GetCallingAssembly() != typeof(TeaCipher).Assembly) return;
            if (!IsCallerTrusted()) return;
            int[] key = new int[4];
            key[0] = 0x11111111;
            key[1] = 0x22222222;
            key[2] = 0x33333333;
            key[3] = 0x44444444;
            int delta = -1640531527;
            int low = (int)value;
            int high = (int)(value >> 32);
            int sum = 0;
            for (int n = 0; n != 32; n++)
            {
                low += ((high << 4 ^ high >> 5) + high) ^ (sum + key[sum & 3]);
                sum += delta;
                high += ((low << 4 ^ low >> 5) + low) ^ (sum + key[sum >> 11 & 3]);
            }
            for (int n = 0; n != 4; n++)
                key[n] = 0;
            first = low;
            second = high;
        }
    }

    private sealed class ChecksumSeedTwo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeedTwo()
        {
            return MixOps.MixRight(MixOps.MixRight(ChecksumSeedFive.ComputeSeedFive(), MixOps.MixLeft(GetToken(typeof(ChecksumSeedTwo)), ChecksumSeedSix.ComputeSeedSix())), GetToken(typeof(ChecksumSeedOne)));
        }
    }

    private sealed class ChecksumSeedThree
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeedThree()
        {
            return MixOps.MixCombine(GetToken(typeof(ChecksumSeedThree)), MixOps.MixLeft(GetToken(typeof(ChecksumSeedFour)), MixOps.MixRight(GetToken(typeof(ChecksumSeedSix)), MixOps.MixCombine(GetToken(typeof(ChecksumSeedFive)), MixOps.MixLeft(GetToken(typeof(ChecksumSeedTwo)), GetToken(typeof(ChecksumSeedOne)))))));
        }
    }

    private static class MixOps
    {
        /// <summary>
        /// These run unchecked by default, so overflow wraps instead of throwing.
        /// </summary>
        internal static int MixLeft(int a, int b)
        {
            int n = a;
            n = n ^ (b - 1074398167);
            return n;
        }
        internal static int MixRight(int a, int b)
        {
            int n = a;
            n = (n + 1973415851) ^ (b - 2020603);
            return n;
        }
        internal static int MixCombine(int a, int b)
        {
            int n = a;
            n = n ^ ((b + 1118588178) ^ (a - b));
            return n;
        }
    }

    private sealed class ChecksumSeedFour
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeedFour()
        {
            return MixOps.MixCombine(MixOps.MixRight(GetToken(typeof(ChecksumSeedSix)), MixOps.MixCombine(GetToken(typeof(ChecksumSeedFour)), GetToken(typeof(ChecksumSeedTwo)))), ChecksumSeedOne.ComputeSeedOne());
        }
    }

    private sealed class ChecksumSeedFive
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeedFive()
        {
            return MixOps.MixCombine(MixOps.MixLeft(ChecksumSeedSix.ComputeSeedSix() ^ 527758446, GetToken(typeof(ChecksumSeedThree))), MixOps.MixRight(GetToken(typeof(ChecksumSeedFour)) ^ GetToken(typeof(ChecksumSeedOne)), -690487316));
        }
    }

    private sealed class ChecksumSeedSix
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeedSix()
        {
            return MixOps.MixLeft(GetToken(typeof(ChecksumSeedFive)), GetToken(typeof(ChecksumSeedThree)) ^ MixOps.MixRight(GetToken(typeof(ChecksumSeedSix)), MixOps.MixCombine(GetToken(typeof(ChecksumSeedOne)), ChecksumSeedThree.ComputeSeedThree())));
        }
    }
}
