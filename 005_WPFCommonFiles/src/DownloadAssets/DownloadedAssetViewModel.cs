/*
 * Bindable state for one downloaded asset: its name, size, type, source, status object and
 * progress. Setters go through SetProperty, and only when the value actually changes do they also
 * raise notifications for the derived display strings, so bound text refreshes together. Progress
 * arrives through UpdateProgress, which assigns BytesReceived and so refreshes both the received
 * text and the combined progress text.
 */
using System;
using WPFCommonFiles.AssetService;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.DownloadAssets;

public class DownloadedAssetViewModel : ViewModelBase
{
  private string _fileName;
  private long _fileSize;
  private DownloadableAssetTypes _type;
  private DownloadStatusViewModel _downloadStatusViewModel;
  private DownloadSource _downloadSource;
  private long _bytesReceived;
  /// <summary>
  /// Reads through the current status object, so it throws until DownloadStatusViewModel is set;
  /// its change notice is raised from that setter.
  /// </summary>
  public bool AssetReadyToBeUsed => DownloadStatusViewModel.ReadyToBeUsed;

  public string FileName
  {
    get => _fileName;
    set => SetProperty(ref _fileName, value);
  }

  public long FileSize
  {
    get => _fileSize;
    set
    {
      // Size feeds two derived strings, so both are re-announced here rather than from their own
      // getters.
      if (SetProperty(ref _fileSize, value))
      {
        OnPropertyChanged(nameof(FileSizeDisplayString));
        OnPropertyChanged(nameof(SizeProgressDisplayString));
      }
    }
  }

  public DownloadableAssetTypes Type
  {
    get => _type;
    set => SetProperty(ref _type, value);
  }

  public DownloadStatusViewModel DownloadStatusViewModel
  {
    get => _downloadStatusViewModel;
    set
    {
      if (SetProperty(ref _downloadStatusViewModel, value))
        OnPropertyChanged(nameof(AssetReadyToBeUsed));
    }
  }

  public DownloadSource DownloadSource
  {
    get => _downloadSource;
    set => SetProperty(ref _downloadSource, value);
  }

  /// <summary>
  /// Unlike the other properties, Guid raises no change notification.
  /// </summary>
  public Guid Guid { get; set; }
  public string FileSizeDisplayString => BytesToStringFormatter.GetFormattedBytes((decimal)FileSize);

  public long BytesReceived
  {
    get => _bytesReceived;
    set
    {
      if (SetProperty(ref _bytesReceived, value))
      {
        OnPropertyChanged(nameof(BytesReceivedDisplayString));
        OnPropertyChanged(nameof(SizeProgressDisplayString));
      }
    }
  }

  public string BytesReceivedDisplayString => BytesToStringFormatter.GetFormattedBytes((decimal)BytesReceived);
  public void UpdateProgress(long bytesReceived) => BytesReceived = bytesReceived;
  /// <summary>
  /// The resource format receives the received text as its first argument and the total size text
  /// as its second.
  /// </summary>
  public string SizeProgressDisplayString => string.Format(Resources.IDS_Download_Progress, BytesReceivedDisplayString, FileSizeDisplayString);
}
