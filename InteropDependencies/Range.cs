namespace InteropDependencies
{
    /// <summary>
    /// A span between two positions (character indexes, times) that the engine passes in and out.
    /// </summary>
    public readonly struct Range<T>
    {
        public Range(T start, T end)
        {
            Start = start;
            End = end;
        }

        public T Start { get; }

        public T End { get; }
    }
}
