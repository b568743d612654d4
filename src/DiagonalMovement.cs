/// <summary>
/// Class containing all possible diagnoal movement variations.
/// </summary>
public enum DiagonalMovement
{
    /// <summary>
    /// Permits diagonal steps with no edge condition, unlike the two restricted modes below.
    /// </summary>
    AllDiagonals,

    /// <summary>
    /// Only permit movements through corners when both edges are not blocked.
    /// </summary>
    OnlyIfAdjascentEdgesFree,

    /// <summary>
    /// No diagonal movements are allowed.
    /// </summary>
    NoDiagonals
}
