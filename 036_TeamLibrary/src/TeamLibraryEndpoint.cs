/*
 * Maps an environment name to the base address for API requests.
 */
namespace TeamLibrary;

internal static class TeamLibraryEndpoint
{
  /// <summary>
  /// Matching is exact and case-sensitive; null, "Dev" or any unknown value falls through to
  /// production.
  /// </summary>
  internal static string GetScreencastEndpoint(string? environment) => environment switch
  {
    "dev"   => "https://media-dev.example",
    "stage" => "https://media-stage.example",
    _       => "https://app.screencast.com"
  };
}
