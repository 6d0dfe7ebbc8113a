/*
 * Keeps the current tool order in memory and moves it to and from disk using injected file,
 * accessor and path-provider services. Load reads the file when it exists and otherwise resets to
 * defaults. Update writes the in-memory data back to the same path. The constructor assigns
 * defaults, so ToolOrderData has a value before Load is first called.
 */
using WPFCommonFiles.FileAccessor;
using SystemInterface.IO;
using System;
using InteropDependencies.ApplicationInfo;

namespace WPFCommonFiles.Tools
{
  public class ToolOrderRepository : IToolOrderRepository
  {
    private readonly IFile _file;
    private readonly IFileAccessor<IToolOrderData> _toolOrderFileAccessor;
    private readonly IToolOrderPathProvider _toolOrderPathProvider;

    public ToolOrderRepository(IFile file, IFileAccessor<IToolOrderData> toolOrderFileAccessor, IToolOrderPathProvider toolOrderPathProvider)
    {
      _file = file ?? throw new ArgumentNullException("file");
      _toolOrderFileAccessor = toolOrderFileAccessor ?? throw new ArgumentNullException("toolOrderFileAccessor");
      _toolOrderPathProvider = toolOrderPathProvider ?? throw new ArgumentNullException("toolOrderPathProvider");
      ToolOrderData = new ToolOrderData();
    }

    public IToolOrderData ToolOrderData { get; private set; }

    public event EventHandler ToolOrderLoaded;

    public void Load()
    {
      try
      {
        if (_file.Exists(_toolOrderPathProvider.FilePath))
          ToolOrderData = _toolOrderFileAccessor.Read(_toolOrderPathProvider.FilePath, ToolOrderDefines.Version);
        else
          ToolOrderData = new ToolOrderData();
      }
      finally
      {
        // Raised in finally, so listeners are notified even when reading throws. In that case
        // ToolOrderData keeps its previous value and the exception still propagates.
        ToolOrderLoaded?.Invoke(this, EventArgs.Empty);
      }
    }

    public void Update()
    {
      _toolOrderFileAccessor.Write(ToolOrderData, _toolOrderPathProvider.FilePath);
    }
  }
}
