/*
 * Wraps one PowerPoint COM slide. Title scans the slide's shapes in collection order and returns
 * the first non-empty text found on a top-level shape, or an empty string when none has text.
 * Number and Export pass straight through to the COM slide.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using Microsoft.Office.Interop.PowerPoint;

namespace WPFCamtasia.ImportPowerPoint.PowerPointAbstractions
{
    public class PowerPointSlide : IPowerPointSlide
    {
        private readonly _Slide comSlide;

        public PowerPointSlide(_Slide comSlide)
        {
            this.comSlide = comSlide;
        }

        public string Title
        {
            get
            {

                foreach (var s in comSlide.Shapes)
                {
                    var p = s as Microsoft.Office.Interop.PowerPoint.Shape;
                    // Entries that do not cast to Shape are passed over instead of throwing.
                    if (p == null)
                        continue;
                    
                    // We want the title of this slide, so skip child shapes
                    if (p.ParentGroup != null)
                        continue;

                    var textFrame = p.TextFrame;
                    if (textFrame == null)
                        continue;
                    
                    var textRange = textFrame.TextRange;
                    if (textRange == null)
                        continue;

                    // The first top-level shape with any text wins, so the result follows shape
                    // order and does not look for a title placeholder.
                    if (!String.IsNullOrEmpty(textRange.Text))
                        return textRange.Text;
                }

                return string.Empty;
            }
        }

        public int Number => comSlide.SlideNumber;

        public void Export(string fileName, string filterName, int scaleWidth, int scaleHeight)
        {
            comSlide.Export(fileName, filterName, scaleWidth, scaleHeight);
        }
    }
}
