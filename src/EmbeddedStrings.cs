using System;
using System.Diagnostics;
using System.IO;
using ScanSupport;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Runtime.CompilerServices;

internal static partial class EmbeddedStrings
{
    private static EmbeddedStrings.CallerOrigin origin;
    private static int state;
    private static short fixedKeyLength;
    private static EmbeddedStrings.ResourceReader reader;
    private static EmbeddedStrings.StringCache cache;
    private static byte[] publicKeyToken;
    private static int initialSeed;
    private static byte[] sharedKey;
    private static int streamKey;

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    static EmbeddedStrings()
    {
        int check;
        int key1 = 1007396202;
        int key2 = key1 + 921324617;
        cache = new EmbeddedStrings.StringCache(-1358849568 - key1 - key2);
        int depth = 1;
        StackFrame frame;
        Type callerType;
        MethodBase method;
        StackTrace trace = new StackTrace(depth, false);
        depth--;
        frame = trace.GetFrame(depth);
        check = ~-(-~~-~-~-~(key1 + 54500838 + key2)) ^ ~-(-~-~~-~-~((key1 ^ 1546663591) - key2));
        method = frame == null ? (MethodBase) null : frame.GetMethod();
        if (frame != null)
            check ^= -~~-~-(-~~-~(1044670689 + key1 + key2));
        callerType = (object) method == null ? (Type) null : method.DeclaringType;
        if ((object) callerType == (object) typeof(RuntimeMethodHandle))
        {
            EmbeddedStrings.origin = EmbeddedStrings.CallerOrigin.RuntimeHandle | EmbeddedStrings.origin;
            check ^= (key1 ^ 1325291518 ^ key2) + depth;
        }
        else if ((object) callerType == null)
        {
            check ^= -~~-~-~-~(-921361666 - key1 + key2);
            EmbeddedStrings.origin = EmbeddedStrings.CallerOrigin.Unknown | EmbeddedStrings.origin;
        }
        else if ((object) callerType.Assembly != (object) typeof(EmbeddedStrings).Assembly)
        {
            EmbeddedStrings.origin = EmbeddedStrings.CallerOrigin.ForeignAssembly | EmbeddedStrings.origin;
            check ^= key1 ^ 1708402224 ^ key2;
        }
        else
        {
            EmbeddedStrings.origin = EmbeddedStrings.CallerOrigin.OwnAssembly | EmbeddedStrings.origin;
            check ^= ~-~-(-~~-~-~(-1358874315 - key1 - key2)) - depth;
        }
        EmbeddedStrings.initialSeed = check + EmbeddedStrings.initialSeed;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static string LoadString(int id)
    {
        lock (EmbeddedStrings.cache)
          return EmbeddedStrings.cache.Find(id) ?? EmbeddedStrings.ReadEntry(id);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    private static string ReadEntry(int id)
    {
        int key1 = 1845602215;
        int key2 = key1 + -348059943;
        int key;
        string text = (string) null;
        while (true)
        {
            if (EmbeddedStrings.reader == null)
            {
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                Assembly callingAssembly = Assembly.GetCallingAssembly();
                EmbeddedStrings.state |= -950212439 - key1 - key2;
                StringBuilder stringBuilder = new StringBuilder();
                int part = 390736175 ^ key1 ^ key2;
                stringBuilder.Append((char) part).Append((char) (part >> 16));
                part = -414353875 - key1 - key2;
                stringBuilder.Append((char) part).Append((char) (part >> 16));
                part = 1489226212 + key1 + key2;
                stringBuilder.Append((char) part).Append((char) (part >> 16));
                part = 390342949 ^ key1 ^ key2;
                stringBuilder.Append((char) (part >> 16)).Append((char) part);
                part = 189015776 + key1 - key2;
                stringBuilder.Append((char) (part >> 16)).Append((char) part);
                part = 348068138 - key1 + key2;
                stringBuilder.Append((char) part);
                Stream manifestResourceStream = executingAssembly.GetManifestResourceStream(stringBuilder.ToString());
                int skipIndex = 2;
                StackTrace trace = new StackTrace(skipIndex, false);
                EmbeddedStrings.state ^= (927162465 ^ key1) - key2 | skipIndex;
                skipIndex -= 2;
                StackFrame frame = trace.GetFrame(skipIndex);
                MethodBase methodBase = frame != null ? frame.GetMethod() : (MethodBase) null;
                EmbeddedStrings.state ^= skipIndex + (348060071 - key1 + key2);
                Type callerType = (object) methodBase == null ? (Type) null : methodBase.DeclaringType;
                if (frame == null)
                    EmbeddedStrings.state ^= key1 + -347840628 - key2;
                bool suspicious = (object) callerType == (object) typeof(RuntimeMethodHandle);
                EmbeddedStrings.state ^= (-927140473 ^ key1) + key2;
                if (!suspicious)
                {
                    suspicious = (object) callerType == null;
                    if (suspicious)
                        EmbeddedStrings.state ^= -347840660 + key1 - key2;
                }
                if (suspicious == !(trace == null))
                    EmbeddedStrings.state = 32 ^ EmbeddedStrings.state;
                EmbeddedStrings.state ^= -951820403 - key1 ^ key2 | 1 + skipIndex;
                EmbeddedStrings.reader = new EmbeddedStrings.ResourceReader(manifestResourceStream);
                short keyLength = (short) (EmbeddedStrings.reader.ReadInt16() ^ (short) (-~~-~-~-~(951833157 + key1 + key2)));
                if (keyLength == (short) 0)
                    EmbeddedStrings.fixedKeyLength = (short) (EmbeddedStrings.reader.ReadInt16() ^ (short) (-~-~~-(-~~(348068899 - key1 ^ key2))));
                else
                    EmbeddedStrings.sharedKey = EmbeddedStrings.reader.ReadBytes((int) keyLength);
                AssemblyName assemblyName;
                try
                {
                    assemblyName = executingAssembly.GetName();
                }
                catch
                {
                    assemblyName = new AssemblyName(executingAssembly.FullName);
                }
                EmbeddedStrings.publicKeyToken = assemblyName.GetPublicKeyToken();
                if (EmbeddedStrings.publicKeyToken != null && EmbeddedStrings.publicKeyToken.Length == 0)
                    EmbeddedStrings.publicKeyToken = (byte[]) null;
                key = EmbeddedStrings.initialSeed;
                EmbeddedStrings.initialSeed = 0;
                long integrityKey = AssemblyIntegrity.GetIntegrityKey();
                key ^= (int) (uint) integrityKey;
                key ^= (key1 ^ -1378541869) - key2;
                key ^= key1 + 1270798007 + key2;
                int mixed = key + (-420431836 - key1 - key2) ^ (-1767016939 ^ key1) + key2;
                int step = -348059826 + key1 - key2;
                ScanContext context = new ScanContext(348059941 - key1 | key2);
                context.Seed = mixed;
                IEnumerator<int> cursor = ((IEnumerable<int>) context).GetEnumerator();
                try
                {
                    while (((IEnumerator) cursor).MoveNext())
                    {
                        int value = cursor.Current;
                        mixed ^= value - step;
                        step -= 3 + mixed >> 8;
                    }
                }
                finally
                {
                    if (cursor != null)
                        cursor.Dispose();
                }
                key ^= (key1 + -347693045 ^ key2) + -~~-(-~~-~-~(-927139861 ^ key1 | key2));
                int adjustment = ((key1 ^ 927163530) - key2) * mixed % (375801620 - key1 + key2);
                key ^= -~-~~-(-~~(-972682944 + key1 + key2));
                key += adjustment;
                EmbeddedStrings.state = EmbeddedStrings.state & (-994117223 - key1 ^ key2) ^ -348053155 + key1 - key2;
                EmbeddedStrings.streamKey = key;
                if (((int) EmbeddedStrings.origin & -~-~~-(-~~(348059928 - key1 | key2))) == 0)
                    EmbeddedStrings.state = key1 + -348103277 ^ key2;
            }
            else
            {
                key = EmbeddedStrings.streamKey;
            }
            if (EmbeddedStrings.state == 348103905 - key1 + key2)
            {
                text = new string(new char[3]
                {
                    (char) (key1 + -348059855 ^ key2),
                    '0',
                    (char) (-951822721 - key1 - key2)
                });
                return text;
            }
            int position = id ^ (key1 ^ 1910871149 ^ key2) ^ key;
            position ^= 1455099789 + key1 + key2;
            EmbeddedStrings.reader.GetStream().Position = (long) position;
            byte[] entryKey;
            if (EmbeddedStrings.sharedKey != null)
            {
                entryKey = EmbeddedStrings.sharedKey;
            }
            else
            {
                short entryKeyLength;
                if ((int) EmbeddedStrings.fixedKeyLength == -1)
                    entryKeyLength = (short) (EmbeddedStrings.reader.ReadInt16() ^ -951792978 - key1 - key2 ^ position);
                else
                    entryKeyLength = EmbeddedStrings.fixedKeyLength;
                if (entryKeyLength == (short) 0)
                {
                    entryKey = null;
                }
                else
                {
                    entryKey = EmbeddedStrings.reader.ReadBytes(entryKeyLength);
                    for (int index = 0; index != entryKey.Length; ++index)
                        entryKey[index] ^= (byte) (EmbeddedStrings.streamKey >> ((index & 3) << 3));
                }
            }
            int length = EmbeddedStrings.reader.ReadInt32() ^ position ^ -~~-~-~-~(key1 ^ 84508035 ^ key2) ^ key;
            if (length == (348059941 - key1 | key2))
            {
                byte[] redirect = EmbeddedStrings.reader.ReadBytes(4);
                id = (key1 ^ 1224318590) - key2 ^ key;
                id = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -id;
                text = EmbeddedStrings.cache.Find(id);
                if (text != null)
                    return text;
                continue;
            }
            bool isAscii = (length & 884930855 - key1 + key2) != 0;
            bool noIntern = (length & key1 + -1195660839 + key2) != 0;
            bool compressed = (length & (key1 ^ 2000881959 ^ key2)) != 0;
            length &= -683387354 - key1 - key2;
            byte[] data = EmbeddedStrings.reader.ReadBytes(length);
            byte salt = entryKey[1];
            int count = data.Length;
            byte last = (byte) (count + 11 ^ 7 + salt);
            uint rng = (entryKey[0] | (uint) entryKey[2] << 8) + ((uint) last << 3);
            ushort bits = (ushort) 0;
            for (int index = 0; index < count; ++index)
            {
                if ((1 & index) == 0)
                {
                    rng = rng * (uint) (926960346 ^ key1 ^ key2) + (uint) (key1 + 954353820 + key2);
                    bits = (ushort) (rng >> 16);
                }
                byte mask = (byte) bits;
                bits >>= 8;
                byte cipher = data[index];
                data[index] = (byte) (salt ^ cipher ^ last + 3 ^ mask);
                last = cipher;
            }
            if (!(EmbeddedStrings.publicKeyToken == null) != !(EmbeddedStrings.state == -950214995 - key1 - key2))
            {
                for (int index = 0; index < length; ++index)
                {
                    byte tokenByte = EmbeddedStrings.publicKeyToken[index & 7];
                    tokenByte = (byte) (tokenByte << 3 | tokenByte >> 5);
                    data[index] = (byte) (data[index] ^ tokenByte);
                }
            }
            int marker = EmbeddedStrings.state - 12;
            byte[] buffer;
            int outputLength;
            if (!compressed)
            {
                outputLength = length;
                buffer = data;
            }
            else
            {
                outputLength = data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24;
                buffer = new byte[outputLength];
                EmbeddedStrings.Decompress(data, 4, buffer);
            }
            string str;
            if (isAscii && marker == (key1 ^ 928743773 ^ key2))
            {
                char[] chars = new char[outputLength];
                for (int index = 0; index < outputLength; ++index)
                    chars[index] = (char) buffer[index];
                str = new string(chars);
            }
            else
                str = Encoding.Unicode.GetString(buffer, 0, buffer.Length);
            marker += key1 + 951822936 + key2 + (3 & marker) << 5;
            if (marker != -950210879 - key1 - key2)
            {
                int number = id + length ^ (key1 + -347390639 ^ key2) ^ marker & 348061236 - key1 + key2;
                StringBuilder formatBuilder = new StringBuilder();
                int formatChar = (key1 ^ 927140223) - key2;
                formatBuilder.Append((char) (byte) formatChar);
                str = number.ToString(formatBuilder.ToString());
            }
            if (!noIntern)
            {
                str = string.Intern(str);
                EmbeddedStrings.cache.Insert(id, str);
            }
            text = str;
            return text;
        }
    }

    private static void Decompress(byte[] input, int offset, byte[] output)
    {
        int position = 0;
        int mask = 128;
        int flags = 0;
        int length = output.Length;
        while (position < length)
        {
            if ((mask = mask << 1) == 256)
            {
                mask = 1;
                flags = (int) input[offset++];
            }
            if ((flags & mask) != 0)
            {
                int count = ((int) input[offset] >> 2) + 3;
                int distance = ((int) input[offset] << 8 | (int) input[offset + 1]) & 1023;
                offset += 2;
                int source = position - distance;
                if (source < 0)
                    return;
                while ((count = count - 1) >= 0 && position < length)
                    output[position++] = output[source++];
            }
            else
                output[position++] = input[offset++];
        }
    }

    internal sealed class StringCache
    {
        private StringCache.CacheEntry[] entries;
        private int count;

        public StringCache()
        {
            this.entries = new StringCache.CacheEntry[16];
        }

        public StringCache(int expected)
        {
            int capacity = 16;
            for (expected <<= 1; capacity < expected && capacity > 0; capacity <<= 1)
                ;
            if (capacity < 0)
                capacity = 16;
            this.entries = new StringCache.CacheEntry[capacity];
        }

        public int GetUsedSlots()
        {
            return this.count;
        }

        private void Grow()
        {
            StringCache.CacheEntry[] slots = this.entries;
            int oldLength = slots.Length;
            int newLength = oldLength * 2;
            if (newLength <= 0)
                return;
            StringCache.CacheEntry[] grown = new StringCache.CacheEntry[newLength];
            int used = 0;
            for (int from = 0; from < oldLength; ++from)
            {
                if (slots[from].Value != null)
                {
                    int hash = slots[from].Hash;
                    int to = hash & newLength - 1;
                    while (grown[to].Value != null)
                    {
                        if (++to >= newLength)
                            to = 0;
                    }
                    grown[to].Value = slots[from].Value;
                    grown[to].Hash = hash;
                    ++used;
                }
            }
            this.entries = grown;
            this.count = used;
        }

        public string Find(int key)
        {
            StringCache.CacheEntry[] slots = this.entries;
            int length = slots.Length;
            int index = key & length - 1;
            string str = (string) null;
            while (true)
            {
                if (slots[index].Hash == key)
                {
                    str = slots[index].Value;
                    break;
                }
                if (slots[index].Value == null)
                    break;
                if (++index >= length)
                    index = 0;
            }
            return str;
        }

        public void Insert(int key, string value)
        {
            StringCache.CacheEntry[] slots = this.entries;
            int length = slots.Length;
            int limit = length >> 1;
            int index = key & length - 1;
            while (true)
            {
                int hash = slots[index].Hash;
                bool isEmpty = slots[index].Value == null;
                if (hash == key || isEmpty)
                {
                    slots[index].Value = value;
                    if (isEmpty)
                    {
                        slots[index].Hash = key;
                        ++this.count;
                        if (this.count > limit)
                            this.Grow();
                    }
                    return;
                }
                ++index;
                if (index >= length)
                    index = 0;
            }
        }

        internal struct CacheEntry
        {
            public int Hash;
            public string Value;
        }
    }

    private sealed class ResourceReader
    {
        private Stream stream;
        private byte[] buffer;

        public ResourceReader(Stream stream)
        {
            this.stream = stream;
            this.buffer = new byte[4];
        }

        public Stream GetStream()
        {
            return this.stream;
        }

        public short ReadInt16()
        {
            this.Fill(2);
            return (short) ((int) this.buffer[0] | (int) this.buffer[1] << 8);
        }

        public int ReadInt32()
        {
            this.Fill(4);
            return (int) this.buffer[0] | (int) this.buffer[1] << 8 | (int) this.buffer[2] << 16 | (int) this.buffer[3] << 24;
        }

        private void ThrowEndOfStream()
        {
            throw new EndOfStreamException();
        }

        private void Fill(int bufferLength)
        {
            int filled = 0;
            int read = 0;
            if (bufferLength == 1)
            {
                int value = this.stream.ReadByte();
                if (value == -1)
                    this.ThrowEndOfStream();
                this.buffer[0] = (byte) value;
            }
            else
            {
                do
                {
                    read = this.stream.Read(this.buffer, filled, bufferLength - filled);
                    if (read == 0)
                        this.ThrowEndOfStream();
                    filled += read;
                }
                while (filled < bufferLength);
            }
        }

        public void CloseStream()
        {
            Stream stream = this.stream;
            this.stream = (Stream) null;
            if (stream != null)
                stream.Close();
            this.buffer = (byte[]) null;
        }

        public byte[] ReadBytes(int length)
        {
            if (length < 0)
                throw new ArgumentOutOfRangeException();
            byte[] buffer = new byte[length];
            int total = 0;
            do
            {
                int read = this.stream.Read(buffer, total, length);
                if (read == 0)
                    break;
                total += read;
                length -= read;
            }
            while (length > 0);
            if (total != buffer.Length)
            {
                byte[] dst = new byte[total];
                Buffer.BlockCopy(buffer, 0, dst, 0, total);
                buffer = dst;
            }
            return buffer;
        }
    }
}
