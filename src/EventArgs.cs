/*
 * Generic event argument that carries one value of type T. The value is set in the constructor and
 * can be read or replaced later through Value.
 */
namespace OutlookAddIn2
{
    public class EventArgs<T> : System.EventArgs
    {
        private T _value;
        /// <summary>
        /// Конструктор.
        /// aValue - значение
        /// </summary>
        public EventArgs(T aValue)
        {
            _value = aValue;
        }

        /// <summary>
        /// Значение.
        /// </summary>
        public T Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
