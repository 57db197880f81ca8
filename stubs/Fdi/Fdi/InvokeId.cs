// Stand-in for the FDI host's interfaces and data types, written from the plug-in's callers
// (not the host's own code): the id the frame hands out for an opened DTM user interface.
using System;

namespace Fdi
{
    /// <summary>
    /// Identifies one user interface opened through the frame (returned by EndOpenDtmUi and
    /// passed to BeginCloseDtmUi). Two ids are equal when they hold the same value.
    /// </summary>
    [Serializable]
    public sealed class InvokeId : IEquatable<InvokeId>
    {
        /// <summary>Creates a new, unique id.</summary>
        public InvokeId()
        {
            Value = Guid.NewGuid();
        }

        /// <summary>The value of the id.</summary>
        public Guid Value { get; private set; }

        /// <summary>Whether <paramref name="other"/> holds the same value.</summary>
        public bool Equals(InvokeId other)
        {
            return other != null && other.Value == Value;
        }

        /// <summary>Whether <paramref name="obj"/> is an id with the same value.</summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as InvokeId);
        }

        /// <summary>Hash code of the value.</summary>
        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        /// <summary>The value as text.</summary>
        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
