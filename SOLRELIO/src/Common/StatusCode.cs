using System;
using SOLRELIO.Network;
using SOLRELIO.Client;

namespace SOLRELIO.Common
{
    /// <summary>
    ///Defines the class for DPI status code.
    /// </summary>
    /// <remarks></remarks>
    public class StatusCode
    {

        #region Local fields

        private int _Code = 0;
        private string _Message;
        private int _SpecErrorCode = 0;
        private string _Classification;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>The code.</value>
        public int Code
        {
            get { return _Code; }
            set { _Code = value; }
        }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        /// <summary>
        /// Gets or sets the spec error code.
        /// </summary>
        /// <value>The spec error code.</value>
        public int SpecErrorCode
        {
            get { return _SpecErrorCode; }
            set { _SpecErrorCode = value; }
        }

        /// <summary>
        /// Gets or sets the classification.
        /// </summary>
        /// <value>The classification.</value>
        public string Classification
        {
            get { return _Classification; }
            set { _Classification = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusCode"/> class.
        /// </summary>
        /// <remarks></remarks>
        public StatusCode() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusCode"/> class.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <remarks></remarks>
        public StatusCode(int code)
            : base()
        {
            _Code = code;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusCode"/> class.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="message">The message.</param>
        /// <remarks></remarks>
        public StatusCode(int code, string message)
            : base()
        {
            _Code = code;
            _Message = message;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusCode"/> class.
        /// </summary>
        /// <param name="errDefn">The err defn.</param>
        /// <remarks></remarks>
        public StatusCode(ErrorDefinition errDefn)
            : base()
        {
            // Info definitions count as good (code 0), while the definition's own code is still
            // kept in SpecErrorCode.
            this._Code = errDefn.Classification == "Info" ? Good.Code : (int)errDefn.Code;
            this._SpecErrorCode = (int)errDefn.Code;
            this.Classification = errDefn.Classification;
            this.Message = errDefn.MessageID;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Equality and hash stay by reference, so two objects with the same Code are not
            // Equal; use == with a uint to compare codes.
            return base.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        /// <exception cref="T:System.NullReferenceException">
        /// The <paramref name="obj"/> parameter is null.
        /// </exception>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        #endregion 

        #region Operators

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="a">A.</param>
        /// <param name="b">The b.</param>
        /// <returns>The result of the operator.</returns>
        /// <remarks></remarks>
        public static bool operator !=(StatusCode a, uint b)
        {
            // A null left operand throws here; only the explicit uint conversion handles null.
            return !(a.Code == (long)b);
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="a">A.</param>
        /// <param name="b">The b.</param>
        /// <returns>The result of the operator.</returns>
        /// <remarks></remarks>
        public static bool operator ==(StatusCode a, uint b)
        {
            return a.Code == (long)b;
        }

        /// <summary>
        /// Implements the operator &lt;.
        /// </summary>
        /// <param name="a">A.</param>
        /// <param name="b">The b.</param>
        /// <returns>The result of the operator.</returns>
        /// <remarks></remarks>
        public static bool operator <(StatusCode a, StatusCode b)
        {
            return a._Code < b._Code;
        }

        /// <summary>
        /// Implements the operator &gt;.
        /// </summary>
        /// <param name="a">A.</param>
        /// <param name="b">The b.</param>
        /// <returns>The result of the operator.</returns>
        /// <remarks></remarks>
        public static bool operator >(StatusCode a, StatusCode b)
        {
            return a._Code > b._Code;
        }

        /// <summary>
        /// Performs an explicit conversion from <see cref="DPI.Common.StatusCode"/> to <see cref="System.UInt32"/>.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns>The result of the conversion.</returns>
        /// <remarks></remarks>
        public static explicit operator uint(StatusCode code)
        {
            // Null converts to 0, which reads as good; a negative code wraps to a large uint.
            return code == null ? 0u : (uint)code.Code;
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="System.Int32"/> to <see cref="DPI.Common.StatusCode"/>.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns>The result of the conversion.</returns>
        /// <remarks></remarks>
        public static implicit operator StatusCode(int code)
        {
            StatusCode sc = new StatusCode(code);
            return sc;
        }

        #endregion

        #region Static Members
       
        #region Static Methods

        /// <summary>
        /// The good
        /// </summary>
        public static StatusCode Good { get { return new StatusCode((int)0); } }

        /// <summary>
        /// The bad.
        /// </summary>
        public static StatusCode Bad { get { return new StatusCode((int)5100); } }

        /// <summary>
        /// The node id of a read or write is not known.
        /// </summary>
        public static StatusCode Bad_NodeIdInvalid { get { return new StatusCode(FDAStatusCodes.BadNodeIdInvalid); } }

        /// <summary>
        /// The request failed because its channel stopped or is not known.
        /// </summary>
        public static StatusCode BadChannelUnknown { get { return new StatusCode(FDAStatusCodes.BadConnectionClosed); } }

        /// <summary>
        /// Determines whether this instance is good.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns><c>true</c> if this instance is good; otherwise, <c>false</c>.</returns>
        public static bool IsGood(StatusCode code)
        {
            // Code 0 is the only good value; everything else, Bad included, is an error.
            return code.Code == (int)0;
        }

        /// <summary>
        /// Determines whether this instance is good.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns><c>true</c> if this instance is good; otherwise, <c>false</c>.</returns>
        public static bool IsGood(uint code)
        {
            return code == 0;
        }

        /// <summary>
        /// Determines whether this instance is error the specified code.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns><c>true</c> if this instance is error the specified code; otherwise, <c>false</c>.</returns>
        public static bool IsError(StatusCode code)
        {
            return !(code.Code == (int)0);
        }

        /// <summary>
        /// Returns the <see cref="System.String"/> representation of this instance.
        /// Overrides the default .NET Framework implementation.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> representation of this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format("Status : {0}, {1}, {2} ", this._Code, this._SpecErrorCode, this._Message);
        }

        #endregion

        #endregion
    }
}
