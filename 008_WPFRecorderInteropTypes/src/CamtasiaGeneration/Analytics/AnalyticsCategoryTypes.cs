namespace CamtasiaGeneration.Analytics;

/// <summary>
/// This is where the analytics types start. Please add new types to the end of the list so that we don't interfere with other analytics.
/// Order does matter.
/// </summary>
public enum AnalyticsCategoryTypes
{
    /// <summary>
    /// Values are implicit from position, so inserting or reordering members shifts every later
    /// number and mislabels stored analytics; append new categories just above the anchor.
    /// </summary>
    Project_Exports,             // Category == Project Exports
    Publishing,                 // Category == Publishing
    SmartPlayer,                // Category == SmartPlayer
    Recording,                  // Category == Recording
    Project,                    // Category == Project
    Project_Artifacts,          // Category == Project Artifacts
    Editing,                    // Category == Editing
    Project_Imports,            // Category == Project Imports
    Media_Imports,              // Category == Media Imports
    Conversion,                 // Category == Conversion
    D3D11_Driver_Type,          // Category == D3D11 Driver Type
    Preview_Renderer,           // Category == Preview Renderer
    Licensing,                  // Category == Licensing
    Exporter,                   // Category == Exporter
    Batch,                      // Category == Batch
    Home,                       // Category == Home
    RecorderFlyOut,             // Category == Recorder fly-out panel in Home
    Help,                       // Category == Help
    Assets,                     // Category == Assets
    Bridge_Core,                // Category = Bridge Core
    AudiateSync,                // Category = Automatic script/audio sync (Audiate)
    Settings,                   // Category == Settings
    Proxy,                      // Category == Proxy
    Updater,                    // Category == Updater
    Dynamic_Captions,           // Category == Dynamic_Captions (IS CaptionBlocks)
    Closed_Captions,            // Category == Closed_Captions (NOT CaptionBlocks)
    Camtasia_Online,            // Category == Camtasia_Online 
    Rev,                   // Category == Rev
    SnagX,                      // Category == SnagX
    ApplicationAppearance,      // Category == Application appearance (or better known as Dark mode)
    Zoom,                        // Category == Category containing various events in zoom functionalities, that wasn't defined for the legacy Zoom behavior.
    Performance,                // Category == Performance
    Luma,                       // Category == Luma
    MarkerTrackExternal,        // Category == Markers and the linked audio editing app
    Onboarding,                 // Category == Onboarding tips
    AgenticAIWorkflow,          // Category == Agentic AI workflow
    TranscriptionEdit,          // Category == Editing the transcript of a dynamic caption
    Output,                     // Category == Output plug-ins (their upload failures)
    MediaBin,                   // Category == Media bin (its Zoom imports)
    
    /// <summary>
    /// Its value equals the number of real categories (39 here), which an integrity check can
    /// compare against a name table.
    /// </summary>
    CATEGORY_NAMES_INTEGRITY_ANCHOR, //  The category name integrity checker anchor.  KEEP AT END!
}
