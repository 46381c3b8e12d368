/*
 * Rebuilds text from a fraction and a letter-frequency table. The constructor turns counts into
 * probabilities and then into consecutive intervals. Decode repeatedly finds the interval holding
 * the code, emits its letter and rescales the code back onto [0,1). Intervals follow the order of
 * the Frequencies keys, so decoding matches encoding only when that order equals the encoder's.
 */
using Arithmetic.Encoder;
using Arithmetic.Shared;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Arithmetic.Decoder
{
    public class ArithmeticDecoder
    {
        public Dictionary<char, int> Frequencies { get; set; }
        public BigFraction Code { get; set; }
        public Dictionary<char, Frame> Frames { get; private set; }
        public Dictionary<char, BigFraction> Probabilities { get; private set; }
        public char[] Alphabet { get => Frequencies.Keys.ToArray(); }

        public ArithmeticDecoder(BigFraction code, Dictionary<char, int> freq)
        {
            this.Code = code;
            this.Frequencies = freq;
            InitProbabilities();
            // Must follow InitProbabilities, since each frame's width is read from Probabilities.
            InitFrames();
        }

        public string Decode()
        {
            var countOfLetters = Frequencies.Values.Sum();
            var code = this.Code;
            StringBuilder sb = new StringBuilder();
            int t = 0;

            while (t < countOfLetters)
            {
                foreach (var letter in Alphabet)
                    if (code >= Frames[letter].left && code < Frames[letter].right)
                    {
                        sb.Append(letter);
                        // Maps the code from the letter's interval back onto [0,1). For text "ab",
                        // code 1/4 lies in a's frame [0;1/2) and becomes 1/4 ÷ 1/2 = 1/2, which
                        // then falls in b's frame [1/2;1).
                        code = (code - Frames[letter].left) / Probabilities[letter];
                        break;
                    }
                // t advances even when no frame holds the code, so at most the total letter count
                // is emitted.
                t++;
            }
            return sb.ToString();
        }

        private void InitFrames()
        {
            Frames = new Dictionary<char, Frame>();
            var @base = new BigFraction(0, 0);
            foreach (var letter in Alphabet)
            {
                var frame = new Frame();
                frame.left = @base;
                frame.right = @base + Probabilities[letter];
                @base = frame.right;
                Frames.Add(letter, frame);
            }
        }

        private void InitProbabilities()
        {
            Probabilities = new Dictionary<char, BigFraction>();
            int countOfLetters = Frequencies.Values.Sum();
            foreach (var letter in Alphabet)
                Probabilities.Add(letter, new BigFraction(Frequencies[letter], countOfLetters));
        }
    }
}
