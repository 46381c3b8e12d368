/*
 * Exact rational number with a BigInteger numerator and denominator, plus the arithmetic and
 * ordering operators used for the interval computations. Every arithmetic result goes through
 * Reduce, which divides out the greatest common divisor in place and returns the same object. 0/0
 * gets special handling in addition, subtraction and Reduce.
 */
using System.Numerics;

namespace Arithmetic.Shared
{
    public class BigFraction
    {
        public BigInteger Num { get; set; }
        public BigInteger Denum { get; set; }

        public BigFraction() { }

        public BigFraction(BigInteger num, BigInteger denum)
        {
            Num = num;
            Denum = denum;
        }

        public static BigFraction operator + (BigFraction left, BigFraction right)
        {
            var result = new BigFraction();
            if (left.Denum == right.Denum)
            {
                result.Num = left.Num + right.Num;
                result.Denum = left.Denum;
                result.Reduce();
            }
            // When exactly one operand is 0/0, the other operand is reduced and returned as the
            // same object, so the caller and the result share one instance. Otherwise the
            // cross-multiplied sum is used, e.g. 1/2 + 1/3 = (3+2)/6 = 5/6.
            if (left.Num == 0 && left.Denum == 0 && (right.Num != 0 || right.Denum != 0)) return right.Reduce();
            else if (right.Num == 0 && right.Denum == 0 && (left.Num != 0 || left.Denum != 0)) return left.Reduce();
            else
            {
                result.Num = (left.Num * right.Denum) + (right.Num * left.Denum);
                result.Denum = left.Denum * right.Denum;
                return result.Reduce();
            }
        }

        public static BigFraction operator - (BigFraction left, BigFraction right)
        {
            var result = new BigFraction();
            if (left.Denum == right.Denum)
            {
                result.Num = left.Num - right.Num;
                result.Denum = left.Denum;
                result.Reduce();
            }
            if (left.Num == 0 && left.Denum == 0 && (right.Num != 0 || right.Denum != 0)) return right.Reduce();
            else if (right.Num == 0 && right.Denum == 0 && (left.Num != 0 || left.Denum != 0)) return left.Reduce();
            else
            {
                // Same cross-multiplication as addition, e.g. 1/2 - 1/3 = (3-2)/6 = 1/6.
                result.Num = left.Num * right.Denum - right.Num * left.Denum;
                result.Denum = left.Denum * right.Denum;
                return result.Reduce();
            }
        }

        public static BigFraction operator * (BigFraction left, BigFraction right)
        {
            var result = new BigFraction();
            result.Num = left.Num * right.Num;
            result.Denum = left.Denum * right.Denum;
            return result.Reduce();
        }

        public static BigFraction operator / (BigFraction left, BigFraction right)
        {
            var result = new BigFraction();
            result.Num = left.Num * right.Denum;
            // Multiplies by the reciprocal: (1/4) / (1/2) = 2/4, reduced to 1/2.
            result.Denum = left.Denum * right.Num;
            return result.Reduce();
        }

        public static bool operator > (BigFraction left, BigFraction right)
        {
            if (left.Denum == right.Denum)
                return left.Num > right.Num;
            // Cross-multiplication orders the fractions correctly only while both denominators are
            // positive. Against 0/0 both products are zero, so 0/0 compares as equal to any
            // fraction, and the decoder's >= test on a frame starting at 0/0 always passes.
            return left.Num * right.Denum > right.Num * left.Denum;
        }

        public static bool operator < (BigFraction left, BigFraction right)
        {
            if (left.Denum == right.Denum)
                return left.Num < right.Num;
            return left.Num * right.Denum < right.Num * left.Denum;
        }

        public static bool operator >= (BigFraction left, BigFraction right)
        {
            if (left.Denum == right.Denum)
                return left.Num >= right.Num;
            return left.Num * right.Denum >= right.Num * left.Denum;
        }

        public static bool operator <= (BigFraction left, BigFraction right)
        {
            if (left.Denum == right.Denum)
                return left.Num <= right.Num;
            return left.Num * right.Denum <= right.Num * left.Denum;
        }

        public BigFraction Reduce()
        {
            // GreatestCommonDivisor(0, 0) is 0, so 0/0 is returned unchanged to avoid dividing by
            // zero.
            if (Num == 0 && Denum == 0)
                return this;
            // The gcd is never negative, so signs stay where they are: 6/8 becomes 3/4, and 0/5
            // becomes 0/1.
            var gcd = BigInteger.GreatestCommonDivisor(Num, Denum);
            Denum /= gcd;
            Num /= gcd;
            return this;
        }

        public override string ToString() => $"{Num}/{Denum}";
    }
}
