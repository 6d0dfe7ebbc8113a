/*
 * Starts a drag of an effect. The effect's model name, category and file path are stored in the
 * shared DragState, and the dragging flags are raised: the dynamic-caption flags for the category
 * "caption", the effect flags otherwise. The same values are serialized into a DragDataInfo that
 * is used as the drag payload. After StartDragDrop returns, the drop result is recorded, a
 * successful drop switches the properties panel to that effect, and the dragging flags, name and
 * category are cleared.
 */
using System.Windows;
using WPFCommonFiles.Drags;
using WPFCommonControls;
using InteropDependencies.Media;

namespace WPFCamtasia.AttachedBehaviors
{
	internal class EffectStartDragDropBehavior : StartDragDropBehavior
	{
		public static readonly DependencyProperty PropertiesPanelViewChangerProperty = DependencyProperty.Register("PropertiesPanelViewChanger", typeof(WPFCommonFiles.Interfaces.IPropertiesPanelViewChanger), typeof(EffectStartDragDropBehavior));
		public static readonly DependencyProperty EffectModelNameProperty = DependencyProperty.Register("EffectModelName", typeof(string), typeof(EffectStartDragDropBehavior), new PropertyMetadata(string.Empty));
		public static readonly DependencyProperty EffectCategoryNameProperty = DependencyProperty.Register("EffectCategoryName", typeof(string), typeof(EffectStartDragDropBehavior), new PropertyMetadata(string.Empty));
		public static readonly DependencyProperty FilePathProperty = DependencyProperty.Register("FilePath", typeof(string), typeof(EffectStartDragDropBehavior), new PropertyMetadata(string.Empty));

		public WPFCommonFiles.Interfaces.IPropertiesPanelViewChanger PropertiesPanelViewChanger
		{
			get { return (WPFCommonFiles.Interfaces.IPropertiesPanelViewChanger)GetValue(PropertiesPanelViewChangerProperty); }
			set { SetValue(PropertiesPanelViewChangerProperty, value); }
		}
		public string EffectModelName
		{
			get { return (string)GetValue(EffectModelNameProperty); }
			set { SetValue(EffectModelNameProperty, value); }
		}

		public string EffectCategoryName
		{
			get { return (string)GetValue(EffectCategoryNameProperty); }
			set { SetValue(EffectCategoryNameProperty, value); }
		}

		public string FilePath
		{
			get { return (string)GetValue(FilePathProperty); }
			set { SetValue(FilePathProperty, value); }
		}

		/// <summary>
		/// The flags are set before StartDragDrop, so they are already in place while the drag
		/// runs.
		/// </summary>
		protected override void MouseDragDrop()
		{
            DragState.DragEffectModelName = EffectModelName;
            DragState.DragEffectCategoryName = EffectCategoryName;
            DragState.DragEffectFilePath = FilePath;

		    // Exact, case-sensitive comparison; every other category takes the plain effect path.
		    if (EffectCategoryName == "caption")
		    {
		        DragState.IsDynamicCaptionDragging = true;
		        DragState.IsDynamicCaptionDropped = false;
		    }
            else
            {
                DragState.IsEffectDragging = true;
                DragState.EffectDropped = false;
            }

		    string contentType = DragDataSerializer.Serialize(new DragDataInfo()
		    {
		        DragSource = (EffectCategoryName == "caption") ? DragSource.CaptionEffect : DragSource.Effect,
                EffectModelName = this.EffectModelName,
			    EffectCategoryName = this.EffectCategoryName,
			    FilePath = this.FilePath
			});

			DragDropEffects effect = StartDragDrop(contentType, 1);
            // DragDropEffects.None is 0, so any nonzero result counts as a drop and 0 as a cancel.
            DragState.EffectDropped = ((uint)effect != 0);

            if (DragState.EffectDropped)
            {
                PropertiesPanelViewChanger.ChangeMediaViewForEffect(DragState.DragEffectCategoryName, DragState.DragEffectModelName);
            }

		    // EffectDropped is set above on both paths; only caption drags also set
		    // IsDynamicCaptionDropped.
		    if (EffectCategoryName == "caption")
		    {
		        DragState.IsDynamicCaptionDropped = ((uint)effect != 0);
		        DragState.IsDynamicCaptionDragging = false;
		    }
            else
            {
                DragState.IsEffectDragging = false;
            }

            // FilePath and the dropped flags keep their values; only the name and category are
            // reset.
            DragState.DragEffectModelName = string.Empty;
            DragState.DragEffectCategoryName = string.Empty;
		}
	}
}
