/*
 * Reports one parameter's selection state together with the keyframes that were selected and
 * deselected along with it.
 */
using System;
using System.Collections.Generic;
using InteropDependencies;
namespace WPFCommonFiles
{
    public class ParameterSelectionChangedEventArgs : EventArgs
    {
        public ObjectId ParamId { get; set; }
        public bool IsSelected { get; set; }
        /// <summary>
        /// Both sequences default to empty arrays, so handlers can enumerate them without a null
        /// check unless a sender assigns null.
        /// </summary>
        public IEnumerable<KeyframeSelectionChangedEventArgs> SelectedParameters { get; set; } = Array.Empty<KeyframeSelectionChangedEventArgs>();
        public IEnumerable<KeyframeSelectionChangedEventArgs> DeselectedParameters { get; set; } = Array.Empty<KeyframeSelectionChangedEventArgs>();
    }
}
