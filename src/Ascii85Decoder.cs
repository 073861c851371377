using System;
using System.IO;

static internal class Ascii85Decoder
{
    /// <summary>
    /// Decodes Ascii85 with no delimiters: each five characters from '!' to 'u' give four
    /// big-endian bytes, and whitespace throws.
    /// </summary>
    public static byte[] Decode(string encoded)
    {
        if (encoded == null)
            throw new Exception();

        uint[] pow85 = Pow85;

        var decoded = new MemoryStream(encoded.Length * 4 / 5);
        try
        {
            int i = 0;
            uint tuple = 0;
            foreach (var c in encoded)
            {
                // 'z' stands for four zero bytes only at a group boundary; mid-group it fails the
                // range check below.
                if (c == 'z' && i == 0)
                {
                    WriteTuple(decoded, tuple, 0);
                    continue;
                }

                if (c < '!' || c > 'u')
                    throw new Exception();

                // checked is needed because "uuuuu" gives 84 × (85^4 + 85^3 + 85^2 + 85 + 1) =
                // 4437053124, more than uint.MaxValue, so it throws OverflowException.
                tuple = checked(tuple + (uint)(pow85[i] * (c - '!')));

                if (++i == 5)
                {
                    WriteTuple(decoded, tuple, 0);
                    i = 0;
                    tuple = 0;
                }
            }

            // One leftover character holds less than one byte, so it is rejected.
            if (i == 1)
                throw new Exception();

            // Pad with 'u' (84) and then drop 5 - i bytes: for example, three characters give two
            // bytes.
            if (i > 1)
            {
                // Pad the remainder with u's
                for (int j = i; j < 5; j++)
                    tuple = checked(tuple + 84u * pow85[j]);

                WriteTuple(decoded, tuple, 5 - i);
            }

            return decoded.ToArray();
        }
        finally
        {
            decoded.Dispose();
        }
    }

    /// <summary>
    /// Writes big-endian. bytes is how many low-order bytes to leave out (0 to 3); any other value
    /// writes all four.
    /// </summary>
    private static void WriteTuple(Stream target, uint value, int bytes)
    {
        target.WriteByte((byte)(value >> 24));
        if (bytes == 3) return;

        target.WriteByte((byte)((value >> 16) & 0xFF));
        if (bytes == 2) return;

        target.WriteByte((byte)((value >> 8) & 0xFF));
        if (bytes == 1) return;

        target.WriteByte((byte)(value & 0xFF));
    }

    private static readonly uint[] Pow85 = new uint[]
                 {
                     85 * 85 * 85 * 85,
                     85 * 85 * 85,
                     85 * 85,
                     85,
                     1
                 };
}
