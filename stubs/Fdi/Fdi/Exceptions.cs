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
        /// <summary>Creates the error with a default message.</summary>
        public FdiInvalidNodeException()
            : base("The node is not valid.")
        {
        }

        /// <summary>Creates the error with the given message.</summary>
        /// <param name="message">Text of the error.</param>
        public FdiInvalidNodeException(string message)
            : base(message)
        {
        }

        /// <summary>Creates the error with the given message and cause.</summary>
        /// <param name="message">Text of the error.</param>
        /// <param name="innerException">The error that caused this one.</param>
        public FdiInvalidNodeException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// An operation did not finish in time.
    /// </summary>
    [Serializable]
    public class FdiTimeoutException : FdiException
    {
        /// <summary>Creates the error with a default message.</summary>
        public FdiTimeoutException()
            : base("The operation timed out.")
        {
        }

        /// <summary>Creates the error with the given message.</summary>
        /// <param name="message">Text of the error.</param>
        public FdiTimeoutException(string message)
            : base(message)
        {
        }

        /// <summary>Creates the error with the given message and cause.</summary>
        /// <param name="message">Text of the error.</param>
        /// <param name="innerException">The error that caused this one.</param>
        public FdiTimeoutException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The host or the device failed in an unexpected way.
    /// </summary>
    [Serializable]
    public class FdiUnexpectedErrorException : FdiException
    {
        /// <summary>Creates the error with a default message.</summary>
        public FdiUnexpectedErrorException()
            : base("An unexpected error occurred.")
        {
        }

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
        /// <summary>Creates the error with a default message.</summary>
        public FdiMaxAgeInvalidException()
            : base("The maximum age is not valid.")
        {
        }

        /// <summary>Creates the error with the given message.</summary>
        /// <param name="message">Text of the error.</param>
        public FdiMaxAgeInvalidException(string message)
            : base(message)
        {
        }

        /// <summary>Creates the error with the given message and cause.</summary>
        /// <param name="message">Text of the error.</param>
        /// <param name="innerException">The error that caused this one.</param>
        public FdiMaxAgeInvalidException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// A request holds nothing to do (for example an empty list).
    /// </summary>
    [Serializable]
    public class FdiNothingToDoException : FdiException
    {
        /// <summary>Creates the error with a default message.</summary>
        public FdiNothingToDoException()
            : base("There is nothing to do.")
        {
        }

        /// <summary>Creates the error with the given message.</summary>
        /// <param name="message">Text of the error.</param>
        public FdiNothingToDoException(string message)
            : base(message)
        {
        }

        /// <summary>Creates the error with the given message and cause.</summary>
        /// <param name="message">Text of the error.</param>
        /// <param name="innerException">The error that caused this one.</param>
        public FdiNothingToDoException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The host has too many operations running to take another.
    /// </summary>
    [Serializable]
    public class FdiTooManyOperationsException : FdiException
    {
        /// <summary>Creates the error with a default message.</summary>
        public FdiTooManyOperationsException()
            : base("Too many operations are running.")
        {
        }

        /// <summary>Creates the error with the given message.</summary>
        /// <param name="message">Text of the error.</param>
        public FdiTooManyOperationsException(string message)
            : base(message)
        {
        }

        /// <summary>Creates the error with the given message and cause.</summary>
        /// <param name="message">Text of the error.</param>
        /// <param name="innerException">The error that caused this one.</param>
        public FdiTooManyOperationsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// A subscription id does not name an existing subscription.
    /// </summary>
    [Serializable]
    public class FdiInvalidSubscriptionIdException : FdiException
    {
        /// <summary>Creates the error with a default message.</summary>
        public FdiInvalidSubscriptionIdException()
            : base("The subscription id is not valid.")
        {
        }

        /// <summary>Creates the error with the given message.</summary>
        /// <param name="message">Text of the error.</param>
        public FdiInvalidSubscriptionIdException(string message)
            : base(message)
        {
        }

        /// <summary>Creates the error with the given message and cause.</summary>
        /// <param name="message">Text of the error.</param>
        /// <param name="innerException">The error that caused this one.</param>
        public FdiInvalidSubscriptionIdException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The host cannot create another subscription.
    /// </summary>
    [Serializable]
    public class FdiTooManySubscriptionsException : FdiException
    {
        /// <summary>Creates the error with a default message.</summary>
        public FdiTooManySubscriptionsException()
            : base("Too many subscriptions.")
        {
        }

        /// <summary>Creates the error with the given message.</summary>
        /// <param name="message">Text of the error.</param>
        public FdiTooManySubscriptionsException(string message)
            : base(message)
        {
        }

        /// <summary>Creates the error with the given message and cause.</summary>
        /// <param name="message">Text of the error.</param>
        /// <param name="innerException">The error that caused this one.</param>
        public FdiTooManySubscriptionsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The operation needs a lock on the node first.
    /// </summary>
    [Serializable]
    public class FdiLockRequiredException : FdiException
    {
        /// <summary>Creates the error with a default message.</summary>
        public FdiLockRequiredException()
            : base("A lock is required.")
        {
        }

        /// <summary>Creates the error with the given message.</summary>
        /// <param name="message">Text of the error.</param>
        public FdiLockRequiredException(string message)
            : base(message)
        {
        }

        /// <summary>Creates the error with the given message and cause.</summary>
        /// <param name="message">Text of the error.</param>
        /// <param name="innerException">The error that caused this one.</param>
        public FdiLockRequiredException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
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

        /// <summary>Creates the error with the given message.</summary>
        /// <param name="message">Text of the error.</param>
        public FdiCannotCloseUiException(string message)
            : base(message)
        {
        }

        /// <summary>Creates the error with the given message and cause.</summary>
        /// <param name="message">Text of the error.</param>
        /// <param name="innerException">The error that caused this one.</param>
        public FdiCannotCloseUiException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
