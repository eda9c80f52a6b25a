/*
 * Lists graph debug display modes, from Areas at 0 to Tags at 6.
 */
using Pathfinding.Util;

public enum GraphDebugMode
{
    Areas,
    G,
    H,
    F,
    Penalty,
    Connections,
    Tags
}
