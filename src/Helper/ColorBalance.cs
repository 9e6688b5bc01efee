/*
 * Two small immutable value types for colour adjustment. ColorBalance holds red, green and blue
 * factors, where 1 leaves a channel unchanged. ColorTemperature wraps a kelvin value. Both compare
 * by exact double equality, and ColorTemperature also orders by its value and prints itself with a
 * K suffix. Brightness builds a ColorTemperature from the requested kelvin and derives a
 * ColorBalance from it.
 */
using System;

namespace EyeCareApp.Helper
{
    public struct ColorBalance : IEquatable<ColorBalance>
    {
        /// <summary>
        /// All three factors are 1, so no channel is changed.
        /// </summary>
        public static ColorBalance Default { get; } = new ColorBalance(1, 1, 1);

        public double Red { get; }
        public double Green { get; }
        public double Blue { get; }

        public ColorBalance(
            double red,
            double green,
            double blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }

        #region Equality

        public bool Equals(ColorBalance other)
        {
            return
                Red.Equals(other.Red) &&
                Green.Equals(other.Green) &&
                Blue.Equals(other.Blue);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj is ColorBalance balance && Equals(balance);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes the three channel hashes with the multiplier 397 in unchecked arithmetic,
                // so overflow wraps instead of throwing. Because channel order matters, (1, 2, 3)
                // and (3, 2, 1) usually hash differently.
                var hashCode = Red.GetHashCode();
                hashCode = (hashCode * 397) ^ Green.GetHashCode();
                hashCode = (hashCode * 397) ^ Blue.GetHashCode();
                return hashCode;
            }
        }

        public static bool operator ==(ColorBalance a, ColorBalance b) => a.Equals(b);
        public static bool operator !=(ColorBalance a, ColorBalance b) => !(a == b);

        #endregion
    }

    public struct ColorTemperature : IEquatable<ColorTemperature>, IComparable<ColorTemperature>
    {
        /// <summary>
        /// At 6600 K, Brightness's red and blue formulas give exactly 1 and green comes out close
        /// to 1.
        /// </summary>
        public static ColorTemperature Default { get; } = new ColorTemperature(6600);

        public double Value { get; }

        public ColorTemperature(
            double value)
        {
            // The stored value is whatever Guards.GuardNotNegative returns for the input.
            Value = Guards.GuardNotNegative(value, nameof(value));
        }

        #region Equality

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj is ColorTemperature temperature && Equals(temperature);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public bool Equals(ColorTemperature other)
        {
            return Value.Equals(other.Value);
        }

        public int CompareTo(ColorTemperature other)
        {
            return Value.CompareTo(other.Value);
        }

        public override string ToString()
        {
            // F0 rounds to a whole number, so 6500.4 prints as 6500K.
            var temperatureString = Value.ToString("F0");
            return $"{temperatureString}K";
        }

        public static bool operator ==(ColorTemperature a, ColorTemperature b) => a.Equals(b);
        public static bool operator !=(ColorTemperature a, ColorTemperature b) => !(a == b);

        public static bool operator >(ColorTemperature a, ColorTemperature b)
        {
            return a.CompareTo(b) > 0;
        }

        public static bool operator <(ColorTemperature a, ColorTemperature b)
        {
            return a.CompareTo(b) < 0;
        }

        #endregion
    }
}
