/*
 * Checks BigFraction arithmetic and comparison through expected ToString output in "num/den" form.
 * The cases show that results come back reduced and that a 0/0 operand drops out of sums and
 * differences. They also show that comparisons treat 0/0 as lower than or equal to any fraction.
 */
using Arithmetic.Shared;
using Xunit;

namespace Arithmetic.Tests
{
    public class BigFractionTests
    {
        private static BigFraction F(int num, int denum) => new BigFraction(num, denum);

        [Fact]
        public void Arithmetic_ReducesItsResults()
        {
            Assert.Equal("1/2", (F(1, 3) + F(1, 6)).ToString());
            Assert.Equal("1/2", (F(1, 4) + F(1, 4)).ToString());
            Assert.Equal("1/6", (F(1, 2) - F(1, 3)).ToString());
            Assert.Equal("-1/6", (F(1, 3) - F(1, 2)).ToString());
            Assert.Equal("1/3", (F(2, 3) * F(3, 6)).ToString());
            // 1/2 divided by 1/4 is 2, which prints with denominator 1 as "2/1".
            Assert.Equal("2/1", (F(1, 2) / F(1, 4)).ToString());
        }

        [Fact]
        public void ZeroOverZeroStart_IsLeftOutOfSumsAndDifferences()
        {
            Assert.Equal("1/3", (F(0, 0) + F(2, 6)).ToString());
            Assert.Equal("1/3", (F(2, 6) + F(0, 0)).ToString());
            Assert.Equal("1/1", (F(1, 1) - F(0, 0)).ToString());
            Assert.Equal("0/0", (F(0, 0) + F(0, 0)).ToString());
            // Multiplication binds first, so the test expects the product with 0/0 to drop out and
            // leave 1/4.
            Assert.Equal("1/4", (F(1, 4) + F(3, 4) * F(0, 0)).ToString());
        }

        [Fact]
        public void Comparisons_CrossMultiplyAndTakeZeroOverZeroAsLowestBound()
        {
            Assert.True(F(1, 3) < F(1, 2));
            // The cross products 2·2 and 1·4 are both 4, so 2/4 and 1/2 are equal: <= holds here,
            // and > fails further down.
            Assert.True(F(2, 4) <= F(1, 2));
            Assert.True(F(1, 2) >= F(2, 4));
            Assert.True(F(3, 4) > F(1, 2));
            Assert.False(F(1, 2) > F(2, 4));
            Assert.True(F(0, 1) >= F(0, 0));
            Assert.True(F(1, 2) >= F(0, 0));
            Assert.False(F(1, 2) < F(0, 0));
        }
    }
}
