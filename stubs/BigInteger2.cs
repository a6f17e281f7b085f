// 替身: BigInteger2 大整数库, 建在 System.Numerics.BigInteger 上, 不可变。
namespace BigInteger2
{
    public class BigInteger
    {
        private readonly System.Numerics.BigInteger value;

        public BigInteger()
        {
        }

        public BigInteger(long v)
        {
            value = v;
        }

        public BigInteger(string v) : this(v, 10)
        {
        }

        public BigInteger(string v, int radix)
        {
            foreach (char c in v.TrimStart('-'))
            {
                value = value * radix + (char.IsDigit(c) ? c - '0' : char.ToLower(c) - 'a' + 10);
            }
            if (v.StartsWith("-"))
            {
                value = -value;
            }
        }

        private BigInteger(System.Numerics.BigInteger v)
        {
            value = v;
        }

        public static implicit operator BigInteger(long v)
        {
            return new BigInteger(v);
        }

        public static BigInteger operator +(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.value + b.value);
        }

        public static BigInteger operator -(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.value - b.value);
        }

        public static BigInteger operator *(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.value * b.value);
        }

        public static BigInteger operator /(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.value / b.value);
        }

        public static bool operator <(BigInteger a, BigInteger b)
        {
            return a.value < b.value;
        }

        public static bool operator >(BigInteger a, BigInteger b)
        {
            return a.value > b.value;
        }

        public static bool operator <=(BigInteger a, BigInteger b)
        {
            return a.value <= b.value;
        }

        public static bool operator >=(BigInteger a, BigInteger b)
        {
            return a.value >= b.value;
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }
}
