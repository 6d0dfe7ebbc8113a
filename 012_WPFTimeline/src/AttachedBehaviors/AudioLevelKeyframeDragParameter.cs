using System;
using System.Runtime.CompilerServices;

using System.Windows;

using WPFTimeline.ViewModel.KeyframeViewModel;

using System.Collections.Generic;

namespace WPFTimeline.AttachedBehaviors
{
    /// <summary>
    /// A dragging parameter that will be used universally to manage dragging feature.
    /// </summary>
    class AudioLevelKeyframeDragParameter
    {
        public AudioLevelKeyframeViewModel KeyframeBeingDragged;
        public Point InitialDragPoint;
        public bool DragStarted;
        public bool KeepDraggerRunning;
    }

    /// <summary>
    /// Single shared registry of keyframe drag state keyed by id, created on first access.
    /// </summary>
    class AudioLevelKeyframeDragParameterManager
    {
        private static AudioLevelKeyframeDragParameterManager _instance;
        public static AudioLevelKeyframeDragParameterManager Instance
        {
            get
            {
                return (_instance == null) ?
                    _instance = new AudioLevelKeyframeDragParameterManager() : _instance;
            }
        }

        private readonly Dictionary<Guid, AudioLevelKeyframeDragParameter> _dragParameterDictionary = new Dictionary<Guid, AudioLevelKeyframeDragParameter>();

        public Dictionary<Guid, AudioLevelKeyframeDragParameter> DragParameterDictionary
        {
            get { return _dragParameterDictionary; }
        }

        /// <summary>
        /// A duplicate id replaces the old entry instead of throwing, and a null parameter stores a
        /// fresh default one.
        /// </summary>
        public void AddDragParameter(Guid id, AudioLevelKeyframeDragParameter param)
        {
            if (_dragParameterDictionary.ContainsKey(id)) // This is needed because we now allow clips to be both selected and grouped, we need to remove the half old half new drag parameter when transitting between the two states
            {
                _dragParameterDictionary.Remove(id);
            }
            _dragParameterDictionary.Add(id, param ?? new AudioLevelKeyframeDragParameter
            {
                InitialDragPoint = new Point()
            });
        }

        /// <summary>
        /// Removing an id that is not present does nothing.
        /// </summary>
        public void RemoveDragParameter(Guid id)
        {
            _dragParameterDictionary.Remove(id);
        }

        /// <summary>
        /// Flags every registered drag so its dragger keeps running.
        /// </summary>
        public void SetKeepDraggerControllerRunning()
        {
            foreach (var item in _dragParameterDictionary)
            {
                item.Value.KeepDraggerRunning = true;
            }
        }
    }
}
