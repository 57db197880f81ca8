using SOLRELIO.Common;
using SOLRELIO.Data;

namespace SOLRELIO.Client
{
    /// <summary>
    /// Contains result items event args
    /// </summary>
    public class ResultItemsEventArgs
    {
        #region Members

        private StatusCode _StatusCode;
        private ItemResultCollection _itemResultCollection;
        private DiagnosticInfoCollection _diagnosticInfoColleciton;
        #endregion

        #region Public Properties
        ///<summary>
        /// Gets the status code
        ///</summary>
        public StatusCode StatusCode
        {
            get { return _StatusCode; }
        }

        /// <summary>
        /// Gets the item result collection
        /// </summary>
        public ItemResultCollection ItemResultCollection
        {
            get { return _itemResultCollection; }
        }

        /// <summary>
        /// Gets the Diagonistic Info collection
        /// </summary>
        public DiagnosticInfoCollection DiagnosticInfoColleciton
        {
            get { return _diagnosticInfoColleciton; }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// All three values are stored as given, with no null check and no copy.
        /// </summary>
        public ResultItemsEventArgs(StatusCode statusCode, ItemResultCollection results, DiagnosticInfoCollection diagnosticInfoColleciton)
        {
            this._StatusCode = statusCode;
            this._itemResultCollection = results;
            this._diagnosticInfoColleciton = diagnosticInfoColleciton;
        }
        #endregion


    }
}
