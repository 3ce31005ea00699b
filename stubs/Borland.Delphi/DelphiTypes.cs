// Stand-in for the Borland.Delphi runtime's value types ShortString, ByteBool, WordBool and
// LongBool: Delphi's length-prefixed string and its three sizes of boolean.
namespace Borland.Delphi
{
    /// <summary>A string of at most 255 single-byte characters; Data[0] holds the length.</summary>
    public struct ShortString
    {
        /// <summary>Length byte followed by the characters.</summary>
        public byte[] Data;

        /// <summary>The text held.</summary>
        public override string ToString()
        {
            if (Data == null || Data.Length == 0)
            {
                return string.Empty;
            }
            var chars = new char[Data[0]];
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)Data[i + 1];
            }
            return new string(chars);
        }
    }

    /// <summary>A one-byte boolean; any nonzero value is true.</summary>
    public struct ByteBool
    {
        private readonly sbyte value;

        private ByteBool(sbyte value)
        {
            this.value = value;
        }

        /// <summary>The raw value.</summary>
        public static explicit operator sbyte(ByteBool b) => b.value;

        /// <summary>Wraps a raw value.</summary>
        public static explicit operator ByteBool(sbyte v) => new ByteBool(v);
    }

    /// <summary>A two-byte boolean; any nonzero value is true.</summary>
    public struct WordBool
    {
        private readonly short value;

        private WordBool(short value)
        {
            this.value = value;
        }

        /// <summary>The raw value.</summary>
        public static explicit operator short(WordBool b) => b.value;

        /// <summary>Wraps a raw value.</summary>
        public static explicit operator WordBool(short v) => new WordBool(v);
    }

    /// <summary>A four-byte boolean; any nonzero value is true.</summary>
    public struct LongBool
    {
        private readonly int value;

        private LongBool(int value)
        {
            this.value = value;
        }

        /// <summary>The raw value.</summary>
        public static explicit operator int(LongBool b) => b.value;

        /// <summary>Wraps a raw value.</summary>
        public static explicit operator LongBool(int v) => new LongBool(v);
    }
}
