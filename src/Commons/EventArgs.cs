/*
 * Event argument types that carry one or two typed values, set in the constructor and exposed
 * read-only, as DragDropManager uses to pass the dragged object.
 */
using System;

namespace Commons
{
    public class EventArgs<T> : System.EventArgs
    {
        private T m_value;

        public EventArgs(T value)
        {
            m_value = value;
        }

        public T Value
        {
            get { return m_value; }
        }
    }

    /// <summary>
    /// Same as the single-value form, with the second value in Value1.
    /// </summary>
    public class EventArgs<T, E> : System.EventArgs
    {
        private T m_value;
        private E m_value1;

        public EventArgs(T value, E value1)
        {
            m_value = value;
            m_value1 = value1;
        }

        public T Value
        {
            get { return m_value; }
        }

        public E Value1
        {
            get { return m_value1; }
        }
    }
}
