/*
 * Computes powers, logarithms, exponentials and square roots entirely in decimal arithmetic. Pow
 * and Log are the public entry points: Log divides two natural logs, and Pow reduces every
 * positive-base case to exp(y·ln x). Ln, Exp and Sqrt are the private series and iteration
 * routines. They reach each other, and themselves recursively, through the internal one-line
 * wrappers further down. No state is shared apart from the constant convergence tolerance.
 */
using System;

namespace LoanCalculator.Utils
{
    public static class DecimalMath
    {
        /// <summary>
        /// The smallest positive decimal at scale 28. Series and iterations compare their step size
        /// against the running result times this value to decide when further work no longer
        /// changes the answer.
        /// </summary>
        private static readonly decimal DECIMAL_EPSILON = 1E-28m;
        
        /// <summary>
        /// Returns x raised to y, checking special cases before falling through to exp(y·ln x) for
        /// a positive base.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static decimal Pow(decimal x, decimal y)
        {
            // Tested before the zero-base check, so Pow(0, 0) returns 1.
            if (y == 0)
                return 1;
                
            if (x == 0)
            {
                // Zero to a negative power would mean dividing by zero, so it throws instead of
                // returning.
                if (y < 0)
                    throw new ArgumentException("Divide by zero");
                return 0;
            }
                
            if (y == 1)
                return x;
                
            if (y == decimal.MinusOne)
                return Divide(1m, x);
                
            // A negative base is allowed only with an integer exponent; any fractional y throws
            // here.
            if (x < 0)
            {
                if (!IsInteger(y))
                    throw new ArgumentException("Cannot calculate the power of a negative number");
                    
                decimal integerPart;
                decimal fraction = GetFraction(y, out integerPart);
                if (!IsInteger(Multiply(fraction, 2)))
                    throw new ArgumentException("Cannot calculate the power of a negative number");
                    
                // Only an odd power of a negative base is negative.
                decimal power = Power(Negate(x), y);
                // Even y keeps the positive result, odd y negates it. For example, x = -2 and y =
                // 3 gives power = 8; 3/2 = 1.5 is not whole, so the result is -8.
                return IsInteger(Divide(y, 2)) ? power : Negate(power);
            }
                
            // Positive base only. For example, Pow(4, 0.5) evaluates exp(0.5·ln 4) = exp(0.693…) ≈
            // 2.
            decimal ln = NaturalLog(x);
            return Exponential(Multiply(y, ln));
        }
        
        /// <summary>
        /// Change of base: ln(a)/ln(newBase), so Log(8, 2) = 2.079…/0.693… = 3. Base 1 is rejected
        /// because its ln is zero.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static decimal Log(decimal a, decimal newBase)
        {
            if (a <= 0)
                throw new ArgumentException("Logarithm argument must be positive");
                
            if (newBase <= 0 || newBase == 1)
                throw new ArgumentException("Base must be positive and not equal to 1");
                
            return Divide(NaturalLog(a), NaturalLog(newBase));
        }
        
        /// <summary>
        /// Natural log that shrinks its argument toward 1 until the fast series applies. Arguments
        /// above 2 are inverted, those below 0.5 are doubled, and the rest are square-rooted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static decimal Ln(decimal a)
        {
            if (a <= 0)
                throw new ArgumentException("Natural logarithm argument must be positive");
                
            if (a > 0.9m && a < 1.1m)
            {
                // Uses ln(a) = 2·(x + x³/3 + x⁵/5 + …) with x = (a−1)/(a+1). Near 1, x is tiny; a
                // = 1.05 gives x ≈ 0.0244, so terms fall off quickly.
                decimal x = Divide(Subtract(a, 1), Add(a, 1));
                decimal xSquared = Multiply(x, x);
                decimal sum = 0;
                decimal power = x;
                decimal denominator = 1;
                
                for (int i = 0; i < 1000; i++)
                {
                    sum = Add(sum, Divide(power, denominator));
                    power = Multiply(power, xSquared);
                    denominator = Add(denominator, 2);
                    
                    // Breaks once the next term's magnitude drops below sum·DECIMAL_EPSILON;
                    // otherwise it stops after 1000 terms.
                    if (Abs(Divide(power, denominator)) < Multiply(sum, DECIMAL_EPSILON))
                        break;
                }
                
                return Multiply(2, sum);
            }
            
            // ln(a) = −ln(1/a) maps a > 2 into (0, 0.5), which the next branch then doubles
            // upward.
            if (a > 2)
                return Negate(NaturalLog(Divide(1, a)));
                
            if (a < 0.5m)
                return Subtract(NaturalLog(Multiply(a, 2)), NaturalLog(2));
                
            // Covers [0.5, 0.9] and [1.1, 2]; ln a = 2·ln √a. Each root moves a closer to 1, for
            // example 2 → 1.414 → 1.189 → 1.0905, which lands in the series range.
            decimal root = SquareRoot(a);
            return Multiply(2, NaturalLog(root));
        }
        
        /// <summary>
        /// e^a: negative exponents become reciprocals, exponents above 1 are split into equal
        /// parts, and [0, 1] is summed as a Taylor series.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static decimal Exp(decimal a)
        {
            if (a < 0)
                return Divide(1, Exponential(Negate(a)));
                
            if (a > 1)
            {
                // Splits a into ceil(a) equal pieces, each at most 1, and multiplies their
                // exponentials. For a = 2.5: steps = 3, and the result is e^0.8333 cubed.
                int steps = (int)Ceiling(ToDouble(a));
                decimal product = 1;
                
                for (int i = 0; i < steps; i++)
                {
                    product = Multiply(product, Exponential(Divide(a, ToDecimal(steps))));
                }
                
                return product;
            }
                
            // Taylor series Σ aⁱ/i!; each term is the previous one times a/i. It stops when the
            // term is below result·DECIMAL_EPSILON, or after 999 terms.
            decimal result = 1;
            decimal term = 1;
            
            for (int i = 1; i < 1000; i++)
            {
                term = Multiply(term, a / i);
                result = Add(result, term);
                
                if (Abs(term) < Multiply(result, DECIMAL_EPSILON))
                    break;
            }
            
            return result;
        }
        
        /// <summary>
        /// Newton's method for √a, starting with the guess a itself, for example 4 → 2.5 → 2.05 →
        /// 2.0006…. It repeats until a step changes the guess by no more than
        /// guess·DECIMAL_EPSILON. Zero and one return at once, which also keeps zero out of the
        /// division.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static decimal Sqrt(decimal a)
        {
            if (a < 0)
                throw new ArgumentException("Cannot calculate the square root of a negative number");
                
            if (a == 0 || a == 1)
                return a;
                
            decimal guess = a;
            decimal previous;
            
            do
            {
                previous = guess;
                guess = Divide(Add(guess, Divide(a, guess)), 2);
            } while (Abs(Subtract(guess, previous)) > Multiply(guess, DECIMAL_EPSILON));
            
            return guess;
        }
        
        /// <summary>
        /// True when a equals its own floor, so -3 and 4.0 pass and 2.5 does not.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool IsWhole(decimal a) => IsEqual(a, Floor(a));
        
        /// <summary>
        /// Floor rounds toward negative infinity, so -2.5 gives integerPart -3 and a returned
        /// fraction of 0.5, which is never negative.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static decimal GetFraction(decimal a, out decimal integerPart)
        {
            integerPart = Floor(a);
            return Subtract(a, integerPart);
        }
        
        /// <summary>
        /// One-operation wrappers. Power, NaturalLog, Exponential and SquareRoot forward to Pow,
        /// Ln, Exp and Sqrt, so the recursive calls above pass through them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsEqual(decimal a, decimal d) => (a == d);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsGreaterThan(decimal a, decimal d) => (a > d);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal Divide(decimal a, decimal d) => (a / d);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsLessThan(decimal a, decimal d) => (a < d);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsInteger(decimal a) => IsWhole(a);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal Multiply(decimal a, decimal d) => (a * d);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal Negate(decimal a) => (-a);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal Power(decimal x, decimal y) => Pow(x, y);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal NaturalLog(decimal a) => Ln(a);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal Exponential(decimal a) => Exp(a);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsLessThanOrEqual(decimal a, decimal d) => (a <= d);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal Subtract(decimal a, decimal d) => (a - d);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal Add(decimal a, decimal d) => (a + d);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal Abs(decimal a) => System.Math.Abs(a);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal SquareRoot(decimal a) => Sqrt(a);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double ToDouble(decimal a) => (double)a;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double Ceiling(double a) => System.Math.Ceiling(a);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal ToDecimal(int a) => (decimal)a;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal Floor(decimal a) => System.Math.Floor(a);
    }
}
