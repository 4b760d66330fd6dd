namespace Belrivel.PluginAutoSettings
{
  public static class AutoSettingsBridge
  {
      /// <summary>
      /// If a file is added, inform the subscribers it has been done.
      /// </summary>
      public delegate void OnFileAddedHandler(ref bool IgnoreEvent, string PluginShortFileName, string FileFullPath);
      public static event OnFileAddedHandler EventOnFileAdded;
      public static void PropageOnFileAdded(string PluginShortFileName, string FileFullPath)
      {
          // With no subscribers the event field is null, and invoking it would throw
          // NullReferenceException.
          if (EventOnFileAdded!=null)
          {
              // The flag starts false for each raise and its value is not read after the handlers
              // return, so a subscriber setting it has no effect on the caller.
              bool iIgnoreEvent=false;
              EventOnFileAdded(ref iIgnoreEvent, PluginShortFileName, FileFullPath);
          }
      }
      /// <summary>
      ///  Tell the subscribers that a file has changed
      /// </summary>
      public delegate void OnFileChangedHandler(ref bool IgnoreEvent, string PluginShortFileName, string FileFullPath);
      public static event OnFileChangedHandler EventOnFileChanged;
      public static void PropageOnFilechanged(string PluginShortFileName, string FileFullPath)
      {
          if (EventOnFileChanged != null)
          {
              bool iIgnoreEvent = false;
              EventOnFileChanged(ref iIgnoreEvent, PluginShortFileName, FileFullPath);
          }
      }
}
}
