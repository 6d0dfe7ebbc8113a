namespace InteropDependencies.DevStageLive
{
    /// <summary>
    /// The server environment that web addresses and services are targeted at. Members that name
    /// the same environment share one value.
    /// </summary>
    public enum ServerEnvironment
    {
        Dev,
        Stage,
        Live,
        Development = Dev,
        U1Dev = Dev,
        Staging = Stage,
        U1Stage = Stage,
        Production = Live,
        Prod = Live,
        U1Live = Live
    }
}
