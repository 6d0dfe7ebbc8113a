/*
 * Lists background-removal ONNX models as view models for the panel. The constructor fixes two
 * search folders from the program-info gate, with the built-in folder first and the downloaded
 * folder second. PopulateOnnxModels scans each existing folder for .onnx files, keeps only those
 * the panel accepts, and names each with the panel's display name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using InteropDependencies.ApplicationInfo;
using InteropDependencies.PropertiesPanel;
using SystemInterface.IO;
using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;

namespace WPFPropertiesPanel.BackgroundRemoval;

public class OnnxModelPopulator : IOnnxModelPopulator
{
    private const string onnxFileExtension = "*.onnx";

    private readonly IDirectory _directory;
    private readonly IPropertiesPanel _propertiesPanel;
    private readonly IProgramInfoGate _programInfoGate;
    /// <summary>
    /// Filled once by the constructor; its order sets the output order, so built-in models come
    /// before downloaded ones.
    /// </summary>
    private List<string> _onnxModelDirectories;

    public OnnxModelPopulator(IDirectory directory, IPropertiesPanel propertiesPanel, IProgramInfoGate programInfoGate)
    {
        _directory = directory ?? throw new ArgumentNullException(nameof(directory));
        _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
        _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
        BuildOnnxModelValidDirectoriesArray();
    }

    private void BuildOnnxModelValidDirectoriesArray()
    {
        var list = new List<string>(2);
        // SetCount makes the list two elements long so the span can be written by index; without
        // it the span would be empty and the writes below would throw.
        CollectionsMarshal.SetCount(list, 2);
        var span = CollectionsMarshal.AsSpan(list);
        span[0] = _programInfoGate.GetBackgroundRemovalOnnxModelFolder();
        span[1] = _programInfoGate.GetDownloadedBackgroundRemovalOnnxModelFolder();
        _onnxModelDirectories = list;
    }

    public List<OnnxModelViewModel> PopulateOnnxModels()
    {
        var onnxModelViewModels = new List<OnnxModelViewModel>();

        // A folder that does not exist is skipped rather than passed to GetFiles.
        foreach (var onnxModelDirectory in _onnxModelDirectories)
            if (_directory.Exists(onnxModelDirectory))
                onnxModelViewModels.AddRange(Populate(onnxModelDirectory));

        return onnxModelViewModels;
    }

    private List<OnnxModelViewModel> Populate(string onnxModelDirectory)
    {
        var onnxModelViewModels = new List<OnnxModelViewModel>();
        // This is an exact string comparison with the built-in folder path, so every model from
        // that folder is marked default. If both gate paths were the same string, its files would
        // be listed twice, and all of them would be marked default.
        bool isDefaultOnnxFilePath = onnxModelDirectory == _programInfoGate.GetBackgroundRemovalOnnxModelFolder();
        var onnxModelFilePaths = _directory.GetFiles(onnxModelDirectory, onnxFileExtension);

        // Files the panel rejects are dropped without any error.
        foreach (var onnxModelFilePath in onnxModelFilePaths)
            if (_propertiesPanel.IsOnnxModelFilePathValid(onnxModelFilePath))
            {
                // SetOnnxModelCommand and IsRemovable are left at their defaults here.
                var onnxModelViewModel = new OnnxModelViewModel
                {
                    Name = GetOnnxModelNameForCurrentCulture(onnxModelFilePath),
                    Source = onnxModelFilePath,
                    IsDefaultOnnxModel = isDefaultOnnxFilePath
                };

                onnxModelViewModels.Add(onnxModelViewModel);
            }

        return onnxModelViewModels;
    }

    private string GetOnnxModelNameForCurrentCulture(string onnxModelPathOnDisk)
    {
        return _propertiesPanel.GetOnnxModelDisplayName(onnxModelPathOnDisk);
    }
}
