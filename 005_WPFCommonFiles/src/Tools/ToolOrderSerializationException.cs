/*
 * Wraps JSON failures when tool order data is turned into text or read back from it.
 */
using System;

namespace WPFCommonFiles.Tools
{
  public class ToolOrderSerializationException : Exception
  {
    public ToolOrderSerializationException() { }

    public ToolOrderSerializationException(string message) : base(message) { }

    public ToolOrderSerializationException(string message, Exception innerException) : base(message, innerException) { }
  }
}
