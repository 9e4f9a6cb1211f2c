using System;

namespace RENVATEC.Service.SPF {
    /// <summary>
    /// Thrown when an exception occurs while attempting to load the transient parts given the specified context.
    /// </summary>
    internal class PartRepositoryException : Exception {
        /// <summary>
        /// Default message comes from the base Exception.
        /// </summary>
        public PartRepositoryException() : base() { }

        public PartRepositoryException(string message) : base(message) { }

        /// <summary>
        /// Keeps the original failure as InnerException so callers can see what caused the part
        /// load to fail.
        /// </summary>
        public PartRepositoryException(string message, Exception inner) : base(message, inner) { }
    }
}
