/*
 * Holds one letter's half-open interval [left; right) within [0,1).
 */
using Arithmetic.Shared;

namespace Arithmetic.Encoder
{
    public struct Frame
    {
        public BigFraction left;
        public BigFraction right;

        public override string ToString() => $"[{this.left};{this.right})";
    }
}
