/*
 * Reads and writes the program's two file kinds: UTF-8 text, and a binary file holding the
 * frequency table followed by the code fraction. The binary layout is an Int32 letter count. Each
 * letter then follows as either a UTF-8 char or a 0xFF byte with a UInt16 code unit, and then its
 * Int32 frequency. Last come the numerator and the denominator, each as an Int32 byte length
 * followed by BigInteger bytes. WriteToFile and ReadFractionFromFile must keep this layout and the
 * letter order in step.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace Arithmetic.Shared
{
    public static class IOHelper
    {
        public static string ReadFileAsString(string path)
        {
            if (!File.Exists(path))
                throw new FileNotFoundException($"Файл '{path}' не существует.");
            return File.ReadAllText(path, Encoding.UTF8);
        }

        public static void WriteStringToFile(string str, string path)
        {
            // Existing output is not overwritten: this check throws first, and FileMode.CreateNew
            // also throws if the file appears in between.
            if (File.Exists(path))
                throw new FileNotFoundException($"Файл '{path}' уже существует.");
            using (var fileStream = new FileStream(path, FileMode.CreateNew))
            {
                using (var streamWriter = new StreamWriter(fileStream))
                {
                    streamWriter.Write(str);
                }
            }
        }

        public static void WriteToFile(BigFraction code, Dictionary<char, int> freq, string path)
        {
            using (var fileStream = new FileStream(path, FileMode.OpenOrCreate))
            {
                using (var writer = new BinaryWriter(fileStream))
                {
                    writer.Write(freq.Keys.Count); //write count of different letters
                    // Letters are written in the key order of freq, which becomes the decoder's
                    // alphabet order and so its interval layout.
                    foreach (var key in freq.Keys)
                    { //write for each key letter and frequency
                        if (char.IsSurrogate(key))
                        { //half of a surrogate pair has no UTF-8 form: byte 0xFF, which UTF-8 never holds, then its code
                            writer.Write(byte.MaxValue);
                            writer.Write((ushort)key);
                        }
                        else
                            writer.Write(key);
                        writer.Write(freq[key]);
                    }
                    //write BigFraction
                    writer.Write(code.Num.ToByteArray().Length);
                    // ToByteArray gives little-endian two's-complement bytes, which the
                    // BigInteger(byte[]) constructor in ReadNumerator and ReadDenominator reads
                    // back.
                    writer.Write(code.Num.ToByteArray());
                    writer.Write(code.Denum.ToByteArray().Length);
                    writer.Write(code.Denum.ToByteArray());
                    writer.Flush();
                }
            }
        }

        public static (BigFraction fraction, Dictionary<char, int> freq, int symbolCount) ReadFractionFromFile(string path)
        {
            if (!File.Exists(path))
                throw new FileNotFoundException($"Файл '{path}' не существует.");
            Dictionary<char, int> freqs;
            BigFraction code = new BigFraction();
            int count = 0;
            // The numerator is read before the denominator, matching the write order.
            using (var reader = new BinaryReader(File.Open(path, FileMode.Open)))
            {
                freqs = ReadFrequencies(reader);
                code.Num = ReadNumerator(reader);
                code.Denum = ReadDenominator(reader);
            }
            return (code, freqs, count);
        }

        private static System.Numerics.BigInteger ReadDenominator(BinaryReader reader)
        {
            var sizeOfDenominator = reader.ReadInt32();
            return new System.Numerics.BigInteger(reader.ReadBytes(sizeOfDenominator));
        }

        private static System.Numerics.BigInteger ReadNumerator(BinaryReader reader)
        {
            var sizeOfNumerator = reader.ReadInt32();
            return new System.Numerics.BigInteger(reader.ReadBytes(sizeOfNumerator));
        }

        private static Dictionary<char, int> ReadFrequencies(BinaryReader reader)
        {
            var countOfLetters = reader.ReadInt32();
            var frequencies = new Dictionary<char, int>();
            for (var i = 0; i < countOfLetters; i++)
            {
                // Peeks one byte: 0xFF marks a surrogate half stored as a UInt16. Otherwise the
                // stream steps back so ReadChar decodes the whole UTF-8 sequence starting at that
                // byte.
                var isSurrogate = reader.ReadByte() == byte.MaxValue;
                if (!isSurrogate)
                    reader.BaseStream.Position--;
                var letter = isSurrogate ? (char)reader.ReadUInt16() : reader.ReadChar();
                var frequency = reader.ReadInt32();
                // Add throws ArgumentException if the same letter appears twice in the file.
                frequencies.Add(letter, frequency);
            }
            return frequencies;
        }
    }
}
