/*
 * Two-value enum. Open comes first, so it is the default (0) of an unset field.
 */
namespace PrefabEvolution
{
    public enum PrefabHideMode
    {
        Open,
        Closed,
    }
}
