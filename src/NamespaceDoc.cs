namespace Shell.NET.Decho
{
  ///
  /// This file is basically a place holder for documentation
  /// and such.  There is nothing special
  /// in this file and it can effectively be deleted when adding
  /// real code.
  ///
  internal class NamespaceDoc
  {
    /// <summary>
    /// Empty constructor; the class has no members or behavior.
    /// </summary>
    public NamespaceDoc()
    {
    }
  }
}
