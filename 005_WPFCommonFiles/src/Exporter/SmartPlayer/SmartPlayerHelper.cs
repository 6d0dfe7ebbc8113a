/*
 * Extension methods copy the edited dialog data onto a SmartPlayerOptions object, unwrapping each
 * selected list item to its enum or number. A separate helper recomputes the caption bar
 * proportion whenever the video dimensions change.
 */
using System;
using InteropDependencies.Production;
using WPFCommonFiles.Exporter.SCORM;

namespace WPFCommonFiles.Exporter.SmartPlayer
{
    public static class SmartPlayerHelper
    {
        public static void UpdateFromSmartPlayerOptionsData(this SmartPlayerOptions options,
            ExporterSmartPlayerOptionsData smartPlayerOptionsData)
        {
            // Every Selected* item on the data must be non-null, because each one is dereferenced
            // to read its value.
            options.PlayerTheme = smartPlayerOptionsData.SelectedControllerTheme.Theme;
            options.AutoHideControls = smartPlayerOptionsData.AutoHideControls;
            options.AfterVideoOption = smartPlayerOptionsData.SelectedAfterVideoOption.Option;
            options.AfterVideoUrl = smartPlayerOptionsData.AfterVideoUrl;
            options.IsCustomFirstFrame = smartPlayerOptionsData.IsCustomThumbnail;
            options.FirstFramePath = smartPlayerOptionsData.ThumbnailFile;
            options.EmbedWidth = smartPlayerOptionsData.EmbedWidth;
            options.EmbedHeight = smartPlayerOptionsData.TotalEmbedHeight;
            options.HtmlTitle = smartPlayerOptionsData.HtmlTitle;
            options.EnableFastForward = smartPlayerOptionsData.AllowFastForward;
            options.EnableSkip = smartPlayerOptionsData.EnableSkip;
            options.SkipDurationSeconds = smartPlayerOptionsData.SelectedSkipDurationItem.SkipDuration;
            options.EnableTableOfContents = smartPlayerOptionsData.TableOfContentsAllowed;
            options.Searchable = smartPlayerOptionsData.SearchingAllowed;
            options.EnableCaptions= smartPlayerOptionsData.CaptionsAllowed;
            options.CaptionType = smartPlayerOptionsData.SelectedCaptionStyle.CaptionStyle;
            options.CaptionsInitiallyVisible = smartPlayerOptionsData.CaptionsInitiallyVisible;
            options.EnableQuizzes = smartPlayerOptionsData.QuizzesAllowed;
        }

        public static void UpdateFromScormData(this SmartPlayerOptions options, SCORMData scormData)
        {
            // Identifier is copied here even though SCORMData leaves it out of JSON, so the copied
            // value is whatever the instance holds at this point.
            options.ScormVersion = scormData.SelectedVersion.Version;
            options.ScormCourseIdentifier = scormData.Identifier;
            options.ScormCourseTitle = scormData.CourseTitle;
            options.ScormCourseDescription = scormData.Description;
            options.ScormCourseLanguage = scormData.Language;
            options.ScormLessonTitle = scormData.LessonTitle;
            options.ScormPassingScore = scormData.PassingScore;
            options.ScormViewingPercentageRequired = scormData.ViewingPercentageRequired;
        }

        public static void UpdateEmbedCaptionAreaForNewDimensions(ExporterSmartPlayerOptionsData smartPlayerOptionsData,
            int width, int height, double captionHeight)
        {
            // Stores the caption bar as a share of the video height; for example, 60 over 720
            // gives about 0.083. A zero or negative height yields 0 instead of dividing.
            smartPlayerOptionsData.CaptionBarHeightProportion = height > 0 ? captionHeight / height : 0;

            // A caption area under the video counts only when captions are allowed and the chosen
            // style is UnderVideoCaptions.
            bool areCaptionsShownInSeparateArea = smartPlayerOptionsData.CaptionsAllowed &&
                                                  smartPlayerOptionsData.SelectedCaptionStyle.CaptionStyle ==
                                                  SmartPlayerCaptionType.UnderVideoCaptions;

            // Lets the data object update its embed size according to whether that separate
            // caption area is shown.
            smartPlayerOptionsData.UpdateEmbedSizeAfterUnderVideoCaptionsChanged(areCaptionsShownInSeparateArea);
        }
    }
}
