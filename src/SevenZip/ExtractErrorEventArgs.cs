using System;

namespace SevenZip
{
  /// <summary>
  ///  Provides error message for IArchiveExtractCallback interface.
  /// </summary>
  public sealed class ExtractErrorEventArgs : EventArgs
  {
    private string errorMessage;

    /// <summary>
    /// Stores the text as given; a null message is kept as null, with no check.
    /// </summary>
    public ExtractErrorEventArgs(string _errMsg)
    {
      this.errMsg = _errMsg;
    }

    /// <summary>
    /// Settable, so a handler can replace the message after the event is raised.
    /// </summary>
    public string errMsg
    {
      get => this.errorMessage;
      set => this.errorMessage = value;
    }
  }
}
