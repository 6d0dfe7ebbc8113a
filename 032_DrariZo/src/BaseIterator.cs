/*
 * Abstract contract for stepping through drive items one at a time.
 */
namespace DrariZo
{
    public abstract class BaseIterator
    {
        protected DriveItem m_Current;

        public abstract bool Begin();
        public abstract bool MoveNext();
        public abstract DriveItem GetCurrent();
    }
}
