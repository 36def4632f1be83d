/*
 * Converts between .NET characters and a seven-bit alphabet of code values 0 to 127, one byte per
 * code, through two lookup tables built once in the constructor. Encoding looks each character up
 * in a character-to-bytes table and silently drops any character the table lacks. Decoding walks
 * the bytes, skips any above 127, and treats 27 as an escape that joins with the next byte into a
 * larger lookup key. GetBytes and GetChars first call their matching count methods to check that
 * the destination array has room before anything is written.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// Derives from Encoding, so the string-level helpers of the base class end up in the array
    /// overrides below.
    /// </summary>
    public class GsmEncoding : Encoding
    {
        /// <summary>
        /// Encoding table: each character maps to the byte sequence written for it. Every entry
        /// filled in PopulateDictionaries is one byte long, and byte 27 is never a value.
        /// </summary>
        private SortedDictionary<char, byte[]> _charToByte;
        /// <summary>
        /// Decoding table keyed by a uint. A single byte b uses key b, and a two-byte sequence (x,
        /// y) uses key x * 255 + y. So escape 27 followed by y gives 6885 + y, the offset GetChars
        /// adds.
        /// </summary>
        private SortedDictionary<uint, char> _byteToChar;

        /// <summary>
        /// Constructs new instance of the <see cref="GsmEncoding"/> class.
        /// </summary>
        public GsmEncoding()
            : base()
        {
            // Both tables must exist before any conversion runs, because every override reads them
            // without a null check.
            PopulateDictionaries();
        }

        /// <summary>
        /// Sums the lengths of the mapped sequences, so it matches exactly what GetBytes writes.
        /// Unmapped characters add nothing, and "A€" counts 1.
        /// </summary>
        public override int GetByteCount(char[] chars, int index, int count)
        {
            int byteCount = 0;
            if (chars == null)
                throw new ArgumentNullException("chars");
            // index may equal chars.Length, but only together with count 0, which describes an
            // empty range.
            if(index<0 || index>chars.Length)
                throw new ArgumentOutOfRangeException("index");
            if (count<0 || count>(chars.Length-index))
                throw new ArgumentOutOfRangeException("count");
            for (int i = index; i < (index + count); i++)
            {
                // ContainsKey followed by the indexer does two tree lookups per character in the
                // SortedDictionary.
                if (_charToByte.ContainsKey(chars[i]))
                    byteCount += _charToByte[chars[i]].Length;
            }
            return byteCount;
        }

        /// <summary>
        /// Writes the mapped sequences back to back from byteIndex on and returns the number
        /// written. For "A£" it writes {65, 1} and returns 2, and characters with no entry are
        /// skipped without a placeholder.
        /// </summary>
        public override int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex)
        {
            int byteCount = 0;
            if (chars == null)
                throw new ArgumentNullException("chars");
            if (bytes == null)
                throw new ArgumentNullException("bytes");
            if (charIndex < 0 || charIndex > chars.Length)
                throw new ArgumentOutOfRangeException("charIndex");
            if (charCount < 0 || charCount > (chars.Length - charIndex))
                throw new ArgumentOutOfRangeException("charCount");
            if (byteIndex < 0 || byteIndex > bytes.Length)
                throw new ArgumentOutOfRangeException("byteIndex");
            // Checks the full output size before the loop, so a short buffer throws with nothing
            // written instead of failing partway through.
            if (byteIndex + GetByteCount(chars, charIndex, charCount) >bytes.Length)
                throw new ArgumentException("bytes array too small", "bytes");

            for (int i = charIndex; i < (charIndex+charCount); i++)
            {
                byte[] byteArray;
                if(_charToByte.TryGetValue(chars[i], out byteArray))
                {
                    // Writes at byteIndex plus the running total. This keeps multi-byte sequences
                    // contiguous even though skipped characters leave no gap.
                    byteArray.CopyTo(bytes,byteIndex+byteCount);
                    byteCount += byteArray.Length;
                }
            }
            return byteCount;
        }

        /// <summary>
        /// Follows the same skip and escape rules as GetChars so the room check there holds. Bytes
        /// above 127 count zero, and an escape with a valid follower counts one character for both
        /// bytes.
        /// </summary>
        public override int GetCharCount(byte[] bytes, int index, int count)
        {
            int charCount = 0;
            if (bytes == null)
                throw new ArgumentNullException("bytes");
            if (index < 0 || index>bytes.Length)
                throw new ArgumentOutOfRangeException("index");
            if (count < 0 || count>(bytes.Length-index))
                throw new ArgumentOutOfRangeException("count");
            for (int i = index; i < (index+count); i++)
            {
                // Bytes 128 to 255 lie outside the seven-bit range and produce nothing, so {65,
                // 200, 66} counts 2.
                if (bytes[i] > 127) //character not present in GSM 7bit alphabet
                    continue;
                else if (bytes[i] == 27)    //extension escape character
                {
                    // Moves past the escape onto its follower. If the follower is also above 127,
                    // the for loop's increment skips it as well, and neither byte is counted.
                    i++;
                    // An escape as the last byte of the range has no follower and counts nothing.
                    if (i < index + count && bytes[i] <= 127)
                        charCount += 1 ; //the extension escape plus the following character 

                }
                else
                    charCount++;
            }
            return charCount;
        }

        /// <summary>
        /// Decodes into chars from charIndex on and returns how many it wrote. Plain bytes go
        /// through the single-byte table, and escape pairs try the two-byte key first.
        /// </summary>
        public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex)
        {
            int charCount = 0;
            if (bytes == null)
                throw new ArgumentNullException("bytes");
            if (chars == null)
                throw new ArgumentNullException("chars");
            if (byteIndex < 0 || byteIndex > bytes.Length)
                throw new ArgumentOutOfRangeException("byteIndex");
            if (byteCount < 0 || byteCount > (bytes.Length - byteIndex))
                throw new ArgumentOutOfRangeException("byteCount");
            if (charIndex < 0 || charIndex > chars.Length)
                throw new ArgumentOutOfRangeException("charIndex");
            // Uses GetCharCount to reject a short destination before any character is stored.
            if (charIndex + GetCharCount(bytes, byteIndex, byteCount) > chars.Length)
                throw new ArgumentException("chars array too small", "chars");

            for (int i = byteIndex; i < (byteIndex + byteCount); i++)
            {
                if (bytes[i] > 127)     //character not present in GSM 7bit alphabet
                    continue;
                else if (bytes[i] == 27)    //extension escape character
                {
                    // Consumes the follower here, so the loop's own increment moves past the whole
                    // pair.
                    i++;
                    char charVal;
                    if (i < byteIndex + byteCount && bytes[i] <= 127)
                    {
                        // Builds the two-byte key in the same form PopulateDictionaries uses for
                        // (27, y). For example, 27 then 54 gives 6885 + 54 = 6939.
                        uint keyVal = (uint)(6885 + bytes[i]);
                        if (_byteToChar.TryGetValue(keyVal, out charVal))
                        {
                            chars[charIndex + charCount] = charVal;
                            charCount += 1;
                        }
                        else if (_byteToChar.TryGetValue((uint)bytes[i], out charVal))
                        {
                            chars[charIndex + charCount] = charVal;
                            charCount += 1;
                        }
                      
                    }
                }
                else
                {
                    // The indexer cannot miss here. Every value from 0 to 127 except 27 has an
                    // entry, and 27 and bytes above 127 are handled in the branches above.
                    chars[charIndex + charCount] = _byteToChar[(uint)bytes[i]];
                    charCount++;
                }
            }
            return charCount;
        }

        /// <summary>
        /// Upper bound that allows two bytes per character, the size of an escape pair. The
        /// one-byte entries in the shown table never reach it.
        /// </summary>
        public override int GetMaxByteCount(int charCount)
        {
            if (charCount < 0)
                throw new ArgumentOutOfRangeException("charCount");
            return charCount * 2; //all extended characters using 2 bytes
        }

        /// <summary>
        /// Each byte, or escape pair, yields at most one character, so the byte count bounds the
        /// character count.
        /// </summary>
        public override int GetMaxCharCount(int byteCount)
        {
            if (byteCount < 0)
                throw new ArgumentOutOfRangeException("byteCount");
            return byteCount;
        }

        /// <summary>
        /// Fills the encoding table and then derives the decoding table from it. Dictionary.Add
        /// throws on a duplicate key, so every character and every byte value in the table must be
        /// unique.
        /// </summary>
        private void PopulateDictionaries()
        {
            // New instances replace any earlier tables rather than adding to them.
            _charToByte = new SortedDictionary<char, byte[]>();
            _byteToChar = new SortedDictionary<uint, char>();
            //values as described in ETSI 03.38 version 7.0.1 Release 1998
            _charToByte.Add((char)64, new byte[] { 0 });
            _charToByte.Add('£', new byte[] { 1 });
            _charToByte.Add('$', new byte[] { 2 });
            _charToByte.Add('¥', new byte[] { 3 });
            _charToByte.Add('è', new byte[] { 4 });
            _charToByte.Add('é', new byte[] { 5 });
            _charToByte.Add('ù', new byte[] { 6});
            _charToByte.Add('ì', new byte[] { 7});
            _charToByte.Add('ò', new byte[] { 8 });
            _charToByte.Add('Ç', new byte[] { 9 });
            _charToByte.Add('\n', new byte[] { 10});
            _charToByte.Add('Ø', new byte[] { 11 });
            _charToByte.Add('ø', new byte[] { 12});
            _charToByte.Add('\r', new byte[] { 13 });
            _charToByte.Add('Å', new byte[] { 14});
            _charToByte.Add('å', new byte[] { 15 });
            _charToByte.Add('Δ', new byte[] { 16});
            _charToByte.Add('_', new byte[] { 17 });
            _charToByte.Add('Φ', new byte[] { 18});
            _charToByte.Add('Γ', new byte[] { 19 });
            _charToByte.Add('Λ', new byte[] { 20 });
            _charToByte.Add('Ω', new byte[] { 21 });
            _charToByte.Add('Π', new byte[] { 22 });
            _charToByte.Add('Ψ', new byte[] { 23 });
            _charToByte.Add('Σ', new byte[] { 24 });
            _charToByte.Add('Θ', new byte[] { 25 });
            _charToByte.Add('Ξ', new byte[] { 26 });
            _charToByte.Add('Æ', new byte[] { 28 });
            _charToByte.Add('æ', new byte[] { 29 });
            _charToByte.Add('ß', new byte[] { 30 });
            _charToByte.Add('É', new byte[] { 31 });
            _charToByte.Add(' ', new byte[] { 32 });
            _charToByte.Add('!', new byte[] { 33 });
            _charToByte.Add('"', new byte[] { 34 });
            _charToByte.Add('#', new byte[] { 35 });
            _charToByte.Add('¤', new byte[] { 36 });
            _charToByte.Add('%', new byte[] { 37 });
            _charToByte.Add('&', new byte[] { 38 });
            _charToByte.Add((char)39, new byte[] { 39 });
            _charToByte.Add('(', new byte[] { 40 });
            _charToByte.Add(')', new byte[] { 41 });
            _charToByte.Add('*', new byte[] { 42 });
            _charToByte.Add('+', new byte[] { 43 });
            _charToByte.Add(',', new byte[] { 44 });
            _charToByte.Add('-', new byte[] { 45 });
            _charToByte.Add('.', new byte[] { 46 });
            _charToByte.Add('/', new byte[] { 47 });
            _charToByte.Add('0', new byte[] { 48 });
            _charToByte.Add('1', new byte[] { 49 });
            _charToByte.Add('2', new byte[] { 50 });
            _charToByte.Add('3', new byte[] { 51 });
            _charToByte.Add('4', new byte[] { 52 });
            _charToByte.Add('5', new byte[] { 53 });
            _charToByte.Add('6', new byte[] { 54 });
            _charToByte.Add('7', new byte[] { 55 });
            _charToByte.Add('8', new byte[] { 56 });
            _charToByte.Add('9', new byte[] { 57 });
            _charToByte.Add(':', new byte[] { 58 });
            _charToByte.Add(';', new byte[] { 59 });
            _charToByte.Add((char)60, new byte[] { 60 });
            _charToByte.Add((char)61, new byte[] { 61});
            _charToByte.Add((char)62, new byte[] { 62 });
            _charToByte.Add((char)63, new byte[] { 63 });
            // Byte 64 is taken by (char)161, so the character given by (char)64 maps to byte 0
            // above.
            _charToByte.Add((char)161, new byte[] { 64 });
            _charToByte.Add((char)65, new byte[] { 65 });
            _charToByte.Add((char)66, new byte[] { 66 });
            _charToByte.Add((char)67, new byte[] { 67 });
            _charToByte.Add((char)68, new byte[] { 68 });
            _charToByte.Add((char)69, new byte[] { 69 });
            _charToByte.Add((char)70, new byte[] { 70 });
            _charToByte.Add((char)71, new byte[] { 71 });
            _charToByte.Add((char)72, new byte[] { 72 });
            _charToByte.Add((char)73, new byte[] { 73 });
            _charToByte.Add((char)74, new byte[] { 74 });
            _charToByte.Add((char)75, new byte[] { 75 });
            _charToByte.Add((char)76, new byte[] { 76 });
            _charToByte.Add((char)77, new byte[] { 77 });
            _charToByte.Add((char)78, new byte[] { 78 });
            _charToByte.Add((char)79, new byte[] { 79 });
            _charToByte.Add((char)80, new byte[] { 80 });
            _charToByte.Add((char)81, new byte[] { 81 });
            _charToByte.Add((char)82, new byte[] { 82 });
            _charToByte.Add((char)83, new byte[] { 83 });
            _charToByte.Add((char)84, new byte[] { 84 });
            _charToByte.Add((char)85, new byte[] { 85 });
            _charToByte.Add((char)86, new byte[] { 86 });
            _charToByte.Add((char)87, new byte[] { 87 });
            _charToByte.Add((char)88, new byte[] { 88 });
            _charToByte.Add((char)89, new byte[] { 89 });
            _charToByte.Add((char)90, new byte[] { 90 });
            _charToByte.Add((char)196, new byte[] { 91 });
            _charToByte.Add((char)214, new byte[] { 92 });
            _charToByte.Add((char)209, new byte[] { 93 });
            _charToByte.Add((char)220, new byte[] { 94 });
            _charToByte.Add((char)167, new byte[] { 95 });
            _charToByte.Add((char)191, new byte[] { 96 });
            _charToByte.Add((char)97, new byte[] { 97 });
            _charToByte.Add((char)98, new byte[] { 98 });
            _charToByte.Add((char)99, new byte[] { 99 });
            _charToByte.Add((char)100, new byte[] { 100 });
            _charToByte.Add((char)101, new byte[] { 101 });
            _charToByte.Add((char)102, new byte[] { 102 });
            _charToByte.Add((char)103, new byte[] { 103 });
            _charToByte.Add((char)104, new byte[] { 104 });
            _charToByte.Add((char)105, new byte[] { 105 });
            _charToByte.Add((char)106, new byte[] { 106 });
            _charToByte.Add((char)107, new byte[] { 107 });
            _charToByte.Add((char)108, new byte[] { 108 });
            _charToByte.Add((char)109, new byte[] { 109 });
            _charToByte.Add((char)110, new byte[] { 110 });
            _charToByte.Add((char)111, new byte[] { 111 });
            _charToByte.Add((char)112, new byte[] { 112 });
            _charToByte.Add((char)113, new byte[] { 113 });
            _charToByte.Add((char)114, new byte[] { 114 });
            _charToByte.Add((char)115, new byte[] { 115 });
            _charToByte.Add((char)116, new byte[] { 116 });
            _charToByte.Add((char)117, new byte[] { 117 });
            _charToByte.Add((char)118, new byte[] { 118 });
            _charToByte.Add((char)119, new byte[] { 119 });
            _charToByte.Add((char)120, new byte[] { 120 });
            _charToByte.Add((char)121, new byte[] { 121 });
            _charToByte.Add((char)122, new byte[] { 122 });
            _charToByte.Add((char)228, new byte[] { 123 });
            _charToByte.Add((char)246, new byte[] { 124 });
            _charToByte.Add((char)241, new byte[] { 125 });
            _charToByte.Add((char)252, new byte[] { 126 });
            _charToByte.Add((char)224, new byte[] { 127 });

            //Populate _byteToChar dictionary from existing _charToByte dictionary
            foreach(KeyValuePair<char,byte[]> pair in _charToByte)
            {
                // A sequence of any other length would keep key 0 and make Add throw, because byte
                // 0 is already taken.
                uint key = 0;
                if (pair.Value.Length == 1)
                    key = (uint)pair.Value[0];
                else if (pair.Value.Length == 2)
                    key = (uint)(pair.Value[0] * 255 + pair.Value[1]);
                _byteToChar.Add(key, pair.Key);
            }
            // Adds one escape-pair key (27, 54) by hand. Since no table entry is two bytes long,
            // this is the only key GetChars can match on its first lookup.
            _byteToChar.Add(6939, ' '); //missing characters required for completeness
        }

    }
}
