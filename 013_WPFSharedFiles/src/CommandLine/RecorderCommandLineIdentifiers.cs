using System;
using System.Collections.Generic;
using System.Linq;

namespace WPFSharedFiles.CommandLine;

//<summary><c>RecorderCommandLineIdentifiers</c> provides a set of constant strings that serve as the valid identifiers for all of the SharedData info
//that may be passed from an outside source to Recorder.</summary>
public static class RecorderCommandLineIdentifiers
{
    public const string Record = "Record";
    public const string Resume = "Resume";
    public const string Pause = "Pause";
    public const string Stop = "Stop";
    /// <summary>
    /// The value differs in case from the name, which matching tolerates because it ignores case.
    /// </summary>
    public const string WriteToFile= "WriteTofile";
    public const string Hide = "Hide";
    public const string Unhide = "Unhide";
    public const string Exit = "Exit";
    public const string EnableScreenRecording = "EnableScreenRecording";
    public const string DisableScreenRecording = "DisableScreenRecording";
    //toggles for forward facing data generators:
    public const string EnableWebcam = "EnableWebcam";
    public const string DisableWebcam = "DisableWebcam";
    //webcam selection and string input:
    public const string SelectWebcam = "SelectWebcam";
    public const string MuteSystemAudio = "MuteSystemAudio";
    public const string UnmuteSystemAudio = "UnmuteSystemAudio";
    public const string MuteDeviceAudio = "MuteDeviceAudio";
    public const string UnmuteDeviceAudio = "UnmuteDeviceAudio";
    public const string SelectDeviceAudio = "SelectDeviceAudio";
    public const string SetOutputPath = "SetOutputPath";
    public const string SetScreenFrameRate = "SetScreenFrameRate";
    public const string SetRecordToH264 = "SetRecordToH264";
    public const string SetRecordToTSC2 = "SetRecordToTSC2";

    //list to hold all of the constants as they are defined.
    private static readonly List<string> _validIdentifiers =
    [
        Record,
        Resume,
        Pause,
        Stop,
        WriteToFile,
        Hide,
        Unhide,
        Exit,
        EnableScreenRecording,
        DisableScreenRecording,
        EnableWebcam,
        DisableWebcam,
        SelectWebcam,
        MuteSystemAudio,
        UnmuteSystemAudio,
        MuteDeviceAudio,
        UnmuteDeviceAudio,
        SelectDeviceAudio,
        SetOutputPath,
        SetScreenFrameRate,
        SetRecordToH264,
        SetRecordToTSC2,
    ];

    //<summary>returns the matching string identifier for the Command line option given, or null if Recorder does not support the option.</summary>
    //<param name='option'>the option to validate as supported with a string obtained from  the command line.</param>
    //<return>either a matching string of the option given from the Command line, or null if the option is not supported.</return>
    public static string ValidIdentifier(string option)
    {
        // Matching ignores case, so "record" returns "Record". An unknown or null option returns
        // null. SingleOrDefault throws if two entries differ only by case, so every identifier
        // must stay unique ignoring case.
        return _validIdentifiers.SingleOrDefault(id => string.Equals(id, option, StringComparison.OrdinalIgnoreCase));
    }
}
