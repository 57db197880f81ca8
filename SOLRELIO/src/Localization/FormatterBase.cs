/*
 * Shared base for value formatters that holds the device and the formatter definition set by
 * callers; its public Dispose lets subclasses that declare IDisposable satisfy that interface.
 */
namespace SOLRELIO.Localization
{
    using SOLRELIO.Network;
    using SOLRELIO.Common;
    using System;

   /// <summary>
   /// Base class for the value formatters
   ///</summary>
   public class FormatterBase
    {
        public SOLRELIO.Network.IDevice Device { get; set; }
        public FormatterDefinition Definition { get; set; }

        protected FormatterBase()
        {
        }
       public virtual void Initialize()
       {
       }

         #region IDisposable Member
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(Boolean disposing)
		{
			if(disposing)
			{
				// Disposing the formatter also disposes its Definition, so a Definition must not
				// be shared with a formatter that outlives this one.
				if (Definition != null)
				{
					Definition.Dispose();
				}
			}
		}
		#endregion
	}
}
