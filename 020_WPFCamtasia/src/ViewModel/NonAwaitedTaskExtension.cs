/*
 * An extension method that takes a task and does nothing with it.
 */
using System.Threading.Tasks;


namespace WPFCamtasia.ViewModel
{
    public static class NonAwaitedTaskExtension
    {
        public static void NonAwaited(this Task task)
        {

        }
    }
}
