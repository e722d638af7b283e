using System.Collections.Generic;

namespace SoftMasking
{
    /// <summary>
    ///     Ensures that the given list is cleared when the struct is disposed.
    ///     Used in `using` statements.
    /// </summary>
    internal struct ClearListAtExit<T> : System.IDisposable
    {
        private List<T> _list;

        public ClearListAtExit(List<T> list) { _list = list; }

        /// <summary>
        /// Empties the caller's list in place, so the list and its capacity can be reused.
        /// </summary>
        public void Dispose() { _list.Clear(); }
    }
}
