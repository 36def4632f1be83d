// Stand-in for the outside IdqsFoundations library's translated values, which no registry serves.
namespace JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization
{
    /// <summary>
    /// A value that may depend on the culture.
    /// </summary>
    public interface IGlobalObject<T>
    {
        /// <summary>
        /// The value held.
        /// </summary>
        T Value { get; }
    }

    /// <summary>
    /// Base of the culture-dependent values.
    /// </summary>
    public abstract class GlobalObject<T> : IGlobalObject<T>
    {
        /// <summary>
        /// The value held.
        /// </summary>
        public abstract T Value { get; }
    }

    /// <summary>
    /// A value that is the same in every culture.
    /// </summary>
    public class NeutralObject<T> : GlobalObject<T>
    {
        private readonly T _value;

        /// <summary>
        /// Holds the given value.
        /// </summary>
        public NeutralObject(T value)
        {
            _value = value;
        }

        /// <summary>
        /// The value held.
        /// </summary>
        public override T Value
        {
            get
            {
                return _value;
            }
        }
    }
}
