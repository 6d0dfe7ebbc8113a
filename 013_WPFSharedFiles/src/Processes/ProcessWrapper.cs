using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using SystemInterface.Diagnostics;
using SystemWrapper.Diagnostics;

namespace WPFSharedFiles.Processes
{
   /// <summary>
   /// Wrap a Process object.
   /// </summary>
   [ExcludeFromCodeCoverage]
   public class ProcessWrapper : IProcessWrapper
   {
      #region Constructor

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="process">Process being wrapped.</param>
      public ProcessWrapper(Process process)
      {
         // The wrapper takes ownership of the process: disposing the wrapper disposes it, so
         // callers must not dispose it separately.
         this._process = process;
      }

      #endregion

      #region Methods implementing IProcessWrapper interface

      /// <summary>
      /// Release all resources use by this object.
      /// </summary>
      public void Dispose()
      {
         Dispose(true);
         // No finalizer is declared here, but suppressing finalization lets a derived class that
         // adds one skip it once Dispose has run.
         GC.SuppressFinalize(this);
      }

      #endregion

      #region Disposable

      /// <summary>
      /// Release all resources use by this object.
      /// </summary>
      /// <param name="disposing">True if called from Dispose() method.</param>
      protected virtual void Dispose(Boolean disposing)
      {
         // Calling Dispose again reaches the Process's own Dispose a second time.
         if (disposing)
         {
            // Only the managed Process is released, and only on the explicit Dispose path.
            _process.Dispose();
         }
      }

      #endregion

      #region Properties

      /// <summary>
      /// Process.Id.
      /// </summary>
      public Int32 Id => _process.Id;

      /// <summary>
      /// Process.ProcessName.
      /// </summary>
      public String ProcessName => _process.ProcessName;

      /// <summary>
      /// Process.MainModule.FileName.
      /// </summary>
      public String FileName => _process.MainModule.FileName;

      /// <summary>
      /// Process.MainModule.FileVersionInfo.
      /// </summary>
      public IFileVersionInfo FileVersionInfo => new FileVersionInfoWrap(_process.MainModule.FileVersionInfo);

      #endregion

      // Class Variables
      #region Private Variables

      private readonly Process _process;

      #endregion
   }
}
