/*
 * Console front end that either compresses a text file into a binary file of frequencies plus
 * code, or reads such a file back and writes the decoded text. The user picks an option, then
 * gives an input path and then an output path.
 */
using Arithmetic.Shared;
using Arithmetic.Encoder;
using System;
using Arithmetic.Decoder;

namespace Arithmetic
{
    class Program
    {
        public static void Main(string[] args)
        {
            Console.WriteLine("Предусловие: поддерживаются только файлы формата .txt");
            Console.WriteLine("Поддерживаются только абсолютные пути.");
            Console.WriteLine("Выберите опцию:" + '\n' + "1 - Запаковка" + '\n' + "2 - Распаковка");
            // int.Parse throws on non-numeric input, and any number other than 1 or 2 throws
            // ArgumentException before a path is requested.
            var option = int.Parse(Console.ReadLine());
            if (option != 1 && option != 2)
                throw new ArgumentException("option");
            Console.WriteLine("Укажите путь к файлу...");
            switch (option)
            {
                case 1:
                    var textPath = Console.ReadLine();
                    var str = IOHelper.ReadFileAsString(textPath);
                    var encoder = new ArithmeticEncoder(str);
                    var code = encoder.Encode();
                    Console.WriteLine("Укажите путь к результирующему файлу...");
                    var resultPath = Console.ReadLine();
                    // The frequency table is stored next to the code because the decoder needs it
                    // to rebuild the same intervals.
                    IOHelper.WriteToFile(code, encoder.Frequencies, resultPath);
                    break;
                case 2:
                    var path = Console.ReadLine();
                    var tuple = IOHelper.ReadFractionFromFile(path);
                    var decoder = new ArithmeticDecoder(tuple.fraction, tuple.freq);
                    var decodedStr = decoder.Decode();
                    Console.WriteLine("Укажите путь к декодированному файлу...");
                    var decodedPath = Console.ReadLine();
                    IOHelper.WriteStringToFile(decodedStr, decodedPath);
                    break;
            }
        }
    }
}
