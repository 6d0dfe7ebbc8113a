/*
 * Lists three renderer choices as plain enum values starting at zero.
 */
namespace ObsaDex.Luma {

public enum RendererScheme {
  UseMainRenderer,
  UseHybridRenderer,
  UseSoftwareRenderer
}

}
