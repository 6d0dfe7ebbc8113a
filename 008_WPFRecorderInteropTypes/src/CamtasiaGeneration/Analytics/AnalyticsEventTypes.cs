namespace CamtasiaGeneration.Analytics;

/// <summary>
/// This is where the analytics types start. Please add new types to the end of the list so that we don't interfere with other analytics.
///
/// Order does matter.
/// </summary>
public enum AnalyticsEventTypes
{
    // Project Exports Category Enums (Archive events)
    // + Note that the Project Archive function used to be called "Export Camproj" in 2021.7.1, then was changed to "Zip Project" in 2021.9.
    //   when we released a separate "Zip Project for Collaboration".
    Zip_Project_For_Collaboration,  // Event      == Zip Project for Collaboration
    /// <summary>
    /// Positions matter: every member's number is its index, so new events go only immediately
    /// before the anchor at the end.
    /// </summary>
    Zip_Project,                    // Event      == Zip Project

    // Project Exports Category Enums -------------------------------------------------------------------------
    Export_Package,                 // Event      == Export Package
    Export_Template,                // Event      == Export Template
    Export_Shortcuts,               // Event      == Export Shortcuts
    Export_Theme,                   // Event      == Export Theme
    Export_Asset,                   // Event      == Export Asset
    Export_Library,                 // Event      == Export Library

    // Publishing Category Enums -------------------------------------------------------------------------
    Shared_Exported,                // Event      == Exported
    Shared_Screencast,              // Event      == Screencast
    Shared_YouTube,                 // Event      == YouTube
    Shared_WithSmartPlayer,         // Event      == With SmartPlayer
    Shared_Using_GPU,               // Event      == Using GPU
    Shared_Using_Watermark,         // Event      == Using Watermark

    // This is for file format export
    Shared_Filetype_MP4,            // Event      == MP4
    Shared_Filetype_GIF,            // Event      == GIF
    Shared_Filetype_MP3,            // Event      == MP3
    Shared_Filetype_M4A,            // Event      == M4A
    Shared_Filetype_WebM,           // Event      == WebM
    Shared_Filetype_Other,          // Event      == Other

    // Recording Category Enums -------------------------------------------------------------------------
    // From PPT
    New_PPT_Recording,              // Event      == New PPT Recording

    // Stand alone Recorder
    Recording_Started,              // EVENT      == Recording Started
    Recording_with_Screen_Only,     // Event      == Screen Only

    // Prior to 2020.2.8, the "audio" portion of the recording stayed combined in one variable, even
    // if the user only chose one or the other audio sources. Therefore, don't turn on
    // all the events of the four events below, because that would result in someone choosing
    // "Mic Only" to have a Mic + Sys audio event logged as well, since they would have chosen
    // to enable them both during recording. It would be better to separate Mic and Sys updates
    // from the monolithic struct we keep them in, but since we would them only need to keep track
    // of *two* boolean values, creating a complex system of one boolean that is separated into
    // two inside the recording gate would be exaggerated for the goal here.
    //
    // In 2020.2.8 the Bool Mic and SysAudio are now separated and sent independently to the native layer
    Recording_with_Camera_Only,     // Event      == Camera Only
    /// <summary>
    /// With separate mic and system flags, each audio-only case maps to exactly one of these
    /// events.
    /// </summary>
    Recording_with_MicAudio_Only,   // Event      == Mic Audio Only
    Recording_with_SysAudio_Only,   // EVENT      == System Audio Only

    /// <summary>
    /// These combinations cover every mix of sources; the source flags decide exactly one of them
    /// per recording.
    /// </summary>
    Recording_with_Screen_Camera_MicAudio,         // EVENT      == Recording with Screen + Camera + Mic Audio
    Recording_with_Screen_Camera,                  // EVENT      == Recording with Screen + Camera
    Recording_with_Screen_MicAudio,                // EVENT      == Recording with Screen + Mic Audio
    Recording_with_Screen_SysAudio,                // EVENT      == Recording with Screen + Sys Audio
    Recording_with_Screen_MicAudio_SysAudio,       // EVENT      == Recording with Screen + Mic Audio + Sys Audio
    Recording_with_Screen_Camera_SysAudio,         // EVENT      == Recording with Screen + Camera + Sys Audio
    Recording_with_Screen_Camera_MicAudio_SysAudio, // EVENT      == Recording with Screen + Camera + Mic Audio + Sys Audio
    Recording_with_Camera_MicAudio,         // EVENT      == Recording with Camera + Mic Audio
    Recording_with_Camera_SysAudio,         // EVENT      == Recording with Camera + Sys Audio
    Recording_with_Camera_MicAudio_SysAudio,// EVENT      == Recording with Camera + Mic Audio + Sys Audio
    Recording_with_MicAudio_SysAudio,       // EVENT      == Recording with Mic Audio + Sys Audio

    // Recording Method
    Recording_Engine_DXGI,        // Event      == Recording with DXGI engine
    Recording_Engine_Win10,       // Event      == Recording with Win10 engine
    Recording_Engine_GDI,         // Event      == Recording with GDI engine

    // Recording Format
    Recording_Format_30fps_TSC2,  // Event      == Format 30 fps TSC2
    Recording_Format_30fps_H264,  // Event      == Format 30 fps H264
    Recording_Format_60fps_TSC2,  // Event      == Format 60 fps TSC2
    Recording_Format_60fps_H264,  // Event      == Format 60 fps H264

    // Recording Miscellaneous
    Recording_Camera_Preview_On,    // Event      == Camera Preview On
    Recording_Camera_Preview_Off,   // Event      == Camera Preview Off

    /// <summary>
    /// Same source combinations as full-screen recording, but for a single-window capture.
    /// </summary>
    Recording_with_Single_Window_Only,                 // Event      == Single Window Only
    Recording_with_Single_Window_SysAudio,             // Event      == Single Window + Sys_Audio
    Recording_with_Single_Window_MicAudio,             // Event      == Single Window + Mic_Audio
    Recording_with_Single_Window_MicAudio_SysAudio,    // Event      == Single Window + Mic_Audio + Sys_Audio
    Recording_with_Single_Window_Camera,                // Event      == Single Window + Camera
    Recording_with_Single_Window_Camera_SysAudio,       // Event      == Single Window + Camera + Sys_Audio
    Recording_with_Single_Window_Camera_MicAudio,       // Event      == Single Window + Camera + Mic_Audio
    Recording_with_Single_Window_Camera_MicAudio_SysAudio,  // Event      == Single Window + Camera + Mic_Audio + Sys_Audio

    /// <summary>
    /// Logged separately from the source combination, so one recording can produce both events.
    /// </summary>
    Recording_with_Single_Window_And_Window_Resized,     // Event      == Window Resized During Recording (Single Window)
    
    
    
    // Project Category Enums -------------------------------------------------------------------------
    New_Project,                    // Event      == New Project
    Project_Saved,                  // Event      == Save
    Project_Saved_OneDrive,         // Event      == Save to OneDrive

    /// <summary>
    /// Both this and the template variant are counted apart from the generic New_Project event.
    /// </summary>
    Blank_New_Project,              // Event      == Blank New Project (Features == false, Theme == false)
    New_Project_From_Template,      // Event      == New Project from Template (Features == false, Theme == false)

    New_Theme,                      // Event      == New Theme
    New_Preset,                     // Event      == New Preset
    New_Template_Created,           // Event      == Template

    New_Library,                    // Event      == New Library
    Added_New_Library_Item,         // Event      == Added New Item
    Added_Interaction,              // Event      == Added Interaction
    Added_Interactive_Hotspot,      // Event      == Added Hotspot
    Added_Quiz,                     // Event      == Added Quiz
    
    /// <summary>
    /// The general event is logged once, with a specific media-kind event after it.
    /// </summary>
    Added_Media_to_Timeline,        // Event      == Added Media to Timeline
    Added_Image_to_Timeline,        // Event      == Image
    Added_Video_to_Timeline,        // Event      == Video
    Added_Audio_to_Timeline,        // Event      == Audio
    Performed_Split,                // Event      == Performed Split
    Added_Voice_Narration,          // Event      == Voice Narration
    Added_Audio_Effect,             // Event      == Audio Effect
    Added_Noise_Removal,            // Event      == Noise Removal
    Added_Pitch,                    // Event      == Pitch
    Added_Audio_Compression,        // Event      == Compression
    Added_Audio_Emphasize,          // Event      == Emphasize
    Added_Fade_In,                  // Event      == Fade In
    Added_Fade_Out,                 // Event      == Fade Out
    Added_Caption,                  // Event      == Caption
    Added_Audio_Clip_Speed,         // Event      == Clip Speed
    Added_Favorited_Item,           // Event      == To Library Favorite
    Added_Library_Item_to_Timeline, // Event      == Library to Editor
    Grouped_Media,                  // Event      == Grouped Media
    Added_Transition,               // Event      == Transition Applied
    
    Imported_From_Asset_Store,      // Event      == Imported From Asset Store
    
    /// <summary>
    /// Annotation, behavior, visual effect, animation and cursor groups each open with a general
    /// event followed by specific kinds.
    /// </summary>
    Added_Annotation,               // Event      == Added General Annotation
    Added_Callout,                  // Event      == Callout
    Added_Shape,                    // Event      == Shape
    Added_Spotlight_Annotation,     // Event      == Spotlight Annotation
    Added_Line,                     // Event      == Line
    Added_Sketch_Motion,            // Event      == Sketch Motion
    Added_Blur,                     // Event      == Blur
    Added_Highlight,                // Event      == Highlight
    Added_Keyboard_Callout,         // Event      == Keyboard Callout

    Added_Behavior,                 // Event      == Added Behavior
    
    Added_Visual_Effect,            // Event      == Added Visual Effect
    Added_Background_Removal,       // Event      == Background Removal
    Added_Blur_Region,              // Event      == Blur Region
    Added_Color_Adjustment,         // Event      == Color Adjustment
    Added_Colorize,                 // Event      == Colorize
    Added_Device_Frame,             // Event      == Device Frame
    Added_Drop_Shadow,              // Event      == Drop Shadow
    Added_Freeze_Region,            // Event      == Freeze Region
    Added_Glow,                     // Event      == Glow
    Added_Keystroke,                // Event      == Keystroke
    Added_Mask,                     // Event      == Mask
    Added_Outline_Edges,            // Event      == Outline Edges
    Added_Cursor_Path,              // Event      == Cursor Path
    Added_Remove_Color,             // Event      == Remove Color
    Added_Border,                   // Event      == Border
    Added_Color_Tint,               // Event      == Color Tint
    Added_Corner_Rounding,          // Event      == Corner Rounding
    Added_Media_Matte,              // Event      == Matte
    Added_Motion_Blur,              // Event      == Motion Blur
    Added_Color_LUT,                // Event      == Color Map
    Added_Blend_Mode,               // Event      == Blend Mode
    Added_Reflection,               // Event      == Reflection
    Added_Sepia,                    // Event      == Sepia
    Added_Spotlight,                // Event      == Spotlight
    Added_Window_Spotlight,         // Event      == Window Spotlight
    /// <summary>
    /// Distinct from Added_Audio_Clip_Speed even though both display as Clip Speed.
    /// </summary>
    Added_Clip_Speed,               // Event      == Clip Speed
    
    Added_Animation,                // Event      == Added Animation
    Added_Custom,                   // Event      == Custom (For "Custom" Animations)
    Added_Zoom_n_Pan,               // Event      == Zoom-n-Pan
    Added_No_Opacity,               // Event      == No Opacity
    Added_Full_Opacity,             // Event      == Full Opacity
    Added_Tilt_Right,               // Event      == Tilt Right
    Added_Tilt_Left,                // Event      == Tilt Left
    Added_Scale_Up,                 // Event      == Scale Up
    Added_Scale_Down,               // Event      == Scale Down
    Added_Scale_to_Fit,             // Event      == Scale to Fit

    Added_Smart_Focus_At_Time,       // Event      == Manual Smart Focus
    Added_Smart_Focus,               // Event      == Smart Focus

    Added_Cursor_Effect,            // Event      == Cursor Effect
    Added_Left_Click_Effect,        // Event      == Left Click
    Added_Right_Click_Effect,       // Event      == Right Click
    Added_Cursor_Pointer_Effect,    // Event      == Cursor Pointer Effect
    Added_Cursor_Spotlight,         // Event      == Cursor Spotlight
    Added_Cursor_Magnify,           // Event      == Cursor Magnify
    Added_Cursor_Highlight,         // Event      == Cursor Highlight
    Added_Cursor_Smoothing,         // Event      == Cursor Smoothing
    
    Added_Placeholder,              // Event      == Placeholder
    Added_Placeholder_Shortcut_Key,   // Event     == Placeholder Shortcut Key
    
    // Project Import Category Enums -------------------------------------------------------------------------
    Imported_Template,              // Event      == Template
    Imported_Theme,                 // Event      == Theme
    Imported_Shortcuts,             // Event      == Shortcut
    Imported_Library,              // Event      == Library
    Imported_Package,               // Event      == Campkg

    // Media Import Category Enums -------------------------------------------------------------------------
    Imported_Media,                 // Event      == Imported Media
    Imported_PPT,                   // Event      == Imported from PPT Macro
    Imported_TREC,                  // Event      == Imported from TREC format

    // Specific File types imported into the Project (Media Bin)
    Imported_Image,                 // Event      == Image
    Imported_Video,                 // Event      == Video
    Imported_Audio,                 // Event      == Audio

    /// <summary>
    /// Extension-level events sit beside the broad image, video and audio events above.
    /// </summary>
    Imported_Media_BMP,             // Event      == BMP
    Imported_Media_GIF,             // Event      == GIF
    Imported_Media_JPG,             // Event      == JPG
    /// <summary>
    /// JPG and JPEG are tracked as separate events even though they are the same format.
    /// </summary>
    Imported_Media_JPEG,            // Event      == JPEG
    Imported_Media_PNG,             // Event      == PNG
    Imported_Media_PDF,             // Event      == PDF
    
    Imported_Media_WAV,             // Event      == WAV
    Imported_Media_MP3,             // Event      == MP3
    Imported_Media_WMA,             // Event      == WMA
    Imported_Media_M4A,             // Event      == M4A

    Imported_Media_TREC,            // Event      == TREC
    Imported_Media_AVI,             // Event      == AVI
    Imported_Media_MP4,             // Event      == MP4
    Imported_Media_MPG,             // Event      == MPG
    Imported_Media_MPEG,            // Event      == MPEG
    Imported_Media_MTS,             // Event      == MTS
    Imported_Media_M2TS,            // Event      == M2TS
    Imported_Media_WMV,             // Event      == WMV
    Imported_Media_MOV,              // Event      == MOV
    Imported_Media_HEIF,             // Event      == HEIF
    Imported_Media_HEIC,             // Event      == HEIC
    
    /// <summary>
    /// Newer formats were appended here rather than grouped by kind to keep earlier values fixed.
    /// </summary>
    Imported_Media_LOTTIE,             // Event      == LOTTIE
    Imported_Media_SNAGX,              // Event      == SNAGX
    
    Imported_Media_WEBM,              // Event      == WEBM
    
    // Licensing Category Enums -------------------------------------------------------------------------
    // Licensing state
    Sign_In,                        // Event      == Sign In
    Start_Trial,                    // Event      == Start Trial
    Limited_Access,                 // Event      == Limited Access
    One_Time_Offer,                 // Event      == One Time Offer
    One_Time_Offer_Free,            // Event      == Free one time offer
    One_Time_Offer_Private,         // Event      == Private one time offer
    Purchased,                      // Event      == Purchased

    // Conversion Category Enums -------------------------------------------------------------------------
    // D3D Driver
    GPU_Driver_Hardware,            // Event    == Hardware Driver Type
    GPU_Driver_Warp,                // Event    == Warp Driver Type

    // Preview Renderer
    Renderer_GDI,                   // Event    == GDI Renderer
    Renderer_OpenGL,                // Event    == OpenGL Renderer

    // Link Key
    User_Entered_Valid_Key,         // Event    == User Entered A Valid License Key
    
    // Home Category Enum -------------------------------------------------------------------------
    Home_Window_Session_Launched,   // Event    == Home window launch event
    Home_Window_Launched_At_Startup, // Event   == Home window launch from app startup
    Home_Window_Launched_From_Editor, // Event   == Home window launch from Editor
    Home_Window_Launched_From_Menu_Or_Shortcut, // Event   == Home window launch from menu or shortcut

    Home_Window_Switched_To_Learning_Tab, // Event == Switched to the learning tab from another tab in Home Window
    Home_Window_Switched_To_Help_Tab,   // Event  == Switched to the Help tab from another tab in Home Window
    Home_Window_Switched_To_WhatsNew_Tab, // Event  == Switched to the WhatsNew tab from another tab in Home Window

    /// <summary>
    /// Reports a count of projects rather than a single action.
    /// </summary>
    Home_Window_Home_Projects,              // Event  == Number of Home Projects
    Home_Window_New_Project_Via_Button,     // Event  == New Project created via Button
    Home_Window_Open_Project_Via_Button,    // Event  == Project opened via Button
    Home_Window_Open_Recent_Project,        // Event  == Project opened via Clicking Recent Project
    
    Home_Window_Open_Recent_Template,       // Event  == Open Recent Template

    Home_Window_Launched_Recorder,          // Event  == Recorder launched from Recorder Tile
    
    Generate_Script_from_Home,               // Event  == Generate Script from Home

    Home_Window_Launched_Snagit,              // Event  == Snagit launch from SnagX Tile
    Home_Window_Launched_CamtasiaOnline,       // Event  == Camtasia Online from SnagX Tile
    
    Editor_Launched_Recorder_From_Button,       // Event  == Editor launched Recorder from Button
    Editor_Launched_Recorder_From_MenuShortcut, // Event  == Editor launched Recorder from menu or shortcut
    
    Home_Window_New_Project_From_Template, // Event  == New Project created via new_from_template tile
    
    // Recorder Fly-out Panel Enums -------------------------------------------------------------------------
    Launched_Recorder_From_Recorder_Fly_Out,        // Event   == Launched Recorder from Recorder fly-out panel
    Launched_Audiate_From_Recorder_Fly_Out,         // Event   == Launched Audiate from Recorder fly-out panel
    Launched_Snagit_From_Recorder_Fly_Out,          // Event   == Launched Snagit from Recorder fly-out panel
    Recorder_Fly_Out_Expander_Unfurled,             // Event   == Recorder fly-out panel content was unfurled by the user via the bottom expander.

    // Biggin' Assets -------------------------------------------------------------
    Home_Window_Clicked_On_Assets_Tab,
    Home_Window_Clicked_On_An_Asset,
    
     // Help Category  -------------------------------------------------------------
    Home_Window_Quick_Start_Guide_Button,
    Quick_Start_Guide_Menu,
    Editor_Quick_Start_Guide_Button,

    // License info
    License_CacheCleared,
    License_Obtained_License,
    License_Lease_Expired,
    License_ABL_License_Not_Found,
    License_Invalid_License_Code,
    Sign_In_Exception,
    
    // Asset stuff
    Added_Asset_to_Timeline,
    Executed_Asset_Search,
    Executed_AllCategories_Asset_Search,
    Executed_SingleCategory_Asset_Search,
    
    Clicked_Media_Bin_Tab,
    Clicked_Asset_Tab,
    Clicked_Library_Tab,
    
    Opened_Download_Manager,
    Clicked_on_Download_Manager_Asset,
    Clicked_on_Download_More_Assets,
    Changed_Asset_Search_To_Free,

    Clicked_Asset_Preview_Button,
    
    Premium_Asset_Upsell_Displayed,
    
    // Rev
    Rev_Displayed,
    
    // Bridge
    Bridge_Enable_Toggled_On,
    Bridge_Enable_Toggled_Off,
    
    // Audiate
    Audiate_Unlinked_In_Audiate,
    Audiate_Pushed,

    Edit_In_Audiate,
    Audiate_Continue_Editing,
    Audiate_Unlink_Project,
    Edit_As_Text,

    // Batch
    Batch_Opened_Dialog,
    Batch_Queued_Project,
    Batch_Started_Export,

    // Satisfaction Tool
    Toggled_Usage_Tracking,

    // Proxy
    Any_Proxy,
    Manual_Proxy,
    Auto_Proxy_One_Drive,
    Auto_Proxy_Network_Drive,
    Auto_Proxy_File_Format,
    Auto_Proxy_Slow_Codec,
    Auto_Proxy_Video_Dimensions,
    Auto_Proxy_Keyframe_Spacing,
    Auto_Proxy_Fragmented_Video,
    Auto_Proxy_Missing_HEVC_Codec,

    Auto_Proxy_CloudStorage_Turned_Off,
    Auto_Proxy_OtherPerformance_Turned_Off,

    // Updater
    Updater_Check_For_Update_Count,
    Updater_Check_For_Update_Succeeded,
    Updater_Check_For_Update_Failed,
    Updater_Download_Update_Count,
    Updater_Download_Update_Succeeded,
    Updater_Download_Update_Failed,
    
    // Dynamic Captions
    Dynamic_Caption_Added,                   // event when a dynamic caption is added
    /// <summary>
    /// The name says edited but the comment says opened; go by where the value is raised.
    /// </summary>
    Dynamic_Caption_Transcription_Edited,    // event when a caption transcription is opened
    Dynamic_Caption_Learn_More, // event when learn more link is clicked
    
    Opened_Camtasia_Online_Project, // event when Camtasia Online link is clicked
    
    Survey_Not_Shown_Deployed_Off,

    Rev_Media_Modify,
    Rev_Media_Unpack,
    Rev_Media_Modify_Save,
    Rev_Media_Modify_Cancel,

    Saved_As_Unpacked_Media,
    Saved_As_Rev_Media,

    // On and Off Help Tips
    
    Toggled_ON_Helps_Tip_Button,
    Toggled_OFF_Helps_Tip_Button,

    // SnagX Events
    SnagX_Received_From_Snagit, //Received CTR file back from Snagit
    SnagX_Step_Capture, // Step capture mode used during capture
    /// <summary>
    /// Shares its description with SnagX_Received_From_Snagit but is a separate value.
    /// </summary>
    SnagX_Step_Capture_Received_from_Snagit, //Received CTR file back from Snagit
    SnagX_Individual_Step_Image_Added, //Received and handled a CTLI event with stepCaptureImageAdded
    SnagX_Overview_Image_Added, //Received and handled a CTLI event with overviewImageAdded
    SnagX_Ordered_Images_Added, //Received and handled a CTLI event with orderedCaptureImagesAdded
    
    // Step Capture Cursor Scale Values
    Step_Capture_cursor_scale_changed, //Cursor Scale changed

    //Edit in Snagit
    Edit_In_Snagit_Started, // Event == SnagX media "Edit in Snagit" option is clicked.
    Edit_In_Snagit_Started_From_Timeline, // Event == Timeline clip para "Edit in Snagit" option is selected.
    Edit_In_Snagit_Completed, // Event == SnagX media "edit in snagx" operation completed (i.e. image edited sent back to Camtasia)

    // Application Appearance
    Application_Appearance_Light,
    Application_Appearance_Dark,
    Completed_Sign_In, // Event == User signed in successfully
    Completed_Import_Of_Media, // Event == Imported media successfully
    Completed_Import_To_Rev, // Event == Imported to Rev successfully
    Sign_In_Failed,
    Import_Failed,
    Application_Crashed,
    
    Auto_Sync_Media_Initiated,              // event when media auto sync is initiated
    Auto_Sync_Media_Failed,                 // event when media auto sync fails with partial success
    Speech_To_Text_Closed_Captions,
    
    Generate_Audio_from_Voice_Narration,    // event when Generate Audio menu option is clicked.
    Generate_Script_from_Voice_Narration,   // event when Generate Script menu option is clicked.
    
    /// <summary>
    /// The two values form a pair; each report should carry one of them.
    /// </summary>
    GPU_Supports_D3D12FL11_1,               // Event == GPU is Supports FL11.1 in D3D12
    GPU_Does_Not_Support_D3D12FL11_1,        // Event == GPU is does not Supports FL11.1 in D3D12

    // MarkerTrackExternal Category Enums (the linked audio editing app)
    EditInAudiateFromEditor,
    EditInAudiateContinueFromEditor,
    UnlinkFromAudiate,
    StartAudiateEditAsText,
    LinkedSessionCompleted,
    LinkedSessionTerminated,

    // Onboarding Category Enums
    OnboardingTipsOn,
    OnboardingTipsOff,

    // AgenticAIWorkflow Category Enums
    AgenticAIWorkflowToggledOn,
    AgenticAIWorkflowToggledOff,
    AgenticAIWorkflowManualAllowScriptExecutionToggled,
    AgenticAIWorkflowAlwaysAllowScriptExecutionToggled,
    AgenticAIWorkflowManualAllowScriptExecutionTurnOffCancellation,
    AgenticAIWorkflowAlwaysAllowScriptExecutionTurnOffPromptDisplayed,
    AgenticAIWorkflowExternalLuaCommandInputExecuted,

    // TranscriptionEdit Category Enums
    TextEditedInTranscript,

    // Output Category Enums
    YouTubeFileOpenFailure,
    YouTubeUploadFailure,
    ZoomImportSuccess,
    ZoomImportPartialSuccess,

    // Assets Category Enums (the search's view context)
    MediaBinAssetSearchExecuted,
    AssetServiceAssetSearchExecuted,
    
    /// <summary>
    /// Its value equals the number of real events; keep it last so the integrity count stays right.
    /// </summary>
    EVENT_NAMES_INTEGRITY_ANCHOR //  The event name integrity checker anchor. KEEP AT END!
    
}
