/*
 * Lists two quality levels, Mobile at 0 and Standard at 1.
 */
namespace AmplifyColor {
    public enum Quality {
        Mobile,
        Standard
    }
}
