// Stand-in for the FDI host's interfaces and data types, written from the plug-in's callers
// (not the host's own code): the exceptions the plug-in catches or throws.
using System;

namespace Fdi
{
    /// <summary>
    /// Base of the errors reported by the FDI host and by a user interface plug-in.
    /// </summary>
    [Serializable]
    public class FdiException : Exception
    {
        /// <summary>Creates the error with a default message.</summary>
        public FdiException()
            : base("An FDI error occurred.")
        {
        }

        /// <summary>Creates the error with the given message.</summary>
        /// <param name="message">Text of the error.</param>
        public FdiException(string message)
            : base(message)
        {
        }

        /// <summary>Creates the error with the given message and cause.</summary>
        /// <param name="message">Text of the error.</param>
        /// <param name="innerException">The error that caused this one.</param>
        public FdiException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// A node path does not name a node of the device model.
    /// </summary>
    [Serializable]
    public class FdiInvalidNodeException : FdiException
    {
        /// <summary>Creates the error with the given message.</summary>
        /// <param name="message">Text of the error.</param>
        public FdiInvalidNodeException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// An operation did not finish in time.
    /// </summary>
    [Serializable]
    public class FdiTimeoutException : FdiException
    {
    }

    /// <summary>
    /// The host or the device failed in an unexpected way.
    /// </summary>
    [Serializable]
    public class FdiUnexpectedErrorException : FdiException
    {
        /// <summary>Creates the error with the given message.</summary>
        /// <param name="message">Text of the error.</param>
        public FdiUnexpectedErrorException(string message)
            : base(message)
        {
        }

        /// <summary>Creates the error with the given message and cause.</summary>
        /// <param name="message">Text of the error.</param>
        /// <param name="innerException">The error that caused this one.</param>
        public FdiUnexpectedErrorException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The maximum age given for a read is not accepted.
    /// </summary>
    [Serializable]
    public class FdiMaxAgeInvalidException : FdiException
    {
    }

    /// <summary>
    /// A request holds nothing to do (for example an empty list).
    /// </summary>
    [Serializable]
    public class FdiNothingToDoException : FdiException
    {
        /// <summary>Creates the error with the given message.</summary>
        /// <param name="message">Text of the error.</param>
        public FdiNothingToDoException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The host has too many operations running to take another.
    /// </summary>
    [Serializable]
    public class FdiTooManyOperationsException : FdiException
    {
    }

    /// <summary>
    /// A subscription id does not name an existing subscription.
    /// </summary>
    [Serializable]
    public class FdiInvalidSubscriptionIdException : FdiException
    {
        /// <summary>Creates the error with the given message.</summary>
        /// <param name="message">Text of the error.</param>
        public FdiInvalidSubscriptionIdException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The host cannot create another subscription.
    /// </summary>
    [Serializable]
    public class FdiTooManySubscriptionsException : FdiException
    {
    }

    /// <summary>
    /// The operation needs a lock on the node first.
    /// </summary>
    [Serializable]
    public class FdiLockRequiredException : FdiException
    {
    }

    /// <summary>
    /// A user interface cannot be closed in its current state.
    /// </summary>
    [Serializable]
    public class FdiCannotCloseUiException : FdiException
    {
        /// <summary>Creates the error with a default message.</summary>
        public FdiCannotCloseUiException()
            : base("The user interface cannot be closed.")
        {
        }
    }
}
