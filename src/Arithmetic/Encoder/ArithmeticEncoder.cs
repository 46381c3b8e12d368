/*
 * Compresses a non-empty string into one exact fraction. It counts each character, turns the
 * counts into probabilities over the text length, and gives each character a consecutive interval
 * of [0,1). Encode narrows an interval once per character and returns its lower end. A decoder
 * needs that fraction and the Frequencies table, in the same key order, to undo it.
 */
using Arithmetic.Shared;
using System.Linq;
using System;
using System.Collections.Generic;

namespace Arithmetic.Encoder
{
    public class ArithmeticEncoder
    {
        public string Data { get; private set; }
        public Dictionary<char, Frame> Frames { get; private set; }
        public Dictionary<char, BigFraction> Probabilities { get; private set; }
        public Dictionary<char, int> Frequencies { get; private set; }
        public char[] Alphabet { get => Frequencies.Keys.ToArray(); }

        public ArithmeticEncoder(string text)
        {
            if (string.IsNullOrEmpty(text))
                throw new InvalidOperationException("Как кодировать информацию, если ее нет?");
            Data = text;
            InitFrequencies();
            InitProbabilities();
            InitFrames();
        }

        public BigFraction Encode()
        {
            BigFraction @base = new BigFraction(0, 1);
            BigFraction range = new BigFraction(1, 1);
            foreach (var c in Data)
            {
                // @base and range hold the current lower and upper bounds, and both new bounds are
                // computed from the old ones before either is overwritten. For "ab", a gives
                // [0,1/2) and b then gives [1/4,1/2), so Encode returns 1/4.
                var upper = @base + (range - @base) * Frames[c].right;
                var low = @base + (range - @base) * Frames[c].left;
                @base = low;
                range = upper;
            }
            return @base;
        }

        private void InitFrequencies()
        {
            Frequencies = new Dictionary<char, int>();
            foreach (var c in Data)
            {
                if (Frequencies.ContainsKey(c))
                    Frequencies[c]++;
                else
                    Frequencies.Add(c, 1);
            }
        }

        private void InitProbabilities()
        {
            Probabilities = new Dictionary<char, BigFraction>();
            foreach (var c in Alphabet)
                Probabilities.Add(c, new BigFraction(Frequencies[c], Data.Length));
        }

        private void InitFrames()
        {
            Frames = new Dictionary<char, Frame>();
            // 0/0 starts the first frame; the + and - operators return the other operand when one
            // side is 0/0, so here it acts as zero.
            var @base = new BigFraction(0, 0);
            foreach (var c in Alphabet)
            {
                var frame = new Frame();
                frame.left = @base;
                frame.right = @base + Probabilities[c];
                @base = frame.right;
                Frames.Add(c, frame);
            }
        }
    }
}
