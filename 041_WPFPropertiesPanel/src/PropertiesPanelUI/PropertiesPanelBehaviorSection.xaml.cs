/*
 * Builds and refreshes the control blocks on the In, During and Out tabs of the behavior section,
 * covering every behavior currently selected. On load, and only once the DataContext is a
 * BehaviorSectionViewModel, it subscribes to the view model's refresh and update events. It then
 * fills the three tab collections through GenerateControls, between StartBlockGeneration and
 * EndBlockGeneration. Each Generate method builds one BehaviorControlBlockViewModel and folds the
 * values of all selected behaviors into it: the first value is stored, and later differing values
 * become Mixed, an indeterminate checkbox or the largest number. Later updates arrive through the
 * dispatcher and are grouped per tab. A tab is rebuilt when its style names change; otherwise its
 * existing blocks are rewritten in place.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using WPFElementsRes.Properties;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFSharedFiles.DataTypes;
using WPFPropertiesPanel.ViewModel.Behaviors;
using System.Linq;
using NeverTranslateNS;
using InteropDependencies;
using InteropDependencies.Effects;
using ParameterUnitType = InteropDependencies.Effects.ParameterUnitType;
using ParameterUserInterfaceType = InteropDependencies.Effects.ParameterUserInterfaceType;
using SubBehaviorType = InteropDependencies.Effects.SubBehaviorType;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelBehaviorSection.xaml
    /// </summary>
    public partial class PropertiesPanelBehaviorSection : UserControl
    {
        #region Class Level Constants
        /// <summary>
        /// Unit suffixes that the two Format methods put into TextBoxTag. Seconds are used for
        /// LoopTime, Offset, Delay and Second parameters. Percent is used for Velocity, Bounciness
        /// and Percentage parameters, and degrees for Degree parameters.
        /// </summary>
        private const string Seconds_Tag = "s";
        private const string Percentage_Tag = "%";
        private const string Degree_Tag = "°";
        // Format can't/shouldn't be translated since it uses periods and requires the F2.
        private const string Two_Decimal_Places = "{0:F2}";
        /// <summary>
        /// Composite format strings assigned to TextBoxStringFormat. For example, 1.236 is shown as
        /// "1.24" under F2, and 37.6 is shown as "38" under F0.
        /// </summary>
        private const string Zero_Decimal_Places = "{0:F0}";
        /// <summary>
        /// The raw Loops attribute value that means looping forever. UpdateLoopsAttribute turns it
        /// into a checked box instead of treating it as a count.
        /// </summary>
        private const double Loop_Forever_Value = -1;
        #endregion

        #region Class Level Members
        /// <summary>
        /// Cached result of AnyParentMediaAllowPerCharacterBehavior, taken once in
        /// StartBlockGeneration. It decides whether the Type and Offset blocks are generated at
        /// all.
        /// </summary>
        private bool _ParentMediaAllowsPerTextType;
        /// <summary>
        /// Written by GenerateRenderTypeAndCharacterOrderControl and read by the following
        /// GenerateOffsetControl for the same tab. Both calls sit behind the same flag, and the
        /// Type block is generated first, so the offset slider starts visible only when that tab's
        /// folded render type is not None.
        /// </summary>
        private bool _ShowOffsetControl;
        /// <summary>
        /// Movement types collected for the In and Out tabs, one entry for each value passed
        /// through UpdateMovementAttribute. ResetInteroplaterModifierSlidersVisibility reads them
        /// to choose which sliders to show. StartBlockGeneration and StartBlockUpdate clear them.
        /// </summary>
        private List<BehaviorMovementType> _InActiveInterpolaterList = new List<BehaviorMovementType>();
        private List<BehaviorMovementType> _OutActiveInterpolaterList = new List<BehaviorMovementType>();
        /// <summary>
        /// The Style block last generated for each tab. ShouldRefreshTab marks it revertable, and
        /// UpdateProperties uses its SubBehaviorType to ask for a tab refresh.
        /// </summary>
        private BehaviorControlBlockViewModel? _InStyleVM;
        private BehaviorControlBlockViewModel? _CenterStyleVM;
        private BehaviorControlBlockViewModel? _OutStyleVM;
        /// <summary>
        /// The Offset block for each tab, kept so that ResetOffsetControlVisibility can show or
        /// hide it when the folded render type changes.
        /// </summary>
        private BehaviorControlBlockViewModel? _InOffsetVM;
        private BehaviorControlBlockViewModel? _CenterOffsetVM;
        private BehaviorControlBlockViewModel? _OutOffsetVM;
        /// <summary>
        /// Bounciness, tension and speed blocks exist only for the In and Out tabs.
        /// StartBlockUpdate hides them, and ResetInteroplaterModifierSlidersVisibility shows the
        /// ones that match the collected movement types.
        /// </summary>
        private BehaviorControlBlockViewModel? _InBouncinessVM;
        private BehaviorControlBlockViewModel? _OutBouncinessVM;
        private BehaviorControlBlockViewModel? _InTensionVM;
        private BehaviorControlBlockViewModel? _OutTensionVM;
        private BehaviorControlBlockViewModel? _InSpeedVM;
        private BehaviorControlBlockViewModel? _OutSpeedVM;
        /// <summary>
        /// Sub behavior names recorded when a tab's Style block is generated, one per selected
        /// behavior in BehaviorIdList order, duplicates included. ShouldRefreshTab compares
        /// incoming names against them.
        /// </summary>
        private List<string> _InSubBehaviorNames = new List<string>();
        private List<string> _CenterSubBehaviorNames = new List<string>();
        private List<string> _OutSubBehaviorNames = new List<string>();
        /// <summary>
        /// Result of casting the DataContext. It is null whenever the DataContext is not a
        /// BehaviorSectionViewModel, and every entry point either checks it or relies on it having
        /// been set.
        /// </summary>
        private BehaviorSectionViewModel? _behaviorSectionVM;
        #endregion

        #region Constructors
        public PropertiesPanelBehaviorSection()
        {
            // The handlers are attached before InitializeComponent, so a DataContext change raised
            // while the XAML initializes still sets _behaviorSectionVM.
            Loaded += new RoutedEventHandler(OnLoaded);
            DataContextChanged += OnDataContextChanged;
            InitializeComponent();
        }
        #endregion

        #region Event/Callback Functions
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // If no BehaviorSectionViewModel has arrived by load time, no events are subscribed
            // and the tabs stay empty.
            if (_behaviorSectionVM == null)
            {
                return;
            }

            // Subscriptions happen only here, so refresh or update events raised before the
            // control loads are not handled by it.
            _behaviorSectionVM.RefreshTabEvent += OnRefreshTab;
            _behaviorSectionVM.UpdatePropertiesEvent += OnUpdateProperties;

            // Note that the IsConstructing flag has to be set before GenerateControls() is called,
            // in order to avoid constantly registering revertable changes on page load
            StartBlockGeneration();

            // ReplaceRange swaps a tab's whole contents for freshly built blocks. The tabs are
            // built in In, Center, Out order, and the builds share the interpolater lists and
            // _ShowOffsetControl.
            _behaviorSectionVM.InTabControlBlocks.ReplaceRange(
                GenerateControls(SubBehaviorType.InSubBehavior));
            _behaviorSectionVM.DuringTabControlBlocks.ReplaceRange(
                GenerateControls(SubBehaviorType.CenterSubBehavior));
            _behaviorSectionVM.OutTabControlBlocks.ReplaceRange(
                GenerateControls(SubBehaviorType.OutSubBehavior));

            // EndBlockGeneration has to come after all three tabs are built. That way its
            // AlreadyUpdated reset and revert state update cover every block before IsConstructing
            // is cleared.
            EndBlockGeneration();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the reference is stored. A later DataContext change does not regenerate the
            // tabs or move the event subscriptions made in OnLoaded.
            _behaviorSectionVM = this.DataContext as BehaviorSectionViewModel;
        }

        /// <summary>
        /// Determine whether or not a member of the selection container (PropertiesPanelMultiSelectViewModel's PropertiesPanel member)
        /// permits the connected media to exhibit behaviors on a per text character level. If at least one media instance allows it,
        /// the behavior section will assume otherwise
        /// Note: there are undoubtedly complications to handling behaviors when not all media instances exhibit the same behavior abilities
        /// but that's a whole other can of worms we're just going to handle generically.
        /// </summary>
        private bool AnyParentMediaAllowPerCharacterBehavior()
        {
            // The non-short-circuit | makes every behavior in BehaviorIdList get queried. The
            // result turns true once any one of them allows per-character behavior, and stays
            // false for an empty list.
            bool anyMediaAllowsPerCharacterBehavior = false;

            foreach (ObjectId behaviorId in _behaviorSectionVM?.BehaviorIdList!)
            {
                anyMediaAllowsPerCharacterBehavior = _behaviorSectionVM.PropertiesPanel.ParentMediaAllowsPerCharacterBehavior(behaviorId) | anyMediaAllowsPerCharacterBehavior;
            }

            return anyMediaAllowsPerCharacterBehavior;
        }

        private void OnUpdateProperties(object? sender, UpdateBehaviorPropertiesEventArgs e)
        {
            // BeginInvoke queues the work on this control's dispatcher and returns at once. The
            // update therefore runs later on the UI thread, even when the event comes from another
            // thread, and queued updates run in arrival order.
            this.Dispatcher.BeginInvoke((System.Action)delegate ()
            {
                UpdateProperties(e.BehaviorPropertyArgsList);
            });
        }

        private void UpdateProperties(List<BehaviorPropertyArgs>? behaviorPropertyArgsList)
        {
            if (behaviorPropertyArgsList == null || _behaviorSectionVM == null)
            {
                return;
            }

            // Between here and EndBlockUpdate, IsUpdating is true. Each block's Revertable starts
            // out false and is ORed with the flags of the incoming arguments.
            StartBlockUpdate();

            // Each incoming behavior carries sub behavior properties for several tabs. They are
            // regrouped per tab so each tab can be judged against the values of all selected
            // behaviors together. Sub behavior types not listed in the switch are dropped.
            List<SubBehaviorPropertyArgs> inTabBehaviorPropertyArgsList = new List<SubBehaviorPropertyArgs>();
            List<SubBehaviorPropertyArgs> centerTabBehaviorPropertyArgsList = new List<SubBehaviorPropertyArgs>();
            List<SubBehaviorPropertyArgs> outTabBehaviorPropertyArgsList = new List<SubBehaviorPropertyArgs>();

            foreach (BehaviorPropertyArgs behaviorPropertyArgs in behaviorPropertyArgsList)
            {
                foreach (SubBehaviorPropertyArgs subBehaviorPropertyArgs in behaviorPropertyArgs.SubBehaviorPropertiesList)
                {
                    switch (subBehaviorPropertyArgs.SubBehaviorType)
                    {
                        case SubBehaviorType.InSubBehavior:
                            inTabBehaviorPropertyArgsList.Add(subBehaviorPropertyArgs);
                            break;
                        case SubBehaviorType.CenterSubBehavior:
                            centerTabBehaviorPropertyArgsList.Add(subBehaviorPropertyArgs);
                            break;
                        case SubBehaviorType.OutSubBehavior:
                            outTabBehaviorPropertyArgsList.Add(subBehaviorPropertyArgs);
                            break;
                    }
                }
            }

            // If the set of sub behavior names on a tab changed, the existing blocks no longer
            // match its parameters, so the tab is rebuilt rather than updated. The null-forgiving
            // access relies on ShouldRefreshTab returning false when the Style block is null.
            if (ShouldRefreshTab(inTabBehaviorPropertyArgsList, _InStyleVM, _InSubBehaviorNames))
            {
                _behaviorSectionVM.RefreshTab(_InStyleVM!.SubBehaviorType);
            }
            else
            {
                UpdateTabProperties(_behaviorSectionVM.InTabControlBlocks, inTabBehaviorPropertyArgsList);
            }

            if (ShouldRefreshTab(centerTabBehaviorPropertyArgsList, _CenterStyleVM, _CenterSubBehaviorNames))
            {
                _behaviorSectionVM.RefreshTab(_CenterStyleVM!.SubBehaviorType);
            }
            else
            {
                UpdateTabProperties(_behaviorSectionVM.DuringTabControlBlocks, centerTabBehaviorPropertyArgsList);
            }

            if (ShouldRefreshTab(outTabBehaviorPropertyArgsList, _OutStyleVM, _OutSubBehaviorNames))
            {
                _behaviorSectionVM.RefreshTab(_OutStyleVM!.SubBehaviorType);
            }
            else
            {
                UpdateTabProperties(_behaviorSectionVM.OutTabControlBlocks, outTabBehaviorPropertyArgsList);
            }

            // Runs after all three tabs, including any tab that asked for a refresh.
            EndBlockUpdate();
        }

        /// <summary>
        /// Set all the flags before generating controls
        /// </summary>
        private void StartBlockGeneration()
        {
            // IsConstructing stays true until EndBlockGeneration. The lists are cleared so that
            // movement types from an earlier generation do not keep sliders visible.
            _behaviorSectionVM!.IsConstructing = true;

            _ParentMediaAllowsPerTextType = AnyParentMediaAllowPerCharacterBehavior();

            _InActiveInterpolaterList.Clear();
            _OutActiveInterpolaterList.Clear();
        }

        /// <summary>
        /// Set all the flags after generating controls
        /// </summary>
        private void EndBlockGeneration()
        {
            // Clearing AlreadyUpdated after generation lets the next fold in UpdateTabProperties
            // treat its first value as a fresh start, instead of comparing it with values read at
            // generation time.
            foreach (BehaviorControlBlockViewModel block in _behaviorSectionVM!.InTabControlBlocks
                .Concat(_behaviorSectionVM.DuringTabControlBlocks)
                .Concat(_behaviorSectionVM.OutTabControlBlocks))
            {
                block.AlreadyUpdated = false;
            }

            // ForceUIUpdate and UpdateRevertState both run while IsConstructing is still true. The
            // flag is dropped only afterwards.
            _behaviorSectionVM.PropertiesPanel.ForceUIUpdate();
            _behaviorSectionVM.UpdateRevertState();

            _behaviorSectionVM.IsConstructing = false;
        }

        /// <summary>
        /// Set all the flags before updating properties
        /// </summary>
        private void StartBlockUpdate()
        {
            // Revertable is rebuilt from scratch on every update. It is cleared on every block
            // here and set again only by arguments marked IsRevertable.
            _behaviorSectionVM!.IsUpdating = true;

            foreach (BehaviorControlBlockViewModel block in _behaviorSectionVM!.InTabControlBlocks
                .Concat(_behaviorSectionVM.DuringTabControlBlocks)
                .Concat(_behaviorSectionVM.OutTabControlBlocks))
            {
                block.Revertable = false;
            }

            _InActiveInterpolaterList?.Clear();
            _OutActiveInterpolaterList?.Clear();

            // Set to false so we recalculate whether the sliders must be there or not
            if(_InBouncinessVM != null)
            {
                _InBouncinessVM.ShowSliderBlock = false;
            }

            if (_InTensionVM != null)
            {
                _InTensionVM.ShowSliderBlock = false;
            }

            if(_InSpeedVM != null)
            {
                _InSpeedVM.ShowSliderBlock = false;
            }

            if (_OutBouncinessVM != null)
            {
                _OutBouncinessVM.ShowSliderBlock = false;
            }

            if (_OutTensionVM != null)
            {
                _OutTensionVM.ShowSliderBlock = false;
            }

            if (_OutSpeedVM != null)
            {
                _OutSpeedVM.ShowSliderBlock = false;
            }
        }

        /// <summary>
        /// Set all the flags after updating properties
        /// </summary>
        private void EndBlockUpdate()
        {
            // Resetting AlreadyUpdated prepares every block for the next round of folding.
            // UpdateRevertState runs before IsUpdating is cleared.
            foreach (BehaviorControlBlockViewModel block in _behaviorSectionVM!.InTabControlBlocks
                .Concat(_behaviorSectionVM.DuringTabControlBlocks)
                .Concat(_behaviorSectionVM.OutTabControlBlocks))
            {
                block.AlreadyUpdated = false;
            }

            _behaviorSectionVM.UpdateRevertState();
            _behaviorSectionVM.IsUpdating = false;
        }

        /// <summary>
        /// Applies one tab's grouped arguments to its existing blocks in two passes. The first pass
        /// handles attribute blocks, matched by BehaviorAttributeType. The second pass handles
        /// blocks whose attribute type is TypeCount, matched by ParameterName against each
        /// argument's parameter list. For every block, each matching value from each selected
        /// behavior is folded in. Revertable becomes true if any matching argument is revertable.
        /// </summary>
        private void UpdateTabProperties(ObservableRangeCollection<BehaviorControlBlockViewModel>? blockCollection, List<SubBehaviorPropertyArgs>? tabArgs)
        {
            if (blockCollection == null || tabArgs == null)
            {
                return;
            }

            foreach (BehaviorControlBlockViewModel blockVM in blockCollection)
            {
                if (blockVM.BehaviorAttributeType == BehaviorAttributeType.TypeCount)
                {
                    continue;
                }

                // The Type block holds two values that are folded separately: first every render
                // type, then every character order. UpdateCharacterOrderAttribute needs the final
                // render type, for example Mixed, to decide its own result.
                if (blockVM.BehaviorAttributeType == BehaviorAttributeType.Type)
                {
                    // Every matching attribute from every behavior is folded in turn.
                    // AlreadyUpdated tells whether a value is the first one or one to compare
                    // against.
                    foreach (SubBehaviorPropertyArgs subBehaviorArgs in tabArgs)
                    {
                        foreach (SubBehaviorAttributeArgs subBehaviorAttributeArgs in subBehaviorArgs.SubBehaviorAttributesList)
                        {
                            if (subBehaviorAttributeArgs.BehaviorAttributeType == BehaviorAttributeType.Type)
                            {
                                UpdateRenderTypeAttribute(blockVM, (int)subBehaviorAttributeArgs.Value);
                                blockVM.Revertable |= subBehaviorAttributeArgs.IsRevertable;
                            }
                        }
                    }

                    // Both folds share a single AlreadyUpdated flag, so it must be cleared between
                    // them. Otherwise the first character order would be compared with a stale
                    // value.
                    blockVM.AlreadyUpdated = false;

                    foreach (SubBehaviorPropertyArgs subBehaviorArgs in tabArgs)
                    {
                        foreach (SubBehaviorAttributeArgs subBehaviorAttributeArgs in subBehaviorArgs.SubBehaviorAttributesList)
                        {
                            if (subBehaviorAttributeArgs.BehaviorAttributeType == BehaviorAttributeType.CharacterOrder)
                            {
                                UpdateCharacterOrderAttribute(blockVM, (int)subBehaviorAttributeArgs.Value);
                                blockVM.Revertable |= subBehaviorAttributeArgs.IsRevertable;
                            }
                        }
                    }

                    // Offset visibility follows the folded render type. Any render type other than
                    // None, including Mixed, shows this tab's offset slider.
                    ResetOffsetControlVisibility(blockVM.BehaviorRenderType != BehaviorRenderType.None, blockVM.SubBehaviorType);
                }
                else if (blockVM.BehaviorAttributeType == BehaviorAttributeType.Movement)
                {
                    foreach (SubBehaviorPropertyArgs subBehaviorArgs in tabArgs)
                    {
                        foreach (SubBehaviorAttributeArgs subBehaviorAttributeArgs in subBehaviorArgs.SubBehaviorAttributesList)
                        {
                            if (subBehaviorAttributeArgs.BehaviorAttributeType == BehaviorAttributeType.Movement)
                            {
                                UpdateMovementAttribute(blockVM, (int)subBehaviorAttributeArgs.Value);
                                blockVM.Revertable |= subBehaviorAttributeArgs.IsRevertable;
                            }
                        }
                    }

                    // UpdateMovementAttribute also appended these values to the tab's active
                    // interpolater list. That lets the sliders hidden in StartBlockUpdate be shown
                    // again here.
                    ResetInteroplaterModifierSlidersVisibility(blockVM.SubBehaviorType);
                }
                else if (blockVM.BehaviorAttributeType == BehaviorAttributeType.Loops)
                {
                    foreach (SubBehaviorPropertyArgs subBehaviorArgs in tabArgs)
                    {
                        foreach (SubBehaviorAttributeArgs subBehaviorAttributeArgs in subBehaviorArgs.SubBehaviorAttributesList)
                        {
                            if (subBehaviorAttributeArgs.BehaviorAttributeType == BehaviorAttributeType.Loops)
                            {
                                UpdateLoopsAttribute(blockVM, (int)subBehaviorAttributeArgs.Value);
                                blockVM.Revertable |= subBehaviorAttributeArgs.IsRevertable;
                            }
                        }
                    }

                    // The folded loops display value is saved as the section's previous loop
                    // value, just as GenerateLoopsControl does after generation.
                    _behaviorSectionVM.PrevLoopDisplayValue = blockVM.Value;
                }
                else
                {
                    // The remaining attribute blocks, such as loop time, delay, offset, speed,
                    // bounciness and tension, go through UpdateAttributeValue. When behaviors
                    // disagree it keeps the largest display value.
                    foreach (SubBehaviorPropertyArgs subBehaviorArgs in tabArgs)
                    {
                        foreach (SubBehaviorAttributeArgs subBehaviorAttributeArgs in subBehaviorArgs.SubBehaviorAttributesList)
                        {
                            if (blockVM.BehaviorAttributeType == subBehaviorAttributeArgs.BehaviorAttributeType)
                            {
                                UpdateAttributeValue(blockVM, subBehaviorAttributeArgs.Value);
                                blockVM.Revertable |= subBehaviorAttributeArgs.IsRevertable;
                            }
                        }
                    }
                }
            }

            // Only blocks whose attribute type is TypeCount are handled in this pass. They are the
            // ones matched by parameter name.
            foreach (BehaviorControlBlockViewModel blockVM in blockCollection)
            {
                if (blockVM.BehaviorAttributeType == BehaviorAttributeType.TypeCount)
                {
                    foreach (SubBehaviorPropertyArgs subBehaviorArgs in tabArgs)
                    {
                        foreach (BehaviorParameterInfo behaviorParameterInfo in subBehaviorArgs.SubBehaviorParametersList)
                        {
                            // The "movement" and "direction" parameters carry enum indices and go
                            // through the combo box updaters. Any other name matched by
                            // ParameterName is treated as a numeric slider value and converted
                            // using the block's ParameterUnitType.
                            if (blockVM.ParameterName == behaviorParameterInfo.Name
                                && behaviorParameterInfo.Name == "movement")
                            {
                                UpdateMovementParameter(blockVM, behaviorParameterInfo.CurrentValue);
                                blockVM.Revertable |= behaviorParameterInfo.IsRevertable;
                            }
                            else if (blockVM.ParameterName == behaviorParameterInfo.Name
                                && behaviorParameterInfo.Name == "direction")
                            {
                                UpdateDirectionParameter(blockVM, behaviorParameterInfo.CurrentValue);
                                blockVM.Revertable |= behaviorParameterInfo.IsRevertable;
                            }
                            else if (blockVM.ParameterName == behaviorParameterInfo.Name)
                            {
                                UpdateParameterValue(blockVM, behaviorParameterInfo.CurrentValue);
                                blockVM.Revertable |= behaviorParameterInfo.IsRevertable;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// It's overkill to Refresh the tab whenever we need to change renderTypes (which is the most logical of the conditions),
        /// but it's not overkill to refresh the tab if the style changes. If the style type changes, the controls we have can't cope 
        /// with sub behaviors that don't have the same parameter names.
        /// </summary>
        /// <param name="tabArgs">trigger properties args</param>
        private bool ShouldRefreshTab(List<SubBehaviorPropertyArgs>? tabArgs, BehaviorControlBlockViewModel? styleVM, List<string>? previousSubBehaviorNames)
        {
            // Missing inputs never trigger a refresh, so UpdateProperties falls back to updating
            // the blocks in place.
            if (tabArgs == null || styleVM == null || previousSubBehaviorNames == null)
            {
                return false;
            }

            // The comparison takes the set difference in both directions, so order and repeats are
            // ignored. Previous names A, A against incoming A, B give the difference B and a
            // refresh, while A against A, A gives nothing. Names are recorded again only when
            // GenerateStyleControl runs for the tab.
            List<string> subBehaviorNames = tabArgs.Select(subBehaviorArg => subBehaviorArg.SubBehaviorName).ToList();
            var difference = subBehaviorNames.Except(previousSubBehaviorNames)
                                  .Union(previousSubBehaviorNames.Except(subBehaviorNames));

            // Even when no refresh follows, the Style block becomes revertable if any incoming sub
            // behavior is revertable.
            foreach (SubBehaviorPropertyArgs argPair in tabArgs)
            {
                styleVM.Revertable |= argPair.IsRevertable;
            }

            return difference.Any();
        }

        /// <summary>
        /// Folds one behavior's render type into the block. The first value since AlreadyUpdated
        /// was cleared is stored, and any later value that differs sets Mixed. For example, values
        /// 1, 1, 2 give 1, then 1, then Mixed. The Mixed path returns without touching
        /// AlreadyUpdated, which is already true at that point.
        /// </summary>
        private void UpdateRenderTypeAttribute(BehaviorControlBlockViewModel? blockVM, int value)
        {
            if (blockVM == null)
            {
                return;
            }

            // Generally, we want to update whenever we have multiple values to protect it, namely the box's UI so that it would
            // show the mixed value string. 
            if (blockVM.AlreadyUpdated
                && (int)blockVM.BehaviorRenderType != value)
            {
                blockVM.BehaviorRenderType = BehaviorRenderType.Mixed;
                return;
            }

            blockVM.BehaviorRenderType = (BehaviorRenderType)value;
            blockVM.AlreadyUpdated = true;
        }

        /// <summary>
        /// Runs after the render types are folded. A Mixed render type forces both fields to Mixed,
        /// and so does a differing second character order while the render type is not None. In
        /// that case the render type becomes Mixed even if the render types agreed. For example,
        /// render types 2, 2 with orders 0, 1 end with both fields Mixed. With render type None,
        /// the character order is set to Mixed and the incoming value is ignored.
        /// </summary>
        private void UpdateCharacterOrderAttribute(BehaviorControlBlockViewModel? blockVM, int value)
        {
            if (blockVM == null)
            {
                return;
            }

            // Generally, we want to update whenever we have multiple values to protect it, namely the box's UI so that it would
            // show the mixed value string. However, there's a bit of overlap in that the renderType of "none" means there's no 
            // characterOrder, so in that case it's fine we don't apply the mixed value.
            if (blockVM.BehaviorRenderType == BehaviorRenderType.Mixed || (blockVM.AlreadyUpdated 
                && blockVM.BehaviorRenderType != BehaviorRenderType.None
                && (int)blockVM.BehaviorCharacterOrderType != value))
            {
                blockVM.BehaviorRenderType = BehaviorRenderType.Mixed;
                blockVM.BehaviorCharacterOrderType = BehaviorCharacterOrderType.Mixed;
                return;
            }

            if(blockVM.BehaviorRenderType == BehaviorRenderType.None)
            {
                blockVM.BehaviorCharacterOrderType = BehaviorCharacterOrderType.Mixed;
                blockVM.AlreadyUpdated = true;
                return;
            }

            blockVM.BehaviorCharacterOrderType = (BehaviorCharacterOrderType)value;
            blockVM.AlreadyUpdated = true;
        }

        /// <summary>
        /// Parameter values arrive as doubles. Convert.ToInt32 rounds to the nearest integer, with
        /// halves going to the even neighbour, before the value is used as a movement index.
        /// </summary>
        private void UpdateMovementParameter(BehaviorControlBlockViewModel? blockVM, double value)
        {
            if (blockVM == null)
            {
                return;
            }

            UpdateMovement(blockVM, Convert.ToInt32(value));
        }

        /// <summary>
        /// Only movement values that come from attributes are recorded in the active interpolater
        /// lists. Movement parameters are folded through UpdateMovement directly, so they never
        /// affect slider visibility.
        /// </summary>
        private void UpdateMovementAttribute(BehaviorControlBlockViewModel? blockVM, int value)
        {
            if (blockVM == null || _InActiveInterpolaterList == null || _OutActiveInterpolaterList == null)
            {
                return;
            }

            // Center values are folded but not recorded, since the Center tab has no bounciness,
            // tension or speed blocks.
            if(blockVM.SubBehaviorType == SubBehaviorType.InSubBehavior)
            {
                _InActiveInterpolaterList.Add((BehaviorMovementType)value);
            }
            else if(blockVM.SubBehaviorType == SubBehaviorType.OutSubBehavior)
            {
                _OutActiveInterpolaterList.Add((BehaviorMovementType)value);
            }

            UpdateMovement(blockVM, value);
        }

        /// <summary>
        /// Shared folding step for movement attributes and parameters. The first value is stored,
        /// and a later differing value gives Mixed.
        /// </summary>
        private void UpdateMovement(BehaviorControlBlockViewModel blockVM, int value)
        {
            // Generally, we want to update whenever we have multiple values to protect it, namely the box's UI so that it would
            // show the mixed value string.
            if (blockVM.AlreadyUpdated
                && (int)blockVM.BehaviorMovementType != value)
            {
                blockVM.BehaviorMovementType = BehaviorMovementType.Mixed;
                return;
            }

            blockVM.BehaviorMovementType = (BehaviorMovementType)value;
            blockVM.AlreadyUpdated = true;
        }

        private void UpdateDirectionParameter(BehaviorControlBlockViewModel? blockVM, double value)
        {
            if (blockVM == null)
            {
                return;
            }

            // The double is rounded to an enum index before comparing. For example, directions 0
            // then 0 keep 0, while 0 then 3 end as Mixed.
            BehaviorDirectionType currentBehaviorDirectionType = (BehaviorDirectionType)Convert.ToInt32(value);

            // Generally, we want to update whenever we have multiple values to protect it, namely the box's UI so that it would
            // show the mixed value string. We do have to worry about the case where the index of mixed value is the same as one 
            // of these directionTypes
            if (blockVM.AlreadyUpdated
                && blockVM.BehaviorDirectionType != currentBehaviorDirectionType)
            {
                blockVM.BehaviorDirectionType = BehaviorDirectionType.Mixed;
                return;
            }

            blockVM.BehaviorDirectionType = currentBehaviorDirectionType;
            blockVM.AlreadyUpdated = true;
        }

        /// <summary>
        /// Folds one behavior's loop count, where a checked box means loop forever. The first value
        /// checks the box exactly when the raw value equals Loop_Forever_Value. A later value that
        /// disagrees with a definite checkbox state sets it to null, the indeterminate state. The
        /// number shown becomes the largest display value seen. For example, raw values 3 then -1
        /// give unchecked, then null, with the larger converted value shown.
        /// </summary>
        private void UpdateLoopsAttribute(BehaviorControlBlockViewModel? blockVM, double value)
        {
            if (blockVM == null)
            {
                return;
            }

            // The raw value is converted for display before any numbers are compared. The forever
            // check still uses the raw value.
            double displayVal = _behaviorSectionVM!.ConvertAttributeValueForView(value, blockVM.BehaviorAttributeType);

            if(blockVM.AlreadyUpdated)
            {
                // Value may end up showing 0 if the other value is less and its checkbox is there 
                // Needs to be changed to the largest value
                if(blockVM.IsChecked == false && value == Loop_Forever_Value)
                {
                    blockVM.IsChecked = null;
                } 
                else if(blockVM.IsChecked == true && value != Loop_Forever_Value)
                {
                    blockVM.IsChecked = null;
                }
                
                blockVM.Value = Math.Max(displayVal, blockVM.Value);
                return;
            }

            blockVM.IsChecked = value == Loop_Forever_Value;
            blockVM.Value = displayVal;
            blockVM.AlreadyUpdated = true;
        }

        /// <summary>
        /// Attribute values are converted using the block's BehaviorAttributeType. Parameter
        /// values, in UpdateParameterValue, are converted using its ParameterUnitType.
        /// </summary>
        private void UpdateAttributeValue(BehaviorControlBlockViewModel? blockVM, double value)
        {
            if (blockVM == null)
            {
                return;
            }

            double displayVal = _behaviorSectionVM!.ConvertAttributeValueForView(value, blockVM.BehaviorAttributeType);

            UpdateValue(blockVM, displayVal);
        }

        private void UpdateParameterValue(BehaviorControlBlockViewModel? blockVM, double value)
        {
            if (blockVM == null)
            {
                return;
            }

            double displayVal = _behaviorSectionVM!.ConvertParameterValueForView(value, blockVM.ParameterUnitType);

            UpdateValue(blockVM, displayVal);
        }

        /// <summary>
        /// Numeric fold. The first value is stored, and when a later behavior has a different
        /// display value the block keeps the larger one instead of a mixed marker. For example,
        /// delays of 0.5 and 1.2 seconds show 1.2. Equal values fall through and set the same
        /// number again.
        /// </summary>
        private void UpdateValue(BehaviorControlBlockViewModel? blockVM, double displayVal)
        {
            if (blockVM!.AlreadyUpdated && blockVM.Value != displayVal)
            {
                blockVM.Value = Math.Max(displayVal, blockVM.Value);
                return;
            }

            blockVM.Value = displayVal;
            blockVM.AlreadyUpdated = true;
        }

        /// <summary>
        /// We want to match the offset control's visibility (the offset control shows if there are text behaviors in a given tab)
        /// to the current subBehavior (so, if we have a in sub behavior with renderType "none" and an out sub behavior with renderType "character",
        /// then we have to show the offset.
        /// </summary>
        /// <param name="showOffsetControl">whether or not any of the behaviors have renderTypes besides "none"</param>
        private void ResetOffsetControlVisibility(bool showOffsetControl, SubBehaviorType subBehaviorType)
        {
            // The Center tab has its own offset block, so all three tabs are mapped. An unmatched
            // type, or a tab generated without an offset block, leaves nothing to change.
            BehaviorControlBlockViewModel? offsetVM = subBehaviorType switch
            {
                SubBehaviorType.InSubBehavior => _InOffsetVM,
                SubBehaviorType.CenterSubBehavior => _CenterOffsetVM,
                SubBehaviorType.OutSubBehavior => _OutOffsetVM,
                _ => null
            };

            if (offsetVM == null)
            {
                return;
            }

            offsetVM.ShowSliderBlock = showOffsetControl;
        }

        /// <summary>
        /// We want to match the bounciness, tension, and speed sliders' visibilities to whatever movementType are available in the current subBehavior (so
        /// if we have a in sub behavior with movementType "none" and an out sub behavior with movementType "spring", then we have to show the tension slider.
        /// </summary>
        private void ResetInteroplaterModifierSlidersVisibility(SubBehaviorType subBehaviorType)
        {
            List<BehaviorMovementType> activeInteropolaterList = new List<BehaviorMovementType>();
            BehaviorControlBlockViewModel? bouncinessVM, tensionVM, speedVM; 

            // Only In and Out have bounciness, tension and speed blocks. Center and any other type
            // leave all three null and stop at the check below.
            switch (subBehaviorType)
            {
                case SubBehaviorType.InSubBehavior:
                    bouncinessVM = _InBouncinessVM;
                    tensionVM = _InTensionVM;
                    speedVM = _InSpeedVM;
                    activeInteropolaterList = _InActiveInterpolaterList;
                    break;
                case SubBehaviorType.OutSubBehavior:
                    bouncinessVM = _OutBouncinessVM;
                    tensionVM = _OutTensionVM;
                    speedVM = _OutSpeedVM;
                    activeInteropolaterList = _OutActiveInterpolaterList;
                    break;
                default:
                    bouncinessVM = null;
                    tensionVM = null;
                    speedVM = null;
                    break;
            }

            if (bouncinessVM == null || tensionVM == null || speedVM == null || activeInteropolaterList == null)
            {
                return;
            }

            // Each collected movement type shows one slider. Bouncy physics shows bounciness,
            // spring physics shows tension, and anything else, including Mixed, shows speed. So a
            // tab whose behaviors use spring physics and one other movement shows both tension and
            // speed. Sliders are only turned on here; hiding them is done in StartBlockUpdate.
            foreach (BehaviorMovementType movementType in activeInteropolaterList)
            {
                switch (movementType)
                {
                    case BehaviorMovementType.BouncyPhysicsInterpolater:
                        bouncinessVM.ShowSliderBlock = true;
                        break;
                    case BehaviorMovementType.SpringPhysicsInterpolater:
                        tensionVM.ShowSliderBlock = true;
                        break;
                    default:
                        speedVM.ShowSliderBlock = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds a single tab. Unlike OnLoaded it only toggles IsConstructing and skips
        /// StartBlockGeneration and EndBlockGeneration. As a result, _ParentMediaAllowsPerTextType
        /// and the interpolater lists keep the values they already had.
        /// </summary>
        private void OnRefreshTab(object? sender, RefreshBehaviorsTabEventArgs e)
        {
            if (_behaviorSectionVM == null)
            {
                return;
            }

            _behaviorSectionVM.IsConstructing = true;

            switch (e.SubBehaviorType)
            {
                case SubBehaviorType.InSubBehavior:
                    _behaviorSectionVM.InTabControlBlocks.ReplaceRange(GenerateControls(e.SubBehaviorType));
                    break;
                case SubBehaviorType.CenterSubBehavior:
                    _behaviorSectionVM.DuringTabControlBlocks.ReplaceRange(GenerateControls(e.SubBehaviorType));
                    break;
                case SubBehaviorType.OutSubBehavior:
                    _behaviorSectionVM.OutTabControlBlocks.ReplaceRange(GenerateControls(e.SubBehaviorType));
                    break;
            }

            _behaviorSectionVM.IsConstructing = false;
        }
        #endregion

        #region Helper Functions

        /// <summary>
        /// Generate the appropriate controls
        /// </summary>
        /// <returns>list containing the generated blockViewModels</returns>
        private List<BehaviorControlBlockViewModel> GenerateControls(SubBehaviorType subBehaviorType)
        {
            List<BehaviorControlBlockViewModel> blockList = new List<BehaviorControlBlockViewModel>();

            // GenerateStyleControl returns true when all selected behaviors share the style none.
            // The tab then holds only the Style block.
            if (GenerateStyleControl(blockList, subBehaviorType))
            {
                return blockList;
            }

            // The order of generation is also the display order: style, then type and character
            // order, movement for In and Out, the parameter controls, and finally the tab-specific
            // attribute controls.
            if (_ParentMediaAllowsPerTextType)
            {
                GenerateRenderTypeAndCharacterOrderControl(blockList, subBehaviorType);
            }

            if (subBehaviorType != SubBehaviorType.CenterSubBehavior)
            {
                GenerateMovementControl(blockList, subBehaviorType);
            }

            GenerateParameterControls(blockList, subBehaviorType);

            if (subBehaviorType == SubBehaviorType.CenterSubBehavior)
            {
                GenerateEndOfPanelCenterTabAttributeControls(blockList);
            }

            if (subBehaviorType != SubBehaviorType.CenterSubBehavior)
            {
                GenerateEndOfPanelEdgeTabAttributeControls(blockList, subBehaviorType);
            }

            // Slider visibility can only be decided at this point. GenerateMovementControl has
            // filled the interpolater list, and the end-of-panel controls have assigned the slider
            // fields.
            ResetInteroplaterModifierSlidersVisibility(subBehaviorType);

            return blockList;
        }

        /// <summary>
        /// Set format, tag, and stepAmount for parameter blockVM depending on parameterUnitType
        /// </summary>
        private void FormatParameterTextBox(BehaviorControlBlockViewModel blockVM)
        {
            // Float parameters get no unit tag. Unknown unit types get only a format, keeping
            // whatever tag and StepAmount the block already had. Second values step by 0.01, so a
            // seconds field moves from 1.00 to 1.01.
            switch (blockVM.ParameterUnitType)
            {
                case ParameterUnitType.Degree:
                    blockVM.TextBoxStringFormat = Two_Decimal_Places;
                    blockVM.TextBoxTag = Degree_Tag;
                    blockVM.StepAmount = 1;
                    break;
                case ParameterUnitType.Float:
                    blockVM.TextBoxStringFormat = Two_Decimal_Places;
                    blockVM.StepAmount = 1;
                    break;
                case ParameterUnitType.Percentage:
                    blockVM.TextBoxStringFormat = Zero_Decimal_Places;
                    blockVM.TextBoxTag = Percentage_Tag;
                    blockVM.StepAmount = 1;
                    break;
                case ParameterUnitType.Second:
                    blockVM.TextBoxStringFormat = Two_Decimal_Places;
                    blockVM.TextBoxTag = Seconds_Tag;
                    blockVM.StepAmount = 0.01;
                    break;
                default:
                    blockVM.TextBoxStringFormat = Two_Decimal_Places;
                    break;
            }
        }

        /// <summary>
        /// Set format, tag, and stepAmount for attribute blockVM depending on attribiteType
        /// </summary>
        private void FormatAttributeTextBox(BehaviorControlBlockViewModel blockVM)
        {
            // Time-based attributes step by 0.01 and use the seconds tag. Velocity and Bounciness
            // step by 1 with no decimals and a percent tag, and Loops steps by 1 with no tag.
            // Tension steps by 0.01 without a tag.
            switch (blockVM.BehaviorAttributeType)
            {
                case BehaviorAttributeType.LoopTime:
                case BehaviorAttributeType.Offset:
                case BehaviorAttributeType.Delay:
                    blockVM.TextBoxStringFormat = Two_Decimal_Places;
                    blockVM.TextBoxTag = Seconds_Tag;
                    blockVM.StepAmount = 0.01;
                    break;
                case BehaviorAttributeType.Tension:
                    blockVM.TextBoxStringFormat = Two_Decimal_Places;
                    blockVM.StepAmount = 0.01;
                    break;
                case BehaviorAttributeType.Velocity:
                case BehaviorAttributeType.Bounciness:
                    blockVM.TextBoxStringFormat = Zero_Decimal_Places;
                    blockVM.TextBoxTag = Percentage_Tag;
                    blockVM.StepAmount = 1;
                    break;
                case BehaviorAttributeType.Loops:
                    blockVM.TextBoxStringFormat = Zero_Decimal_Places;
                    blockVM.StepAmount = 1;
                    break;
                default:
                    blockVM.TextBoxStringFormat = Two_Decimal_Places;
                    blockVM.StepAmount = 1;
                    break;
            }
        }

        /// <summary>
        /// Builds one block per distinct parameter name across all selected behaviors. Parameter
        /// infos from every behavior are concatenated in BehaviorIdList order. The first info with
        /// a given name creates the block, and later infos with that name are folded into it.
        /// Direction and movement combo boxes are built in a first pass and sliders in a second, so
        /// combo boxes always come before sliders whatever order the parameters arrived in.
        /// </summary>
        private void GenerateParameterControls(List<BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
        {
            BehaviorControlBlockViewModel blockVM;

            Dictionary<string, BehaviorControlBlockViewModel> blockVMsByName = new Dictionary<string, BehaviorControlBlockViewModel>();

            List<BehaviorParameterInfo> behaviorParameterInfos = new List<BehaviorParameterInfo>();

            foreach (ObjectId behaviorId in _behaviorSectionVM?.BehaviorIdList!)
            {
                List<BehaviorParameterInfo> currentBehaviorParameterInfos = _behaviorSectionVM?.PropertiesPanel.GetBehaviorParameterInfo(behaviorId, subBehaviorType)!;
                behaviorParameterInfos = behaviorParameterInfos.Concat(currentBehaviorParameterInfos).ToList();
            }

            foreach (BehaviorParameterInfo behaviorParameterInfo in behaviorParameterInfos)
            {
                // Interface types other than Direction, Movement and Slider produce no block.
                if (behaviorParameterInfo.InterfaceType == ParameterUserInterfaceType.Direction)
                {
                    if (blockVMsByName.TryGetValue(behaviorParameterInfo.Name, out blockVM))
                    {
                        UpdateDirectionParameter(blockVM, behaviorParameterInfo.CurrentValue);
                    }
                    else
                    {
                        BehaviorControlBlockViewModel behaviorControlBlockViewModel = new BehaviorControlBlockViewModel(
                            subBehaviorType,
                            behaviorParameterInfo.Name,
                            _behaviorSectionVM,
                            EffectHelper.BehaviorParameterModelStringToDisplayString(behaviorParameterInfo.Name, subBehaviorType),
                            false,
                            false,
                            true,
                            _behaviorSectionVM.ControlCommandCombiner,
                            _behaviorSectionVM.ProjectRatesProvider,
                            _behaviorSectionVM.GetPropertySetterProvider);
                        behaviorControlBlockViewModel.PopulateDirectionComboBox();
                        UpdateDirectionParameter(behaviorControlBlockViewModel, behaviorParameterInfo.CurrentValue);
                        blockVMsByName.Add(behaviorParameterInfo.Name, behaviorControlBlockViewModel);
                        blockList.Add(behaviorControlBlockViewModel);
                    }
                }
                else if (behaviorParameterInfo.InterfaceType == ParameterUserInterfaceType.Movement)
                {
                    if (blockVMsByName.TryGetValue(behaviorParameterInfo.Name, out blockVM))
                    {
                        UpdateMovementParameter(blockVM, behaviorParameterInfo.CurrentValue);
                    }
                    else
                    {
                        BehaviorControlBlockViewModel behaviorControlBlockViewModel = new BehaviorControlBlockViewModel(
                            subBehaviorType,
                            behaviorParameterInfo.Name,
                            _behaviorSectionVM,
                            EffectHelper.BehaviorParameterModelStringToDisplayString(behaviorParameterInfo.Name, subBehaviorType),
                            false,
                            false,
                            true,
                            _behaviorSectionVM.ControlCommandCombiner,
                            _behaviorSectionVM.ProjectRatesProvider,
                            _behaviorSectionVM.GetPropertySetterProvider);
                        behaviorControlBlockViewModel.PopulateMovementComboBox();
                        UpdateMovementParameter(behaviorControlBlockViewModel, behaviorParameterInfo.CurrentValue);
                        blockVMsByName.Add(behaviorParameterInfo.Name, behaviorControlBlockViewModel);
                        blockList.Add(behaviorControlBlockViewModel);
                    }
                }
            }

            foreach (BehaviorParameterInfo behaviorParameterInfo in behaviorParameterInfos)
            {
                if (behaviorParameterInfo.InterfaceType == ParameterUserInterfaceType.Slider)
                {
                    if (blockVMsByName.TryGetValue(behaviorParameterInfo.Name, out blockVM))
                    {
                        UpdateParameterValue(blockVM, behaviorParameterInfo.CurrentValue);
                    }
                    else
                    {
                        // The slider range and unit type come from the first behavior that has
                        // this parameter. Later behaviors with the same name contribute only their
                        // current values.
                        BehaviorControlBlockViewModel behaviorControlBlockViewModel = new BehaviorControlBlockViewModel(
                            subBehaviorType,
                            behaviorParameterInfo.Name,
                            _behaviorSectionVM,
                            EffectHelper.BehaviorParameterModelStringToDisplayString(behaviorParameterInfo.Name, subBehaviorType),
                            _behaviorSectionVM.ConvertParameterValueForView(behaviorParameterInfo.MinValue, behaviorParameterInfo.UnitType),
                            _behaviorSectionVM.ConvertParameterValueForView(behaviorParameterInfo.MaxValue, behaviorParameterInfo.UnitType),
                            false,
                            true,
                            false,
                            _behaviorSectionVM.ControlCommandCombiner,
                            _behaviorSectionVM.ProjectRatesProvider,
                            _behaviorSectionVM.GetPropertySetterProvider);
                        // The unit type has to be assigned before UpdateParameterValue, because
                        // that conversion reads ParameterUnitType from the block.
                        behaviorControlBlockViewModel.ParameterUnitType = behaviorParameterInfo.UnitType;
                        UpdateParameterValue(behaviorControlBlockViewModel, behaviorParameterInfo.CurrentValue);
                        FormatParameterTextBox(behaviorControlBlockViewModel);
                        blockVMsByName.Add(behaviorParameterInfo.Name, behaviorControlBlockViewModel);
                        blockList.Add(behaviorControlBlockViewModel);
                    }
                }
            }
        }

        /// <summary>
        /// Under the center tab, controls should be generated in a timeBehavior first way
        /// </summary>
        private void GenerateEndOfPanelCenterTabAttributeControls(List<BehaviorControlBlockViewModel> blockList)
        {
            // Center tab ending order: loop time, then offset when per-character behavior is
            // allowed, then delay, then loops.
            GenerateLoopTimeControl(blockList);

            if (_ParentMediaAllowsPerTextType)
            {
                GenerateOffsetControl(blockList, SubBehaviorType.CenterSubBehavior);
            }

            GenerateDelayControl(blockList);
            GenerateLoopsControl(blockList);
        }

        /// <summary>
        /// Under the in/out tab, controls should be generated in more of an animationProperties first way
        /// </summary>
        private void GenerateEndOfPanelEdgeTabAttributeControls(List<BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
        {
            // In and Out tab ending order: speed, bounciness, tension, then offset. The three
            // slider blocks start hidden and are shown later according to the movement types.
            GenerateSpeedControl(blockList, subBehaviorType);
            GenerateBouncinessControl(blockList, subBehaviorType);
            GenerateTensionControl(blockList, subBehaviorType);

            if (_ParentMediaAllowsPerTextType)
            {
                GenerateOffsetControl(blockList, subBehaviorType);
            }
        }

        /// <summary>
        /// Builds the Style block and records the tab's sub behavior names. More than one distinct
        /// name gives Mixed. A single name is mapped to its style type and compared with the
        /// never-translated string none. The return value is true only when that single name is
        /// none, which tells GenerateControls to stop after this block.
        /// </summary>
        private bool GenerateStyleControl(List<BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
        {
            if (blockList == null)
            {
                return true;
            }

            BehaviorControlBlockViewModel blockVM = new BehaviorControlBlockViewModel(subBehaviorType,
                behaviorAttributeType: BehaviorAttributeType.Style,
                _behaviorSectionVM!,
                WPFElementsRes.Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Style,
                false,
                false,
                true,
                _behaviorSectionVM.ControlCommandCombiner,
                _behaviorSectionVM.ProjectRatesProvider,
                _behaviorSectionVM.GetPropertySetterProvider);

            blockVM.PopulateStyleComboBox();

            List<string> currentSubBehaviorNames = new List<string>();
            foreach (ObjectId behaviorId in _behaviorSectionVM.BehaviorIdList!)
            {
                currentSubBehaviorNames.Add(_behaviorSectionVM.PropertiesPanel.GetSubBehaviorName(behaviorId, subBehaviorType));
            }

            // The names are stored with duplicates, one per behavior, before the local list is
            // reduced below.
            SetSubBehaviorNames(currentSubBehaviorNames, subBehaviorType);

            // Union of the list with itself keeps each name once and ToList makes a new list, so
            // the stored names keep their duplicates. For example, A, A, A reduce to A and show
            // style A, while A, B show Mixed.
            currentSubBehaviorNames = currentSubBehaviorNames.Union(currentSubBehaviorNames).ToList();

            bool isNone = false;

            //There is a mixed value because the style is different between media
            if (currentSubBehaviorNames.Count > 1)
            {
                blockVM.BehaviorStyleType = BehaviorStyleType.Mixed;
            }
            else
            {
                blockVM.BehaviorStyleType = EffectHelper.BehaviorStyleModelStringToStyleType(currentSubBehaviorNames.First());
                isNone = currentSubBehaviorNames.First() == NeverTranslateClass.NeverTranslate("none");
            }

            blockList.Add(blockVM);

            // Records this block as the tab's Style block for ShouldRefreshTab. This also happens
            // when the style is none.
            AssignStyleVMMember(blockVM, subBehaviorType);

            return isNone;
        }


        /// <summary>
        /// Render types of all behaviors are folded first, AlreadyUpdated is cleared, and then
        /// character orders are folded, in the same order UpdateTabProperties uses. The resulting
        /// render type sets _ShowOffsetControl, so a Mixed render type also shows the offset
        /// slider.
        /// </summary>
        private void GenerateRenderTypeAndCharacterOrderControl(List<BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
        {
            if (blockList == null)
            {
                return;
            }

            BehaviorControlBlockViewModel blockVM = new BehaviorControlBlockViewModel(subBehaviorType,
                behaviorAttributeType: BehaviorAttributeType.Type,
                _behaviorSectionVM!,
                WPFElementsRes.Properties.Resources.IDS_Type,
                false,
                false,
                true,
                _behaviorSectionVM.ControlCommandCombiner,
                _behaviorSectionVM.ProjectRatesProvider,
                _behaviorSectionVM.GetPropertySetterProvider);

            blockVM.PopulateTypeAndCharacterOrderComboBox();

            foreach (ObjectId behaviorId in _behaviorSectionVM.BehaviorIdList!)
            {
                UpdateRenderTypeAttribute(blockVM, _behaviorSectionVM.PropertiesPanel.GetBehaviorIntAttributeValue(behaviorId, subBehaviorType, BehaviorAttributeType.Type));
            }

            blockVM.AlreadyUpdated = false;

            foreach (ObjectId behaviorId in _behaviorSectionVM.BehaviorIdList!)
            {
                UpdateCharacterOrderAttribute(blockVM, _behaviorSectionVM.PropertiesPanel.GetBehaviorIntAttributeValue(behaviorId, subBehaviorType, BehaviorAttributeType.CharacterOrder));
            }

            _ShowOffsetControl = blockVM.BehaviorRenderType != BehaviorRenderType.None;

            blockList.Add(blockVM);
        }

        /// <summary>
        /// Loop time exists only on the Center tab. Its slider runs from 0.1 to 5 in display units,
        /// is always visible, and shows the largest value when behaviors disagree.
        /// </summary>
        private void GenerateLoopTimeControl(List<BehaviorControlBlockViewModel> blockList)
        {
            if (blockList == null)
            {
                return;
            }

            BehaviorControlBlockViewModel blockVM = new BehaviorControlBlockViewModel(subBehaviorType: SubBehaviorType.CenterSubBehavior,
                behaviorAttributeType: BehaviorAttributeType.LoopTime,
                _behaviorSectionVM!,
                WPFElementsRes.Properties.Resources.IDS_PropertiesPanel_BehaviorSection_LoopTime,
                minValue: 0.1,
                maxValue: 5,
                showCheckBoxBlock: false,
                showSliderBlock: true,
                false,
                _behaviorSectionVM.ControlCommandCombiner,
                _behaviorSectionVM.ProjectRatesProvider,
                _behaviorSectionVM.GetPropertySetterProvider);

            foreach (ObjectId behaviorId in _behaviorSectionVM.BehaviorIdList!)
            {
                UpdateAttributeValue(blockVM, _behaviorSectionVM.PropertiesPanel.GetBehaviorDoubleAttributeValue(behaviorId, SubBehaviorType.CenterSubBehavior, BehaviorAttributeType.LoopTime));
            }

            FormatAttributeTextBox(blockVM);

            blockList.Add(blockVM);
        }

        /// <summary>
        /// Offset is generated for any tab when per-character behavior is allowed, with a range of
        /// 0 to 2. Its slider starts visible according to the _ShowOffsetControl value left by the
        /// same tab's Type block.
        /// </summary>
        private void GenerateOffsetControl(List<BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
        {
            if (blockList == null)
            {
                return;
            }

            BehaviorControlBlockViewModel blockVM = new BehaviorControlBlockViewModel(subBehaviorType,
                behaviorAttributeType: BehaviorAttributeType.Offset,
                _behaviorSectionVM!,
                WPFElementsRes.Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Offset,
                minValue: 0,
                maxValue: 2,
                showCheckBoxBlock: false,
                showSliderBlock: _ShowOffsetControl,
                false,
                _behaviorSectionVM.ControlCommandCombiner,
                _behaviorSectionVM.ProjectRatesProvider,
                _behaviorSectionVM.GetPropertySetterProvider
                );

            foreach (ObjectId behaviorId in _behaviorSectionVM.BehaviorIdList!)
            {
                UpdateAttributeValue(blockVM, _behaviorSectionVM.PropertiesPanel.GetBehaviorDoubleAttributeValue(behaviorId, subBehaviorType, BehaviorAttributeType.Offset));
            }

            FormatAttributeTextBox(blockVM);

            AssignOffsetVMMember(blockVM, subBehaviorType);

            blockList.Add(blockVM);
        }

        /// <summary>
        /// Tension has a range of 1 to 10 and starts hidden. It appears only when spring physics is
        /// among the tab's collected movement types.
        /// </summary>
        private void GenerateTensionControl(List<BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
        {
            if (blockList == null)
            {
                return;
            }

            BehaviorControlBlockViewModel blockVM = new BehaviorControlBlockViewModel(subBehaviorType,
                behaviorAttributeType: BehaviorAttributeType.Tension,
                _behaviorSectionVM!,
                WPFElementsRes.Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Tension,
                minValue: 1,
                maxValue: 10,
                showCheckBoxBlock: false,
                showSliderBlock: false,
                false,
                _behaviorSectionVM.ControlCommandCombiner,
                _behaviorSectionVM.ProjectRatesProvider,
                _behaviorSectionVM.GetPropertySetterProvider);

            foreach (ObjectId behaviorId in _behaviorSectionVM.BehaviorIdList!)
            {
                UpdateAttributeValue(blockVM, _behaviorSectionVM.PropertiesPanel.GetBehaviorDoubleAttributeValue(behaviorId, subBehaviorType, BehaviorAttributeType.Tension));
            }

            FormatAttributeTextBox(blockVM);

            AssignTensionVMMember(blockVM, subBehaviorType);

            blockList.Add(blockVM);
        }

        /// <summary>
        /// Bounciness has a range of 1 to 95 and starts hidden. It appears only when bouncy physics
        /// is among the tab's collected movement types.
        /// </summary>
        private void GenerateBouncinessControl(List<BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
        {
            if (blockList == null)
            {
                return;
            }

            BehaviorControlBlockViewModel blockVM = new BehaviorControlBlockViewModel(subBehaviorType,
                behaviorAttributeType: BehaviorAttributeType.Bounciness,
                _behaviorSectionVM!,
                WPFElementsRes.Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Bounce,
                minValue: 1,
                maxValue: 95,
                showCheckBoxBlock: false,
                showSliderBlock: false,
                false,
                _behaviorSectionVM.ControlCommandCombiner,
                _behaviorSectionVM.ProjectRatesProvider,
                _behaviorSectionVM.GetPropertySetterProvider);

            foreach (ObjectId behaviorId in _behaviorSectionVM.BehaviorIdList!)
            {
                UpdateAttributeValue(blockVM, _behaviorSectionVM.PropertiesPanel.GetBehaviorDoubleAttributeValue(behaviorId, subBehaviorType, BehaviorAttributeType.Bounciness));
            }

            FormatAttributeTextBox(blockVM);

            AssignBouncinessVMMember(blockVM, subBehaviorType);

            blockList.Add(blockVM);
        }

        /// <summary>
        /// Movement block for the In and Out tabs. Each behavior's movement attribute is folded in
        /// and also recorded in the tab's active interpolater list, which later drives slider
        /// visibility.
        /// </summary>
        private void GenerateMovementControl(List<BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
        {
            if (blockList == null)
            {
                return;
            }

            BehaviorControlBlockViewModel blockVM = new BehaviorControlBlockViewModel(subBehaviorType,
                behaviorAttributeType: BehaviorAttributeType.Movement,
                _behaviorSectionVM!,
                WPFElementsRes.Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Movement,
                false,
                false,
                true,
                _behaviorSectionVM.ControlCommandCombiner,
                _behaviorSectionVM.ProjectRatesProvider,
                _behaviorSectionVM.GetPropertySetterProvider);

            blockVM.PopulateMovementComboBox();

            foreach (ObjectId behaviorId in _behaviorSectionVM.BehaviorIdList!)
            {
                UpdateMovementAttribute(blockVM, _behaviorSectionVM.PropertiesPanel.GetBehaviorIntAttributeValue(behaviorId, subBehaviorType, BehaviorAttributeType.Movement));
            }

            blockList.Add(blockVM);
        }

        /// <summary>
        /// Delay exists only on the Center tab, with a range of 0 to 4, and its slider is always
        /// shown.
        /// </summary>
        private void GenerateDelayControl(List<BehaviorControlBlockViewModel> blockList)
        {
            if (blockList == null)
            {
                return;
            }

            BehaviorControlBlockViewModel blockVM = new BehaviorControlBlockViewModel(subBehaviorType: SubBehaviorType.CenterSubBehavior,
                behaviorAttributeType: BehaviorAttributeType.Delay,
                _behaviorSectionVM!,
                WPFElementsRes.Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Delay,
                minValue: 0,
                maxValue: 4,
                showCheckBoxBlock: false,
                showSliderBlock: true,
                false,
                _behaviorSectionVM.ControlCommandCombiner,
                _behaviorSectionVM.ProjectRatesProvider,
                _behaviorSectionVM.GetPropertySetterProvider);

            foreach (ObjectId behaviorId in _behaviorSectionVM.BehaviorIdList!)
            {
                UpdateAttributeValue(blockVM, _behaviorSectionVM.PropertiesPanel.GetBehaviorDoubleAttributeValue(behaviorId, SubBehaviorType.CenterSubBehavior, BehaviorAttributeType.Delay));
            }

            FormatAttributeTextBox(blockVM);

            blockList.Add(blockVM);
        }

        /// <summary>
        /// The Loops block adds a checkbox for looping forever next to a slider from 0 to 10. Each
        /// behavior's value is read as an integer and folded by UpdateLoopsAttribute.
        /// </summary>
        private void GenerateLoopsControl(List<BehaviorControlBlockViewModel> blockList)
        {
            if (blockList == null)
            {
                return;
            }

            BehaviorControlBlockViewModel blockVM = new BehaviorControlBlockViewModel(subBehaviorType: SubBehaviorType.CenterSubBehavior,
                behaviorAttributeType: BehaviorAttributeType.Loops,
                _behaviorSectionVM!,
                WPFElementsRes.Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Loops,
                minValue: 0,
                maxValue: 10,
                showCheckBoxBlock: true,
                showSliderBlock: true,
                false,
                _behaviorSectionVM.ControlCommandCombiner,
                _behaviorSectionVM.ProjectRatesProvider,
                _behaviorSectionVM.GetPropertySetterProvider);

            foreach (ObjectId behaviorId in _behaviorSectionVM.BehaviorIdList!)
            {
                UpdateLoopsAttribute(blockVM, _behaviorSectionVM.PropertiesPanel.GetBehaviorIntAttributeValue(behaviorId, SubBehaviorType.CenterSubBehavior, BehaviorAttributeType.Loops));
            }

            // The folded display value is kept as PrevLoopDisplayValue, which UpdateTabProperties
            // also sets after every update of this block.
            _behaviorSectionVM.PrevLoopDisplayValue = blockVM.Value;

            FormatAttributeTextBox(blockVM);

            blockList.Add(blockVM);
        }

        /// <summary>
        /// The speed block is keyed by the Velocity attribute, with a range of 0 to 100 percent. It
        /// stays hidden until a movement type other than bouncy or spring physics is collected.
        /// </summary>
        private void GenerateSpeedControl(List<BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
        {
            if (blockList == null)
            {
                return;
            }

            BehaviorControlBlockViewModel blockVM = new BehaviorControlBlockViewModel(subBehaviorType,
                behaviorAttributeType: BehaviorAttributeType.Velocity,
                _behaviorSectionVM!,
                WPFElementsRes.Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Speed,
                minValue: 0,
                maxValue: 100,
                showCheckBoxBlock: false,
                showSliderBlock: false,
                false,
                _behaviorSectionVM.ControlCommandCombiner,
                _behaviorSectionVM.ProjectRatesProvider,
                _behaviorSectionVM.GetPropertySetterProvider);

            foreach (ObjectId behaviorId in _behaviorSectionVM.BehaviorIdList!)
            {
                UpdateAttributeValue(blockVM, _behaviorSectionVM.PropertiesPanel.GetBehaviorDoubleAttributeValue(behaviorId, subBehaviorType, BehaviorAttributeType.Velocity));
            }

            FormatAttributeTextBox(blockVM);

            AssignSpeedVMMember(blockVM, subBehaviorType);

            blockList.Add(blockVM);
        }

        /// <summary>
        /// We can have more than one blockVM menu per subBehaviorType so here we decide which one is the master one in order
        /// to match the visibility of other controls (like when the offset menu shows, depending on the style)
        /// </summary>
        private void AssignStyleVMMember(BehaviorControlBlockViewModel blockVM, SubBehaviorType subBehaviorType)
        {
            // Each generation of a tab overwrites the reference, so ShouldRefreshTab always
            // compares against the Style block most recently built for that tab.
            if(subBehaviorType == SubBehaviorType.InSubBehavior)
            {
                _InStyleVM = blockVM;
            } 
            else if(subBehaviorType == SubBehaviorType.CenterSubBehavior)
            {
                _CenterStyleVM = blockVM;
            } 
            else if(subBehaviorType == SubBehaviorType.OutSubBehavior)
            {
                _OutStyleVM = blockVM;
            }
        }

        /// <summary>
        /// We can have more than one blockVM menu per subBehaviorType so here we decide which one is the master one in order
        /// to match the visibility of other controls (like when the offset menu shows, depending on the style)
        /// </summary>
        private void AssignOffsetVMMember(BehaviorControlBlockViewModel blockVM, SubBehaviorType subBehaviorType)
        {
            if (subBehaviorType == SubBehaviorType.InSubBehavior)
            {
                _InOffsetVM = blockVM;
            }
            else if (subBehaviorType == SubBehaviorType.CenterSubBehavior)
            {
                _CenterOffsetVM = blockVM;
            }
            else if (subBehaviorType == SubBehaviorType.OutSubBehavior)
            {
                _OutOffsetVM = blockVM;
            }
        }

        /// <summary>
        /// We can have more than one blockVM menu per subBehaviorType so here we decide which one is the master one in order
        /// to match the visibility of other controls (like when the sliders for bounciness shows, depending on the movement)
        /// </summary>
        private void AssignBouncinessVMMember(BehaviorControlBlockViewModel blockVM, SubBehaviorType subBehaviorType)
        {
            // There is no Center case. The bounciness, tension and speed fields exist only for In
            // and Out, and the Center tab never generates these blocks.
            if (subBehaviorType == SubBehaviorType.InSubBehavior)
            {
                _InBouncinessVM = blockVM;
            }
            else if (subBehaviorType == SubBehaviorType.OutSubBehavior)
            {
                _OutBouncinessVM = blockVM;
            }
        }

        /// <summary>
        /// We can have more than one blockVM menu per subBehaviorType so here we decide which one is the master one in order
        /// to match the visibility of other controls (like when the sliders for tension shows, depending on the movement)
        /// </summary>
        private void AssignTensionVMMember(BehaviorControlBlockViewModel blockVM, SubBehaviorType subBehaviorType)
        {
            if (subBehaviorType == SubBehaviorType.InSubBehavior)
            {
                _InTensionVM = blockVM;
            }
            else if (subBehaviorType == SubBehaviorType.OutSubBehavior)
            {
                _OutTensionVM = blockVM;
            }
        }

        /// <summary>
        /// We can have more than one blockVM menu per subBehaviorType so here we decide which one is the master one in order
        /// to match the visibility of other controls (like when the sliders for speed shows, depending on the movement)
        /// </summary>
        private void AssignSpeedVMMember(BehaviorControlBlockViewModel blockVM, SubBehaviorType subBehaviorType)
        {
            if (subBehaviorType == SubBehaviorType.InSubBehavior)
            {
                _InSpeedVM = blockVM;
            }
            else if (subBehaviorType == SubBehaviorType.OutSubBehavior)
            {
                _OutSpeedVM = blockVM;
            }
        }

        /// <summary>
        /// Sets the list of names by member
        /// </summary>
        private void SetSubBehaviorNames(List<string>? subBehaviorNames, SubBehaviorType subBehaviorType)
        {
            // The list itself is stored, not a copy. GenerateStyleControl later points its local
            // variable at a new deduplicated list, so the stored names keep their duplicates.
            switch (subBehaviorType)
            {
                case SubBehaviorType.InSubBehavior:
                    _InSubBehaviorNames = subBehaviorNames!;
                    break;
                case SubBehaviorType.CenterSubBehavior:
                    _CenterSubBehaviorNames = subBehaviorNames!;
                    break;
                case SubBehaviorType.OutSubBehavior:
                    _OutSubBehaviorNames = subBehaviorNames!;
                    break;
            }
        }
        #endregion
    }
}
