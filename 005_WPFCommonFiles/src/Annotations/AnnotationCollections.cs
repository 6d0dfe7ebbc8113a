/*
 * Holds fixed catalogs of annotation templates as read-only static sequences of AnnotationData,
 * each pairing a callout style, a type string and a file name. The remix catalogs (arrows and
 * lines, shapes, shapes with text) are built by passing four per-style file lists through a helper
 * that tags every entry with the type remix. Styles are appended in the order Urban, Basic,
 * Abstract, Bold. The keystroke and sketch-motion catalogs tag a single TypeWin list with their
 * own type, and the blur-and-highlight catalog is written out directly. Every public property is
 * filled once when the class is first used and then returns that same sequence.
 */
using InteropDependencies.Annotations;
using NeverTranslateNS;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace WPFCommonFiles.Annotations
{
    /// <summary>
    /// Excluded from code-coverage measurement; the class only holds data and builds lists from it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class AnnotationCollections
    {
        /// <summary>
        /// Gives 28 entries, seven per style, with Urban files first and Bold last; this order
        /// differs from the order in which the lists are declared below.
        /// </summary>
        private static IEnumerable<AnnotationData> PopulateRemixArrowsAndLines()
        {
			var annotationData = new List<AnnotationData>();
			annotationData.AddRange(AddRemixAnnotationData(CalloutStyle.Urban, _remixUrbanArrowsAndLines));
			annotationData.AddRange(AddRemixAnnotationData(CalloutStyle.Basic, _remixBasicArrowsAndLines));
			annotationData.AddRange(AddRemixAnnotationData(CalloutStyle.Abstract, _remixAbstractArrowsAndLines));
			annotationData.AddRange(AddRemixAnnotationData(CalloutStyle.Bold, _remixBoldArrowsAndLines));

			return annotationData;
		}

		/// <summary>
		/// Gives 32 entries, eight per style, appended in the same Urban, Basic, Abstract, Bold
		/// order.
		/// </summary>
		private static IEnumerable<AnnotationData> PopulateRemixShapes()
		{
			var annotationData = new List<AnnotationData>();
			annotationData.AddRange(AddRemixAnnotationData(CalloutStyle.Urban, _remixUrbanShapes));
			annotationData.AddRange(AddRemixAnnotationData(CalloutStyle.Basic, _remixBasicShapes));
			annotationData.AddRange(AddRemixAnnotationData(CalloutStyle.Abstract, _remixAbstractShapes));
			annotationData.AddRange(AddRemixAnnotationData(CalloutStyle.Bold, _remixBoldShapes));

			return annotationData;
		}

		/// <summary>
		/// Gives 41 entries: nine each for Urban, Abstract and Bold and fourteen for Basic, again
		/// appended Urban, Basic, Abstract, Bold.
		/// </summary>
		private static IEnumerable<AnnotationData> PopulateRemixShapesWithText()
		{
			var annotationData = new List<AnnotationData>();
			annotationData.AddRange(AddRemixAnnotationData(CalloutStyle.Urban, _remixUrbanShapesWithText));
			annotationData.AddRange(AddRemixAnnotationData(CalloutStyle.Basic, _remixBasicShapesWithText));
			annotationData.AddRange(AddRemixAnnotationData(CalloutStyle.Abstract, _remixAbstractShapesWithText));
			annotationData.AddRange(AddRemixAnnotationData(CalloutStyle.Bold, _remixBoldShapesWithText));

			return annotationData;
		}

		/// <summary>
		/// Gives four keystroke entries, all with style TypeWin and type TypeWinKey, in list order.
		/// </summary>
		private static IEnumerable<AnnotationData> PopulateKeystrokeCallouts()
		{
			var annotationData = new List<AnnotationData>();
			annotationData.AddRange(AddAnnotationData(CalloutStyle.TypeWin, "TypeWinKey", _keystrokeCallouts));

			return annotationData;
		}

		/// <summary>
		/// Gives ten sketch-motion entries, all with style TypeWin and type TypeWinSVG, in list
		/// order.
		/// </summary>
		private static IEnumerable<AnnotationData> PopulateSketchMotionCallouts()
		{
			var annotationData = new List<AnnotationData>();
			annotationData.AddRange(AddAnnotationData(CalloutStyle.TypeWin, "TypeWinSVG", _sketchMotionCallouts));

			return annotationData;
		}

        /// <summary>
        /// Fixes the type string to remix, so all remix catalogs share one type and differ only by
        /// style and file.
        /// </summary>
        private static IEnumerable<AnnotationData> AddRemixAnnotationData(CalloutStyle style, IEnumerable<string> files)
        {
			return AddAnnotationData(style, "remix", files);
        }

        /// <summary>
        /// Builds a new list eagerly, with one entry per file in enumeration order and the style
        /// and type repeated on each. An empty sequence gives an empty list, and a null one throws
        /// NullReferenceException at the foreach. Duplicate names are kept, not merged.
        /// </summary>
        private static IEnumerable<AnnotationData> AddAnnotationData(CalloutStyle style, string type, IEnumerable<string> files)
        {
			var annotationData = new List<AnnotationData>();

			foreach (string file in files)
			{
				annotationData.Add(new AnnotationData(style, type, file));
			}

			return annotationData;
		}

		/// <summary>
		/// Holds file names only; the TypeWinSVG type is attached in PopulateSketchMotionCallouts.
		/// </summary>
		private static readonly IEnumerable<string> _sketchMotionCallouts = new List<string>()
		{
			"anim_drawnoval.svg",
			"anim_drawnsquare.svg",
			"anim_arrow.svg",
			"anim_checkmark.svg",
			"anim_straightline.svg",
			"anim_drawnperfectoval.svg",
			"anim_drawnperfectrectangle.svg",
			"anim_x.svg",
			"anim_star.svg",
			"anim_outlinearrow.svg"
		};

		/// <summary>
		/// Unlike the other lists, this one already holds finished entries, each with its own type,
		/// and BlurAndHighlightCallouts exposes this very list instead of a freshly built one.
		/// </summary>
		private static readonly IEnumerable<AnnotationData> _blurAndHighlightCallouts = new List<AnnotationData>()
		{
			new AnnotationData(CalloutStyle.TypeWin, "TypeWinBlur", "blur_100x100.xml"),
			new AnnotationData(CalloutStyle.TypeWin, "TypeWinSpotlight", "ReverseHighlight_100x100.xml"),
			new AnnotationData(CalloutStyle.TypeWin, "TypeWinHighlighter", "highlighter_100x100.xml"),
			new AnnotationData(CalloutStyle.TypeWin, "TypeWinPixelate", "pixelate_100x100.xml"),
		};

		/// <summary>
		/// Holds keystroke file names only; the type is attached in PopulateKeystrokeCallouts.
		/// </summary>
		private static readonly IEnumerable<string> _keystrokeCallouts = new List<string>()
		{
			"Keystroke_Traditional_100x100.xml",
			"Keystroke_Gray_100x100.xml",
			"Keystroke_Clear_100x100.xml",
			"Keystroke_WhiteOutline_100x100.xml"
		};

		/// <summary>
		/// The number prefix on the remix file names runs 01 to 07 for Urban, 11 to 17 for
		/// Abstract, 21 to 27 for Bold and 31 to 37 for Basic. The shape and text lists below start
		/// each style at the same tens digit.
		/// </summary>
		private static readonly IEnumerable<string> _remixUrbanArrowsAndLines = new List<string>()
		{
			NeverTranslateClass.NeverTranslate("01-urban.json"),
			NeverTranslateClass.NeverTranslate("02-urban.json"),
			NeverTranslateClass.NeverTranslate("03-urban.json"),
			NeverTranslateClass.NeverTranslate("04-urban.json"),
			NeverTranslateClass.NeverTranslate("05-urban.json"),
			NeverTranslateClass.NeverTranslate("06-urban.json"),
			NeverTranslateClass.NeverTranslate("07-urban.json")
		};

		private static readonly IEnumerable<string> _remixAbstractArrowsAndLines = new List<string>()
		{
			NeverTranslateClass.NeverTranslate("11-abstract.json"),
			NeverTranslateClass.NeverTranslate("12-abstract.json"),
			NeverTranslateClass.NeverTranslate("13-abstract.json"),
			NeverTranslateClass.NeverTranslate("14-abstract.json"),
			NeverTranslateClass.NeverTranslate("15-abstract.json"),
			NeverTranslateClass.NeverTranslate("16-abstract.json"),
			NeverTranslateClass.NeverTranslate("17-abstract.json")
		};

		private static readonly IEnumerable<string> _remixBoldArrowsAndLines = new List<string>()
		{
			NeverTranslateClass.NeverTranslate("21-bold.json"),
			NeverTranslateClass.NeverTranslate("22-bold.json"),
			NeverTranslateClass.NeverTranslate("23-bold.json"),
			NeverTranslateClass.NeverTranslate("24-bold.json"),
			NeverTranslateClass.NeverTranslate("25-bold.json"),
			NeverTranslateClass.NeverTranslate("26-bold.json"),
			NeverTranslateClass.NeverTranslate("27-bold.json"),
		};

		private static readonly IEnumerable<string> _remixBasicArrowsAndLines = new List<string>()
		{
			NeverTranslateClass.NeverTranslate("31-basic.json"),
			NeverTranslateClass.NeverTranslate("32-basic.json"),
			NeverTranslateClass.NeverTranslate("33-basic.json"),
			NeverTranslateClass.NeverTranslate("34-basic.json"),
			NeverTranslateClass.NeverTranslate("35-basic.json"),
			NeverTranslateClass.NeverTranslate("36-basic.json"),
			NeverTranslateClass.NeverTranslate("37-basic.json")
		};

		/// <summary>
		/// Each shape list has eight files. The style on each entry comes from the caller in
		/// PopulateRemixShapes, not from the file name, so a file placed in the wrong list receives
		/// the wrong style.
		/// </summary>
		private static readonly IEnumerable<string> _remixUrbanShapes = new List<string>()
		{
			NeverTranslateClass.NeverTranslate("01-urban-ellipse.json"),
			NeverTranslateClass.NeverTranslate("02-urban-star.json"),
			NeverTranslateClass.NeverTranslate("03-urban-rectangle.json"),
			NeverTranslateClass.NeverTranslate("04-urban-rectangle.json"),
			NeverTranslateClass.NeverTranslate("05-urban-rectangle.json"),
			NeverTranslateClass.NeverTranslate("06-urban-rectangle.json"),
			NeverTranslateClass.NeverTranslate("07-urban-octagon.json"),
			NeverTranslateClass.NeverTranslate("08-urban-triangle.json"),
		};

		private static readonly IEnumerable<string> _remixAbstractShapes = new List<string>()
		{
			NeverTranslateClass.NeverTranslate("11-abstract-ellipse.json"),
			NeverTranslateClass.NeverTranslate("12-abstract-star.json"),
			NeverTranslateClass.NeverTranslate("13-abstract-rectangle.json"),
			NeverTranslateClass.NeverTranslate("14-abstract-rectangle.json"),
			NeverTranslateClass.NeverTranslate("15-abstract-rectangle.json"),
			NeverTranslateClass.NeverTranslate("16-abstract-rectangle.json"),
			NeverTranslateClass.NeverTranslate("17-abstract-octagon.json"),
			NeverTranslateClass.NeverTranslate("18-abstract-octagon.json"),
		};

		private static readonly IEnumerable<string> _remixBoldShapes = new List<string>()
		{
			NeverTranslateClass.NeverTranslate("21-bold-ellipse.json"),
			NeverTranslateClass.NeverTranslate("22-bold-star.json"),
			NeverTranslateClass.NeverTranslate("23-bold-rectangle.json"),
			NeverTranslateClass.NeverTranslate("24-bold-rectangle.json"),
			NeverTranslateClass.NeverTranslate("25-bold-rectangle.json"),
			NeverTranslateClass.NeverTranslate("26-bold-rectangle.json"),
			NeverTranslateClass.NeverTranslate("27-bold-octagon.json"),
			NeverTranslateClass.NeverTranslate("28-bold-triangle.json"),
		};

		private static readonly IEnumerable<string> _remixBasicShapes = new List<string>()
		{
			NeverTranslateClass.NeverTranslate("31-basic-ellipse.json"),
			NeverTranslateClass.NeverTranslate("32-basic-star.json"),
			NeverTranslateClass.NeverTranslate("33-basic-rectangle.json"),
			NeverTranslateClass.NeverTranslate("34-basic-rectangle.json"),
			NeverTranslateClass.NeverTranslate("35-basic-rectangle.json"),
			NeverTranslateClass.NeverTranslate("36-basic-rectangle.json"),
			NeverTranslateClass.NeverTranslate("37-basic-octagon.json"),
			NeverTranslateClass.NeverTranslate("38-basic-triangle.json"),
		};

		/// <summary>
		/// The Urban, Abstract and Bold shape-with-text lists have nine files each.
		/// </summary>
		private static readonly IEnumerable<string> _remixUrbanShapesWithText = new List<string>()
		{
			NeverTranslateClass.NeverTranslate("01-urban-speech-bubble.json"),
			NeverTranslateClass.NeverTranslate("02-urban-speech-bubble.json"),
			NeverTranslateClass.NeverTranslate("03-urban-thought-bubble.json"),
			NeverTranslateClass.NeverTranslate("04-urban-thought-bubble.json"),
			NeverTranslateClass.NeverTranslate("05-urban-text-arrow.json"),
			NeverTranslateClass.NeverTranslate("06-urban-text-arrow.json"),
			NeverTranslateClass.NeverTranslate("07-urban-text-rect.json"),
			NeverTranslateClass.NeverTranslate("08-urban-text.json"),
			NeverTranslateClass.NeverTranslate("09-urban-text.json"),
		};

		private static readonly IEnumerable<string> _remixAbstractShapesWithText = new List<string>()
		{
			NeverTranslateClass.NeverTranslate("11-abstract-speech-bubble.json"),
			NeverTranslateClass.NeverTranslate("12-abstract-speech-bubble.json"),
			NeverTranslateClass.NeverTranslate("13-abstract-thought-bubble.json"),
			NeverTranslateClass.NeverTranslate("14-abstract-thought-bubble.json"),
			NeverTranslateClass.NeverTranslate("15-abstract-text-arrow.json"),
			NeverTranslateClass.NeverTranslate("16-abstract-text-arrow.json"),
			NeverTranslateClass.NeverTranslate("17-abstract-text-rect.json"),
			NeverTranslateClass.NeverTranslate("18-abstract-text.json"),
			NeverTranslateClass.NeverTranslate("19-abstract-text.json"),
		};

		private static readonly IEnumerable<string> _remixBoldShapesWithText = new List<string>()
		{
			NeverTranslateClass.NeverTranslate("21-bold-speech-bubble.json"),
			NeverTranslateClass.NeverTranslate("22-bold-speech-bubble.json"),
			NeverTranslateClass.NeverTranslate("23-bold-thought-bubble.json"),
			NeverTranslateClass.NeverTranslate("24-bold-thought-bubble.json"),
			NeverTranslateClass.NeverTranslate("25-bold-text-arrow.json"),
			NeverTranslateClass.NeverTranslate("26-bold-text-arrow.json"),
			NeverTranslateClass.NeverTranslate("27-bold-text-rect.json"),
			NeverTranslateClass.NeverTranslate("28-bold-text.json"),
			NeverTranslateClass.NeverTranslate("29-bold-text.json"),
		};

		/// <summary>
		/// The Basic text list is the longest, at fourteen files numbered 31 through 44, so
		/// ShapesWithText is not evenly split by style.
		/// </summary>
		private static readonly IEnumerable<string> _remixBasicShapesWithText = new List<string>()
		{
			NeverTranslateClass.NeverTranslate("31-basic-speech-bubble.json"),
			NeverTranslateClass.NeverTranslate("32-basic-speech-bubble.json"),
			NeverTranslateClass.NeverTranslate("33-basic-thought-bubble.json"),
			NeverTranslateClass.NeverTranslate("34-basic-thought-bubble.json"),
			NeverTranslateClass.NeverTranslate("35-basic-text-arrow.json"),
			NeverTranslateClass.NeverTranslate("36-basic-text-arrow.json"),
			NeverTranslateClass.NeverTranslate("37-basic-text-rect.json"),
			NeverTranslateClass.NeverTranslate("38-basic-text.json"),
			NeverTranslateClass.NeverTranslate("39-basic-text.json"),
			NeverTranslateClass.NeverTranslate("40-basic-text.json"),
			NeverTranslateClass.NeverTranslate("41-basic-text.json"),
			NeverTranslateClass.NeverTranslate("42-basic-text.json"),
			NeverTranslateClass.NeverTranslate("43-basic-text.json"),
			NeverTranslateClass.NeverTranslate("44-basic-text.json"),
		};

		/// <summary>
		/// These properties must stay below the private lists. C# runs static initializers in
		/// textual order, so a property moved above a list it reads would make its Populate method
		/// enumerate a null list and throw NullReferenceException during type initialization.
		/// </summary>
		public static IEnumerable<AnnotationData> ArrowsAndLines { get; } = PopulateRemixArrowsAndLines();

		public static IEnumerable<AnnotationData> Shapes { get; } = PopulateRemixShapes();

		public static IEnumerable<AnnotationData> ShapesWithText { get; } = PopulateRemixShapesWithText();

		public static IEnumerable<AnnotationData> KeystrokeCallouts { get; } = PopulateKeystrokeCallouts();

		public static IEnumerable<AnnotationData> SketchMotionCallouts { get; } = PopulateSketchMotionCallouts();

		/// <summary>
		/// Returns the same list object as _blurAndHighlightCallouts rather than a new one, so the
		/// four entries keep their declared order and types.
		/// </summary>
		public static IEnumerable<AnnotationData> BlurAndHighlightCallouts { get; } = _blurAndHighlightCallouts;
    }
}
