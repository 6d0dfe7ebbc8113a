/*
 * Debug-level log messages for token cache lookups, hits, misses and writes, generated at compile
 * time and called as extension methods on ILogger.
 */
using Microsoft.Extensions.Logging;
using System;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider.Log;

public static partial class Debug
{
    [LoggerMessage(
        Level = LogLevel.Debug,
        Message = "Cache miss for key {CacheKey}"
    )]
    public static partial void CacheMiss(this ILogger logger, string cacheKey);

    [LoggerMessage(
        Level = LogLevel.Debug,
        Message = "Cache hit for key {CacheKey}"
    )]
    public static partial void CacheHit(this ILogger logger, string cacheKey);

    /// <summary>
    /// Logged when a token is not cached because it is already close to expiry; the remaining
    /// lifetime is included so the decision can be checked.
    /// </summary>
    [LoggerMessage(
        Level = LogLevel.Debug,
        Message = "Cache not set for key {CacheKey} because the token is expiring: expiration relative to now {AbsoluteExpirationRelativeToNow}"
    )]
    public static partial void CacheNotSet(this ILogger logger, string cacheKey, TimeSpan absoluteExpirationRelativeToNow);
    
    [LoggerMessage(
        Level = LogLevel.Debug,
        Message = "Cache set for key {CacheKey} with expiration relative to now {AbsoluteExpirationRelativeToNow}"
    )]
    public static partial void CacheSet(this ILogger logger, string cacheKey, TimeSpan absoluteExpirationRelativeToNow);
}
