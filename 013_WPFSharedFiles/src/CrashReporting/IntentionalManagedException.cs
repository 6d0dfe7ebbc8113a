/*
 * Exception type for deliberately raised managed failures; its three constructors only forward to
 * System.Exception.
 */
namespace WPFSharedFiles.CrashReporting;

public class IntentionalManagedException : System.Exception
{
  public IntentionalManagedException() : base()
  {
  }

  public IntentionalManagedException(string message) : base(message)
  {
  }

  public IntentionalManagedException(string message, System.Exception innerException)
    : base(message, innerException)
  {
  }
}
