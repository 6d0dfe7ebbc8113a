/*
 * Backs the transitions section of a properties panel. At construction it turns the transition
 * manager's list into sorted categories of selectable kinds. Data comes in through UpdateUI, which
 * fetches the selection's arguments only while the timeline reports a transition selected;
 * UpdateTransitionProperties then copies them into bound properties and reconciles the Attributes
 * collection. Changes go back out through property setters and commands, which call matching
 * methods on the same IPropertiesPanel. Both directions share those setters, so a refresh can also
 * call back into the panel when a value differs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

using InteropDependencies.Model;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using WPFCommonFiles;

using Theming.Colors;

using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Transitions.Data;

using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

using WPFElementsRes.Properties;

using WPFPropertiesPanel.DynamicProperties;

using WPFSharedFiles.Extensions;
using TransitionSelectionArgs = WPFCommonFiles.TransitionSelectionArgs;

namespace WPFPropertiesPanel.Transitions
{
    /// <summary>
    /// ViewModel for creating ui for transitions properties
    /// </summary>
    public class TransitionsViewModel : ViewModelBase, ITransitionsViewModel
    {
        /// <summary>
        /// Maps each category to its localized label; a category missing here makes
        /// CreateTransitionCategory throw KeyNotFoundException during construction.
        /// </summary>
        readonly static Dictionary<TransitionCategory, string> _categoriesToString = new()
        {
            { TransitionCategory.All, Resources.IDS_Transition_Cat_All },
            { TransitionCategory.ThreeD, Resources.IDS_Transition_Cat_3D },
            { TransitionCategory.Blurs, Resources.IDS_Transition_Cat_Blurs },
            { TransitionCategory.Divisions, Resources.IDS_Transition_Cat_Divisions },
            { TransitionCategory.Fades, Resources.IDS_Transition_Cat_Fades },
            { TransitionCategory.Radial, Resources.IDS_Transition_Cat_Radial },
            { TransitionCategory.Solids, Resources.IDS_Transition_Cat_Solids },
            { TransitionCategory.Splits, Resources.IDS_Transition_Cat_Splits },
            { TransitionCategory.Wipes, Resources.IDS_Transition_Cat_Wipes },
        };

        private readonly IPropertiesPanel _propertiesPanel;
        private readonly ITransitionManager _transitionManager;
        private readonly IControlCommandCombiner _controlCommandCombiner;
        private readonly IThemeColorPaletteFactory _themeColorPaletteFactory;
        private ITimelineSelectionState _timelineSelectionState;

        private string _transitionName;
        private string _transitionDisplayName;
        private bool? _useTrimmedContent;
        private bool? _isReversed;
        private bool _showUseTrimmedContentCheckBox = false;
        private ICommand _removeTransitionsCommand;
        private ICommand _setBypassAttributeValuesCommand;
        private bool _isBypassed;

        /// <summary>
        /// One entry per category that has at least one transition, filled once in the constructor
        /// and sorted by label.
        /// </summary>
        public ObservableCollection<TransitionCategoryItem> TransitionCategoryOptions { get; } = new();
        /// <summary>
        /// Editable attribute view models for the selected transition, reused across selections by
        /// UpdateTransitionAttributes.
        /// </summary>
        public ObservableCollection<DynamicPropertyViewModel> Attributes { get; } = new();

        public TransitionsViewModel(IPropertiesPanel propertiesPanel, ITimelineSelectionState timelineSelectionState, ITransitionManager transitionManager, IControlCommandCombiner controlCommandCombiner, IThemeColorPaletteFactory themeColorPaletteFactory)
        {
            // Every dependency is required; a null argument throws before any category is built.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _transitionManager = transitionManager ?? throw new ArgumentNullException(nameof(transitionManager));
            _controlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            _themeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));

            // build options for the category list
            // They have all the transitions from the transition manager
            // so we need to create a new category and populate it with its transitions
            var transitionsCatToTransitions = from transition in _transitionManager.Transitions
                                              group transition by transition.Category into transitionMenagerCategory
                                              let transitionsForCurrentTransitionCategory = transitionMenagerCategory.Select(t => t)
                                              let transitionToDisplay = CreateTransitionCategory(transitionMenagerCategory.Key, transitionsForCurrentTransitionCategory)
                                              orderby transitionToDisplay.StringVal
                                              select transitionToDisplay;

            // The query is lazy, so grouping, building category items and sorting by label all
            // happen here; categories with no transitions never appear, including All unless some
            // transition carries it.
            TransitionCategoryOptions.AddRange(transitionsCatToTransitions);
        }
        
        /// <summary>
        /// Builds one category entry: its label from _categoriesToString, plus one kind per
        /// transition in input order, each showing DisplayName but selecting by internal Name.
        /// </summary>
        private TransitionCategoryItem CreateTransitionCategory(TransitionCategory transitionCategory, IEnumerable<Transition> transitions)
        {
            var transitionCat = new TransitionCategoryItem()
            {
                StringVal = _categoriesToString[transitionCategory],
                CategoryVal = transitionCategory,
            };

            transitionCat.TransitionKindOptions.AddRange(from transition in transitions
                                                         select new TransitionKindItem()
                                                         {
                                                             StringVal = transition.DisplayName,
                                                             SetTransitionKindSelectedCommand = new RelayCommand(() =>
                                                             {
                                                                 // Each command captures its own transition; running
                                                                 // it goes through the TransitionName setter, which
                                                                 // notifies the panel only if the name differs from
                                                                 // the current one.
                                                                 TransitionName = transition.Name;
                                                             })
                                                         });
            return transitionCat;
        }

        /// <summary>
        /// TransitionName is one of the attribute values to be set
        /// </summary>
        public string TransitionName
        {
            get { return _transitionName; }
            set
            {
                // SetProperty reports true only for a changed value, so reassigning the current
                // name sends nothing to the panel.
                if (SetProperty(ref _transitionName, value))
                {
                    _propertiesPanel.ChangeTransitionName(value);
                }
            }
        }

        /// <summary>
        /// DisplayName of the selected transition
        /// </summary>
        public string TransitionDisplayName
        {
            get { return _transitionDisplayName; }
            set { SetProperty(ref _transitionDisplayName, value); }
        }

        /// <summary>
        /// UseTrimmedContent is one of the attribute values to be set
        /// </summary>
        public bool? UseTrimmedContent
        {
            get
            {
                return _useTrimmedContent;
            }
            set
            {
                // Don't call the SetProperty function as we also need to update the other transition attributes below
                if (_useTrimmedContent != value)
                {
                    _useTrimmedContent = value;
                    // Setting null still raises the change notification but sends no style change,
                    // because ChangeTransitionStyle is given a plain bool.
                    if (_useTrimmedContent != null)
                    {
                        _propertiesPanel.ChangeTransitionStyle(_useTrimmedContent.Value);
                    }
                    OnPropertyChanged(nameof(UseTrimmedContent));
                }
            }
        }

        /// <summary>
        /// IsReversed is one of the attribute values to be set
        /// </summary>
        public bool? IsReversed
        {
            get { return _isReversed; }
            set
            {
                // Null clears the displayed state without calling the panel; only a changed
                // non-null value is forwarded.
                if (SetProperty(ref _isReversed, value) && _isReversed != null)
                {
                    _propertiesPanel.ChangeTransitionReverseFlag(_isReversed.Value);
                }
            }
        }

        /// <summary>
        /// A public accessor for if the usetrimmedcontent checkbox should be shown
        /// </summary>
        public bool ShowUseTrimmedContentCheckBox
        {
            get
            {
                return _showUseTrimmedContentCheckBox;
            }
            set
            {
                SetProperty(ref _showUseTrimmedContentCheckBox, value);
            }
        }

        public ICommand RemoveTransitionsCommand
        {
            get
            {
                // Created on first read and cached; it can always execute and simply asks the
                // panel to remove transitions.
                return _removeTransitionsCommand ?? (_removeTransitionsCommand = new RelayCommand(() => _propertiesPanel.RemoveTransitions(), () => true));
            }
        }

        /// <summary>
        /// Sends the opposite of the current IsBypassed to the panel; the local flag is left as is
        /// and only changes through its setter, for example from UpdateTransitionProperties.
        /// </summary>
        private void SetBypassAttributeValues()
        {
            _propertiesPanel.SetTransitionBypassAttributeValues(!IsBypassed);
        }

        /// <summary>
        /// Toggles the bypass state of the transition attributes.
        /// </summary>
        public ICommand SetBypassAttributeValuesCommand
        {
            get
            {
                return _setBypassAttributeValuesCommand ?? (_setBypassAttributeValuesCommand = new RelayCommand(() => SetBypassAttributeValues(), () => true));
            }
        }

        /// <summary>
        /// IsBypassed is one of the attribute values to be set
        /// </summary>
        public bool IsBypassed
        {
            get { return _isBypassed; }
            // Unlike the other attribute setters, this one never calls the panel; changing bypass
            // goes through SetBypassAttributeValuesCommand.
            set { SetProperty(ref _isBypassed, value); }
        }

        /// <summary>
        /// Updates the attribute values. Makes sure we reuse previously generated ui for properties
        /// </summary>
        /// <param name="newAttributes"></param>
        public void UpdateTransitionAttributes(IEnumerable<DynamicProperty> newAttributes)
        {
            //make sure we only have values in Attributes that are in newAttributes
            foreach (var attribute in Attributes.Where(a => !newAttributes.Any(n => a.Name.Equals(n.Name, StringComparison.OrdinalIgnoreCase))).ToList())
            {
                // The candidates are copied with ToList first, because removing from Attributes
                // while it is being enumerated would throw InvalidOperationException.
                Attributes.Remove(attribute);
            }

            //update matching attribute values
            foreach (var attribute in Attributes)
            {
                // Names match case-insensitively and the first match wins; e.g. with Attributes
                // {Duration, Angle} and new {angle=45, Softness}, Duration was removed above and
                // Angle now takes 45.
                var prop = newAttributes.Where(n => n.Name.Equals(attribute.Name, StringComparison.OrdinalIgnoreCase));

                if (prop.Any())
                {
                    attribute.Value = prop.First().Value;
                }
            }

            //add attribute ui that are missing
            foreach (var attribute in from n in newAttributes
                                      where !Attributes.Any(a => a.Name.Equals(n.Name, StringComparison.OrdinalIgnoreCase))
                                      select n)
            {
                // Only names still absent get a new view model, so in the example Softness is
                // added; a repeated name in newAttributes is added once, since the next check sees
                // the entry just added. The first delegate forwards that DynamicProperty to
                // ChangeTransitionAttributeValue and the second does nothing; entries kept from
                // earlier keep the delegate made when they were added.
                Attributes.Add(new DynamicPropertyViewModel(attribute, () => _propertiesPanel.ChangeTransitionAttributeValue(attribute), () => { }, _controlCommandCombiner, _themeColorPaletteFactory));
            }
        }

        /// <summary>
        /// Updates the state of the ui after a selection
        /// </summary>
        /// <param name="args"></param>
        public void UpdateTransitionProperties(TransitionSelectionArgs args)
        {
            // A null argument leaves every property unchanged.
            if (args == null)
            {
                return;
            }

            // These assignments go through the public setters, so TransitionName,
            // UseTrimmedContent and IsReversed call the panel whenever the incoming value differs
            // from the current one.
            TransitionName = args.TransitionName; //internal name, used when selecting a new transition in ui
            ShowUseTrimmedContentCheckBox = args.ShowUseTrimmedContentCheckBox;
            UseTrimmedContent = args.UseTrimmedContent;
            IsReversed = args.IsReversed;
            IsBypassed = args.IsBypassed;

            // The lookup compares Name with ==, so it is case-sensitive; with no match
            // TransitionDisplayName becomes null.
            var transitionFromManager = _transitionManager
                .Transitions.FirstOrDefault(t => t.Name == args.TransitionName);

            TransitionDisplayName = transitionFromManager?.DisplayName; //display name (localized) for button

            //update attributes
            UpdateTransitionAttributes(args.AttributeValues);
        }

        public void UpdateUI()
        {
            // Without a selected transition nothing is fetched and the previous state stays
            // displayed.
            if (_timelineSelectionState.TransitionSelected)
            {
                var transitionSelectionArgs = _propertiesPanel.GetTransitionPropertyArgs();

                UpdateTransitionProperties(transitionSelectionArgs);
            }
        }
    }
}
