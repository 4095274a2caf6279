/*
 * Wraps one named input string and converts it on demand into typed values. Every typed accessor
 * except AsString calls As(Type), which hands the raw string to ConversionManager.FromString. Any
 * failure there becomes an ApplicationException naming the input. Equality and hashing depend only
 * on the string value, not on the name, so two inputs with different names but the same text
 * compare equal.
 */
namespace Pellelix.QuickIntegrationKit.Framework.Core
{
    using System;

    public class StandardRuntimeValue : IRuntimeValue, IEquatable<StandardRuntimeValue>
    {
        #region Fields

        private readonly string _name;

        private readonly string _value;

        #endregion

        #region Constructors

        public StandardRuntimeValue(string name, string value)
        {
            _name = name;
            _value = value;
        }

        #endregion

        #region Methods

        public bool AsBoolean()
        {
            return As<bool>();
        }

        public byte AsByte()
        {
            return As<byte>();
        }

        /// <summary>
        /// This and the following accessors unbox the object returned by As, so FromString must
        /// return exactly the requested boxed type; any other boxed type raises
        /// InvalidCastException outside the try block in As.
        /// </summary>
        public char AsChar()
        {
            return (char)As(typeof(char));
        }

        public DateTime AsDateTime()
        {
            return (DateTime)As(typeof(DateTime));
        }

        public decimal AsDecimal()
        {
            return (decimal)As(typeof(decimal));
        }

        public double AsDouble()
        {
            return (double)As(typeof(double));
        }

        public short AsInt16()
        {
            return (short)As(typeof(short));
        }

        public float AsSingle()
        {
            return (float)As(typeof(float));
        }

        public int AsInt32()
        {
            return (int)As(typeof(int));
        }

        public long AsInt64()
        {
            return (long)As(typeof(long));
        }

        public sbyte AsSByte()
        {
            return (sbyte)As(typeof(sbyte));
        }

        /// <summary>
        /// Returns the raw string without conversion, so it never throws, and it returns null if
        /// the value was constructed with null.
        /// </summary>
        public string AsString()
        {
            return _value;
        }

        public ushort AsUInt16()
        {
            return (ushort)As(typeof(ushort));
        }

        public uint AsUInt32()
        {
            return (uint)As(typeof(uint));
        }

        public ulong AsUInt64()
        {
            return (ulong)As(typeof(ulong));
        }

        /// <summary>
        /// Cast the value to the provided <see cref="Type"/>.
        /// </summary>
        /// <param name="type">The <see cref="Type"/> to which to cast the data.</param>
        /// <returns>A casted object.</returns>
        /// <exception cref="ApplicationException">Thrown when a cast cannot be performed on a value.</exception>
        public object As(Type type)
        {
            // Any exception from the conversion is replaced by an ApplicationException whose
            // message carries the input name and the original message; the original exception
            // object is not kept as InnerException.
            try
            {
                return ConversionManager.FromString(_value, type);
            }
            catch (Exception e)
            {
                string message = string.Format("Failed to set input '{0}'. Reason: {1}", _name, e.Message);
                throw new ApplicationException(message);
            }
        }

        /// <summary>
        /// Cast the value to the provided <see cref="Type"/>.
        /// </summary>
        /// <typeparam name="T">Indicates the <see cref="Type"/> to which to cast the data.</typeparam>
        /// <returns>A casted object of type <typeparamref name="T"/>.</returns>
        /// <exception cref="ApplicationException">Thrown when a cast cannot be performed on a value.</exception>
        public T As<T>()
        {
            return (T)As(typeof(T));
        }

        public override string ToString()
        {
            return _value;
        }

        public bool Equals(StandardRuntimeValue standardRuntimeValue)
        {
            if (standardRuntimeValue == null)
            {
                return false;
            }

            // The two-argument call binds to the static object.Equals, so two null values count as
            // equal and a single null does not; the name is ignored.
            return Equals(_value, standardRuntimeValue._value);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An object that is not a StandardRuntimeValue becomes null through the as cast, which
            // the typed overload turns into false.
            return Equals(obj as StandardRuntimeValue);
        }

        public override int GetHashCode()
        {
            // Null values hash to 0, consistent with the typed Equals treating two nulls as equal.
            if (_value == null)
            {
                return 0;
            }

            return _value.GetHashCode();
        }

        #endregion

        #region Properties

        public string name
        {
            get { return _name; }
        }

        #endregion
    }
}
