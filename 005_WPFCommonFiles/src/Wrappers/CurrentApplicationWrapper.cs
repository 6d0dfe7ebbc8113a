/*
 * Looks up application-level resources through the current WPF Application.
 */
using System.Windows;

namespace WPFCommonFiles.Wrappers
{
    public class CurrentApplicationWrapper : ICurrentApplicationWrapper
    {
        public object FindResource(object resourceKey)
        {
            // FindResource throws ResourceReferenceKeyNotFoundException when the key is not found.
            return Application.Current.FindResource(resourceKey);
        }
    }
}
