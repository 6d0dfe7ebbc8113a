/*
 * Groups the shortcut command IDs into named categories and exposes that grouping as one static
 * dictionary. The mapping is built once, on first use of the class. It starts as a fixed literal
 * table and is then pruned by deployment switches: four survey commands go when quizzing is off,
 * the Likert quiz always goes, and two View toggles go when their features are hidden. A helper
 * then reports which command IDs, other than None, ended up in no category, so its result depends
 * on that same pruning.
 */
using System.Collections.Generic;
using System.Linq;
using WPFCommonFiles.Shortcuts;

namespace WPFCamtasia.Shortcuts
{
    /// <summary>
    /// Holds no per-instance state; everything hangs off the single Categories mapping.
    /// </summary>
    public static class ShortcutCategory{
		
		/// <summary>
		/// Built by the static initializer, so deployment switches are read only once; a switch
		/// changed later has no effect for the rest of the process lifetime. Every caller shares
		/// this one dictionary instance and its value sequences.
		/// </summary>
		public static Dictionary<ShortcutCategoryID, IEnumerable<ShortcutCommandID>> Categories { get; } 
            = CreateMapping();

        /// <summary>
        /// Builds the complete literal table first and only then passes it to
        /// RemoveSwitchedShortcuts. As a result, each category starts full and is only ever
        /// narrowed, never added to.
        /// </summary>
        private static Dictionary<ShortcutCategoryID, IEnumerable<ShortcutCommandID>> CreateMapping()
        {
            // Each value starts as an array. After pruning, some values become lazy Except queries
            // or Lists, so consumers should rely only on IEnumerable behaviour.
            Dictionary<ShortcutCategoryID, IEnumerable<ShortcutCommandID>> dict
                = new ()
                {
                    {ShortcutCategoryID.File,
                        new[]
                        {
                               ShortcutCommandID.New,
                               ShortcutCommandID.Open,
                               ShortcutCommandID.Save,
                               ShortcutCommandID.SaveAs,
                               ShortcutCommandID.Print,
                        }
                    },
                    { ShortcutCategoryID.Edit,
                        new[]
                        {
                           ShortcutCommandID.Cut,
                           ShortcutCommandID.Copy,
                           ShortcutCommandID.Paste,
                           ShortcutCommandID.Delete,
                           ShortcutCommandID.SelectAll,
                           ShortcutCommandID.Duplicate,
                           ShortcutCommandID.Copylook,
                        }
                    },
                    { ShortcutCategoryID.View,
                        new[]
                        {
                           ShortcutCommandID.ToggleMenuBar,
                           ShortcutCommandID.ToggleToolbar,
                           ShortcutCommandID.ResetToolbarPositions,
                           ShortcutCommandID.ToggleTimeline,
                           ShortcutCommandID.ToggleAssetSearch,
                           ShortcutCommandID.ToggleMediabin,
                           ShortcutCommandID.ToggleClipProps,
                           ShortcutCommandID.ToggleProjProps,
                           ShortcutCommandID.ToggleStatusbar,
                           ShortcutCommandID.ToggleNotes,
                           ShortcutCommandID.ToggleCalloutsBin,
                           ShortcutCommandID.ToggleSceneTransitionsBin,
                           ShortcutCommandID.ToggleAnimationsBin,
                           ShortcutCommandID.ToggleAudioEffectsBin,
                           ShortcutCommandID.TogglePluginsBin,
                           ShortcutCommandID.ToggleLibrariesBin,
                           ShortcutCommandID.ToggleVideoScreenContents,
                           ShortcutCommandID.Fullscreen,
                           ShortcutCommandID.FitToScreen,
                           ShortcutCommandID.ToggleAudiate,
                           ShortcutCommandID.ToggleCropMode,
                           ShortcutCommandID.ToggleMaskMode,
                           ShortcutCommandID.FitToWidth,
                           ShortcutCommandID.FitToHeight
                        }
                    },
                    { ShortcutCategoryID.Project,
                        new[]
                        {
                            ShortcutCommandID.ProjectRecordClip,
                            ShortcutCommandID.ProjectImportMedia,
                            ShortcutCommandID.ProjectImportContent,
                            ShortcutCommandID.ProjectRecordScreenOnly,
                        }
                    },
                    { ShortcutCategoryID.Clip,
                        new[]
                        {
                            ShortcutCommandID.FindInMediaBin,
                            ShortcutCommandID.ReplaceClip,
                            ShortcutCommandID.ClipReplaceCropAnnotations,
                            ShortcutCommandID.EditAudioSlideshow,
                            ShortcutCommandID.ExportCursorEffectsToMouseLight,
                            ShortcutCommandID.ClosedCaptionEditor,
                            ShortcutCommandID.RemoveVideoNoise,
                            ShortcutCommandID.RemoveBackgroundNoise,
                            ShortcutCommandID.AutoColorAdjust,
                            ShortcutCommandID.ToggleCursorEffectMode,
                            ShortcutCommandID.ExtendFrame,
                            ShortcutCommandID.SeparateAudioVideo,
                            ShortcutCommandID.GroupClips,
                            ShortcutCommandID.UngroupClips,
                            ShortcutCommandID.StitchClips,
                            ShortcutCommandID.UnstitchClips,
                            ShortcutCommandID.AddAudioPoint,
                            ShortcutCommandID.RemoveAudioPoints,
                            ShortcutCommandID.ClipSpeed,
                            ShortcutCommandID.FreezeFrame,
                            ShortcutCommandID.DetachCursor,
                            ShortcutCommandID.MuteClip,
                            ShortcutCommandID.AdjustClipVolume,
                        }
                    },
                    {ShortcutCategoryID.Timeline,
                        new[]
                        {
                           ShortcutCommandID.SkipBack,
                           ShortcutCommandID.SkipForward,
                           ShortcutCommandID.FrameBack,
                           ShortcutCommandID.FrameForward,
                           ShortcutCommandID.OpenPlay,
                           ShortcutCommandID.SplitClip,
                           ShortcutCommandID.SelectNone,
                           ShortcutCommandID.MarkIn,
                           ShortcutCommandID.MarkOut,
                           ShortcutCommandID.ClearInOut,
                           ShortcutCommandID.Undo,
                           ShortcutCommandID.Redo,
                           ShortcutCommandID.AddVideoSeparator,
                           ShortcutCommandID.Deactivate,
                           ShortcutCommandID.AddClipAnnot,
                           ShortcutCommandID.SetNextClipMute,
                           ShortcutCommandID.AddCallout,
                           ShortcutCommandID.AddMarker,
                           ShortcutCommandID.NextMarker,
                           ShortcutCommandID.PreviousMarker,
                           ShortcutCommandID.EditMarker,
                           ShortcutCommandID.PropertiesMarker,
                           ShortcutCommandID.DecXCoord,
                           ShortcutCommandID.DecYCoord,
                           ShortcutCommandID.IncXCoord,
                           ShortcutCommandID.IncYCoord,
                           ShortcutCommandID.DecWidth,
                           ShortcutCommandID.DecHeight,
                           ShortcutCommandID.IncWidth,
                           ShortcutCommandID.IncHeight,
                           ShortcutCommandID.ZoomIn,
                           ShortcutCommandID.ZoomOut
                        }
                    },
                    {ShortcutCategoryID.Production,
                        new[]
                        {
                            ShortcutCommandID.OpenShareDialog,
                            ShortcutCommandID.Publish,
                            ShortcutCommandID.PublishTSCC,
                        }  
                    },
                    { ShortcutCategoryID.Quiz_Survey,
                        new[]
                        {
                            ShortcutCommandID.AddMultipleChoiceQuiz,
                            ShortcutCommandID.AddChooseOptionsSurvey,
                            ShortcutCommandID.AddTrueFalseQuiz,
                            ShortcutCommandID.AddCheckBoxSurvey,
                            ShortcutCommandID.AddLikertQuiz,
                            ShortcutCommandID.AddFillInTheBlankQuiz,
                            ShortcutCommandID.AddShortAnswerQuiz,
                            ShortcutCommandID.AddMatchingQuiz,
                            ShortcutCommandID.AddMultipleAnswerQuiz,
                            ShortcutCommandID.AddInsertSurvey,
                            ShortcutCommandID.AddTextSurvey,
                        }
                    },
                    {ShortcutCategoryID.Recording,
                        new[]
                        {
                            ShortcutCommandID.Stop,
                            ShortcutCommandID.Pause
                        }
                    }
            };

            // Must run before the return, because the returned dictionary becomes Categories and
            // nothing prunes it afterwards.
            RemoveSwitchedShortcuts(ref dict);
            return dict;
        }

        /// <summary>
        /// Changes the passed dictionary in place by replacing the values of existing keys. The
        /// dictionary reference itself is never reassigned, so the caller's variable sees every
        /// change. The Quiz_Survey and View keys must exist, since reading a missing key through
        /// the indexer throws KeyNotFoundException.
        /// </summary>
        private static void RemoveSwitchedShortcuts(ref Dictionary<ShortcutCategoryID, IEnumerable<ShortcutCommandID>> categoryDictionary)
        {
            // With quizzing off, only the four survey-adding commands are dropped; the quiz-adding
            // commands stay in Quiz_Survey.
            if (!WPFCommonFiles.DeploymentTool.DeploymentSwitches.IsQuizzingEnabled())
            {
                IEnumerable<ShortcutCommandID> addSurveyCommands 
                    = new ShortcutCommandID[]
                    {
                        ShortcutCommandID.AddChooseOptionsSurvey,
                        ShortcutCommandID.AddCheckBoxSurvey,
                        ShortcutCommandID.AddInsertSurvey,
                        ShortcutCommandID.AddTextSurvey
                    };
                // Except is deferred, so the entry becomes a query over the original array that
                // re-filters each time it is enumerated. It also yields each value once, dropping
                // duplicates.
                categoryDictionary[ShortcutCategoryID.Quiz_Survey] 
                    = categoryDictionary[ShortcutCategoryID.Quiz_Survey].Except(addSurveyCommands);
                categoryDictionary[ShortcutCategoryID.View]
                    = categoryDictionary[ShortcutCategoryID.View];
            }
            //never support likert
            categoryDictionary[ShortcutCategoryID.Quiz_Survey] 
                = categoryDictionary[ShortcutCategoryID.Quiz_Survey].Except(new[] { ShortcutCommandID.AddLikertQuiz });

            // Switch values come from a provider built over a registry wrapper. The provider is
            // created here for this single read and is not kept.
            var deploymentSwitchesProvider = new WPFSharedFiles.DeploymentTool.DeploymentSwitchProvider(new SystemWrapper.Microsoft.Win32.RegistryWrap());
            bool showAsset = deploymentSwitchesProvider.ShowAssetService();
            bool audiate = deploymentSwitchesProvider.ShowAudiate();
            // The View entry is copied and rewritten only when at least one of the two features is
            // hidden. With both shown, View keeps the original array untouched.
            if (!showAsset || !audiate)
            {
                // ToList materialises the current View sequence so single items can be removed
                // from it. List.Remove on an item that is not present just returns false, so
                // removing an absent command is harmless.
                List<ShortcutCommandID> list = categoryDictionary[ShortcutCategoryID.View].ToList();
                if (!showAsset)
                {
                    // Removes only the first match, which is enough because the literal table
                    // lists each command once per category.
                    list.Remove(ShortcutCommandID.ToggleAssetSearch);
                }
                if (!audiate)
                {
                    list.Remove(ShortcutCommandID.ToggleAudiate);
                }
                // The pruned List replaces the array as the View value, so later readers of
                // Categories see the shorter sequence.
                categoryDictionary[ShortcutCategoryID.View] = list;
            }
        }
        
        /// <summary>
        /// Starts from every enum value and subtracts each ID found in any category, returning what
        /// is left. Pruning removes commands without moving them elsewhere, so pruned commands
        /// surface here. AddLikertQuiz always appears, the four survey commands appear when
        /// quizzing is off, and ToggleAssetSearch or ToggleAudiate appear when those features are
        /// hidden.
        /// </summary>
        public static IEnumerable<ShortcutCommandID> ShortcutCommandIDsNotInCategories()
        {
            // Builds a fresh List on each call, so the removals below never alter Categories or
            // any earlier result.
            List<ShortcutCommandID> commands = System.Enum.GetValues<ShortcutCommandID>().ToList();
            // None belongs to no category, so it is removed explicitly; otherwise it would always
            // be reported.
            commands.Remove(ShortcutCommandID.None);
            // Reading Categories guarantees the static initializer, and therefore the pruning, has
            // run before this loop.
            foreach (var category in Categories)
            {
                // Makes one pass per category, testing each remaining ID with Contains against
                // that category's sequence. For a lazy Except entry, each Contains call re-runs
                // the filter, so the cost grows with remaining IDs times category size. Example:
                // for an enum of None, New and AddLikertQuiz, None is removed by hand and New is
                // removed in the File pass. AddLikertQuiz is in no pruned category, so the result
                // is [AddLikertQuiz].
                commands.RemoveAll(id =>
                {
                    if (category.Value.Contains(id))
                    {
                        return true;
                    }
                    return false;
                });
            }

            // Returns the List itself, ordered as Enum.GetValues produced it, which is by
            // underlying value.
            return commands;
        }
    }
}
