namespace WPFCamtasia
{
    // This interface helps the Editor project talk to the WPFCamtasia.EditorWindow project
    public interface IMainWindow
    {
        /// <summary>
        /// Lets the Editor project drive the editor window without referencing its concrete type.
        /// </summary>
        void Show();

        void SetEditorWnd();

        /// <summary>
        /// Intended for the first Show only.
        /// </summary>
        void AdjustWindowPropertiesOnFirstShow();

        object DataContext { get; set; }
    }
}
